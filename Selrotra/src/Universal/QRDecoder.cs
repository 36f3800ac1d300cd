/*
 * Reads a QR code from a bitmap by retrying ZXing decoding on thresholded copies at descending
 * levels, returning the text after any "?strip=" marker.
 */
using System;
using System.Text;
using SkiaSharp;

namespace Selrotra.Universal
{
    class QRDecoder
    {
        ZXing.SkiaSharp.BarcodeReader reader = new ZXing.SkiaSharp.BarcodeReader();

        public string Decode(SKBitmap bmp)
        {
            ImageFunctions imgfunc = new ImageFunctions();
            // Tries 13 thresholds, 224 down to 32 in steps of 16; the next value, 16, fails the >
            // 0x11 test, so the byte never wraps.
            for (byte threshold = 0xE0; threshold > 0x11; threshold -= 0x10)
            {
                Logger.Log("QR threshold", threshold.ToString());
                using SKBitmap threshBmp = imgfunc.ThresholdBitmap(bmp, threshold);
                var result = reader.Decode(threshBmp);
                if(result != null)
                {
                    var text = "";
                    if(result.Text.Contains("?strip="))
                    {
                      // For "x?strip=AB12" the result is "AB12"; text without the marker is
                      // returned whole.
                      int stripIndex = result.Text.IndexOf("?strip=",0);
                      // length of "?strip="
                      text = result.Text.Substring(stripIndex + 7);
                      
                    }
                    else
                        text = result.Text;
                    return text;
                }
            }
            // Reached only when no threshold yields a decode.
            throw new BravebexException(Localizer.GetString("QR Code not readable!"));
        }
    }
}
