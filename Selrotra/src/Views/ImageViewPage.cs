using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;
using Selrotra.Resources;

namespace Selrotra.Views
{
    /// <summary>
    /// Shows one image as large as the page allows, keeping its aspect ratio.
    /// </summary>
    public class ImageViewPage : ContentPage
    {
        private readonly SKBitmap bitmap;

        public ImageViewPage(SKBitmap bitmap)
        {
            this.bitmap = bitmap;
            Title = AppResources.ImageViewer;

            var canvasView = new SKCanvasView();
            canvasView.PaintSurface += OnCanvasViewPaintSurface;
            Content = canvasView;
        }

        private void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKCanvas canvas = args.Surface.Canvas;

            // The canvas is cleared before the null check, so a page without an image shows a
            // blank surface rather than stale pixels.
            canvas.Clear();
            if (bitmap == null) return;

            // The smaller ratio fits the whole bitmap. For example, 400x200 on an 800x800 surface
            // gives scale 2, so 800x400 with top at 200.
            float scale = System.Math.Min((float)info.Width / bitmap.Width, (float)info.Height / bitmap.Height);
            float width = scale * bitmap.Width;
            float height = scale * bitmap.Height;
            float left = (info.Width - width) / 2;
            float top = (info.Height - height) / 2;
            canvas.DrawBitmap(bitmap, new SKRect(left, top, left + width, top + height));
        }
    }
}
