/*
 * Describes a bitmap by its size, pixel format and memory footprint. When marshalled with Pack = 1
 * it forms a fixed 16-byte block: two ints for Size, one for the format enum and one for the
 * footprint.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace FSConnectorEntities
{
    [Serializable]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class TabletData
    {
        public Size BitmapSize { get; set; }
        public PixelFormat PixelFormat { get; set; }
        public int BitmapMemoryFootprint { get; set; }

        public override string ToString()
        {
            return "Size: " + BitmapSize.ToString() + ", PixelFormat: " + PixelFormat.ToString() + ", Memory Size: " + BitmapMemoryFootprint.ToString();
        } 
    }
}
