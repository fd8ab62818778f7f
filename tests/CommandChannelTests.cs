/*
 * Tests CommandServer pairs on named channels: one side opens as host and the other as tool, with
 * the same two names in swapped order. SendCommand on one side raises CommandReceived on the other
 * and returns whatever response that handler set. The first class covers a plain call, a callback
 * sent from inside the host's handler, and the StandardResponse given when a handler sets nothing.
 * The second class covers a throwing handler, a response with no valid type, a reply after the
 * timeout, both sides sending at once, and a counterpart that has gone away.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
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
        /// <summary>
        /// OpenHost and OpenTool pass the same two names in opposite order, and every test here
        /// opens one of each.
        /// </summary>
        static CommandServer OpenHost()
        {
            return new CommandServer(FSConnectorConstants.aviaServerFSProxyCommandServerName, FSConnectorConstants.aviaServerCommandServerName);
        }

        static CommandServer OpenTool()
        {
            return new CommandServer(FSConnectorConstants.aviaServerCommandServerName, FSConnectorConstants.aviaServerFSProxyCommandServerName);
        }

        [Fact]
        public void GetStatus_ComesBackFromTheHostSide()
        {
            using (var host = OpenHost())
            using (var tool = OpenTool())
            {
                host.CommandReceived += (s, e) =>
                {
                    // Only GetStatus gets a response, and it is the only command the tool sends in
                    // this test.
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

        [Fact]
        public void TestCallback_HostCallsTheToolBackWhileHandlingTheCall()
        {
            using (var host = OpenHost())
            using (var tool = OpenTool())
            {
                InvokeMethodCommand received = null;
                host.CommandReceived += (s, e) =>
                {
                    received = (InvokeMethodCommand)e.Command;
                    // The host sends its callback and waits for the tool's answer before setting
                    // its own response. So the tool's handler runs while the tool's SendCommand is
                    // still blocked.
                    var callbackResponse = host.SendCommand(new InvokeCallbackCommand(CallbackName.LogMessage, "ping", 7));
                    // The tool's answer becomes the host's answer, so the asserted Succeeded value
                    // travelled in both directions.
                    e.Response = new SucceededResponse(((SucceededResponse)callbackResponse).Succeeded);
                };
                InvokeCallbackCommand callback = null;
                tool.CommandReceived += (s, e) =>
                {
                    callback = (InvokeCallbackCommand)e.Command;
                    e.Response = new SucceededResponse(true);
                };

                var response = tool.SendCommand(new InvokeMethodCommand(MethodName.TestCallback, 3.5f));

                Assert.True(Assert.IsType<SucceededResponse>(response).Succeeded);
                Assert.Equal(MethodName.TestCallback, received.Method);
                // Parameters come back as their original types and in order: the float stays a
                // float, and the string and int arrive in that order.
                Assert.Equal(new object[] { 3.5f }, received.Parameters);
                Assert.Equal(CallbackName.LogMessage, callback.Method);
                Assert.Equal(new object[] { "ping", 7 }, callback.Parameters);
            }
        }

        [Fact]
        public void NoResponseSet_GivesStandardResponse()
        {
            using (var host = OpenHost())
            using (var tool = OpenTool())
            {
                // The empty handler leaves e.Response unset, and the sender must still get an
                // answer rather than time out.
                host.CommandReceived += (s, e) => { };

                Assert.IsType<StandardResponse>(tool.SendCommand(new InvokeMethodCommand(MethodName.KeepAlive)));
            }
        }
    }

    /// <summary>
    /// Error paths of the channel, each on names of its own.
    /// </summary>
    public class CommandChannelErrorTests
    {
        /// <summary>
        /// This response class sets no ResponseType of its own, so it is used to make the sending
        /// side refuse the reply.
        /// </summary>
        class UntypedResponse : BaseResponse
        {
        }

        [Fact]
        public void HandlerThatThrows_ReachesTheSenderAndOnException()
        {
            // Each error test opens its channels on its own names, so it cannot collide with the
            // FSConnectorConstants channels or with the other tests.
            using (var host = new CommandServer("ThrowHost", "ThrowTool"))
            using (var tool = new CommandServer("ThrowTool", "ThrowHost"))
            {
                Exception reported = null;
                host.OnException += (s, e) => reported = e;
                host.CommandReceived += (s, e) => { throw new InvalidOperationException("No simulator"); };

                // The handler's InvalidOperationException reaches the sender as an
                // ApplicationException whose message starts with the original text, and the host
                // also passes the original exception to its OnException handlers.
                var exception = Assert.Throws<ApplicationException>(() => tool.SendCommand(new InvokeMethodCommand(MethodName.TryConnect)));

                Assert.StartsWith("No simulator", exception.Message);
                Assert.IsType<InvalidOperationException>(reported);
            }
        }

        [Fact]
        public void ResponseWithoutResponseType_IsRefused()
        {
            using (var host = new CommandServer("UntypedHost", "UntypedTool"))
            using (var tool = new CommandServer("UntypedTool", "UntypedHost"))
            {
                host.CommandReceived += (s, e) => e.Response = new UntypedResponse();

                var exception = Assert.Throws<ApplicationException>(() => tool.SendCommand(new InvokeMethodCommand(MethodName.GetStatus)));

                Assert.StartsWith("Invalid ResponseType on Object", exception.Message);
            }
        }

        [Fact]
        public void ReplyAfterTheTimeout_IsNotTakenForTheNextResponse()
        {
            using (var host = new CommandServer("LateHost", "LateTool"))
            using (var tool = new CommandServer("LateTool", "LateHost"))
            using (var gate = new ManualResetEventSlim())
            {
                host.CommandReceived += (s, e) =>
                {
                    if (((InvokeMethodCommand)e.Command).Method == MethodName.TryConnect)
                    {
                        // TryConnect blocks until the test opens the gate, which happens only
                        // after the tool has given up, so its reply arrives late.
                        gate.Wait();
                        e.Response = new SucceededResponse(false);
                    }
                    else
                    {
                        // Slow enough that a stale reply, if taken, is read before this one.
                        Thread.Sleep(50);
                        e.Response = new GetStatusResponse(new ConnectionStatus { StatusText = "No simulator" });
                    }
                };
                tool.CommandResponseTimeOut = 200;
                // The TryConnect call must fail by timing out, since the gate is still shut while
                // the call waits.
                Assert.Throws<ApplicationException>(() => tool.SendCommand(new InvokeMethodCommand(MethodName.TryConnect)));
                gate.Set();
                // The 300 pause lets the late SucceededResponse(false) arrive before the next
                // call. A channel that took the first reply it saw would hand that reply to
                // GetStatus and fail the type check.
                Thread.Sleep(300);

                var response = tool.SendCommand(new InvokeMethodCommand(MethodName.GetStatus));

                Assert.Equal("No simulator", Assert.IsType<GetStatusResponse>(response).Status.StatusText);
            }
        }

        [Fact]
        public async Task BothSidesSendingAtOnce_EachGetsItsOwnResponse()
        {
            using (var host = new CommandServer("BusyHost", "BusyTool"))
            using (var tool = new CommandServer("BusyTool", "BusyHost"))
            {
                host.CommandReceived += (s, e) => e.Response = new SucceededResponse(true);
                tool.CommandReceived += (s, e) => e.Response = new GetStatusResponse(new ConnectionStatus { StatusText = "tool" });
                // Both timeouts are raised to 2000 for the 600 round trips running at the same
                // time.
                host.CommandResponseTimeOut = tool.CommandResponseTimeOut = 2000;

                // Host callbacks run on a pool thread while the tool sends KeepAlive on the test
                // thread. Each side must get its counterpart's response type, which shows
                // responses never cross between the two directions.
                var callbacks = Task.Run(() =>
                {
                    for (int i = 0; i < 300; i++)
                    {
                        Assert.IsType<GetStatusResponse>(host.SendCommand(new InvokeCallbackCommand(CallbackName.LogMessage, "ping")));
                    }
                });
                for (int i = 0; i < 300; i++)
                {
                    Assert.IsType<SucceededResponse>(tool.SendCommand(new InvokeMethodCommand(MethodName.KeepAlive)));
                }
                await callbacks;
            }
        }

        [Fact]
        public void WithNoCounterpart_SendCommandTimesOut()
        {
            // The host sits outside a using block because the test disposes it by hand partway
            // through.
            var host = new CommandServer("GoneHost", "GoneTool");
            using (var tool = new CommandServer("GoneTool", "GoneHost"))
            {
                host.CommandReceived += (s, e) => e.Response = new SucceededResponse(true);
                tool.CommandResponseTimeOut = 200;
                // A first successful call proves the pair works before the host goes away.
                Assert.IsType<SucceededResponse>(tool.SendCommand(new InvokeMethodCommand(MethodName.KeepAlive)));

                host.Dispose();

                // With no one left to answer, the call must give up after the 200 timeout with
                // exactly this message.
                var exception = Assert.Throws<ApplicationException>(() => tool.SendCommand(new InvokeMethodCommand(MethodName.KeepAlive)));
                Assert.Equal("No response in SendCommand!", exception.Message);
            }
        }
    }
}
