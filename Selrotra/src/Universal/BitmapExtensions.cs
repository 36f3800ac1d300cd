/*
 * Encodes a SkiaSharp bitmap to JPEG bytes through an in-memory stream.
 */
using SkiaSharp;
using System.IO;

namespace Selrotra.Universal {
	static class BitmapExtensions {
		/// <summary>
		/// Quality passed to every SaveJPG encode, so changing it affects all later calls.
		/// </summary>
		public static int JPEG_QUALITY = 95;
		public static byte[] SaveJPG (this SKBitmap bmp)
		{
			MemoryStream ms = new MemoryStream();
			using (var stream = new SKManagedWStream(ms)) {
				bmp.Encode(stream, SKEncodedImageFormat.Jpeg, JPEG_QUALITY);
				return ms.ToArray();
			}
		}
	}
}
