using System;
using System.Runtime.InteropServices;

namespace FSConnectorEntities
{
    /// <summary>
    /// One display character cell; equality and hashing use all three fields.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]  //  2 bytes for the symbol, 1 byte for the color and 1 byte for the flags
    public struct CDUCell
    {
        public ushort Symbol { get; set; }
        public byte Color { get; set; }
        public byte Flags { get; set; }

        // override object.ToString
        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}", (char)this.Symbol, this.Color, this.Flags);
        }

        // override object.Equals
        public override bool Equals(object obj)
        {
            // Unboxes without a type check, so a null or non-cell argument throws rather than
            // returning false.
            CDUCell o = (CDUCell)obj;
            return this.Symbol == o.Symbol && this.Color == o.Color && this.Flags == o.Flags;

        }

        // override object.GetHashCode
        public override int GetHashCode()
        {
            return this.Symbol.GetHashCode() + this.Color.GetHashCode() + this.Flags.GetHashCode();
        }
    
    }
}
