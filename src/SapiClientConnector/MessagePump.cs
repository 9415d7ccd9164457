/*
 * Polls the server for messages on a one-shot timer that is re-armed only after each poll and its
 * handlers finish, so polls never overlap. Each poll uses the connector's ETag-conditional Get and
 * raises OnMessage once per message. It also drives a small connection state machine that reports
 * Connected, ConnectionLost and Reconnected through OnStateChanged. Start and Stop arm or cancel
 * the local timer and tell the server. _timerLock guards _stopped and _timer, while the poll and
 * Stop update _msgPumpState without the lock.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;
using Norvivia.Logging;
using Newtonsoft.Json;
using Timer = System.Threading.Timer;

namespace Norvivia.C4.SapiClientConnector
{
    internal class MessagePump : IMessagePump, IDisposable
    {
        private static readonly Logger _log = Log.CreateLogger(typeof(MessagePump).FullName);
        private readonly IHttpConnector _httpConnector;
        private readonly SapiConnector _connector;
        private const int MessageCheckPeriodInMs = 500;
        private Timer _timer;
        private readonly object _timerLock = new object();
        private bool _stopped;
        public event EventHandler<MessageEventArgs> OnMessage;
        public event EventHandler<MessagePumpStateChangedEventArgs> OnStateChanged;
        private MessagePumpState _msgPumpState;

        internal MessagePump(IHttpConnector httpConnector, IConnector connector)
        {
            _log.TraceMethod();
            _msgPumpState = MessagePumpState.Started;
            _httpConnector = httpConnector;
            // Null when the connector is not a SapiConnector; it is used only to log in again
            // after a 401.
            _connector = connector as SapiConnector;
        }

        public bool Send(RawMessage message)
        {
            _log.TraceMethod($"MessageId='{message.Id}'");
            var response = _httpConnector.Post("/c4/sapi/v1/messages", message);
            // The server answers with a JSON boolean, which is returned as the send result.
            return JsonConvert.DeserializeObject<bool>(response);
        }

        public void Start()
        {
            _log.TraceMethod();
            _stopped = false;
            // The timer is armed before the server is told to start, so the first poll runs about
            // 500 ms later. When Start is called again after a reconnect, it replaces whatever
            // timer exists.
            ScheduleMessageTimer(null);

            _httpConnector.Post("/c4/sapi/v1/messages/start", "");
        }

        public void Stop()
        {
            _log.TraceMethod();
            // Disposing does not wait for a poll in progress; the stopped flag keeps that poll
            // from re-arming the timer afterwards.
            lock (_timerLock)
            {
                _stopped = true;
                _timer?.Dispose();
            }

            _httpConnector.Post("/c4/sapi/v1/messages/stop", "");

            // The state returns to Started, so the first good poll after a later Start reports
            // Connected again; this event is raised on the caller's thread.
            _msgPumpState = MessagePumpState.Started;
            InvokeOnStateChanged(this, new MessagePumpStateChangedEventArgs(_msgPumpState));
        }

        public void SetFilter(Guid filterId)
        {
            _log.TraceMethod($"FilterId='{filterId}'");
            _httpConnector.Post($"/c4/sapi/v1/messages/setfilter/{filterId}", "");
        }

        public void ClearFilter()
        {
            _log.TraceMethod();
            _httpConnector.Post("/c4/sapi/v1/messages/clearfilter", "");
        }


        internal void InvokeOnMessage(object sender, MessageEventArgs e)
        {
            OnMessage?.Invoke(sender, e);
        }

        internal void InvokeOnStateChanged(object sender, MessagePumpStateChangedEventArgs e)
        {
            OnStateChanged?.Invoke(sender, e);
        }

        public List<RawMessage> GetMessages()
        {
            var messages = new List<RawMessage>(0);
            try
            {
                // A 304 yields null from the connector, so "nothing new" becomes an empty list,
                // and the stored ETag still moves forward.
                messages = _httpConnector.Get<List<RawMessage>>("/c4/sapi/v1/messages", true) ?? messages;

                if (_msgPumpState == MessagePumpState.Started)
                {
                    _msgPumpState = MessagePumpState.Connected;
                    InvokeOnStateChanged(this, new MessagePumpStateChangedEventArgs(_msgPumpState));
                }
                else if (_msgPumpState == MessagePumpState.ConnectionLost)
                {
                    _msgPumpState = MessagePumpState.Connected;
                    // The stored state becomes Connected while the event reports Reconnected, so a
                    // later loss and recovery report Reconnected again.
                    InvokeOnStateChanged(this, new MessagePumpStateChangedEventArgs(MessagePumpState.Reconnected));
                }
            }
            catch (Exception e)
            {
                var webException = e as WebException;
                // Only a connect failure counts as lost, and only the first failure of an outage
                // raises the event. Other errors leave the state unchanged, and the poll returns
                // an empty list.
                if (webException?.Status == WebExceptionStatus.ConnectFailure && _msgPumpState != MessagePumpState.ConnectionLost)
                {
                    _msgPumpState = MessagePumpState.ConnectionLost;
                    InvokeOnStateChanged(this, new MessagePumpStateChangedEventArgs(_msgPumpState));
                }
                else if (e.GetType() == typeof(UnauthorizedAccessException) && !_stopped)
                {
                    // A session expired on the server; after a good reconnect, Start sends the
                    // start call again and replaces the timer. A pump stopped while this poll ran
                    // does not log in again.
                    var result = _connector.Reconnect();
                    if (result == ConnectionResult.Success)
                    {
                        Start();
                    }
                }
            }
            return messages;
        }

        public void ProcessMessages()
        {
            // Handlers run synchronously on the timer's thread-pool thread, so a slow handler
            // delays the next poll.
            var messages = GetMessages();
            foreach (var message in messages)
            {
                _log.Debug($"Message received from Server Id='{message.Id}'");
                var msgArgs = new MessageEventArgs(message);
                InvokeOnMessage(this, msgArgs);
            }
        }

        private void ScheduleMessageTimer(object state)
        {
            lock (_timerLock)
            {
                if (_stopped)
                    return;
                _timer?.Dispose();
                // A due time of 500 ms and a period of 0 make a single-shot timer, and the old
                // timer is disposed first, so at most one is pending.
                _timer = new Timer(OnMessageProcessingTimer, state, MessageCheckPeriodInMs, 0);
            }
        }

        /// <summary>
        /// Re-arming after processing, rather than using a periodic timer, keeps one poll at a time
        /// even when the server or the handlers are slow.
        /// </summary>
        private void OnMessageProcessingTimer(object state)
        {
            ProcessMessages();
            ScheduleMessageTimer(state);
        }

        /// <summary>
        /// Cancels polling without telling the server to stop and without raising OnStateChanged;
        /// the stopped flag also blocks a re-arm from any poll still running.
        /// </summary>
        public void Dispose()
        {
            lock (_timerLock)
            {
                _stopped = true;
                _timer?.Dispose();
                _timer = null;
            }
        }

    }
}
