/*
 * Checks ImageFunctions on synthetic 1600 x 1200 scans, each with a window rectangle and a QR code
 * at fixed spots, shifted by (dx, dy) and optionally turned 180 degrees. The main theory runs the
 * full call chain in order on one ImageFunctions instance: camera-model check and rotation on the
 * back scan, window detection, then colour calibration and correction on the front, QR crop, white
 * balance and decoding. The instance carries the window and calibration state between these calls.
 * The other tests feed single functions small hand-made bitmaps whose expected values can be
 * worked out by hand. The assembly attribute turns off parallel runs for the whole test assembly.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using SkiaSharp;
using Selrotra.Universal;
using Xunit;
using ZXing;
using ZXing.QrCode;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Selrotra.Tests
{
    /// <summary>
    /// Makes scans in the geometry ImageFunctions documents: 1600 x 1200, window 880 x 970 at
    /// (680, 115), QR code 300 x 300 at (250, 750); each moved by (dx, dy) and, for the new camera
    /// model, turned by 180 degrees.
    /// </summary>
    static class Scans
    {
        public static SKBitmap Back(int dx, int dy, bool upsideDown)
        {
            var bmp = new SKBitmap(1600, 1200);
            using (var canvas = new SKCanvas(bmp))
            {
                canvas.Clear(new SKColor(25, 25, 30));
                canvas.DrawRect(SKRect.Create(680 + dx, 115 + dy, 880, 970), new SKPaint { Color = new SKColor(235, 230, 220) });
            }
            // Turn returns a new bitmap; the upright one is not changed.
            return upsideDown ? Turn(bmp) : bmp;
        }

        /// <summary>
        /// Multiply keeps the card colour under the QR's white modules and black under its dark
        /// ones. With dx = 30 the code starts at x = 280, well left of the window at 710.
        /// </summary>
        public static SKBitmap Front(string qrText, int dx, int dy, bool upsideDown)
        {
            var bmp = new SKBitmap(1600, 1200);
            using (var canvas = new SKCanvas(bmp))
            {
                // card with a colour cast, a brown oil spot in the window, the QR code in dark print
                canvas.Clear(new SKColor(200, 215, 190));
                canvas.DrawRect(SKRect.Create(680 + dx, 115 + dy, 880, 970), new SKPaint { Color = new SKColor(150, 120, 60) });
                canvas.DrawBitmap(QRCode(qrText), 250 + dx, 750 + dy, new SKPaint { BlendMode = SKBlendMode.Multiply });
            }
            return upsideDown ? Turn(bmp) : bmp;
        }

        static SKBitmap QRCode(string text)
        {
            // Margin 0 asks for no quiet zone; the surrounding card serves as one.
            var writer = new BarcodeWriterPixelData { Format = BarcodeFormat.QR_CODE, Options = new QrCodeEncodingOptions { Width = 300, Height = 300, Margin = 0 } };
            var data = writer.Write(text);
            var qr = new SKBitmap(new SKImageInfo(data.Width, data.Height, SKColorType.Bgra8888, SKAlphaType.Unpremul));
            // The writer's pixel data is 4 bytes per pixel in BGRA order, which matches the
            // Bgra8888 bitmap, so the bytes are copied as they are.
            Marshal.Copy(data.Pixels, 0, qr.GetPixels(), data.Pixels.Length);
            return qr;
        }

        /// <summary>
        /// A turn about the centre moves the window at (680, 115), 880 x 970, to (1600-680-880,
        /// 1200-115-970) = (40, 115).
        /// </summary>
        static SKBitmap Turn(SKBitmap bmp)
        {
            var turned = new SKBitmap(bmp.Width, bmp.Height);
            using (var canvas = new SKCanvas(turned))
            {
                canvas.RotateDegrees(180, bmp.Width / 2f, bmp.Height / 2f);
                canvas.DrawBitmap(bmp, 0, 0);
            }
            return turned;
        }
    }

    public class ImageFunctionsTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EvaluationFindsWindowAndReadsQRCode(bool newCamera)
        {
            // the steps of MainForm.evaluation
            var imgf = new ImageFunctions();
            SKBitmap back = Scans.Back(30, -20, newCamera);
            bool isNew = imgf.isNewCameraModel(back);
            Assert.Equal(newCamera, isNew);
            imgf.OptionalImageRotation(back, isNew);
            imgf.windowDetection(back);
            // The same location for both models shows that OptionalImageRotation turned the back
            // scan upright in place, since its return value is not used.
            Assert.Equal(new Point(710, 95), imgf.Window_880_970.Location);
            Assert.Equal(new Size(880, 970), imgf.Window_880_970.Size);

            // The decoder is expected to return only the strip value from the URL's query.
            SKBitmap front = Scans.Front("https://strips.example/?strip=BX-1234", 30, -20, newCamera);
            imgf.OptionalImageRotation(front, isNew);
            // Calibration is measured on the uncorrected front, and Window_QRCode comes from
            // windowDetection on the back, so this order on one instance is needed.
            imgf.ColorCorrectionCalibration(front);
            front = imgf.ColorCorrection(front, 0);
            SKBitmap qr = imgf.AWB_like_gimp(imgf.CopyRegionToBitmap(front, imgf.Window_QRCode), 0);
            Assert.Equal("BX-1234", new QRDecoder().Decode(qr));
        }

        [Fact]
        public void RegistrationCropReadsQRCodeOnceUpsideDownScanIsTurned()
        {
            // the steps of MainForm.ScanQRCode: the first try fails on a turned scan, the second reads it
            var imgf = new ImageFunctions();
            SKBitmap front = Scans.Front("BX-5678", 0, 0, true);
            // The lower-left 800 x 600 quarter holds the upright code at (250..550, 750..1050),
            // but the turned code lies at (1050..1350, 150..450), outside it, so the first decode
            // throws.
            var crop = new Rectangle(0, 600, 800, 600);
            Assert.Throws<BravebexException>(() => new QRDecoder().Decode(imgf.AWB_like_gimp(imgf.CopyRegionToBitmap(front, crop), 1)));
            // Turning the scan back in place brings the code into the crop.
            imgf.OptionalImageRotation(front, true);
            Assert.Equal("BX-5678", new QRDecoder().Decode(imgf.AWB_like_gimp(imgf.CopyRegionToBitmap(front, crop), 1)));
        }

        [Fact]
        public void ScanWithoutContrastHasNoWindow()
        {
            // A uniform grey image has no edges, so windowDetection is expected to throw.
            var flat = new SKBitmap(1600, 1200);
            flat.Erase(new SKColor(90, 90, 90));
            Assert.Throws<BravebexException>(() => new ImageFunctions().windowDetection(flat));
        }

        [Fact]
        public void ThresholdPassesOnlyBrighterPixels()
        {
            // 100 equals the threshold and turns black, while 101 turns white, so only values
            // strictly above it pass.
            var bmp = new SKBitmap(2, 1);
            bmp.SetPixel(0, 0, new SKColor(100, 100, 100));
            bmp.SetPixel(1, 0, new SKColor(101, 101, 101));
            SKBitmap bw = new ImageFunctions().ThresholdBitmap(bmp, 100);
            Assert.Equal(SKColors.Black, bw.GetPixel(0, 0));
            Assert.Equal(SKColors.White, bw.GetPixel(1, 0));
        }

        [Fact]
        public void WhiteBalanceStretchesEachChannelPastTheDiscardedEnds()
        {
            // red 60..160, green 100..140, blue constant; a few extreme pixels that mode 1 discards
            var bmp = new SKBitmap(101, 100);
            for (int y = 0; y < 100; y++)
                for (int x = 0; x < 101; x++)
                    bmp.SetPixel(x, y, new SKColor((byte)(60 + x), (byte)(100 + x * 40 / 100), 128));
            bmp.SetPixel(0, 0, new SKColor(255, 255, 255));
            bmp.SetPixel(1, 0, new SKColor(0, 0, 0));
            SKBitmap awb = new ImageFunctions().AWB_like_gimp(bmp, 1);
            // Red 60 maps to 0 and 160 to 255, so x = 50 (red 110) lands near (110-60)/100*255 =
            // 127.5. Blue has no spread and is expected to stay 128.
            Assert.Equal(0, awb.GetPixel(0, 5).Red);
            Assert.Equal(255, awb.GetPixel(100, 5).Red);
            Assert.InRange(awb.GetPixel(50, 5).Red, 120, 135);
            Assert.Equal(0, awb.GetPixel(0, 5).Green);
            Assert.Equal(255, awb.GetPixel(100, 5).Green);
            Assert.Equal(128, awb.GetPixel(50, 5).Blue);
        }

        [Fact]
        public void ColorCorrectionTurnsTheCardWhite()
        {
            var imgf = new ImageFunctions();
            SKBitmap front = Scans.Front("BX-1", 0, 0, false);
            imgf.ColorCorrectionCalibration(front);
            SKColor white = imgf.ColorCorrection(front, 0).GetPixel(20, 20);
            // (20, 20) lies on the card, whose (200, 215, 190) cast is expected to be corrected to
            // an even 240 grey.
            Assert.Equal(new SKColor(240, 240, 240), white);
        }

        [Fact]
        public void RegionIsClippedToTheImage()
        {
            // Clipping x -100..300 and y 1100..1500 to the image leaves x 0..300 and y 1100..1200,
            // a 300 x 100 region.
            SKBitmap part = new ImageFunctions().CopyRegionToBitmap(new SKBitmap(1600, 1200), new Rectangle(-100, 1100, 400, 400));
            Assert.Equal(300, part.Width);
            Assert.Equal(100, part.Height);
        }
    }
}
