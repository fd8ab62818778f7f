/*
 * Packages an aircraft type as a response; construction always goes through the private
 * constructor first, so the response type is set before the value is stored.
 */
using System;

namespace FSConnectorEntities.IO
{
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public class GetAircraftTypeResponse : BaseResponse
    {
        public AircraftType AircraftType { get; private set; }

        private GetAircraftTypeResponse() : base()
        {
            this.ResponseType = ResponseType.GetAircraftTypeResponse;
        }

        public GetAircraftTypeResponse(AircraftType type) : this()
        {
            this.AircraftType = type;
        }
    }
}
