// Stands in for XF.Material's configuration classes (XF.Material.Forms.Resources and .Typography).
using Xamarin.Forms;
using XF.Material.Forms.Resources.Typography;

namespace XF.Material.Forms.Resources
{
    public class MaterialConfiguration
    {
        public MaterialColorConfiguration ColorConfiguration { get; set; } = new MaterialColorConfiguration();
        public MaterialFontConfiguration FontConfiguration { get; set; } = new MaterialFontConfiguration();
    }

    /// <summary>A BindableObject so its colours can follow the app theme (SetAppThemeColor).</summary>
    public class MaterialColorConfiguration : BindableObject
    {
        public static readonly BindableProperty BackgroundProperty = Create(nameof(Background), "#EAEAEA");
        public static readonly BindableProperty ErrorProperty = Create(nameof(Error), "#B00020");
        public static readonly BindableProperty OnBackgroundProperty = Create(nameof(OnBackground), "#000000");
        public static readonly BindableProperty OnErrorProperty = Create(nameof(OnError), "#FFFFFF");
        public static readonly BindableProperty OnPrimaryProperty = Create(nameof(OnPrimary), "#FFFFFF");
        public static readonly BindableProperty OnSecondaryProperty = Create(nameof(OnSecondary), "#FFFFFF");
        public static readonly BindableProperty OnSurfaceProperty = Create(nameof(OnSurface), "#000000");
        public static readonly BindableProperty PrimaryProperty = Create(nameof(Primary), "#6200EE");
        public static readonly BindableProperty PrimaryVariantProperty = Create(nameof(PrimaryVariant), "#6200EE");
        public static readonly BindableProperty SecondaryProperty = Create(nameof(Secondary), "#6200EE");
        public static readonly BindableProperty SecondaryVariantProperty = Create(nameof(SecondaryVariant), "#0400BA");
        public static readonly BindableProperty SurfaceProperty = Create(nameof(Surface), "#FFFFFF");

        private static BindableProperty Create(string name, string color)
        {
            return BindableProperty.Create(name, typeof(Color), typeof(MaterialColorConfiguration), Color.FromHex(color));
        }

        public Color Background { get => (Color)GetValue(BackgroundProperty); set => SetValue(BackgroundProperty, value); }
        public Color Error { get => (Color)GetValue(ErrorProperty); set => SetValue(ErrorProperty, value); }
        public Color OnBackground { get => (Color)GetValue(OnBackgroundProperty); set => SetValue(OnBackgroundProperty, value); }
        public Color OnError { get => (Color)GetValue(OnErrorProperty); set => SetValue(OnErrorProperty, value); }
        public Color OnPrimary { get => (Color)GetValue(OnPrimaryProperty); set => SetValue(OnPrimaryProperty, value); }
        public Color OnSecondary { get => (Color)GetValue(OnSecondaryProperty); set => SetValue(OnSecondaryProperty, value); }
        public Color OnSurface { get => (Color)GetValue(OnSurfaceProperty); set => SetValue(OnSurfaceProperty, value); }
        public Color Primary { get => (Color)GetValue(PrimaryProperty); set => SetValue(PrimaryProperty, value); }
        public Color PrimaryVariant { get => (Color)GetValue(PrimaryVariantProperty); set => SetValue(PrimaryVariantProperty, value); }
        public Color Secondary { get => (Color)GetValue(SecondaryProperty); set => SetValue(SecondaryProperty, value); }
        public Color SecondaryVariant { get => (Color)GetValue(SecondaryVariantProperty); set => SetValue(SecondaryVariantProperty, value); }
        public Color Surface { get => (Color)GetValue(SurfaceProperty); set => SetValue(SurfaceProperty, value); }
    }
}

namespace XF.Material.Forms.Resources.Typography
{
    /// <summary>Font family names of the Material type scale.</summary>
    public class MaterialFontConfiguration
    {
        public string Body1 { get; set; }
        public string Body2 { get; set; }
        public string Button { get; set; }
        public string Caption { get; set; }
        public string H1 { get; set; }
        public string H2 { get; set; }
        public string H3 { get; set; }
        public string H4 { get; set; }
        public string H5 { get; set; }
        public string H6 { get; set; }
        public string Overline { get; set; }
        public string Subtitle1 { get; set; }
        public string Subtitle2 { get; set; }
    }
}
