/*
 * Tests CDUData, a grid of CDUCell values stored column-major, so column c, row r is at c *
 * RowCount + r. The tests cover the blank default, the text writers, and copying with equality and
 * hash codes. They also cover a serialize/deserialize round trip that keeps lights, Q400 data and
 * raw image bytes, and Deserialize refusing counts larger than the data can hold.
 */
using System;
using System.Linq;
using Xunit;
using static FSConnectorEntities.Q400_Entities;

namespace FSConnectorEntities.Tests
{
    public class CDUDataTests
    {
        /// <summary>
        /// Reads one row as a string by stepping across the columns with the column-major index.
        /// </summary>
        static string Row(CDUData cdu, int row)
        {
            return new string(Enumerable.Range(0, cdu.ColumnCount).Select(col => (char)cdu.Cells[col * cdu.RowCount + row].Symbol).ToArray());
        }

        [Fact]
        public void Default_IsABlank14By24Display()
        {
            var cdu = CDUData.Default;

            Assert.Equal(14, cdu.RowCount);
            Assert.Equal(24, cdu.ColumnCount);
            Assert.Equal(14 * 24, cdu.Cells.Length);
            Assert.All(cdu.Cells, cell => Assert.Equal(new CDUCell(), cell));
            Assert.True(cdu.IsMonochrome);
        }

        [Fact]
        public void TextWriters_WriteColumnMajorCells()
        {
            var cdu = CDUData.Default;
            // SetDummyCells fills every cell with 'X', so cells the writers skip stay visible. The
            // last assertion shows its 4 and 1 remain as colour and flags after SetEmptyCells
            // blanks the symbols.
            cdu.SetDummyCells(4, 1);

            cdu.SetText("AB", 2, 3, 5, 2);
            // Row 3, column 2 is 2 * 14 + 3 = 31; the next column is 31 + 14 = 45.
            Assert.Equal(new CDUCell { Symbol = 'A', Color = 5, Flags = 2 }, cdu.Cells[31]);
            Assert.Equal(new CDUCell { Symbol = 'B', Color = 5, Flags = 2 }, cdu.Cells[45]);
            Assert.Equal("XXABXXXXXXXXXXXXXXXXXXXX", Row(cdu, 3));

            // The text starts at column 20 and the rest of the row becomes spaces, while the
            // columns before 20 keep their 'X'.
            cdu.SetTextPaddedRight("N1", 20, 0, 0, 0);
            Assert.Equal("XXXXXXXXXXXXXXXXXXXXN1  ", Row(cdu, 0));

            // Four characters centred in 24 columns start at column (24 - 4) / 2 = 10, and the
            // columns around them keep their 'X'.
            cdu.SetTextCentered("INIT", 1, 0, 0);
            Assert.Equal("XXXXXXXXXXINITXXXXXXXXXX", Row(cdu, 1));

            // The padded variant also blanks the columns on both sides of the centred text.
            cdu.SetTextCenteredPadded("PERF", 2, 0, 0);
            Assert.Equal("          PERF          ", Row(cdu, 2));

            // With no colour or flags given, the scratchpad cells get zero for both, as cell 13
            // (column 0, row 13) shows.
            cdu.SetScratchpadText("KJFK");
            Assert.Equal("KJFK                    ", Row(cdu, 13));
            Assert.Equal(new CDUCell { Symbol = 'K' }, cdu.Cells[13]);

            cdu.SetEmptyCells();
            Assert.All(cdu.Cells, cell => Assert.Equal(' ', cell.Symbol));
            Assert.Equal(new CDUCell { Symbol = ' ', Color = 4, Flags = 1 }, cdu.Cells[1]);
        }

        [Fact]
        public void Copy_EqualsUntilADisplayChanges()
        {
            var cdu = CDUData.Default;
            cdu.SetText("DES", 0, 4, 1, 0);
            // Setting a light makes the copy and equality checks cover light states as well as
            // cells.
            cdu.LightExecState = 1;

            var copy = new CDUData(cdu);
            Assert.Equal(cdu, copy);
            Assert.Equal(cdu.GetHashCode(), copy.GetHashCode());

            // Writing into the copy must leave the source's cell 4 (column 0, row 4) holding 'D',
            // which shows the copy has its own cells.
            copy.SetText("C", 0, 4, 1, 0);
            Assert.NotEqual(cdu, copy);
            Assert.Equal('D', cdu.Cells[4].Symbol);

            // A copy differing only in LightMsgState must differ in both equality and hash code.
            copy = new CDUData(cdu) { LightMsgState = 1 };
            Assert.NotEqual(cdu, copy);
            Assert.NotEqual(cdu.GetHashCode(), copy.GetHashCode());
        }

        [Fact]
        public void SerializeAndDeserialize_KeepCellsLightsQ400DataAndImage()
        {
            var cdu = CDUData.Default;
            cdu.SetScratchpadText("KLAX", 3, 1);
            cdu.LightFailState = 2;
            cdu.MCDULightState = 3;
            cdu.NeedsAlternatePowerSource = true;
            cdu.IsPowered = true;
            var screen = FMCInterfaceType.Default;
            screen.FMS_screen_data_chars[5] = (byte)'Q';
            screen.screen_graphics_count = 2;
            var cursors = FMCCoursorsType.Default;
            cursors.coursor_result_float = 118.7;
            // Passing both structs marks the FMC interface as set, and the round trip must keep
            // that flag.
            cdu.Q400_Data = new Q400_CDUData(ref screen, ref cursors);
            cdu.DUImageRawData = new byte[] { 1, 2, 3, 250 };

            var read = CDUData.Deserialize(cdu.Serialize());

            Assert.Equal(cdu.Cells, read.Cells);
            Assert.Equal(2, read.LightFailState);
            Assert.Equal(3, read.MCDULightState);
            Assert.True(read.NeedsAlternatePowerSource);
            Assert.True(read.IsPowered);
            Assert.True(read.Q400_Data.IsFMCInterfaceTypeSet);
            Assert.Equal((byte)'Q', read.Q400_Data.FMCInterfaceType.FMS_screen_data_chars[5]);
            Assert.Equal(2, read.Q400_Data.FMCInterfaceType.screen_graphics_count);
            Assert.Equal(118.7, read.Q400_Data.FMCCoursorsType.coursor_result_float);
            Assert.Equal(new byte[] { 1, 2, 3, 250 }, read.DUImageRawData);
        }

        [Fact]
        public void Deserialize_RefusesCountsTheDataCannotHold()
        {
            var data = CDUData.Default.Serialize();
            // The four bytes at offset 9 are overwritten with the whole buffer's length, a count
            // the remaining bytes cannot hold, so Deserialize must throw.
            Array.Copy(BitConverter.GetBytes(data.Length), 0, data, 9, 4);
            Assert.Throws<ArgumentException>(() => CDUData.Deserialize(data));

            var cdu = CDUData.Default;
            cdu.DUImageRawData = new byte[8];
            data = cdu.Serialize();
            // With an 8-byte image, the four bytes starting twelve from the end are set to 9, one
            // more than the 8 bytes after them, and Deserialize must refuse the data.
            Array.Copy(BitConverter.GetBytes(9), 0, data, data.Length - 12, 4);
            Assert.Throws<ArgumentException>(() => CDUData.Deserialize(data));
        }
    }
}
