using FSConnectorEntities;
using FSConnectorEntities.IO;
using Xunit;

namespace FSConnectorEntities.Tests
{
    /// <summary>
    /// Channel tests on the FSConnectorConstants names. Under Mono those names are process-wide,
    /// so these tests stay in this one class, which xunit runs one test at a time.
    /// </summary>
    public class CommandChannelTests
    {
        [Fact]
        public void GetStatus_ComesBackFromTheHostSide()
        {
            using (var host = new CommandServer(FSConnectorConstants.aviaServerCommandServerName, FSConnectorConstants.aviaServerFSProxyCommandServerName))
            using (var tool = new CommandServer(FSConnectorConstants.aviaServerFSProxyCommandServerName, FSConnectorConstants.aviaServerCommandServerName))
            {
                host.CommandReceived += (s, e) =>
                {
                    if (((InvokeMethodCommand)e.Command).Method == MethodName.GetStatus)
                    {
                        e.Response = new GetStatusResponse(new ConnectionStatus { Connected = true, AircraftSupported = true, StatusText = "Connected to PMDG 747" });
                    }
                };

                var response = Assert.IsType<GetStatusResponse>(tool.SendCommand(new InvokeMethodCommand(MethodName.GetStatus)));

                Assert.True(response.Status.Connected);
                Assert.True(response.Status.AircraftSupported);
                Assert.Equal("Connected to PMDG 747", response.Status.StatusText);
            }
        }
    }
}
