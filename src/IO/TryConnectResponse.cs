/*
 * Returns a connection attempt's result, a COM-exception flag and its message log as a response,
 * serialized by hand into a byte layout that Deserialize reads back field by field.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FSConnectorEntities.IO
{
    [System.Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public class TryConnectResponse : BaseResponse
    {
        public bool Succeeded { get; private set; }
        public bool EncounteredCOMException { get; private set; }
        /// <summary>
        /// Holds the same list instance the constructor was given, not a copy.
        /// </summary>
        public List<string> MessageLog { get; private set; }

        private TryConnectResponse() : base()
        {
            this.ResponseType = ResponseType.TryConnectResponse;
        }

        public TryConnectResponse(bool succeeded, bool encounteredCOMException, List<string> messageLog) : this()
        {
            this.Succeeded = succeeded;
            this.EncounteredCOMException = encounteredCOMException;
            this.MessageLog = messageLog;
        }

        /// <summary>
        /// Writes a 4-byte type and one byte per flag, then the segments SerializeListOfString
        /// produces for the log, so the log begins at offset 6.
        /// </summary>
        public override byte[] Serialize()
        {
            List<byte[]> serializedObject = new List<byte[]>()
            {
                BitConverter.GetBytes((int)this.ResponseType),
                BitConverter.GetBytes(this.Succeeded),
                BitConverter.GetBytes(this.EncounteredCOMException)
            };
            // Appends the log's segments after the fixed header so they keep their order in the
            // flattened output.
            serializedObject.AddRange
            (
                SerializationHelper.SerializeListOfString(this.MessageLog)
            );

            byte[] result = new byte[serializedObject.Sum(buff => buff.Length)];
            int destinationIndex = 0;

            foreach (byte[] buffer in serializedObject)
            {
                Array.Copy(buffer, 0, result, destinationIndex, buffer.Length);
                destinationIndex += buffer.Length;
            }

            return result;
        }

        public static TryConnectResponse Deserialize(byte[] data)
        {
            // Reads the flags at offsets 4 and 5 without checking the type header, then lets
            // DeserializeListOfString consume the rest from offset 6 onward.
            int lastIndex = sizeof(int);
            bool succeeded = BitConverter.ToBoolean(data, lastIndex);
            lastIndex += 1;
            bool encounteredCOMException = BitConverter.ToBoolean(data, lastIndex);
            lastIndex += 1;
            List<string> messageLog = SerializationHelper.DeserializeListOfString(data, ref lastIndex);

            return new TryConnectResponse(succeeded, encounteredCOMException, messageLog);
        }
    }
}
