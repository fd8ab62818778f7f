/*
 * Tests the Bitmap extensions EqualsContents, DeepCopy and ShallowCopy on small bitmaps marked
 * with a red and a blue pixel. EqualsContents must tell apart a changed pixel, a different size
 * and a different pixel format. DeepCopy must give an equal bitmap that can change without
 * touching its source. ShallowCopy must give a distinct object whose disposal leaves the source
 * readable.
 */
using System.Drawing;
using System.Drawing.Imaging;
using Xunit;

namespace FSConnectorEntities.Tests
{
    public class BitmapExtensionsTests
    {
        /// <summary>
        /// Red at (1,1) and blue in the bottom-right corner give every bitmap the same marks, so
        /// two bitmaps of equal size and format start with equal contents.
        /// </summary>
        static Bitmap MakeBitmap(int width, int height, PixelFormat format)
        {
            var bmp = new Bitmap(width, height, format);
            bmp.SetPixel(1, 1, Color.Red);
            bmp.SetPixel(width - 1, height - 1, Color.Blue);
            return bmp;
        }

        [Fact]
        public void EqualsContents_ComparesFormatSizeAndBytes()
        {
            using (var bmp = MakeBitmap(5, 3, PixelFormat.Format32bppArgb))
            using (var same = MakeBitmap(5, 3, PixelFormat.Format32bppArgb))
            using (var otherPixel = MakeBitmap(5, 3, PixelFormat.Format32bppArgb))
            using (var otherSize = MakeBitmap(5, 4, PixelFormat.Format32bppArgb))
            using (var otherFormat = MakeBitmap(5, 3, PixelFormat.Format24bppRgb))
            {
                // Green at (2,0) lands on a pixel neither mark touches, so this bitmap differs
                // from the others only in pixel bytes.
                otherPixel.SetPixel(2, 0, Color.Green);

                Assert.True(bmp.EqualsContents(same));
                Assert.True(bmp.EqualsContents(bmp));
                Assert.False(bmp.EqualsContents(otherPixel));
                Assert.False(bmp.EqualsContents(otherSize));
                Assert.False(bmp.EqualsContents(otherFormat));
            }
        }

        [Fact]
        public void DeepCopy_IsAnIndependentEqualBitmap()
        {
            using (var bmp = MakeBitmap(5, 3, PixelFormat.Format24bppRgb))
            using (var copy = bmp.DeepCopy())
            {
                Assert.True(copy.EqualsContents(bmp));

                // Only the copy changes here; the asserts that follow check that the copy now
                // differs and that the source keeps its red mark.
                copy.SetPixel(0, 0, Color.White);

                Assert.False(copy.EqualsContents(bmp));
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(1, 1).ToArgb());
            }
        }

        [Fact]
        public void ShallowCopy_IsANewBitmapWithTheSameContents()
        {
            using (var bmp = MakeBitmap(5, 3, PixelFormat.Format32bppArgb))
            {
                var copy = bmp.ShallowCopy();

                Assert.NotSame(bmp, copy);
                Assert.True(copy.EqualsContents(bmp));

                // Disposing the copy first shows that the source does not depend on it; (4,2) is
                // the blue corner of the 5-by-3 bitmap.
                copy.Dispose();
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(4, 2).ToArgb());
            }
        }
    }
}
