/*
 * Extension methods that compare and copy System.Drawing bitmaps as raw pixel memory.
 * EqualsContents and DeepCopy each lock whole bitmaps with LockBits and hand the Scan0 pointers to
 * the C runtime memcmp or memcpy, imported from msvcrt.dll. They then unlock both bitmaps, so
 * neither bitmap may already be locked by the caller. ShallowCopy needs no locking.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace FSConnectorEntities
{
    public static class BitmapExtensions
    {
        /// <summary>
        /// Public so other code can copy unmanaged buffers too; the count is an int, so one call
        /// copies at most int.MaxValue bytes.
        /// </summary>
        [DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr memcpy(IntPtr dest, IntPtr src, int count);
        /// <summary>
        /// Returns zero when the first count bytes at both pointers are identical, which is the
        /// only result EqualsContents tests for.
        /// </summary>
        [DllImport("msvcrt.dll", EntryPoint = "memcmp", CallingConvention = CallingConvention.Cdecl)]
        private static extern int memcmp(IntPtr ptr1, IntPtr ptr2, int count);
        /// <summary>
        /// Returns true only when pixel format, physical size, stride and every byte of the locked
        /// buffers match. Both bitmaps are locked read-only for the duration, so neither may
        /// already be locked. A bitmap is equal to itself without being locked.
        /// </summary>
        public static bool EqualsContents(this Bitmap bmp1, Bitmap other)
        {
            bool result = false;
            if (ReferenceEquals(bmp1, other))
            {
                return true;
            }
            if (bmp1.PixelFormat != other.PixelFormat)
            {
                return false;
            }
            // Catches differing sizes before LockBits, since the lock rectangle below is built
            // from bmp1's size alone.
            if (bmp1.PhysicalDimension != other.PhysicalDimension)
            {
                return false;
            }

            var width = bmp1.Width;
            var height = bmp1.Height;

            var pixelFormat = bmp1.PixelFormat;


            var rectangle = new Rectangle(0, 0, width, height);

            var bitmapData1 = bmp1.LockBits(rectangle, ImageLockMode.ReadOnly, pixelFormat);
            var bitmapData2 = other.LockBits(rectangle, ImageLockMode.ReadOnly, pixelFormat);

            // Different strides mean differently laid-out rows, so a flat byte comparison would
            // not line up pixel for pixel.
            if (bitmapData1.Stride != bitmapData2.Stride)
            {
                result = false;
            }
            else
            {
                // Covers whole rows including any padding past the last pixel, so padding bytes
                // take part in the comparison; with a stride of 32 and 10 rows, 320 bytes are
                // compared.
                var numberOfBytes = bitmapData1.Stride * height;

                result = memcmp(bitmapData1.Scan0, bitmapData2.Scan0, numberOfBytes) == 0;
            }
            bmp1.UnlockBits(bitmapData1);
            other.UnlockBits(bitmapData2);

            return result;
        }

        /// <summary>
        /// Returns a new bitmap object with the same contents, made by Bitmap.Clone.
        /// </summary>
        public static Bitmap ShallowCopy(this Bitmap source)
        {
            return (Bitmap)source.Clone();
        }

        /// <summary>
        /// Allocates a new bitmap of the same size and pixel format and copies the locked pixel
        /// buffer into it byte for byte. No other property is set on the target.
        /// </summary>
        public static Bitmap DeepCopy(this Bitmap source)
        {
            Bitmap target = new Bitmap(source.Width, source.Height, source.PixelFormat);

            Rectangle rect = new Rectangle(0, 0, source.Width, source.Height);

            BitmapData sourceData = source.LockBits(rect, ImageLockMode.ReadOnly, source.PixelFormat);
            BitmapData targetData = target.LockBits(new Rectangle(0, 0, target.Width, target.Height), ImageLockMode.WriteOnly, target.PixelFormat);

            // Uses the source stride for the byte count; the target has the same width and format,
            // which the single memcpy relies on for both buffers to have the same row layout.
            int len = sourceData.Stride * sourceData.Height;

            memcpy(targetData.Scan0, sourceData.Scan0, len);

            source.UnlockBits(sourceData);
            target.UnlockBits(targetData);

            return target;
        }
    }
}
