/*
 * Logs in through both the forms and the Windows route of the SapiStandIn server, and checks the
 * ConnectionResult expected for each answer.
 */
using System;
using Norvivia.C4.SimpleInterfaces;
using Xunit;

namespace Norvivia.C4.Tests
{
    public class LoginTests : StandInTest
    {
        [Fact]
        public void FormsAndWindowsLoginsAnswerTheirResults()
        {
            Assert.Equal(ConnectionResult.Ok, CreateConnector().Connect(Url, "admin", "secret", out var sessionToken));
            Assert.NotEmpty(sessionToken);
            // The server answers a wrong forms hash with status 200 and an empty string, which is
            // expected to come out as Unauthorized.
            Assert.Equal(ConnectionResult.Unauthorized, CreateConnector().Connect(Url, "admin", "wrong", out _));
            Assert.Equal(ConnectionResult.Ok, CreateConnector().Connect(Url, "operator", "secret", out var windowsToken));
            Assert.NotEmpty(windowsToken);
            // The server answers a wrong Windows password with status 403.
            Assert.Equal(ConnectionResult.Forbidden, CreateConnector().Connect(Url, "operator", "wrong", out _));
            // FreePort releases its port before returning, so nothing listens at this address.
            Assert.Equal(ConnectionResult.ServerIsNotRunning, CreateConnector().Connect(new Uri($"http://127.0.0.1:{FreePort()}"), "admin", "secret", out _));
        }
    }
}
