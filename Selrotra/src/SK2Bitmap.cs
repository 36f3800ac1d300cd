/*
 * Converts a SkiaSharp bitmap into a System.Drawing Bitmap. It wraps the source pixels in an
 * SKImage, and Skia then writes them straight into the locked memory of a new 32-bit premultiplied
 * ARGB GDI+ bitmap.
 */
using SkiaSharp;
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Selrotra
{
    internal class SK2Bitmap
    {
        static public Bitmap ToBitmap(SKBitmap skiaBitmap)
        {
            using (SKPixmap nativeSKPixmap = skiaBitmap.PeekPixels())
            using (SKImage skiaImage = SKImage.FromPixels(nativeSKPixmap))
            {
                var returnValue = new Bitmap(skiaImage.Width, skiaImage.Height, PixelFormat.Format32bppPArgb);
                var bitmapData = returnValue.LockBits(new Rectangle(0, 0, returnValue.Width, returnValue.Height), ImageLockMode.WriteOnly, returnValue.PixelFormat);

                // The pixmap points at the locked GDI+ buffer, and the bitmap's own stride is
                // passed so each row lands at the right offset.
                using (var pixmap = new SKPixmap(new SKImageInfo(bitmapData.Width, bitmapData.Height), bitmapData.Scan0, bitmapData.Stride))
                {
                    skiaImage.ReadPixels(pixmap, 0, 0);
                }

                returnValue.UnlockBits(bitmapData);
                // Keeps the source bitmap reachable until the copy is done, because the pixmap and
                // image only point at its pixels.
                GC.KeepAlive(skiaBitmap);
                return returnValue;
            }
        }
    }
}
