using System;
using System.Collections.Generic;
using FSConnectorEntities.IO;
using FSConnectorEntities.FlightControls;

namespace FSConnectorEntities
{
    /// <summary>
    /// The supported aircraft. None = 0 is the value when nothing is matched, and later members are
    /// numbered by position, so add new ones only at the end.
    /// </summary>
    public enum AircraftType
    {
        None = 0,
        PMDG_B737_NGX,
        PMDG_B737_NG3,
        PMDG_777X,
        PMDG_777X_MSFS,
        PMDG_747,
        MaddogX,
        ASCRJ,
        ASCRJPro,
        TFDi_B717,
        QW_787,
        QW_787HD,
        AS_A320_Pro,
        AS_A330_Pro,
        MJC8_Q400,
        FSL_A320,
        TFDi_MD11,
        iFly737Max,
    }

    /// <summary>
    /// Contract between the tool and the host that drives the simulator connection and the aircraft
    /// command queue.
    /// </summary>
    public interface IFSConnector
    {
        #region Interface Maintenance
        /// <summary>
        /// Initializes StateSimConnector and the associated Host, allowing it to, accept client
        /// connections, perform SimConnect functions, and enqueue commands
        /// </summary>
        /// <returns>True if initalization succeeded, false otherwise</returns>
        bool InitializeConnector(int parentProcessId, out bool simConnectDLLIsMissing);

        /// <summary>
        /// Async method - Should be called on regular basis so that StateSimConnector
        /// can re-establish connection with the sim if necessary
        /// </summary>
        bool KeepAlive();

        /// <summary>
        /// Returns whether the callback round trip worked.
        /// </summary>
        bool TestCallback();

        /// <summary>
        /// Will not block or do any waiting until all previously issued commands have finished.
        /// It simply enqueues another Wait command right after the last one in the list, and will
        /// execute when it reaches it.
        /// </summary>
        void EnqueueWaitCommand(int sleepTime);
        #endregion

        #region Aircraft Interactions
        /// <summary>
        /// Enqueues a command to be sent to the aircraft to move a PMDG control
        /// </summary>
        /// <param name="eventData">The Event Data that holds the information on the event or signal to be sent</param>
        void EnqueuePMDGCommand(EnumWrapper eventData);

        /// <summary>
        /// Enqueues a command to be sent to the aircraft to move a MaddogX control
        /// </summary>
        /// <param name="controlCode">The code of the control to be moved</param>
        void EnqueueMaddogXCommand(UInt64 controlCode);

        /// <summary>
        /// isLeftCDU selects which of the two CDUs receives the key.
        /// </summary>
        void EnqueueASCRJCDUCommand(int controlCode, bool isLeftCDU);

        /// <summary>
        /// The tablet is driven by screen coordinates rather than key codes.
        /// </summary>
        void EnqueueASCRJTabletCommand(int mouseX, int mouseY);

        /// <summary>
        /// Enqueues a command to be sent to the aircraft to move a control in the TFDi Design 717
        /// </summary>
        void EnqueueTFDi_717_Command(EnumWrapper eventData);

        void EnqueueTFDi_MD11_Command(EnumWrapper eventData);

        /// <summary>
        /// Returns true if the Host is able to process the command queue
        /// </summary>
        bool CanProcessCommandQueue();

        /// <summary>
        /// Asynchronously tries to establish a Simconnect ClientAPI connection with an aircraft, if available
        /// </summary>
        /// <returns>True if connection was successful, false if not</returns>
        bool TryConnect(List<string> messageLog, out bool encounteredCOMException);

        /// <summary>
        /// Returns the same data that GetStatusResponse carries.
        /// </summary>
        ConnectionStatus GetStatus();

        AircraftType GetAircraftType();

        /// <summary>
        /// delay is a float, unlike the int sleepTime used by EnqueueWaitCommand.
        /// </summary>
        bool ShowText(string text, float delay);
        #endregion

        #region FSConnector Host Communication
        //This is public for the internal class to access it and start a simconnect connection from the new thread.
        void SimConnectInit();

        /// <summary>
        /// Asynchronously handles a single aircraft command in the head of the queue and removes it from the queue afterwards,
        /// unless it is a callback-related Update method and it has not returned yet
        /// </summary>
        /// <returns>True if another delegate is needed afterwards, false otherwise</returns>
        bool ProcessSingleCommand();

        /// <summary>
        /// Asynchronously tells SimConnect to call the next callback. Shold be called continuously in order for Sim Connector
        /// to operate properly
        /// </summary>
        /// <returns>True when the next callback was received, false if not</returns>
        bool ReceiveDispatch(out bool encounteredCOMException);

        /// <summary>
        /// Both positions are returned together, matching GetFlightControlsResponse.
        /// </summary>
        void GetFlightControlPositions(out FlightControlYokePosition yokePosition, out FlightControlSurfacePosition surfacePosition);

        /// <summary>
        /// overrideModes governs how the given positions are applied.
        /// </summary>
        void SetFlightControlPositions(FlightControlYokePosition yokePosition, FlightControlSurfacePosition surfacePosition, FlightControlOverrideModes overrideModes);
        #endregion
    }
}
