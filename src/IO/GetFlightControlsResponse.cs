/*
 * Returns a yoke position and a surface position together as one response, tagged with the
 * GetFlightControls response type by the private constructor that the public one chains to.
 */
using System;

namespace FSConnectorEntities.IO
{
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public class GetFlightControlsResponse : BaseResponse
    {
        /// <summary>
        /// Setters are public, so callers may replace either position after construction.
        /// </summary>
        public FlightControls.FlightControlYokePosition FlightControlYokePosition { get; set; }
        public FlightControls.FlightControlSurfacePosition FlightControlSurfacePosition { get; set; }

        private GetFlightControlsResponse() : base()
        {
            this.ResponseType = ResponseType.GetFlightControls;
        }

        public GetFlightControlsResponse(FlightControls.FlightControlYokePosition yokePosition, FlightControls.FlightControlSurfacePosition surfacePosition) : this()
        {
            this.FlightControlYokePosition = yokePosition;
            this.FlightControlSurfacePosition = surfacePosition;
        }
    }
}
