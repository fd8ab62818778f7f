/*
 * Runs a host and a tool CommandServer in one process on the two FSConnectorConstants names given
 * in swapped order. The tool invokes ShowText with the command-line words. The host's handler
 * writes that text into a default CDU's scratchpad, sends the CDU back to the tool as a callback,
 * and then answers. The tool's handler prints the scratchpad row. A second call, GetStatus,
 * returns the host's status response, and the tool prints it.
 */
using System;
using System.Linq;
using FSConnectorEntities.IO;

namespace FSConnectorEntities.Example
{
    /// <summary>
    /// Both sides of the command channel in one process: the tool sends ShowText and GetStatus, and
    /// the host writes the text on a CDU scratchpad and calls the tool back with that display.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            // Every argument, joined by single spaces, becomes the text the host puts on the
            // scratchpad.
            var text = string.Join(" ", args);

            using (var host = new CommandServer(FSConnectorConstants.aviaServerFSProxyCommandServerName, FSConnectorConstants.aviaServerCommandServerName))
            using (var tool = new CommandServer(FSConnectorConstants.aviaServerCommandServerName, FSConnectorConstants.aviaServerFSProxyCommandServerName))
            {
                host.CommandReceived += (sender, e) =>
                {
                    // The cast assumes the host only ever receives InvokeMethodCommands. A method
                    // other than ShowText or GetStatus leaves e.Response unset, which the channel
                    // answers with a StandardResponse.
                    var command = (InvokeMethodCommand)e.Command;
                    if (command.Method == MethodName.ShowText)
                    {
                        var cdu = CDUData.Default;
                        cdu.SetScratchpadText((string)command.Parameters[0]);
                        // The callback goes out inside the handler, before ShowText is answered.
                        // So the tool prints the scratchpad while its own SendCommand is still
                        // waiting.
                        host.SendCommand(new InvokeCallbackCommand(CallbackName.SetCDULData_TFDi_B717, cdu));
                        e.Response = new SucceededResponse(true);
                    }
                    else if (command.Method == MethodName.GetStatus)
                    {
                        // No simulator runs here, so the host reports no connection.
                        e.Response = new GetStatusResponse(new ConnectionStatus { Connected = false, StatusText = "No simulator" });
                    }
                };

                tool.CommandReceived += (sender, e) =>
                {
                    var cdu = (CDUData)((InvokeCallbackCommand)e.Command).Parameters[0];
                    // Cells are column-major: column c, row r is at c * RowCount + r, so row
                    // RowCount - 1 is the scratchpad. On the default 14-by-24 display, column 0
                    // maps to cell 13 and column 1 to cell 27.
                    var scratchpad = Enumerable.Range(0, cdu.ColumnCount).Select(col => (char)cdu.Cells[col * cdu.RowCount + cdu.RowCount - 1].Symbol);
                    Console.WriteLine("Scratchpad: " + new string(scratchpad.ToArray()));
                    e.Response = new SucceededResponse(true);
                };

                // The 2.0f parameter is sent, but the host's handler reads only the first
                // parameter.
                tool.SendCommand(new InvokeMethodCommand(MethodName.ShowText, text, 2.0f));

                // The cast relies on the host's GetStatus branch answering with a
                // GetStatusResponse.
                var status = ((GetStatusResponse)tool.SendCommand(new InvokeMethodCommand(MethodName.GetStatus))).Status;
                Console.WriteLine("Connected: " + status.Connected + ", " + status.StatusText);
            }
        }
    }
}
