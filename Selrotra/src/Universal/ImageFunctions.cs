using System;
using SkiaSharp;

namespace Selrotra.Universal
{
    /// <summary>
    /// Image processing of the device's scans.
    ///
    /// Scan geometry (upright, i.e. after OptionalImageRotation):
    ///   - every scan (front, back, UV) is 1600 x 1200 pixels;
    ///   - the test window, which the back light shines through (bright on a dark back scan), is
    ///     880 x 970 pixels, nominally at x 680..1560, y 115..1085 (centre 1120, 600);
    ///   - the strip's QR code (about 300 x 300 pixels, light quiet zone around it) lies in the
    ///     lower left, inside x 0..800, y 600..1200: the area registration crops with
    ///     Rectangle(0, 600, 800, 600), and Window_QRCode at the nominal window place.
    /// The new camera model is mounted turned by 180 degrees: its scans show the window in the
    /// left half. Window_880_970 follows the window found in the back scan; Window_QRCode keeps
    /// its place relative to it.
    /// </summary>
    public class ImageFunctions
    {
        public const int WindowWidth = 880;
        public const int WindowHeight = 970;
        // Offset of the QR area from the window's top-left corner, and its size.
        const int QRCodeOffsetX = -680;
        const int QRCodeOffsetY = 485;
        const int QRCodeWidth = 800;
        const int QRCodeHeight = 600;
        // Below this brightness spread (of 255) a back scan shows no window.
        const int MinWindowContrast = 40;

        /// <summary>
        /// The test window: 880 x 970 placed where windowDetection found it (nominal place until
        /// then).
        /// </summary>
        public System.Drawing.Rectangle Window_880_970 { get; private set; } = new System.Drawing.Rectangle(680, 115, WindowWidth, WindowHeight);

        /// <summary>
        /// The QR code area of the strip, placed relative to the window.
        /// </summary>
        public System.Drawing.Rectangle Window_QRCode
        {
            get { return new System.Drawing.Rectangle(Window_880_970.X + QRCodeOffsetX, Window_880_970.Y + QRCodeOffsetY, QRCodeWidth, QRCodeHeight); }
        }

        // Per-channel gains measured by ColorCorrectionCalibration (white reference -> 240).
        float[] whiteGains = { 1f, 1f, 1f };

        /// <summary>
        /// True for a scan of the new camera model, which is mounted turned by 180 degrees: the
        /// bright window of its back scan lies in the left half.
        /// </summary>
        public bool isNewCameraModel(SKBitmap backScan)
        {
            findWindow(backScan, out int centerX, out int centerY, out byte level);
            return centerX < backScan.Width / 2;
        }

        /// <summary>
        /// Turns the bitmap by 180 degrees in place when rotate is true.
        /// </summary>
        public void OptionalImageRotation(SKBitmap bmp, bool rotate)
        {
            if (!rotate)
                return;
            SKColor[] pixels = bmp.Pixels;
            // Reversing the pixel order turns the image by 180 degrees.
            Array.Reverse(pixels);
            bmp.Pixels = pixels;
        }

        /// <summary>
        /// Finds the bright test window in the back scan and places Window_880_970 (and so
        /// Window_QRCode) on it. Returns the window as the detection saw it (black and white).
        /// </summary>
        public SKBitmap windowDetection(SKBitmap backScan)
        {
            findWindow(backScan, out int centerX, out int centerY, out byte level);
            Window_880_970 = new System.Drawing.Rectangle(centerX - WindowWidth / 2, centerY - WindowHeight / 2, WindowWidth, WindowHeight);
            return ThresholdBitmap(CopyRegionToBitmap(backScan, Window_880_970), level);
        }

        /// <summary>
        /// A copy of the region, clipped to the bitmap.
        /// </summary>
        public SKBitmap CopyRegionToBitmap(SKBitmap bmp, System.Drawing.Rectangle region)
        {
            var clipped = SKRectI.Intersect(new SKRectI(region.Left, region.Top, region.Right, region.Bottom), new SKRectI(0, 0, bmp.Width, bmp.Height));
            if (clipped.Width <= 0 || clipped.Height <= 0)
                throw new BravebexException(Localizer.GetString("Image region outside the picture"));
            using (var subset = new SKBitmap())
            {
                bmp.ExtractSubset(subset, clipped);
                return subset.Copy();
            }
        }

        /// <summary>
        /// White balance like GIMP's "Auto White Balance": per colour channel, the darkest and the
        /// brightest pixels (a small share each) are discarded and the remaining range is
        /// stretched to 0..255. mode 0 discards 0.05 % (GIMP's share), mode 1 discards 1 % for
        /// dull or unevenly lit crops.
        /// </summary>
        public SKBitmap AWB_like_gimp(SKBitmap bmp, int mode)
        {
            double share = mode == 1 ? 0.01 : 0.0005;
            SKColor[] pixels = bmp.Pixels;
            int discard = (int)(pixels.Length * share);
            var histogram = new int[3, 256];
            foreach (SKColor c in pixels)
            {
                histogram[0, c.Red]++;
                histogram[1, c.Green]++;
                histogram[2, c.Blue]++;
            }
            var map = new byte[3, 256];
            for (int channel = 0; channel < 3; channel++)
            {
                int low = 0, high = 255, count = 0;
                while (low < 255 && (count += histogram[channel, low]) <= discard)
                    low++;
                count = 0;
                while (high > 0 && (count += histogram[channel, high]) <= discard)
                    high--;
                for (int v = 0; v < 256; v++)
                    map[channel, v] = high > low ? clamp((v - low) * 255.0 / (high - low)) : (byte)v;
            }
            for (int i = 0; i < pixels.Length; i++)
            {
                SKColor c = pixels[i];
                pixels[i] = new SKColor(map[0, c.Red], map[1, c.Green], map[2, c.Blue], c.Alpha);
            }
            return withPixels(bmp, pixels);
        }

