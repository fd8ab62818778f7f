/*
 * Defines plain yoke and control-surface position records, yoke values as ints and surface values
 * as doubles, laid out sequentially with Pack = 1 so no padding separates the fields, giving 8 and
 * 24 bytes.
 */
using System;

namespace FSConnectorEntities.FlightControls
{
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct FlightControlYokePosition
    {
        public int ElevatorPosition { get; set; }
        public int AileronPosition { get; set; }
    }
    
    [Serializable]
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
    public struct FlightControlSurfacePosition
    {
        public double ElevatorPosition { get; set; }
        public double AileronPosition { get; set; }
        public double ElevatorTrimPosition { get; set; }
    }
}
