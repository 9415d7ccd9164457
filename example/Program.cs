/*
 * Runs one session through the connector. It logs in, attaches handlers and starts the message
 * pump, imports two persons and lists them, then sends a message and waits up to ten seconds for a
 * delivery before disconnecting. Exit code 1 means the login was not Ok; 0 means the run reached
 * the end, whether or not the message was delivered.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Norvivia.C4.ConnectorsConfiguration;
using Norvivia.C4.SimpleInterfaces;
using Norvivia.C4.SimpleInterfaces.RawEntities;

namespace Example
{
    /// <summary>
    /// Connects to a server's web API through the connector that ConnectorsConfiguration creates.
    /// Arguments: URL, user name and password.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            var connector = (IConnector)ConnectorsConfiguration.GetConnectorFor("", "RestClient");
            var result = connector.Connect(new Uri(args[0]), args[1], args[2], out _);
            Console.WriteLine($"Connect: {result}");
            // Success has the same value as Ok, so it passes this check as well.
            if (result != ConnectionResult.Ok)
                return 1;

            // The OnMessage handler sets this, so the main thread can block below until the first
            // delivery.
            var delivered = new ManualResetEventSlim();
            connector.Messages.OnStateChanged += (sender, e) => Console.WriteLine($"Message pump: {e.State}");
            connector.Messages.OnMessage += (sender, e) =>
            {
                Console.WriteLine($"Message delivered: {e.Message.Id}");
                delivered.Set();
            };
            connector.Messages.Start();

            var parent = new RawPerson { Id = Guid.NewGuid() };
            var child = new RawPerson { Id = Guid.NewGuid(), ParentId = parent.Id };
            // The child is listed ahead of its parent.
            connector.Persons.ImportPerson(new List<RawPerson> { child, parent });
            foreach (var person in connector.Persons.LoadPersons())
                Console.WriteLine($"Person: {person.Id}, parent: {person.ParentId}");

            var message = new RawMessage { Id = Guid.NewGuid() };
            Console.WriteLine($"Message sent: {message.Id}");
            connector.Messages.Send(message);
            delivered.Wait(TimeSpan.FromSeconds(10));

            connector.Disconnect();
            Console.WriteLine("Disconnected");
            return 0;
        }
    }
}
