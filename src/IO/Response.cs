/*
 * Defines the response objects and their byte form. Deserialize expects the first four bytes to
 * hold the ResponseType and uses it to choose the concrete type. Most types are then marshalled
 * whole from offset 0 as a fixed layout, while three of them decode through their own Deserialize.
 * Each concrete constructor sets ResponseType, so that value is what lands at offset 0 when the
 * object is serialized.
 */
using System;
using System.Runtime.InteropServices;

namespace FSConnectorEntities.IO
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public abstract class BaseResponse
    {
        public ResponseType ResponseType { get; protected set; }

        public static BaseResponse Deserialize(byte[] data)
        {
            // Offset 0 holds the base-class backing field for ResponseType, because sequential
            // layout places base fields before derived ones.
            var responseType = (ResponseType)BitConverter.ToInt32(data, 0);
            switch (responseType)
            {
                case ResponseType.StandardResponse:
                    // The buffer is read from offset 0, so the type id is consumed again as the
                    // structure's first field rather than skipped.
                    return SerializationHelper.DeserializeStructAs<StandardResponse>(data);
                case ResponseType.InitializationResponse:
                    return SerializationHelper.DeserializeStructAs<InitializationResponse>(data);
                case ResponseType.SucceededResponse:
                    return SerializationHelper.DeserializeStructAs<SucceededResponse>(data); 
                case ResponseType.CanProcessQueueResponse:
                    return SerializationHelper.DeserializeStructAs<CanProcessQueueResponse>(data);
                case ResponseType.TryConnectResponse:
                    // These types are not decoded by a plain structure copy here. Their own
                    // Deserialize methods read the buffer.
                    return TryConnectResponse.Deserialize(data);
                case ResponseType.GetStatusResponse:
                    return GetStatusResponse.Deserialize(data);
                case ResponseType.GetAircraftTypeResponse:
                    return SerializationHelper.DeserializeStructAs<GetAircraftTypeResponse>(data);
                case ResponseType.ReceiveDispatchResponse:
                    return SerializationHelper.DeserializeStructAs<ReceiveDispatchResponse>(data);
                case ResponseType.GetFlightControls:
                    return SerializationHelper.DeserializeStructAs<GetFlightControlsResponse>(data);
                case ResponseType.ErrorResponse:
                    return ErrorResponse.Deserialize(data);
                default:
                    throw new ApplicationException("Unsupported BaseResponse Type: " + responseType.ToString());
            }
        }

        public virtual byte[] Serialize()
        {
            // Marshals the whole object. A bool field is marshalled as a 4-byte Win32 BOOL, so
            // InitializationResponse comes to 4 + 4 + 4 = 12 bytes and SucceededResponse to 8.
            // Bool parameters, by contrast, take 1 byte.
            return SerializationHelper.SerializeAsStruct(this);
        }

        protected BaseResponse()
        {
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class StandardResponse : BaseResponse
    {
        public StandardResponse()
        {
            this.ResponseType = ResponseType.StandardResponse;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class InitializationResponse : BaseResponse
    {
        public bool Succeeded { get; private set; }
        public bool IsDllMissing { get; private set; }

        /// <summary>
        /// Chained by the public constructor, so ResponseType is set before the flags are assigned.
        /// </summary>
        private InitializationResponse() 
        {
            this.ResponseType = ResponseType.InitializationResponse;
        }
        
        public InitializationResponse(bool succeeded, bool isDllMissing) : this()
        {
            this.Succeeded = succeeded;
            this.IsDllMissing = isDllMissing;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SucceededResponse : BaseResponse
    {
        public bool Succeeded { get; private set; }

        private SucceededResponse()
        {
            this.ResponseType = ResponseType.SucceededResponse;
        }

        public SucceededResponse(bool succeeded) : this()
        {
            this.Succeeded = succeeded;
        }
    }
}
