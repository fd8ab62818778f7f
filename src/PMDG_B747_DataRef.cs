/*
 * Keeps a PMDG_B747_Data in a settable Data property. The ref-taking constructor and SetSource
 * both assign the given value to it, and the empty constructor leaves it at its default.
 */
using System;
using System.Runtime.InteropServices;

namespace FSConnectorEntities
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PMDG_B747_DataRef
    {
        public PMDG_B747_DataRef()
        {
        }

        public PMDG_B747_DataRef(ref PMDG_B747_Data source)
        {
            this.Data = source;
        }

        public void SetSource(ref PMDG_B747_Data source)
        {
            Data = source;
        }

        public PMDG_B747_Data Data
        {
            get;
            set;
        }
    }
}
