// Stand-in for the server's web API (SAPI), for running the connector on this machine: see
// SapiStandIn. It is not the real server, which also commands door controllers and readers.
using System;
using System.Threading;

namespace SapiServer
{
    internal static class Program
    {
        /// <summary>
        /// Arguments: --port N, --user NAME:PASSWORD (forms login) and --windows-user
        /// NAME:PASSWORD (Windows login), the last two repeatable.
        /// </summary>
        private static void Main(string[] args)
        {
            var port = 5080;
            var server = new SapiStandIn();
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                var value = args[i + 1];
                var colon = value.IndexOf(':');
                if (args[i] == "--port")
                    port = int.Parse(value);
                else if (args[i] == "--user")
                    server.AddUser(value.Substring(0, colon), value.Substring(colon + 1));
                else if (args[i] == "--windows-user")
                    server.AddWindowsUser(value.Substring(0, colon), value.Substring(colon + 1));
                else
                    throw new ArgumentException("unknown argument '" + args[i] + "'");
            }
            server.Start(port);
            Console.WriteLine(server.Url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
