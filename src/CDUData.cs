/*
 * Holds one display screen as a grid of character cells plus indicator light states, power and
 * model flags, optional aircraft data and an optional raw image. Cells are stored column by
 * column, so the text helpers step through a row by adding RowCount to the index. Serialize writes
 * the members in a fixed sequence with BitConverter, and Deserialize must read them back in
 * exactly that sequence. Each nullable part is preceded by a one-byte null flag. The ref overload
 * of Deserialize advances a shared index, so several records can be read from one buffer.
 */
using FSConnectorEntities.IO;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace FSConnectorEntities
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class CDUData
    {
        /// <summary>
        /// Set only by the constructors and Deserialize; together with ColumnCount it gives the
        /// grid size used by the index arithmetic in the text helpers.
        /// </summary>
        public int RowCount { get; private set; }
        public int ColumnCount { get; private set; }
        /// <summary>
        /// Column-major grid where cell (col, row) is at col * RowCount + row; in a 14-row grid,
        /// column 1 row 0 is index 14.
        /// </summary>
        public CDUCell[] Cells { get; set; }
        public Q400_CDUData Q400_Data { get; set; }
        public bool IsPowered { get; set; }
        public bool IsMonochrome { get; set; }
        public int LightExecState { get; set; }
        public int LightFailState { get; set; }
        public int LightMsgState { get; set; }
        public int LightCallState { get; set; }
        public int LightDspyState { get; set; }
        public int LightOfstState { get; set; }
        public int LightTestState { get; set; }
        public int LightMenuState { get; set; }
        public int LightPosState { get; set; }
        public int LightCLBState { get; set; }
        public int LightCRZState { get; set; }
        public int LightDESState { get; set; }
        public int LightPMSState { get; set; }
        public int Light123States { get; set; }
        public bool AlternatePowerSource { get; set; }
        public bool NeedsAlternatePowerSource { get; set; }
        public bool IsAlternativeModel { get; set; }
        /// <summary>
        /// Carried through Serialize as a length-prefixed block; the copy constructor shares the
        /// same array rather than copying its bytes.
        /// </summary>
        public byte[] DUImageRawData { get; set; }

        /// <summary>
        /// Builds a fresh 14 by 24 grid on every access, so callers can change the returned object
        /// without affecting later ones.
        /// </summary>
        public static CDUData Default
        {
            get { return new CDUData(DEFAULT_CDU_ROWS, DEFAULT_CDU_COLUMNS); }
        }

        public int FMLightState { get; set; }
        public int FM1LightState { get; set; }
        public int IndLightState { get; set; }
        public int RdyLightState { get; set; }
        public int DashLightState { get; set; }
        public int FM2LightState { get; set; }
        public int MCDULightState { get; set; }

        /// <summary>
        /// Used by Deserialize, which fills every member itself, including RowCount and
        /// ColumnCount.
        /// </summary>
        private CDUData()
        {
            // default constructor for deserialization
        }

        public const int DEFAULT_CDU_ROWS = 14;
        public const int DEFAULT_CDU_COLUMNS = 24;

        /// <summary>
        /// Every cell starts zeroed, with symbol 0, color 0 and flags 0, and the screen starts
        /// monochrome; for example, 14 rows by 24 columns gives 336 cells.
        /// </summary>
        public CDUData(int rowCount, int columnCount)
        {
            this.RowCount = rowCount;
            this.ColumnCount = columnCount;
            this.Cells = new CDUCell[this.RowCount * this.ColumnCount];
            for (int i = 0; i < this.Cells.Length; i++)
            {
                this.Cells[i] = new CDUCell();
            }
            this.IsMonochrome = true;
        }

        /// <summary>
        /// Cells are structs, so the element-wise assignment gives this object its own cell values.
        /// The loop reads RowCount * ColumnCount entries from other.Cells and throws if that array
        /// is shorter. Cells, the Light states, the power, model and monochrome flags and the image
        /// reference are carried over; other members stay at their defaults.
        /// </summary>
        public CDUData(CDUData other)
        {
            this.RowCount = other.RowCount;
            this.ColumnCount = other.ColumnCount;
            this.Cells = new CDUCell[this.RowCount * this.ColumnCount];
            for (int i = 0; i < this.Cells.Length; i++)
            {
                this.Cells[i] = other.Cells[i];
            }
            this.LightCallState = other.LightCallState;
            this.LightDspyState = other.LightDspyState;
            this.LightExecState = other.LightExecState;
            this.LightFailState = other.LightFailState;
            this.LightMsgState = other.LightMsgState;
            this.LightOfstState = other.LightOfstState;
            this.LightPosState = other.LightPosState;
            this.LightCLBState = other.LightCLBState;
            this.LightCRZState = other.LightCRZState;
            this.LightDESState = other.LightDESState;
            this.LightPMSState = other.LightPMSState;
            this.Light123States = other.Light123States;
            this.IsPowered = other.IsPowered;
            this.IsMonochrome = other.IsMonochrome;
            this.LightTestState = other.LightTestState;
            this.AlternatePowerSource = other.AlternatePowerSource;
            this.LightMenuState = other.LightMenuState;
            this.DUImageRawData = other.DUImageRawData;
            this.IsAlternativeModel = other.IsAlternativeModel;

        }

        /// <summary>
        /// Produces the byte layout that Deserialize reads, so any change to order, width or null
        /// handling must be made on both sides.
        /// </summary>
        public byte[] Serialize()
        {
            List<byte[]> buffers = new List<byte[]>();

            // BitConverter writes in the machine's byte order, so reader and writer must share
            // endianness.
            buffers.Add(BitConverter.GetBytes(RowCount));
            buffers.Add(BitConverter.GetBytes(ColumnCount));

            // The one-byte flag tells Deserialize whether a cell count and cell bytes follow.
            var cellsNull = Cells == null;
            buffers.Add(BitConverter.GetBytes(cellsNull));
            if (!cellsNull)
            {
                buffers.Add(BitConverter.GetBytes(Cells.Length));
                foreach (var cell in Cells)
                {
                    // Each cell takes 4 bytes in the order color, symbol, flags, which differs
                    // from the struct's field order; the default 336-cell grid therefore takes
                    // 1344 bytes here.
                    buffers.Add(new byte[] { cell.Color });
                    buffers.Add(BitConverter.GetBytes(cell.Symbol));
                    buffers.Add(new byte[] { cell.Flags });
                }

            }

            var q400Null = Q400_Data == null;
            buffers.Add(BitConverter.GetBytes(q400Null));
            if (!q400Null)
            {
                // The length of this block is decided by SerializationHelper, and Deserialize
                // reads it back with the matching DeserializeStructAs.
                buffers.Add(SerializationHelper.SerializeAsStruct(Q400_Data));
            }
            // The scalar members follow in case-insensitive alphabetical order of their names:
            // booleans take 1 byte and ints take 4.
            buffers.Add(BitConverter.GetBytes(AlternatePowerSource));
            buffers.Add(BitConverter.GetBytes(DashLightState));
            buffers.Add(BitConverter.GetBytes(FM1LightState));
            buffers.Add(BitConverter.GetBytes(FM2LightState));
            buffers.Add(BitConverter.GetBytes(FMLightState));
            buffers.Add(BitConverter.GetBytes(IndLightState));
            buffers.Add(BitConverter.GetBytes(IsAlternativeModel));
            buffers.Add(BitConverter.GetBytes(IsMonochrome));
            buffers.Add(BitConverter.GetBytes(IsPowered));
            buffers.Add(BitConverter.GetBytes(Light123States));
            buffers.Add(BitConverter.GetBytes(LightCallState));
            buffers.Add(BitConverter.GetBytes(LightCLBState));
            buffers.Add(BitConverter.GetBytes(LightCRZState));
            buffers.Add(BitConverter.GetBytes(LightDESState));
            buffers.Add(BitConverter.GetBytes(LightDspyState));
            buffers.Add(BitConverter.GetBytes(LightExecState));
            buffers.Add(BitConverter.GetBytes(LightFailState));
            buffers.Add(BitConverter.GetBytes(LightMenuState));
            buffers.Add(BitConverter.GetBytes(LightMsgState));
            buffers.Add(BitConverter.GetBytes(LightOfstState));
            buffers.Add(BitConverter.GetBytes(LightPMSState));
            buffers.Add(BitConverter.GetBytes(LightPosState));
            buffers.Add(BitConverter.GetBytes(LightTestState));
            buffers.Add(BitConverter.GetBytes(MCDULightState));
            buffers.Add(BitConverter.GetBytes(NeedsAlternatePowerSource));
            buffers.Add(BitConverter.GetBytes(RdyLightState));

            // The image is written last as a null flag, a 4-byte length and then the raw bytes.
            var duImageNull = DUImageRawData == null;
            buffers.Add(BitConverter.GetBytes(duImageNull));
            if (!duImageNull)
            {
                buffers.Add(BitConverter.GetBytes(DUImageRawData.Length));
                buffers.Add(DUImageRawData);
            }

            // Concatenates the parts in list order into one array whose size is the sum of all
            // part lengths.
            var buffer = new byte[buffers.Sum(buff => buff.Length)];
            var idx = 0;
            for (var i = 0; i < buffers.Count; i++)
            {
                Array.Copy(buffers[i], 0, buffer, idx, buffers[i].Length);
                idx += buffers[i].Length;
            }

            return buffer;
        }

        /// <summary>
        /// Reads one record starting at idx and leaves idx just past it. The stored cell count is
        /// read separately from RowCount and ColumnCount. BitConverter throws if the data ends
        /// before a field.
        /// </summary>
        public static CDUData Deserialize(byte[] data, ref int idx)
        {

            var duData = new CDUData();

            duData.RowCount = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.ColumnCount = BitConverter.ToInt32(data, idx);
            idx += 4;
            var cellsNull = BitConverter.ToBoolean(data, idx);
            idx += 1;
            if (cellsNull)
            {
                duData.Cells = null;
            }
            else
            {
                var nCells = BitConverter.ToInt32(data, idx);
                idx += 4;
                // Each cell needs 4 bytes, so with 100 bytes left at most 25 cells are accepted; a
                // negative or larger count is rejected before the array is allocated.
                if (nCells < 0 || nCells > (data.Length - idx) / 4)
                {
                    throw new ArgumentException("Cell count does not match the available data.", "data");
                }
                duData.Cells = new CDUCell[nCells];
                for (var i = 0; i < nCells; i++)
                {
                    duData.Cells[i] = new CDUCell();
                    duData.Cells[i].Color = data[idx];
                    idx += 1;
                    duData.Cells[i].Symbol = BitConverter.ToUInt16(data, idx);
                    idx += 2;
                    duData.Cells[i].Flags = data[idx];
                    idx += 1;
                }
            }
            var q400DataNull = BitConverter.ToBoolean(data, idx);
            idx += 1;
            if (q400DataNull)
            {
                duData.Q400_Data = null;
            }
            else
            {
                // The helper advances idx past the struct bytes it consumes.
                duData.Q400_Data = SerializationHelper.DeserializeStructAs<Q400_CDUData>(data, ref idx);
            }

            // From here on, the reads mirror the order and widths used in Serialize one for one.
            duData.AlternatePowerSource = BitConverter.ToBoolean(data, idx);
            idx += 1;
            duData.DashLightState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.FM1LightState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.FM2LightState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.FMLightState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.IndLightState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.IsAlternativeModel = BitConverter.ToBoolean(data, idx);
            idx += 1;
            duData.IsMonochrome = BitConverter.ToBoolean(data, idx);
            idx += 1;
            duData.IsPowered = BitConverter.ToBoolean(data, idx);
            idx += 1;
            duData.Light123States = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.LightCallState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.LightCLBState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.LightCRZState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.LightDESState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.LightDspyState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.LightExecState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.LightFailState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.LightMenuState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.LightMsgState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.LightOfstState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.LightPMSState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.LightPosState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.LightTestState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.MCDULightState = BitConverter.ToInt32(data, idx);
            idx += 4;
            duData.NeedsAlternatePowerSource = BitConverter.ToBoolean(data, idx);
            idx += 1;
            duData.RdyLightState = BitConverter.ToInt32(data, idx);
            idx += 4;

            var duImageNull = BitConverter.ToBoolean(data, idx);
            idx += 1;
            if (duImageNull)
            {
                duData.DUImageRawData = null;
            }
            else
            {
                var len = BitConverter.ToInt32(data, idx);
                idx += 4;
                // The length is checked against the bytes remaining after the prefix, so a corrupt
                // length cannot allocate or copy past the buffer.
                if (len < 0 || len > data.Length - idx)
                {
                    throw new ArgumentException("Image length does not match the available data.", "data");
                }
                duData.DUImageRawData = new byte[len];
                Array.Copy(data, idx, duData.DUImageRawData, 0, len);
                idx += len;
            }
            return duData;
        }

        /// <summary>
        /// Starts at offset zero; any bytes after the first record are ignored.
        /// </summary>
        public static CDUData Deserialize(byte[] data)
        {
            var idx = 0;
            return Deserialize(data, ref idx);
        }

        /// <summary>
        /// Writes the text left to right along one row, moving one column right by adding RowCount.
        /// For example, startCol 2 and row 3 in a 14-row grid start at index 31, then 45. Each char
        /// is cast to byte, so only its low 8 bits are stored. There is no clipping, so text past
        /// the last column throws after the earlier cells are written.
        /// </summary>
        public void SetText(string text, int startCol, int row, byte color, byte flags)
        {
            var cellIdx = startCol * RowCount + row;
            for (var i = 0; i < text.Length; i++)
            {
                Cells[cellIdx].Symbol = (byte)text[i];
                Cells[cellIdx].Color = color;
                Cells[cellIdx].Flags = flags;
                cellIdx += RowCount;
            }
        }

        /// <summary>
        /// Padding to ColumnCount - startCol overwrites the rest of the row with spaces; longer
        /// text is not shortened, and a startCol beyond ColumnCount makes PadRight throw.
        /// </summary>
        public void SetTextPaddedRight(string text, int startCol, int row, byte color, byte flags)
        {
            text = text.PadRight(ColumnCount-startCol);
            var cellIdx = startCol * RowCount + row;
            for (var i = 0; i < text.Length; i++)
            {
                Cells[cellIdx].Symbol = (byte)text[i];
                Cells[cellIdx].Color = color;
                Cells[cellIdx].Flags = flags;
                cellIdx += RowCount;
            }
        }

        /// <summary>
        /// The start column rounds down, so the odd space goes to the right; "HELLO" on 24 columns
        /// gets (24 - 5) / 2 = 9 and fills columns 9 to 13.
        /// </summary>
        public void SetTextCentered(string text, int row, byte color, byte flags)
        {
            var startCol = (ColumnCount - text.Length) / 2;
            SetText(text, startCol, row, color, flags);
        }

        /// <summary>
        /// Writes the whole row, so old characters on both sides are replaced by spaces; "HELLO"
        /// becomes 9 spaces, the word and 10 spaces.
        /// </summary>
        public void SetTextCenteredPadded(string text, int row, byte color, byte flags)
        {
            var startCol = (ColumnCount - text.Length) / 2;
            text = text.PadLeft(startCol + text.Length);
            text = text.PadRight(ColumnCount);
            SetText(text, 0, row, color, flags);
        }

        /// <summary>
        /// The scratchpad is the last row, padded with spaces to the full width.
        /// </summary>
        public void SetScratchpadText(string text, byte color, byte flags)
        {
            text = text.PadRight(ColumnCount);
            SetText(text, 0, RowCount - 1, color, flags);
        }

        /// <summary>
        /// Uses color 0 and flags 0.
        /// </summary>
        public void SetScratchpadText(string text)
        {
            SetScratchpadText(text, 0, 0);
        }

        /// <summary>
        /// Compares the light states, the power, model and monochrome flags, the cell count and
        /// whether an image is present, and then the cells one by one.
        /// </summary>
        public override bool Equals(object obj)
        {
            var o = obj as CDUData;
            if (o == null)
                return false;

            var hasPropsEqual = LightCallState == o.LightCallState
                             && LightDspyState == o.LightDspyState
                             && LightExecState == o.LightExecState
                             && LightFailState == o.LightFailState
                             && LightMsgState == o.LightMsgState
                             && LightOfstState == o.LightOfstState
                             && LightTestState == o.LightTestState
                             && AlternatePowerSource == o.AlternatePowerSource
                             && LightMenuState == o.LightMenuState
                             && LightPosState == o.LightPosState
                             && LightCLBState == o.LightCLBState
                             && LightCRZState == o.LightCRZState
                             && LightDESState == o.LightDESState
                             && LightPMSState == o.LightPMSState
                             && Light123States == o.Light123States
                             && IsPowered == o.IsPowered
                             && IsAlternativeModel == o.IsAlternativeModel
                             && IsMonochrome == o.IsMonochrome
                             && Cells.Length == o.Cells.Length
                             && ((DUImageRawData != null) == (o.DUImageRawData != null));
            if (!hasPropsEqual)
            {
                return false;
            }
            if (DUImageRawData != null)
            {
                return false;
            }
            if (Q400_Data != null)
            {
                return false;
            }
            // The loop condition includes hasPropsEqual, so it stops at the first differing cell;
            // cells compare by symbol, color and flags.
            for (var i = 0; i < Cells.Length && hasPropsEqual; i++)
            {
                hasPropsEqual &= Cells[i].Equals(o.Cells[i]);
            }

            return hasPropsEqual;
        }

        /// <summary>
        /// Sums the member hashes; the sum is order-independent, so swapping two cells gives the
        /// same hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = LightCallState.GetHashCode()
                     + LightExecState.GetHashCode()
                     + LightFailState.GetHashCode()
                     + LightMsgState.GetHashCode()
                     + LightOfstState.GetHashCode()
                     + LightTestState.GetHashCode()
                     + IsPowered.GetHashCode()
                     + IsMonochrome.GetHashCode()
                     + LightDspyState.GetHashCode()
                     + LightCLBState.GetHashCode()
                     + LightCRZState.GetHashCode()
                     + LightDESState.GetHashCode()
                     + LightPMSState.GetHashCode()
                     + Light123States.GetHashCode()
                     + AlternatePowerSource.GetHashCode()
                     + LightMenuState.GetHashCode()
                     + IsAlternativeModel.GetHashCode();
            for (var i = 0; i < Cells.Length; i++)
            {
                hash += Cells[i].GetHashCode();
            }
            if (DUImageRawData != null)
                hash += DUImageRawData.GetHashCode();
            return hash;
        }

        /// <summary>
        /// Only the symbol changes to a space, and each cell keeps its existing color and flags.
        /// </summary>
        public void SetEmptyCells()
        {
            for (var i = 0; i < Cells.Length; i++)
            {
                Cells[i].Symbol = 32;  //  32 = space
            }
        }

        public void SetDummyCells()
        {
            SetDummyCells(0, 0);
        }

        /// <summary>
        /// Fills every cell with 'X' in the given color and flags, covering the whole grid.
        /// </summary>
        public void SetDummyCells(byte color, byte flags)
        {
            for (var i = 0; i < Cells.Length; i++)
            {
                Cells[i].Symbol = 88; //  88 = X
                Cells[i].Color = color;
                Cells[i].Flags = flags;
            }
        }
    }
}
