/*
 * Gives every test a freshly started SapiStandIn server and helpers that build connectors. The
 * base constructor first sets the static ConnectorsConfiguration.ConnectorDirectory from the test
 * assembly's metadata, then starts the server, and Dispose closes it. Test parallelization is off
 * for the assembly, so tests never share that static setting or their servers at the same time.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Connectors = Norvivia.C4.ConnectorsConfiguration.ConnectorsConfiguration;
using Norvivia.C4.SimpleInterfaces;
using SapiServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Norvivia.C4.Tests
{
    /// <summary>
    /// Starts the SAPI stand-in on a free loopback port for each test, with a forms user
    /// admin:secret and a Windows user operator:secret.
    /// </summary>
    public abstract class StandInTest : IDisposable
    {
        protected SapiStandIn Server;
        /// <summary>
        /// The port is chosen once per test instance, so StartServer after Server.Dispose reopens
        /// on the same Url.
        /// </summary>
        protected readonly int Port = FreePort();

        protected StandInTest()
        {
            Connectors.ConnectorDirectory = typeof(StandInTest).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>()
                .Single(attribute => attribute.Key == "ConnectorDirectory").Value;
            StartServer();
        }

        protected Uri Url => new Uri(Server.Url);

        protected void StartServer()
        {
            Server = new SapiStandIn();
            Server.AddUser("admin", "secret");
            Server.AddWindowsUser("operator", "secret");
            Server.Start(Port);
        }

        protected static IConnector CreateConnector(string mode = "RestClient")
        {
            return (IConnector)Connectors.GetConnectorFor("", mode);
        }

        protected IConnector Login()
        {
            var connector = CreateConnector();
            Assert.Equal(ConnectionResult.Ok, connector.Connect(Url, "admin", "secret", out _));
            return connector;
        }

        public void Dispose()
        {
            Server.Dispose();
        }

        /// <summary>
        /// Binding to port 0 lets the operating system pick a free loopback port, and the listener
        /// is stopped so that port can be bound again.
        /// </summary>
        protected static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
