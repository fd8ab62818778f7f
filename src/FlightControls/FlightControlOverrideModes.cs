/*
 * Values 1, 2 and 4 are separate bits, so modes can combine bitwise; None is zero.
 */
using System;

namespace FSConnectorEntities.FlightControls
{
    [Serializable]
    public enum FlightControlOverrideModes
    {
        None = 0,
        Elevator = 1,
        Aileron = 2,
        ElevatorTrim = 4,
    }
}