        /// <summary>
        /// Measures the white reference of the raw front scan: the mean colour of its brightest 2 %
        /// (the white strip card under the front light). ColorCorrection then uses it.
        /// </summary>
        public void ColorCorrectionCalibration(SKBitmap frontScan)
        {
            SKColor[] pixels = frontScan.Pixels;
            var histogram = new int[256];
            foreach (SKColor c in pixels)
                histogram[luminance(c)]++;
            int level = 255, count = 0;
            while (level > 0 && (count += histogram[level]) < pixels.Length / 50)
                level--;
            double[] sum = new double[3];
            int n = 0;
            foreach (SKColor c in pixels)
            {
                if (luminance(c) < level)
                    continue;
                sum[0] += c.Red;
                sum[1] += c.Green;
                sum[2] += c.Blue;
                n++;
            }
            for (int channel = 0; channel < 3; channel++)
                whiteGains[channel] = (float)(240.0 / Math.Max(1.0, sum[channel] / n));
        }

        /// <summary>
        /// Applies the calibration (mode 0, the one both programs use): the white reference becomes
        /// neutral white (240). Without calibration the colours stay as they are.
        /// </summary>
        public SKBitmap ColorCorrection(SKBitmap bmp, int mode)
        {
            SKColor[] pixels = bmp.Pixels;
            for (int i = 0; i < pixels.Length; i++)
            {
                SKColor c = pixels[i];
                pixels[i] = new SKColor(clamp(c.Red * whiteGains[0]), clamp(c.Green * whiteGains[1]), clamp(c.Blue * whiteGains[2]), c.Alpha);
            }
            return withPixels(bmp, pixels);
        }

        /// <summary>
        /// Black and white: pixels brighter than level become white, the others black.
        /// </summary>
        public SKBitmap ThresholdBitmap(SKBitmap bmp, byte level)
        {
            SKColor[] pixels = bmp.Pixels;
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = luminance(pixels[i]) > level ? SKColors.White : SKColors.Black;
            return withPixels(bmp, pixels);
        }

        /// <summary>
        /// Centre of the bright window of a back scan and the brightness level that separates it:
        /// halfway between the dark (2nd percentile) and bright (98th percentile) brightness. The
        /// window spans the columns and rows where bright pixels fill at least half as much as in
        /// the fullest column or row, so small bright spots elsewhere do not count.
        /// </summary>
        void findWindow(SKBitmap bmp, out int centerX, out int centerY, out byte level)
        {
            SKColor[] pixels = bmp.Pixels;
            int width = bmp.Width, height = bmp.Height;
            var lum = new byte[pixels.Length];
            var histogram = new int[256];
            for (int i = 0; i < pixels.Length; i++)
                histogram[lum[i] = luminance(pixels[i])]++;
            int dark = percentile(histogram, pixels.Length, 0.02);
            int bright = percentile(histogram, pixels.Length, 0.98);
            if (bright - dark < MinWindowContrast)
                throw new BravebexException(Localizer.GetString("Test window not found"));
            level = (byte)((dark + bright) / 2);

            var columns = new int[width];
            var rows = new int[height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    if (lum[y * width + x] > level)
                    {
                        columns[x]++;
                        rows[y]++;
                    }
            centerX = middleOfSpan(columns);
            centerY = middleOfSpan(rows);
        }

        static int middleOfSpan(int[] counts)
        {
            int max = 0;
            foreach (int c in counts)
                max = Math.Max(max, c);
            int first = Array.FindIndex(counts, c => c * 2 >= max);
            int last = Array.FindLastIndex(counts, c => c * 2 >= max);
            // centre of the span first..last (both included)
            return (first + last + 1) / 2;
        }

        static int percentile(int[] histogram, int total, double share)
        {
            int count = 0;
            for (int v = 0; v < 256; v++)
            {
                count += histogram[v];
                if (count >= total * share)
                    return v;
            }
            return 255;
        }

        static byte luminance(SKColor c)
        {
            return (byte)((c.Red * 299 + c.Green * 587 + c.Blue * 114) / 1000);
        }

        static byte clamp(double v)
        {
            return (byte)(v < 0 ? 0 : v > 255 ? 255 : v + 0.5);
        }

        /// <summary>
        /// A new bitmap of bmp's size holding the pixels.
        /// </summary>
        static SKBitmap withPixels(SKBitmap bmp, SKColor[] pixels)
        {
            var result = new SKBitmap(bmp.Width, bmp.Height);
            result.Pixels = pixels;
            return result;
        }
    }
}
