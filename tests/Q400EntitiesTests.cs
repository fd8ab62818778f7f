/*
 * Tests the Q400 FMC structs. Their Default values must hold every fixed-size array at its
 * declared length and zeroed, even after freed native memory has been filled with a non-zero byte.
 * Each Q400_CDUData constructor must mark which of the two structs it was given.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;
using static FSConnectorEntities.Q400_Entities;

namespace FSConnectorEntities.Tests
{
    public class Q400EntitiesTests
    {
        /// <summary>
        /// Allocates, fills and frees 4096 bytes of unmanaged memory, so memory a following
        /// allocation may reuse holds 0x5A bytes instead of zeros.
        /// </summary>
        static void DirtyFreedMemory()
        {
            var buffer = Marshal.AllocHGlobal(4096);
            Marshal.Copy(Enumerable.Repeat((byte)0x5A, 4096).ToArray(), 0, buffer, 4096);
            Marshal.FreeHGlobal(buffer);
        }

        [Fact]
        public void Defaults_HoldEveryArrayAtItsSizeBlank()
        {
            DirtyFreedMemory();
            var screen = FMCInterfaceType.Default;
            DirtyFreedMemory();
            var cursors = FMCCoursorsType.Default;

            // The screen arrays hold one byte per cell, so each is CDU_COLUMNS * CDU_ROWS long.
            Assert.Equal(new byte[CDU_COLUMNS * CDU_ROWS], screen.FMS_screen_data_chars);
            Assert.Equal(new byte[CDU_COLUMNS * CDU_ROWS], screen.FMS_screen_data_property);
            Assert.Equal(FMC_MAX_GRAPHICS_DISPLAY_ELEMENTS, screen.screenGraphicsElements.Length);
            Assert.All(screen.screenGraphicsElements, element => Assert.Equal(default(FMCGraphicsDisplayElement), element));
            Assert.Equal(0, screen.screen_graphics_count);
            Assert.Equal(FMC_MAX_COURSOR_LOCATIONS, cursors.coursorLocations.Length);
            // Each cursor location's text is 12 bytes and the result text is 22 bytes, all zero.
            Assert.All(cursors.coursorLocations, location => Assert.Equal(new byte[12], location.currentText));
            Assert.Equal(new byte[22], cursors.coursor_result_text);
            Assert.Equal(0, cursors.coursor_result_float);
        }

        [Fact]
        public void Q400CDUDataConstructors_SetTheMatchingFlags()
        {
            var screen = FMCInterfaceType.Default;
            var cursors = FMCCoursorsType.Default;

            // The parameterless constructor sets neither flag but still gives a full-size screen
            // array rather than null.
            var none = new Q400_CDUData();
            Assert.False(none.IsFMCInterfaceTypeSet);
            Assert.False(none.IsFMCCoursorsTypeSet);
            Assert.Equal(CDU_COLUMNS * CDU_ROWS, none.FMCInterfaceType.FMS_screen_data_chars.Length);

            var both = new Q400_CDUData(ref screen, ref cursors);
            Assert.True(both.IsFMCInterfaceTypeSet);
            Assert.True(both.IsFMCCoursorsTypeSet);

            // The single-ref overloads are chosen by argument type, and each sets only its
            // matching flag.
            var screenOnly = new Q400_CDUData(ref screen);
            Assert.True(screenOnly.IsFMCInterfaceTypeSet);
            Assert.False(screenOnly.IsFMCCoursorsTypeSet);

            var cursorsOnly = new Q400_CDUData(ref cursors);
            Assert.False(cursorsOnly.IsFMCInterfaceTypeSet);
            Assert.True(cursorsOnly.IsFMCCoursorsTypeSet);
        }
    }
}
