using SkiaSharp;
using System.IO;

namespace Selrotra.Universal {
	static class ImgFunctions2 {
		/// <summary>
		/// SkiaSharp quality scale 0–100; static and writable, so a change affects every later
		/// save.
		/// </summary>
		public static int JPEG_QUALITY = 95;
		public static byte[] SaveJPG (this SKBitmap bmp)
		{
			byte[] result;
			MemoryStream ms = new MemoryStream();
			using (var stream = new SKManagedWStream(ms)) {
				bmp.Encode(stream, SKEncodedImageFormat.Jpeg, ImgFunctions2.JPEG_QUALITY);
				result = ms.ToArray();
			}
			return result;
		}
	}
}
