// Stands in for the Android host (Mono.Android: Android.Graphics, Android.Graphics.Drawables, Android.Views,
// Android.Widget): the drawables and views a renderer builds. This host draws nothing on a screen, so they keep
// their settings (colours, sizes, layers) without pixels.
using System;
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int argb)
        {
            ToArgb = argb;
        }

        public int ToArgb { get; }

        public static Color Gray
        {
            get { return Argb(255, 0x88, 0x88, 0x88); }
        }

        public static Color Argb(int alpha, int red, int green, int blue)
        {
            return new Color((alpha << 24) | (red << 16) | (green << 8) | blue);
        }
    }

    public class Paint : Java.Lang.Object
    {
        private Style style = Style.Fill;

        public Color Color { get; set; }

        public void SetStyle(Style style)
        {
            this.style = style;
        }

        public sealed class Style : Java.Lang.Object
        {
            public static readonly Style Fill = new Style();
            public static readonly Style Stroke = new Style();

            private Style()
            {
            }
        }
    }

    public class Bitmap : Java.Lang.Object
    {
        internal Bitmap(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }
        public int Height { get; }

        /// <summary>
        /// The result has the asked size but no pixels, and src and filter are ignored.
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            return new Bitmap(dstWidth, dstHeight);
        }
    }
}

namespace Android.Graphics.Drawables
{
    public abstract class Drawable : Java.Lang.Object
    {
    }

    public class ShapeDrawable : Drawable
    {
        public Paint Paint { get; } = new Paint();
        public (int Left, int Top, int Right, int Bottom) Padding { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            Padding = (left, top, right, bottom);
        }
    }

    public class LayerDrawable : Drawable
    {
        private readonly Drawable[] layers;
        private readonly (int Left, int Top, int Right, int Bottom)[] insets;

        public LayerDrawable(Drawable[] layers)
        {
            this.layers = layers;
            insets = new (int, int, int, int)[layers.Length];
        }

        public void SetLayerInset(int index, int l, int t, int r, int b)
        {
            insets[index] = (l, t, r, b);
        }
    }

    public class BitmapDrawable : Drawable
    {
        /// <summary>
        /// res is ignored, where Android uses the resources' screen density to scale the bitmap.
        /// </summary>
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
        public Android.Views.GravityFlags Gravity { get; set; }
    }
}

namespace Android.Views
{
    [Flags]
    public enum GravityFlags
    {
        Right = 5
    }

    public class Window : Java.Lang.Object
    {
        public Android.Graphics.Color StatusBarColor { get; private set; }

        public void SetStatusBarColor(Android.Graphics.Color color)
        {
            StatusBarColor = color;
        }
    }

    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Android.Content.Res.Resources Resources
        {
            get { return Context.Resources; }
        }

        public Drawable Background { get; set; }
    }
}

namespace Android.Widget
{
    public class EditText : Android.Views.View
    {
        public EditText(Context context) : base(context)
        {
        }
    }
}
