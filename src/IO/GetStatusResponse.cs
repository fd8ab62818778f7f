/*
 * Reports the connection status as a response with a custom byte layout, written by Serialize and
 * read back by Deserialize in the same field order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace FSConnectorEntities.IO
{
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public class GetStatusResponse : BaseResponse
    {
        public ConnectionStatus Status { get; private set; }

        private GetStatusResponse() : base()
        {
            this.ResponseType = ResponseType.GetStatusResponse;
        }

        public GetStatusResponse(ConnectionStatus status) : this()
        {
            this.Status = status;
        }

        /// <summary>
        /// Layout is a 4-byte response type, 1 byte each for AircraftSupported and Connected, then
        /// the status text, so a status with text T yields 6 bytes plus the encoded T.
        /// </summary>
        public override byte[] Serialize()
        {
            List<byte[]> serializedObject = new List<byte[]>()
            {
                BitConverter.GetBytes((int)this.ResponseType),
                BitConverter.GetBytes(this.Status.AircraftSupported),
                BitConverter.GetBytes(this.Status.Connected),
                SerializationHelper.SerializeString(this.Status.StatusText)
            };

            // Sizes the output to the sum of all parts so the copy loop fills it exactly.
            byte[] result = new byte[serializedObject.Sum(buff => buff.Length)];
            int destinationIndex = 0;

            foreach (byte[] buffer in serializedObject)
            {
                Array.Copy(buffer, 0, result, destinationIndex, buffer.Length);
                destinationIndex += buffer.Length;
            }

            return result;
        }

        public static GetStatusResponse Deserialize(byte[] data)
        {
            // Skips the type header without checking it; the two flags sit at offsets 4 and 5, and
            // the text starts at 6.
            int lastIndex = sizeof(int);
            ConnectionStatus status = new ConnectionStatus()
            {
                AircraftSupported = BitConverter.ToBoolean(data, lastIndex)
            };
            lastIndex += 1;
            status.Connected = BitConverter.ToBoolean(data, lastIndex);
            lastIndex += 1;
            status.StatusText = SerializationHelper.DeserializeString(data, ref lastIndex);

            return new GetStatusResponse(status);
        }
    }
}
