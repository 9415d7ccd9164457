/*
 * Drives the connector's message pump against the SapiStandIn server. A message the connector
 * posts comes back through OnMessage, and pump states arrive through OnStateChanged. After Stop or
 * Dispose, a poll that is still inside a blocked OnMessage handler must not restart or keep up
 * delivery. Handlers wait on events so that the test can act while a delivery is in progress, and
 * Next limits each wait to ten seconds.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Xunit;

namespace Norvivia.C4.Tests
{
    public class MessagePumpTests : StandInTest
    {
        [Fact]
        public void PumpDeliversMessagesAndLogsInAgainAfterLosingTheServer()
        {
            var connector = Login();
            // The pump logs in again as the user of the last Connect, after a Disconnect.
            connector.Disconnect();
            Assert.Equal(ConnectionResult.Ok, connector.Connect(Url, "operator", "secret", out _));
            var states = new BlockingCollection<MessagePumpState>();
            var messages = new BlockingCollection<Guid>();
            connector.Messages.OnStateChanged += (sender, e) => states.Add(e.State);
            connector.Messages.OnMessage += (sender, e) => messages.Add(e.Message.Id);

            connector.Messages.Start();
            Assert.Equal(MessagePumpState.Connected, Next(states));
            var message = new RawMessage { Id = Guid.NewGuid() };
            // The server queues a posted message for every session whose delivery was started, the
            // sender's own included, so this session gets its message back.
            Assert.True(connector.Messages.Send(message));
            Assert.Equal(message.Id, Next(messages));

            // Sessions live only in the SapiStandIn instance, so closing it drops them.
            // StartServer builds a new instance on the same Port, which holds no sessions, so the
            // connector can only be served again after a new login.
            Server.Dispose();
            Assert.Equal(MessagePumpState.ConnectionLost, Next(states));
            StartServer();
            Assert.Equal(MessagePumpState.Reconnected, Next(states));

            connector.Disconnect();
        }

        [Fact]
        public void PollRunningDuringStopDoesNotStartThePumpAgain()
        {
            var connector = Login();
            var handling = new ManualResetEventSlim();
            var stopped = new ManualResetEventSlim();
            // Starting from ConnectionLost makes the final assertion fail if no state change is
            // reported at all.
            var lastState = MessagePumpState.ConnectionLost;
            connector.Messages.OnStateChanged += (sender, e) => lastState = e.State;
            connector.Messages.OnMessage += (sender, e) =>
            {
                handling.Set();
                stopped.Wait(TimeSpan.FromSeconds(10));
            };

            connector.Messages.Start();
            Assert.True(connector.Messages.Send(new RawMessage { Id = Guid.NewGuid() }));
            Assert.True(handling.Wait(TimeSpan.FromSeconds(10)));
            connector.Messages.Stop();
            stopped.Set();
            // The pause after the handler is released leaves time for any state change from the
            // finished poll to be recorded before lastState is read.
            Thread.Sleep(1500);

            Assert.Equal(MessagePumpState.Started, lastState);
            connector.Disconnect();
        }

        [Fact]
        public void PollRunningDuringDisposeEndsThePolling()
        {
            var connector = Login();
            var handling = new ManualResetEventSlim();
            var disposed = new ManualResetEventSlim();
            var delivered = 0;
            connector.Messages.OnMessage += (sender, e) =>
            {
                Interlocked.Increment(ref delivered);
                handling.Set();
                disposed.Wait(TimeSpan.FromSeconds(10));
            };

            connector.Messages.Start();
            Assert.True(connector.Messages.Send(new RawMessage { Id = Guid.NewGuid() }));
            Assert.True(handling.Wait(TimeSpan.FromSeconds(10)));
            ((IDisposable)connector.Messages).Dispose();
            disposed.Set();
            // This message is sent after Dispose; delivered staying at 1 shows that no later poll
            // handed it to OnMessage.
            Assert.True(connector.Messages.Send(new RawMessage { Id = Guid.NewGuid() }));
            Thread.Sleep(1500);

            Assert.Equal(1, delivered);
            connector.Disconnect();
        }

        /// <summary>
        /// Fails the test instead of hanging when nothing arrives within ten seconds.
        /// </summary>
        private static T Next<T>(BlockingCollection<T> items)
        {
            Assert.True(items.TryTake(out var item, TimeSpan.FromSeconds(10)));
            return item;
        }
    }
}
