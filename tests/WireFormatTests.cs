/*
 * Tests the byte form of commands and responses by serializing each one and reading it back with
 * BaseCommand.Deserialize or BaseResponse.Deserialize, which pick the concrete type from the data.
 * One command carries a parameter of each type used, from primitives and lists to CDU, aircraft
 * and flight-control data, and each must come back with its type and values. Callback commands
 * must keep their name and parameters, and each response type must keep its fields. Unsupported
 * parameter types and unknown type codes must throw ApplicationException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using FSConnectorEntities.FlightControls;
using FSConnectorEntities.IO;
using Xunit;

namespace FSConnectorEntities.Tests
{
    public class CommandWireFormatTests
    {
        [Fact]
        public void InvokeMethodCommand_GivesBackEveryParameterType()
        {
            var cdu = CDUData.Default;
            cdu.SetScratchpadText("KJFK", 2, 1);
            // The idents and ATC strings check that string fields of the aircraft data survive
            // alongside its doubles and bool.
            var aircraftData = new FSAircraftData { PitchRad = 0.1, Nav1Ident = "IOKN", Nav2Ident = "JFK", ATCType = "Boeing", ATCModel = "B747-400", IsSlewActive = true, TotalWeightPitchMOI = 12.5 };
            var tablet = new TabletData { BitmapSize = new Size(800, 600), PixelFormat = PixelFormat.Format32bppArgb, BitmapMemoryFootprint = 1920000 };
            var yoke = new FlightControlYokePosition { ElevatorPosition = -120, AileronPosition = 340 };
            var surface = new FlightControlSurfacePosition { ElevatorPosition = 0.25, AileronPosition = -0.5, ElevatorTrimPosition = 0.125 };
            // Twenty-one parameters, one per type, including a list holding an empty string, an
            // enum wrapper with a data word, three data-ref holders and a combination of two
            // override modes.
            var command = new InvokeMethodCommand(MethodName.EnqueuePMDGCommand,
                true, -42, 1L << 40, ulong.MaxValue, 1.5f, Math.PI, "Flaps 5",
                new List<int> { 5, 7 }, new List<string> { "one", "" },
                new EnumWrapper(TFDi_B717_ControlEvents.LEFT_CDU_PERFORMANCE, 536870912u),
                new ConnectionStatus { Connected = true, AircraftSupported = false, StatusText = "Ready" },
                AircraftType.TFDi_B717, new PMDG_NG3_MSFS_DataRef(), new PMDG_B777X_MSFS_DataRef(), new PMDG_B747_DataRef(),
                aircraftData, tablet, cdu, yoke, surface, FlightControlOverrideModes.Elevator | FlightControlOverrideModes.ElevatorTrim);

            var read = Assert.IsType<InvokeMethodCommand>(BaseCommand.Deserialize(command.Serialize()));

            Assert.Equal(MethodName.EnqueuePMDGCommand, read.Method);
            var p = read.Parameters;
            Assert.Equal(21, p.Count);
            // The first seven are compared as boxed objects, so each must come back as the same
            // type, not just the same number: -42 as int, 1L << 40 as long, 1.5f as float.
            Assert.Equal(new object[] { true, -42, 1L << 40, ulong.MaxValue, 1.5f, Math.PI, "Flaps 5" }, p.GetRange(0, 7));
            Assert.Equal(new List<int> { 5, 7 }, p[7]);
            Assert.Equal(new List<string> { "one", "" }, p[8]);
            // EnumWrapper must keep both the enum value and its unsigned data word.
            var wrapper = Assert.IsType<EnumWrapper>(p[9]);
            Assert.Equal(TFDi_B717_ControlEvents.LEFT_CDU_PERFORMANCE, wrapper.Enum);
            Assert.Equal(536870912u, wrapper.Data);
            var status = Assert.IsType<ConnectionStatus>(p[10]);
            Assert.True(status.Connected);
            Assert.False(status.AircraftSupported);
            Assert.Equal("Ready", status.StatusText);
            Assert.Equal(AircraftType.TFDi_B717, p[11]);
            // The data-ref holders are checked only by type, since their Data structs have no
            // fields to compare.
            Assert.IsType<PMDG_NG3_MSFS_DataRef>(p[12]);
            Assert.IsType<PMDG_B777X_MSFS_DataRef>(p[13]);
            Assert.IsType<PMDG_B747_DataRef>(p[14]);
            var readAircraftData = Assert.IsType<FSAircraftData>(p[15]);
            Assert.Equal(0.1, readAircraftData.PitchRad);
            Assert.Equal("IOKN", readAircraftData.Nav1Ident);
            Assert.Equal("JFK", readAircraftData.Nav2Ident);
            Assert.Equal("Boeing", readAircraftData.ATCType);
            Assert.Equal("B747-400", readAircraftData.ATCModel);
            Assert.True(readAircraftData.IsSlewActive);
            Assert.Equal(12.5, readAircraftData.TotalWeightPitchMOI);
            var readTablet = Assert.IsType<TabletData>(p[16]);
            Assert.Equal(new Size(800, 600), readTablet.BitmapSize);
            Assert.Equal(PixelFormat.Format32bppArgb, readTablet.PixelFormat);
            Assert.Equal(1920000, readTablet.BitmapMemoryFootprint);
            // The CDU and the two flight-control positions are compared with Equal against the
            // originals that were sent.
            Assert.Equal(cdu, p[17]);
            Assert.Equal(yoke, p[18]);
            Assert.Equal(surface, p[19]);
            Assert.Equal(FlightControlOverrideModes.Elevator | FlightControlOverrideModes.ElevatorTrim, p[20]);
        }

        [Fact]
        public void InvokeCallbackCommand_GivesBackMethodAndParameters()
        {
            // An AircraftType and a string must also survive in a callback command, which uses its
            // own CallbackName enum.
            var command = new InvokeCallbackCommand(CallbackName.AircraftChanged, AircraftType.MaddogX, "MD-82");

            var read = Assert.IsType<InvokeCallbackCommand>(BaseCommand.Deserialize(command.Serialize()));

            Assert.Equal(CallbackName.AircraftChanged, read.Method);
            Assert.Equal(new object[] { AircraftType.MaddogX, "MD-82" }, read.Parameters);
        }

        [Fact]
        public void UnsupportedParameterAndUnknownCommandType_Throw()
        {
            // DateTime is not a supported parameter type, so serializing this command throws.
            var parameter = Assert.Throws<ApplicationException>(() => new InvokeMethodCommand(MethodName.ShowText, DateTime.Now).Serialize());
            Assert.StartsWith("Unsupported type in InvokeMethodCommand", parameter.Message);

            // Four bytes holding 99 name a command type that does not exist.
            var command = Assert.Throws<ApplicationException>(() => BaseCommand.Deserialize(BitConverter.GetBytes(99)));
            Assert.StartsWith("Unsupported BaseCommand Type", command.Message);
        }
    }

    public class ResponseWireFormatTests
    {
        /// <summary>
        /// Serializes a response, reads it back and asserts that it comes back as type T.
        /// </summary>
        static T RoundTrip<T>(BaseResponse response)
        {
            return Assert.IsType<T>(BaseResponse.Deserialize(response.Serialize()));
        }

        [Fact]
        public void EveryResponseType_ComesBackWithItsFields()
        {
            // Only the type is checked for StandardResponse.
            Assert.Equal(ResponseType.StandardResponse, RoundTrip<StandardResponse>(new StandardResponse()).ResponseType);

            var initialization = RoundTrip<InitializationResponse>(new InitializationResponse(false, true));
            Assert.False(initialization.Succeeded);
            Assert.True(initialization.IsDllMissing);

            Assert.True(RoundTrip<SucceededResponse>(new SucceededResponse(true)).Succeeded);
            Assert.True(RoundTrip<CanProcessQueueResponse>(new CanProcessQueueResponse(true)).CanProcessQueue);

            // The message log must keep its strings and their order.
            var tryConnect = RoundTrip<TryConnectResponse>(new TryConnectResponse(true, true, new List<string> { "SimConnect opened", "Aircraft found" }));
            Assert.True(tryConnect.Succeeded);
            Assert.True(tryConnect.EncounteredCOMException);
            Assert.Equal(new List<string> { "SimConnect opened", "Aircraft found" }, tryConnect.MessageLog);

            var status = RoundTrip<GetStatusResponse>(new GetStatusResponse(new ConnectionStatus { Connected = false, AircraftSupported = true, StatusText = "Waiting" })).Status;
            Assert.False(status.Connected);
            Assert.True(status.AircraftSupported);
            Assert.Equal("Waiting", status.StatusText);

            Assert.Equal(AircraftType.MJC8_Q400, RoundTrip<GetAircraftTypeResponse>(new GetAircraftTypeResponse(AircraftType.MJC8_Q400)).AircraftType);

            var dispatch = RoundTrip<ReceiveDispatchResponse>(new ReceiveDispatchResponse(false, true));
            Assert.False(dispatch.Succeeded);
            Assert.True(dispatch.EncounteredCOMException);

            var yoke = new FlightControlYokePosition { ElevatorPosition = 16383, AileronPosition = -16384 };
            var surface = new FlightControlSurfacePosition { ElevatorPosition = 0.75, AileronPosition = -0.25, ElevatorTrimPosition = 0.5 };
            // The integer yoke positions and fractional surface positions must come back equal to
            // what was sent.
            var controls = RoundTrip<GetFlightControlsResponse>(new GetFlightControlsResponse(yoke, surface));
            Assert.Equal(yoke, controls.FlightControlYokePosition);
            Assert.Equal(surface, controls.FlightControlSurfacePosition);

            // Both strings of the error response must survive the round trip.
            var error = RoundTrip<ErrorResponse>(new ErrorResponse { ErrorMessage = "Sim lost", StackTrace = "at Host.Run()" });
            Assert.Equal("Sim lost", error.ErrorMessage);
            Assert.Equal("at Host.Run()", error.StackTrace);
        }

        [Fact]
        public void UnknownResponseType_Throws()
        {
            // As with commands, a leading 99 names no response type.
            var exception = Assert.Throws<ApplicationException>(() => BaseResponse.Deserialize(BitConverter.GetBytes(99)));
            Assert.StartsWith("Unsupported BaseResponse Type", exception.Message);
        }
    }
}
