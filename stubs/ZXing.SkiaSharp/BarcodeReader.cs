// Stands in for ZXing.SkiaSharp.BarcodeReader of the ZXing.Net.Bindings.SkiaSharp package (not served):
// a ZXing.Net barcode reader that takes an SKBitmap, reading its pixels as 8-bit luminance.
using SkiaSharp;

namespace ZXing.SkiaSharp
{
    public class BarcodeReader : BarcodeReader<SKBitmap>
    {
        public BarcodeReader()
            : base(LuminanceFromBitmap)
        {
        }

        /// <summary>
        /// Luminance of each pixel (ITU-R BT.601 weights), row by row, as ZXing's Gray8 format.
        /// </summary>
        static LuminanceSource LuminanceFromBitmap(SKBitmap bmp)
        {
            SKColor[] pixels = bmp.Pixels;
            byte[] gray = new byte[pixels.Length];
            for (int i = 0; i < pixels.Length; i++)
            {
                SKColor c = pixels[i];
                gray[i] = (byte)((c.Red * 299 + c.Green * 587 + c.Blue * 114) / 1000);
            }
            return new RGBLuminanceSource(gray, bmp.Width, bmp.Height, RGBLuminanceSource.BitmapFormat.Gray8);
        }
    }
}
