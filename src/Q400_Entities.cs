/*
 * Describes Q400 FMC screen, graphics and cursor data as structs laid out for unmanaged
 * marshalling: fixed-size arrays take their ByValArray sizes from the class constants, fields are
 * packed to 4 bytes, and the two larger structs offer a Default that yields a zero-filled instance
 * with every array allocated.
 */
using System;
using System.Runtime.InteropServices;

namespace FSConnectorEntities
{
    public static class Q400_Entities
    {
        /// <summary>
        /// Screen buffers hold CDU_COLUMNS × CDU_ROWS = 24 × 12 = 288 bytes each.
        /// </summary>
        public const int CDU_COLUMNS = 24;
        public const int CDU_ROWS = 12;
        public const int FMC_MAX_COURSOR_LOCATIONS = 21;
        public const int FMC_MAX_GRAPHICS_DISPLAY_ELEMENTS = 32;

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct FMCInterfaceType
        {
            /// <summary>
            /// Each of these two arrays is 288 bytes, so screen_graphics_count follows them
            /// directly at offset 576.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = CDU_COLUMNS * CDU_ROWS)]
            public byte[] FMS_screen_data_chars;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = CDU_COLUMNS * CDU_ROWS)]
            public byte[] FMS_screen_data_property;
            public byte screen_graphics_count;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = FMC_MAX_GRAPHICS_DISPLAY_ELEMENTS)]
            public FMCGraphicsDisplayElement[] screenGraphicsElements;
            public byte display_refresh_request;
            public byte display_redraw_request;
            public byte vector_redraw_request;
            public byte message_annunciator;
            public byte display_in_redraw;
            public byte vector_in_redraw;
            public byte ext_annunciators_mask;
            public short toARCDU_request_remote_tune;
            public byte toARCDU_request_remote_tunetype;

            /// <summary>
            /// A plain default value would leave the array fields null; marshalling a zeroed
            /// unmanaged block instead returns every array allocated at its SizeConst length and
            /// filled with zeros.
            /// </summary>
            public static FMCInterfaceType Default
            {
                get
                {
                    Type type = typeof(FMCInterfaceType);
                    int size = Marshal.SizeOf(type);
                    IntPtr p = IntPtr.Zero;
                    try
                    {
                        // If AllocHGlobal throws, p stays IntPtr.Zero and the finally block skips
                        // the free; otherwise the block is freed after PtrToStructure has copied
                        // it out.
                        p = Marshal.AllocHGlobal(size);
                        // Zeroes the block, since AllocHGlobal does not clear the memory it
                        // returns.
                        Marshal.Copy(new byte[size], 0, p, size);

                        return (FMCInterfaceType)Marshal.PtrToStructure(p, type);
                    }
                    finally
                    {
                        if (p != IntPtr.Zero)
                            Marshal.FreeHGlobal(p);
                    }
                }
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct FMCCoursorsType
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = FMC_MAX_COURSOR_LOCATIONS)]
            public FMSCoursorLocationType[] coursorLocations;
            public byte currentCoursorIndex;
            public byte old_coursorPosition;
            public byte coursor_editmode;
            public byte coursor_place;
            public byte coursor_blink;
            public byte delconfirm_blinking;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
            public byte[] coursor_result_text;
            /// <summary>
            /// Under Pack = 4 this double is aligned to 4 bytes rather than 8, which the layout
            /// must keep to match the unmanaged offsets.
            /// </summary>
            public double coursor_result_float;
            public ushort coursor_result_specialuse;
            public byte coursor_result_index;
            public byte bypassedWithENTER;

            /// <summary>
            /// Uses the same zero-filled marshalling as FMCInterfaceType.Default, so
            /// coursorLocations holds 21 entries, each with its own 12-byte currentText allocated.
            /// </summary>
            public static FMCCoursorsType Default
            {
                get
                {
                    Type type = typeof(FMCCoursorsType);
                    int size = Marshal.SizeOf(type);
                    IntPtr p = IntPtr.Zero;
                    try
                    {
                        p = Marshal.AllocHGlobal(size);
                        Marshal.Copy(new byte[size], 0, p, size);

                        return (FMCCoursorsType)Marshal.PtrToStructure(p, type);
                    }
                    finally
                    {
                        if (p != IntPtr.Zero)
                            Marshal.FreeHGlobal(p);
                    }
                }
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct FMCGraphicsDisplayElement
        {
            /// <summary>
            /// Five bytes with no padding, so the 32-element array in FMCInterfaceType occupies 160
            /// bytes.
            /// </summary>
            public byte elementProperties;
            public byte x1;
            public byte y1;
            public byte x2;
            public byte y2;
        }

        #region Undocumented
        [Serializable]
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct FMSCoursorLocationType
        {
            public byte X1;
            public byte Y1;
            public byte Length;
            public byte CrsType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
            public byte[] currentText;
            public ushort SpecialUse;
            public short doublePointIndex;
        }
        #endregion
    }
}
