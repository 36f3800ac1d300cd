// Stands in for SvgImageSource (Xamarin.Forms.Svg, not served): the image source the XAML names and its
// RegisterAssembly. Source names an embedded .svg resource of a registered assembly (the name's end is
// enough); it is drawn Width wide (in its own proportions) in Color and handed out as PNG.
// A resource that does not exist gives an empty (transparent) image.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SkiaSharp;
using Svg.Skia;

namespace Xamarin.Forms.Svg
{
    public class SvgImageSource : StreamImageSource
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(string), typeof(SvgImageSource), null, propertyChanged: Changed);
        public static readonly BindableProperty WidthProperty = BindableProperty.Create(nameof(Width), typeof(double), typeof(SvgImageSource), 0.0, propertyChanged: Changed);
        public static readonly BindableProperty ColorProperty = BindableProperty.Create(nameof(Color), typeof(Color), typeof(SvgImageSource), Color.Default, propertyChanged: Changed);

        private static readonly List<Assembly> assemblies = new List<Assembly>();

        public SvgImageSource()
        {
            Stream = token => Task.Run(Render, token);
        }

        public string Source { get => (string)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
        public double Width { get => (double)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
        public Color Color { get => (Color)GetValue(ColorProperty); set => SetValue(ColorProperty, value); }

        /// <summary>Adds the assembly whose embedded resources hold the SVG files (the caller's when none is given).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterAssembly(Assembly typeHavingResource = null)
        {
            Assembly assembly = typeHavingResource ?? Assembly.GetCallingAssembly();
            if (!assemblies.Contains(assembly)) assemblies.Add(assembly);
        }

        private static void Changed(BindableObject bindable, object oldValue, object newValue)
        {
            ((SvgImageSource)bindable).OnSourceChanged();
        }

        private Stream OpenResource()
        {
            if (string.IsNullOrEmpty(Source)) return null;
            foreach (Assembly assembly in assemblies)
            {
                string name = assembly.GetManifestResourceNames().FirstOrDefault(n => n == Source || n.EndsWith("." + Source, StringComparison.OrdinalIgnoreCase));
                if (name != null) return assembly.GetManifestResourceStream(name);
            }
            return null;
        }

        private Stream Render()
        {
            using (var svg = new SKSvg())
            {
                using (Stream resource = OpenResource())
                {
                    if (resource != null) svg.Load(resource);
                }
                SKPicture picture = svg.Picture;
                SKRect bounds = picture?.CullRect ?? SKRect.Empty;
                double width = Width > 0 ? Width : bounds.Width > 0 ? bounds.Width : 1;
                double height = bounds.Width > 0 ? width * bounds.Height / bounds.Width : width;

                var info = new SKImageInfo(Math.Max(1, (int)Math.Round(width)), Math.Max(1, (int)Math.Round(height)));
                using (SKSurface surface = SKSurface.Create(info))
                {
                    surface.Canvas.Clear(SKColors.Transparent);
                    if (picture != null && bounds.Width > 0 && bounds.Height > 0)
                    {
                        SKMatrix matrix = SKMatrix.CreateScale(info.Width / bounds.Width, info.Height / bounds.Height);
                        using (var paint = new SKPaint())
                        {
                            // A colour paints every drawn pixel of the icon in it, keeping its transparency.
                            if (Color != Color.Default)
                            {
                                var color = new SKColor((byte)(Color.R * 255), (byte)(Color.G * 255), (byte)(Color.B * 255), (byte)(Color.A * 255));
                                paint.ColorFilter = SKColorFilter.CreateBlendMode(color, SKBlendMode.SrcIn);
                            }
                            surface.Canvas.DrawPicture(picture, ref matrix, paint);
                        }
                    }
                    using (SKImage image = surface.Snapshot())
                    {
                        var png = new MemoryStream();
                        image.Encode(SKEncodedImageFormat.Png, 100).SaveTo(png);
                        png.Position = 0;
                        return png;
                    }
                }
            }
        }
    }
}

namespace Xamarin.Forms.Svg.Droid
{
    public static class SvgImage
    {
        /// <summary>Nothing to set up on Android: the image is rendered by SkiaSharp alone.</summary>
        public static void Init(object activity)
        {
        }
    }
}
