using SkiaSharp;

namespace Selrotra.Universal
{
    /// <summary>
    /// One evaluation: the three cropped scans, the strip ID from the QR code, the minutes since
    /// the registered start (from the server) and the file IDs the server gave the uploads.
    /// </summary>
    public class TestData
    {
        public SKBitmap FrontImage { get; set; }
        public SKBitmap BackImage { get; set; }
        public SKBitmap UVImage { get; set; }
        public string StripID { get; set; }
        public bool isValid { get; set; }
        public int Minutes { get; set; }
        public int FrontImageID { get; set; }
        public int BackImageID { get; set; }
        public int UVImageID { get; set; }
    }
}
