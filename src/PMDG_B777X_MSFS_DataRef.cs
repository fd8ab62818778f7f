/*
 * Reference-type holder for a settable PMDG_B777X_MSFS_Data value, marked serializable, with
 * sequential one-byte-packed layout.
 */
using System;
using System.Runtime.InteropServices;

namespace FSConnectorEntities
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class PMDG_B777X_MSFS_DataRef
    {
        public PMDG_B777X_MSFS_DataRef()
        {
        }

        public PMDG_B777X_MSFS_Data Data
        {
            get;
            set;
        }
    }
}
