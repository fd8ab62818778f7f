/*
 * Serializable enumerations label messages: which callback or method is targeted, whether a
 * command invokes a method or a callback, and which kind of response is returned. Because they are
 * serializable and numbered, their integer values are what identify each choice.
 */
using System;

namespace FSConnectorEntities.IO
{
    [Serializable]
    public enum CallbackName
    {
        /// <summary>
        /// Numbering starts at 1 and later members count up implicitly, so inserting or reordering
        /// a member shifts every following value, and a default 0 matches no member.
        /// </summary>
        ResetData = 1,
        SetStateData_B737NG3,
        SetCDUData_NGX,
        AircraftChanged,
        SetCDUData_B777X,
        SetStateData_B777X,
        SetCDUData_B747,
        SetStateData_B747,
        SetCDULData_MaddogX,
        SetCDURData_MaddogX,
        SetPMSData_MaddogX,
        SetCDULData_ASCRJ,
        SetCDURData_ASCRJ,
        SetDaveData_ASCRJ,
        SetCDULData_TFDi_B717,
        SetCDURData_TFDi_B717,
        SetCDULData_TFDi_MD11,
        SetCDUCData_TFDi_MD11,
        SetCDURData_TFDi_MD11,
        ReceiveAircraftData,
        ReceiveRawAircraftData,
        PauseChanged,
        LogMessage
    }

    [Serializable]
    public enum CommandType
    {
        InvokeMethod = 1,
        InvokeCallback
    }

    [Serializable]
    public enum MethodName
    {
        InitializeCommunicationChannel = 1,
        KeepAlive,
        TestCallback,
        EnqueueWaitCommand,
        EnqueuePMDGCommand,
        EnqueueMaddogXCommand,
        EnqueueASCRJCDUCommand,
        EnqueueASCRJTabletCommand,
        EnqueueTFDi_717_Command,
        EnqueueTFDi_MD11_Command,
        CanProcessCommandQueue,
        TryConnect,
        GetStatus,
        GetAircraftType,
        ShowText,
        SimConnectInit,
        ProcessSingleCommand,
        ReceiveDispatch,

        GetControlPositions,
        SetControlPositions,
        SetOverrideModes,
    }

    [Serializable]
    public enum ResponseType
    {
        /// <summary>
        /// Zero is named here, so a default ResponseType reads as Uninitialized, unlike the other
        /// enums here, which start at 1.
        /// </summary>
        Uninitialized = 0,
        StandardResponse = 1,
        ErrorResponse,
        InitializationResponse,
        SucceededResponse,
        CanProcessQueueResponse,
        TryConnectResponse,
        GetStatusResponse,
        GetAircraftTypeResponse,
        ReceiveDispatchResponse,

        GetFlightControls,
    }
}
