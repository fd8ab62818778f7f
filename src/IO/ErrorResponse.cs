/*
 * Carries an error message and stack trace as a response with a hand-written byte layout: a 4-byte
 * response type followed by the two strings, which Deserialize reads back in the same order.
 */
using System;
using System.Text;

namespace FSConnectorEntities.IO
{
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public class ErrorResponse : BaseResponse
    {
        public string ErrorMessage { get; set; }
        public string StackTrace { get; set; }

        public ErrorResponse() : base()
        {
            this.ResponseType = ResponseType.ErrorResponse;
        }

        /// <summary>
        /// BitConverter writes the type in the machine's byte order, so both ends must share
        /// endianness; the order of the strings here must match Deserialize.
        /// </summary>
        public override byte[] Serialize()
        {
            byte[] responseType = BitConverter.GetBytes((int)ResponseType);
            byte[] errorMessage = SerializationHelper.SerializeString(ErrorMessage);
            byte[] stackTrace = SerializationHelper.SerializeString(StackTrace);

            byte[] result = new byte[responseType.Length + errorMessage.Length + stackTrace.Length];
            int destinationIndex = 0;

            Array.Copy(responseType, 0, result, destinationIndex, responseType.Length);
            destinationIndex += responseType.Length;
            Array.Copy(errorMessage, 0, result, destinationIndex, errorMessage.Length);
            destinationIndex += errorMessage.Length;
            Array.Copy(stackTrace, 0, result, destinationIndex, stackTrace.Length);
            destinationIndex += stackTrace.Length;

            return result;
        }

        public static ErrorResponse Deserialize(byte[] data)
        {
            // Starts past the 4-byte type header without checking it; each DeserializeString call
            // advances lastIndex to where the next field begins.
            int lastIndex = sizeof(int);

            return new ErrorResponse()
            {
                ErrorMessage = SerializationHelper.DeserializeString(data, ref lastIndex),
                StackTrace = SerializationHelper.DeserializeString(data, ref lastIndex),
            };
        }
    }
}
