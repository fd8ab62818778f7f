// Stand-in for the aircraft maker's SDK data blocks, which can't be had here. Marshallable
// structs with no fields, since no code of this library reads one.
using System;
using System.Runtime.InteropServices;

namespace FSConnectorEntities
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PMDG_B747_Data
    {
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PMDG_NG3_MSFS_Data
    {
    }

    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct PMDG_B777X_MSFS_Data
    {
    }
}
