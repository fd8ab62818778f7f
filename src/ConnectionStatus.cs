/*
 * Holds connection and aircraft-support flags with status text and has no logic.
 */
using System;

namespace FSConnectorEntities
{
    public class ConnectionStatus
    {
        public bool Connected { get; set; }
        public bool AircraftSupported { get; set; }
        public String StatusText { get; set; }
    }
}
