/*
 * Wraps a single flag answering whether the queue can be processed; the private constructor stamps
 * the response type, and the public one chains to it before storing the flag.
 */
using System;

namespace FSConnectorEntities.IO
{
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public class CanProcessQueueResponse : BaseResponse
    {
        public bool CanProcessQueue { get; private set; }

        private CanProcessQueueResponse() : base()
        {
            this.ResponseType = ResponseType.CanProcessQueueResponse;
        }

        public CanProcessQueueResponse(bool canProcessQueue) : this()
        {
            this.CanProcessQueue = canProcessQueue;
        }
    }
}
