/*
 * Pairs an enum value with a 32-bit data word. Each typed constructor stores its argument in the
 * same Enum-typed property. The KnownType attributes name the concrete enum types, so a
 * data-contract serializer can resolve the runtime type behind that property.
 */
using System;
using System.Runtime.Serialization;

namespace FSConnectorEntities
{
    [Serializable]
    [KnownType(typeof(PMDG_NG3_ControlEvents))]
    [KnownType(typeof(PMDG_B747_ControlEvents))]
    [KnownType(typeof(PMDG_B777X_ControlEvents))]
    [KnownType(typeof(PMDG_NGX_ControlEvents))]
    [KnownType(typeof(TFDi_B717_ControlEvents))]
    public class EnumWrapper
    {
        public Enum Enum { get; set; }
        public UInt32 Data { get; set; }
        /// <summary>
        /// Accepts any enum; the typed overloads below take precedence for their own types at
        /// compile time.
        /// </summary>
        public EnumWrapper(Enum evt, UInt32 data)
        {
            Enum = evt;
            Data = data;
        }
        public EnumWrapper(PMDG_NG3_ControlEvents evt, UInt32 data)
        {
            Enum = evt;
            Data = data;
        }
        public EnumWrapper(PMDG_B747_ControlEvents evt, UInt32 data)
        {
            Enum = evt;
            Data = data;
        }
        public EnumWrapper(PMDG_B777X_ControlEvents evt, UInt32 data)
        {
            Enum = evt;
            Data = data;
        }
        public EnumWrapper(TFDi_B717_ControlEvents evt, UInt32 data)
        {
            Enum = evt;
            Data = data;
        }
    }
}
