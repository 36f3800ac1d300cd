// Stands in for the MaterialSkin library (not served): MaterialSnackBar (a message shown at the bottom of
// its owner for a while), MaterialDialog, MaterialMessageBox and FlexibleMaterialForm (modal messages).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    public class MaterialSnackBar : Form
    {
        private readonly Timer timer = new Timer();

        public MaterialSnackBar(string text, int duration) : this(text, duration, null, false)
        {
        }

        public MaterialSnackBar(string text, int duration, string actionText, bool useAccentColor)
        {
            MaterialSkinManager skin = MaterialSkinManager.Instance;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.FromArgb(50, 50, 50);
            Font body = skin.GetFont(MaterialSkinManager.fontType.Body1);
            Label message = new Label
            {
                Text = text,
                Font = body,
                ForeColor = Color.FromArgb(235, 235, 235),
                TextAlign = ContentAlignment.MiddleLeft,
                Dock = DockStyle.Fill,
                Padding = new Padding(16, 0, 8, 0)
            };
            Controls.Add(message);
            int actionWidth = 0;
            if (!string.IsNullOrEmpty(actionText))
            {
                MaterialButton action = new MaterialButton { Type = MaterialButton.MaterialButtonType.Text, Text = actionText, UseAccentColor = useAccentColor, AutoSize = false, Dock = DockStyle.Right };
                action.Width = action.GetPreferredSize(Size.Empty).Width;
                action.Click += (s, e) => Close();
                Controls.Add(action);
                actionWidth = action.Width + 8;
            }
            Size textSize = TextRenderer.MeasureText(text ?? "", body, new Size(520, 0), TextFormatFlags.WordBreak);
            ClientSize = new Size(Math.Max(344, Math.Min(560, textSize.Width + 40) + actionWidth), Math.Max(48, textSize.Height + 28));
            timer.Interval = Math.Max(1, duration);
            timer.Tick += (s, e) => Close();
        }

        protected override bool ShowWithoutActivation => true;

        // Shown over the bottom centre of the owner; closes itself after its duration.
        public void Show(Form owner)
        {
            Rectangle area = owner.Bounds;
            Location = new Point(area.Left + (area.Width - Width) / 2, area.Bottom - Height - 40);
            Show((IWin32Window)owner);
            timer.Start();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            timer.Dispose();
            base.OnFormClosed(e);
        }
    }

    public class MaterialDialog : Form
    {
        public MaterialDialog(Form ParentForm, string Title, string Text, string ValidationButtonText = "OK")
        {
            Owner = ParentForm;
            DialogLayout.Build(this, Title, DialogLayout.BodyLabel(Text), ValidationButtonText);
        }
    }

    public class FlexibleMaterialForm : Form
    {
        public enum ButtonsPosition
        {
            Right
        }

        internal FlexibleMaterialForm(string text, string caption)
        {
            Size size = DialogLayout.TextSize(text);
            Control body = new RichTextBox { Text = text, ReadOnly = true, BorderStyle = BorderStyle.None, Size = new Size(size.Width, size.Height + 8),
                ScrollBars = RichTextBoxScrollBars.None, Font = MaterialSkinManager.Instance.GetFont(MaterialSkinManager.fontType.Body1) };
            DialogLayout.Build(this, caption, body, "OK");
        }
    }

    public static class MaterialMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string text, bool UseRichTextBox = true,
            FlexibleMaterialForm.ButtonsPosition buttonsPosition = FlexibleMaterialForm.ButtonsPosition.Right)
        {
            using (FlexibleMaterialForm form = new FlexibleMaterialForm(text, ""))
                return form.ShowDialog(owner);
        }
    }

    internal static class DialogLayout
    {
        private const int Margin = 24;
        private const int MaxTextWidth = 480;

        internal static Size TextSize(string text)
        {
            Font font = MaterialSkinManager.Instance.GetFont(MaterialSkinManager.fontType.Body1);
            Size size = TextRenderer.MeasureText(text ?? "", font, new Size(MaxTextWidth, 0), TextFormatFlags.WordBreak);
            return new Size(Math.Max(280, Math.Min(MaxTextWidth, size.Width + 8)), size.Height);
        }

        internal static Label BodyLabel(string text)
        {
            return new Label { Text = text, AutoSize = false, Size = TextSize(text), Font = MaterialSkinManager.Instance.GetFont(MaterialSkinManager.fontType.Body1) };
        }

        // Title on top, the body below, the OK button at the right of the bottom row; coloured by the skin.
        internal static void Build(Form form, string title, Control body, string buttonText)
        {
            MaterialButton ok = new MaterialButton { Text = buttonText, DialogResult = DialogResult.OK, HighEmphasis = true, Type = MaterialButton.MaterialButtonType.Contained };
            form.AcceptButton = ok;
            MaterialSkinManager skin = MaterialSkinManager.Instance;
            form.Text = title;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ShowInTaskbar = false;
            int y = Margin;
            if (!string.IsNullOrEmpty(title))
            {
                Label titleLabel = new Label { Text = title, AutoSize = true, Location = new Point(Margin, y), Font = skin.GetFont(MaterialSkinManager.fontType.H6) };
                form.Controls.Add(titleLabel);
                y += titleLabel.PreferredHeight + 16;
            }
            body.Location = new Point(Margin, y);
            form.Controls.Add(body);
            y = body.Bottom + Margin;
            int width = body.Width + 2 * Margin;
            ok.Location = new Point(width - Margin - ok.Width, y);
            form.Controls.Add(ok);
            form.ClientSize = new Size(width, y + ok.Height + 16);
            form.ActiveControl = ok;
            body.TabStop = false;
            form.Paint += (s, e) =>
            {
                using (Pen border = new Pen(skin.DividerColor))
                    e.Graphics.DrawRectangle(border, 0, 0, form.ClientSize.Width - 1, form.ClientSize.Height - 1);
            };
            form.BackColor = skin.CardColor;
            form.ForeColor = skin.TextHighEmphasisColor;
            foreach (Control control in form.Controls)
            {
                control.BackColor = skin.CardColor;
                control.ForeColor = skin.TextHighEmphasisColor;
            }
        }
    }
}
