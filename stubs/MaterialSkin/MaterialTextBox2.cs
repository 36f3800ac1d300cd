// Stands in for the MaterialSkin library (not served): MaterialTextBox2, a filled text field around a TextBox
// with hint, suffix text, icons and an error state shown in red under the field.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    /// <summary>
    /// Shows a filled text field: a borderless TextBox, whose text, key and click events are passed
    /// on, sits in a UserControl that paints the fill, the underline, optional icons, the hint, the
    /// suffix and, in the error state, the error message. Every bounds change keeps the height at
    /// 48 pixels, or 64 with ShowAssistiveText. LayoutBox puts the TextBox between the icons and
    /// before the measured suffix, low when a hint is set and otherwise centred.
    /// </summary>
    public class MaterialTextBox2 : UserControl, ISkinned
    {
        /// <summary>
        /// Only None and Suffix exist in this stub, unlike MaterialSkin, whose enum also has Prefix
        /// for text drawn before the input.
        /// </summary>
        public enum PrefixSuffixTypes
        {
            None,
            Suffix
        }

        private const int AssistiveHeight = 16;
        private readonly TextBox box = new TextBox();
        private PrefixSuffixTypes prefixSuffix;
        private string prefixSuffixText = "";
        private string hint = "";
        private string errorMessage = "";
        private bool errorState;
        private bool showAssistiveText;
        private Image leadingIcon;
        private Image trailingIcon;

        public MaterialTextBox2()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            box.BorderStyle = BorderStyle.None;
            box.Font = MaterialSkinManager.Instance.GetFont(MaterialSkinManager.fontType.Subtitle1);
            box.BackColor = MaterialSkinManager.Instance.FieldColor;
            box.ForeColor = MaterialSkinManager.Instance.TextHighEmphasisColor;
            box.TextChanged += (s, e) => OnTextChanged(e);
            box.KeyDown += (s, e) => OnKeyDown(e);
            box.KeyUp += (s, e) => OnKeyUp(e);
            box.KeyPress += (s, e) => OnKeyPress(e);
            box.Click += (s, e) => OnClick(e);
            box.GotFocus += (s, e) => Invalidate();
            box.LostFocus += (s, e) => Invalidate();
            Controls.Add(box);
            Size = new Size(250, FieldHeight);
        }

        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
        public bool AnimateReadOnly { get; set; }
        public bool UseAccent { get; set; } = true;

        public override string Text
        {
            get { return box.Text; }
            set { box.Text = value; }
        }

        public string Hint
        {
            get { return hint; }
            set { hint = value ?? ""; LayoutBox(); }
        }

        public PrefixSuffixTypes PrefixSuffix
        {
            get { return prefixSuffix; }
            set { prefixSuffix = value; LayoutBox(); }
        }

        public string PrefixSuffixText
        {
            get { return prefixSuffixText; }
            set { prefixSuffixText = value ?? ""; LayoutBox(); }
        }

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value ?? ""; Invalidate(); }
        }

        public bool ShowAssistiveText
        {
            get { return showAssistiveText; }
            set { showAssistiveText = value; Height = FieldHeight; }
        }

        public Image LeadingIcon
        {
            get { return leadingIcon; }
            set { leadingIcon = value; LayoutBox(); }
        }

        public Image TrailingIcon
        {
            get { return trailingIcon; }
            set { trailingIcon = value; LayoutBox(); }
        }

        public void SetErrorState(bool error)
        {
            errorState = error;
            Invalidate();
        }

        public bool GetErrorState()
        {
            return errorState;
        }

        // Members handed on to the inner TextBox.
        public int MaxLength { get { return box.MaxLength; } set { box.MaxLength = value; } }
        public bool ReadOnly { get { return box.ReadOnly; } set { box.ReadOnly = value; Invalidate(); } }
        public char PasswordChar { get { return box.PasswordChar; } set { box.PasswordChar = value; } }
        public bool UseSystemPasswordChar { get { return box.UseSystemPasswordChar; } set { box.UseSystemPasswordChar = value; } }
        public CharacterCasing CharacterCasing { get { return box.CharacterCasing; } set { box.CharacterCasing = value; } }
        public bool HideSelection { get { return box.HideSelection; } set { box.HideSelection = value; } }
        public bool ShortcutsEnabled { get { return box.ShortcutsEnabled; } set { box.ShortcutsEnabled = value; } }
        public HorizontalAlignment TextAlign { get { return box.TextAlign; } set { box.TextAlign = value; } }
        public AutoCompleteMode AutoCompleteMode { get { return box.AutoCompleteMode; } set { box.AutoCompleteMode = value; } }
        public AutoCompleteSource AutoCompleteSource { get { return box.AutoCompleteSource; } set { box.AutoCompleteSource = value; } }
        public int SelectionStart { get { return box.SelectionStart; } set { box.SelectionStart = value; } }
        public int SelectionLength { get { return box.SelectionLength; } set { box.SelectionLength = value; } }
        public string SelectedText { get { return box.SelectedText; } set { box.SelectedText = value; } }

        public void Clear()
        {
            box.Clear();
        }

        public new void Select()
        {
            box.Select();
        }

        public new bool Focus()
        {
            return box.Focus();
        }

        public Color ApplySkin(MaterialSkinManager manager, Color containerBack)
        {
            BackColor = containerBack;
            box.BackColor = manager.FieldColor;
            box.ForeColor = manager.TextHighEmphasisColor;
            Invalidate();
            return manager.FieldColor;
        }

        private const int FieldHeight = 48;

        private int AffixWidth => prefixSuffix != PrefixSuffixTypes.None && prefixSuffixText != ""
            ? TextRenderer.MeasureText(prefixSuffixText, box.Font).Width + 4 : 0;

        // Like the library, the height follows the field size plus the line for the error message.
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, width, FieldHeight + (showAssistiveText ? AssistiveHeight : 0), specified);
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            LayoutBox();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            LayoutBox();
        }

        // The TextBox sits in the field, below the hint, between the icons, and before the suffix.
        private void LayoutBox()
        {
            int field = Math.Min(FieldHeight, Height);
            int left = 12 + (leadingIcon != null ? 36 : 0);
            int right = 12 + (trailingIcon != null ? 36 : 0) + AffixWidth;
            int boxHeight = box.PreferredHeight;
            int top = hint != "" ? Math.Max(0, field - boxHeight - 6) : Math.Max(0, (field - boxHeight) / 2);
            box.SetBounds(left, top, Math.Max(10, Width - left - right), boxHeight);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            MaterialSkinManager skin = MaterialSkinManager.Instance;
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            int field = Math.Min(FieldHeight, Height);
            bool focused = box.Focused;
            Color key = UseAccent ? skin.ColorScheme.AccentColor : skin.ColorScheme.PrimaryColor;
            Color lineColor = errorState ? skin.ErrorColor : focused ? key : skin.TextMediumEmphasisColor;
            using (Brush fill = new SolidBrush(skin.FieldColor))
                g.FillRectangle(fill, 0, 0, Width, field);
            using (Brush line = new SolidBrush(lineColor))
                g.FillRectangle(line, 0, field - (focused || errorState ? 2 : 1), Width, focused || errorState ? 2 : 1);

            int left = 12;
            if (leadingIcon != null)
            {
                g.DrawImage(leadingIcon, new Rectangle(12, (field - 24) / 2, 24, 24));
                left += 36;
            }
            if (trailingIcon != null)
                g.DrawImage(trailingIcon, new Rectangle(Width - 36, (field - 24) / 2, 24, 24));

            // The hint is always drawn small at the top in this stub, unlike MaterialSkin, which
            // shows it inside an empty, unfocused field and moves it up with an animation.
            if (hint != "")
            {
                Color hintColor = errorState ? skin.ErrorColor : focused ? key : skin.TextMediumEmphasisColor;
                TextRenderer.DrawText(g, hint, skin.GetFont(MaterialSkinManager.fontType.Caption), new Rectangle(left, 4, Width - left - 12, 16), hintColor, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }

            if (AffixWidth > 0)
            {
                Rectangle affix = new Rectangle(box.Right + 2, box.Top, AffixWidth, box.Height);
                TextRenderer.DrawText(g, prefixSuffixText, box.Font, affix, skin.TextMediumEmphasisColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }

            if (errorState && errorMessage != "" && Height > field)
            {
                TextRenderer.DrawText(g, errorMessage, skin.GetFont(MaterialSkinManager.fontType.Caption), new Rectangle(12, field + 1, Width - 12, Math.Min(AssistiveHeight, Height - field)),
                    skin.ErrorColor, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            }
        }
    }
}
