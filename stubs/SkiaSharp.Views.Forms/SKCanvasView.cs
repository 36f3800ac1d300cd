// Stands in for SkiaSharp.Views.Forms' SKCanvasView (not served for net10.0): a view whose PaintSurface
// handlers draw into a real SKSurface of the view's size.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }

        public SKImageInfo Info { get; }
    }

    public class SKCanvasView : View
    {
        /// <summary>Side length used while the view has neither a laid-out nor a requested size.</summary>
        private const int DefaultSize = 100;

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        public void InvalidateSurface()
        {
            int width = Size(Width, WidthRequest);
            int height = Size(Height, HeightRequest);
            var info = new SKImageInfo(width, height, SKImageInfo.PlatformColorType, SKAlphaType.Premul);
            using (SKSurface surface = SKSurface.Create(info))
                OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
        }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            PaintSurface?.Invoke(this, e);
        }

        /// <summary>A new size is a new surface, painted at once as the platform view would be.</summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (width > 0 && height > 0) InvalidateSurface();
        }

        private static int Size(double laidOut, double requested)
        {
            if (laidOut > 0) return (int)Math.Ceiling(laidOut);
            return requested > 0 ? (int)Math.Ceiling(requested) : DefaultSize;
        }
    }
}
