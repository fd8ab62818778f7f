/*
 * Returns the outcome of a dispatch call, whether it succeeded and whether a COM exception
 * occurred, with the response type stamped by the private constructor that the public one chains
 * to.
 */
using System;

namespace FSConnectorEntities.IO
{
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public class ReceiveDispatchResponse : BaseResponse
    {
        public bool Succeeded { get; private set; }
        public bool EncounteredCOMException { get; private set; }

        private ReceiveDispatchResponse() : base()
        {
            this.ResponseType = ResponseType.ReceiveDispatchResponse;
        }

        public ReceiveDispatchResponse(bool succeeded, bool encounteredCOMException) : this()
        {
            this.Succeeded = succeeded;
            this.EncounteredCOMException = encounteredCOMException;
        }
    }
}
