// Stands in for the MaterialSkin library (not served): the skin manager, colour schemes and the
// Material palette values the desktop program picks. Theme or scheme changes recolour every managed form.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MaterialSkin.Controls;

namespace MaterialSkin
{
    public enum MouseState
    {
        HOVER,
        DOWN,
        OUT
    }

    // Material design palette, RGB values.
    public enum Primary
    {
        Orange700 = 0xF57C00,
        Orange800 = 0xEF6C00,
        Red600 = 0xE53935,
        BlueGrey500 = 0x607D8B,
        BlueGrey800 = 0x37474F,
        BlueGrey900 = 0x263238,
        Green200 = 0xA5D6A7,
        Green600 = 0x43A047,
        Green700 = 0x388E3C,
        Indigo100 = 0xC5CAE9,
        Indigo500 = 0x3F51B5,
        Indigo700 = 0x303F9F
    }

    public enum Accent
    {
        Red100 = 0xFF8A80,
        Red700 = 0xD50000,
        LightBlue400 = 0x00B0FF,
        Pink200 = 0xFF4081
    }

    public enum TextShade
    {
        WHITE = 0xFFFFFF,
        BLACK = 0x212121
    }

    public class ColorScheme
    {
        public readonly Color PrimaryColor;
        public readonly Color DarkPrimaryColor;
        public readonly Color LightPrimaryColor;
        public readonly Color AccentColor;
        public readonly Color TextColor;

        public ColorScheme(Primary primary, Primary darkPrimary, Primary lightPrimary, Accent accent, TextShade textShade)
        {
            PrimaryColor = FromRgb((int)primary);
            DarkPrimaryColor = FromRgb((int)darkPrimary);
            LightPrimaryColor = FromRgb((int)lightPrimary);
            AccentColor = FromRgb((int)accent);
            TextColor = FromRgb((int)textShade);
        }

        private static Color FromRgb(int rgb)
        {
            return Color.FromArgb(255, Color.FromArgb(rgb));
        }
    }

    // Implemented by the stand-in controls: take the theme's colours, return the back colour for children.
    internal interface ISkinned
    {
        Color ApplySkin(MaterialSkinManager manager, Color containerBack);
    }

    public class MaterialSkinManager
    {
        public enum Themes
        {
            LIGHT,
            DARK
        }

        public enum fontType
        {
            H1, H2, H3, H4, H5, H6, Subtitle1, Subtitle2, Body1, Body2, Button, Caption, Overline
        }

        private static MaterialSkinManager instance;
        private readonly List<MaterialForm> forms = new List<MaterialForm>();
        private readonly Dictionary<fontType, Font> fonts = new Dictionary<fontType, Font>();
        private Themes theme = Themes.LIGHT;
        private ColorScheme colorScheme = new ColorScheme(Primary.Indigo500, Primary.Indigo700, Primary.Indigo100, Accent.Pink200, TextShade.WHITE);

        public static MaterialSkinManager Instance => instance ?? (instance = new MaterialSkinManager());

        public bool EnforceBackcolorOnAllComponents { get; set; } = true;

        public Themes Theme
        {
            get { return theme; }
            set { theme = value; UpdateForms(); }
        }

        public ColorScheme ColorScheme
        {
            get { return colorScheme; }
            set { colorScheme = value; UpdateForms(); }
        }

        private bool Dark => theme == Themes.DARK;
        internal Color BackgroundColor => Dark ? Color.FromArgb(48, 48, 48) : Color.FromArgb(245, 245, 245);
        internal Color CardColor => Dark ? Color.FromArgb(66, 66, 66) : Color.White;
        internal Color FieldColor => Dark ? Color.FromArgb(82, 82, 82) : Color.FromArgb(232, 232, 232);
        internal Color HoverColor => Dark ? Color.FromArgb(96, 96, 96) : Color.FromArgb(218, 218, 218);
        internal Color TextHighEmphasisColor => Dark ? Color.White : Color.FromArgb(33, 33, 33);
        internal Color TextMediumEmphasisColor => Dark ? Color.FromArgb(179, 179, 179) : Color.FromArgb(117, 117, 117);
        internal Color TextDisabledOrHintColor => Dark ? Color.FromArgb(128, 128, 128) : Color.FromArgb(158, 158, 158);
        internal Color DividerColor => Dark ? Color.FromArgb(90, 90, 90) : Color.FromArgb(210, 210, 210);
        internal Color ErrorColor => Dark ? Color.FromArgb(239, 83, 80) : Color.FromArgb(198, 40, 40);

        // Material type scale, sizes in pixels.
        internal Font GetFont(fontType type)
        {
            if (!fonts.TryGetValue(type, out Font font))
            {
                float[] sizes = { 96, 60, 48, 34, 24, 20, 16, 14, 14, 12, 14, 12, 10 };
                bool medium = type == fontType.H6 || type == fontType.Subtitle2 || type == fontType.Button;
                font = new Font("Roboto", sizes[(int)type], medium ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel);
                fonts[type] = font;
            }
            return font;
        }

        public void AddFormToManage(MaterialForm materialForm)
        {
            forms.Add(materialForm);
            materialForm.Disposed += (s, e) => forms.Remove(materialForm);
            UpdateForm(materialForm);
        }

        private void UpdateForms()
        {
            foreach (MaterialForm form in forms.ToArray())
                UpdateForm(form);
        }

        private void UpdateForm(MaterialForm form)
        {
            if (form.IsDisposed)
                return;
            form.BackColor = BackgroundColor;
            ApplyTo(form.Controls, BackgroundColor);
            form.Invalidate(true);
        }

        // Material controls take their own colours; tab pages always, other controls only when enforced.
        internal void ApplyTo(Control.ControlCollection controls, Color back)
        {
            foreach (Control control in controls)
            {
                Color inner = back;
                if (control is ISkinned skinned)
                {
                    inner = skinned.ApplySkin(this, back);
                }
                else if (control is TabPage || EnforceBackcolorOnAllComponents)
                {
                    control.BackColor = back;
                    // Mono draws a date picker's field white whatever its BackColor: its text keeps the system colour.
                    control.ForeColor = control is DateTimePicker ? SystemColors.WindowText : TextHighEmphasisColor;
                }
                ApplyTo(control.Controls, inner);
            }
        }
    }
}

namespace MaterialSkin.Animations
{
    // The program names this namespace; nothing in it is called.
    internal static class AnimationNamespace
    {
    }
}
