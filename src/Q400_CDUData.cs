/*
 * Holds two FMC setting values from the statically imported Q400 enums, together with flags
 * recording which of them a constructor was given. The flags let a reader tell a supplied value
 * from an untouched one, since the flags stay false unless a value was passed in.
 */
using static FSConnectorEntities.Q400_Entities;
using System;
using System.Runtime.InteropServices;

namespace FSConnectorEntities
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public class Q400_CDUData
    {
        public FMCInterfaceType FMCInterfaceType { get; set; }
        public FMCCoursorsType FMCCoursorsType { get; set; }
        public bool IsFMCInterfaceTypeSet { get; set; }
        public bool IsFMCCoursorsTypeSet { get; set; }

        public Q400_CDUData()
        {
            FMCInterfaceType = FMCInterfaceType.Default;
            FMCCoursorsType = FMCCoursorsType.Default;
        }
        public Q400_CDUData(ref FMCInterfaceType fmcInterfaceType, ref FMCCoursorsType fmcCoursorsType)
        {
            this.FMCInterfaceType = fmcInterfaceType;
            this.FMCCoursorsType = fmcCoursorsType;
            this.IsFMCInterfaceTypeSet = true;
            this.IsFMCCoursorsTypeSet = true;
        }

        /// <summary>
        /// FMCCoursorsType is not assigned here, so it keeps the enum's zero value rather than the
        /// Default that the parameterless constructor sets.
        /// </summary>
        public Q400_CDUData(ref FMCInterfaceType fmcInterfaceType)
        {
            this.FMCInterfaceType = fmcInterfaceType;
            this.IsFMCInterfaceTypeSet = true;
        }

        public Q400_CDUData(ref FMCCoursorsType fmcCoursorsType)
        {
            this.FMCCoursorsType = fmcCoursorsType;
            this.IsFMCCoursorsTypeSet = true;
        }
    }
}
