/*
 * Checks that each of the three mode names yields a connector that can log in to the SapiStandIn
 * server as admin. It also checks that GetConnectorFor throws InvalidOperationException for a bad
 * mode or assembly name.
 */
using System;
using Norvivia.C4.SimpleInterfaces;
using Xunit;
using Connectors = Norvivia.C4.ConnectorsConfiguration.ConnectorsConfiguration;

namespace Norvivia.C4.Tests
{
    public class ConnectorsConfigurationTests : StandInTest
    {
        [Theory]
        [InlineData("RestClient")]
        [InlineData("IsConnectorLocal")]
        [InlineData("IsConnectorRemote")]
        public void ModeGivesWorkingConnector(string mode)
        {
            var connector = CreateConnector(mode);

            Assert.Equal(ConnectionResult.Ok, connector.Connect(Url, "admin", "secret", out _));
        }

        [Fact]
        public void UnknownModeLastLinkAndAbsentAssemblyFail()
        {
            // Only message fragments are matched, so the wording around the quoted names can vary
            // without failing the test.
            Assert.Contains("'NoSuchMode' not found", Assert.Throws<InvalidOperationException>(() => Connectors.GetConnectorFor("", "NoSuchMode")).Message);
            Assert.Contains("'Norvivia.C4.SqlConnector' not found",
                Assert.Throws<InvalidOperationException>(() => Connectors.GetConnectorFor("Norvivia.C4.SqlConnector", "StandardServer")).Message);
            Assert.Contains("unable to create type", Assert.Throws<InvalidOperationException>(() => Connectors.GetConnectorFor("", "TcpClient")).Message);
        }
    }
}
