// Stands in for the MaterialSkin library (not served): MaterialForm with its coloured title bar and its
// drawer (a strip with one entry per page of DrawerTabControl), MaterialTabControl and MaterialTabSelector.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace MaterialSkin.Controls
{
    public class MaterialForm : Form
    {
        private const int StatusBarHeight = 24;
        private readonly DrawerStrip drawer;
        private MaterialTabControl drawerTabControl;

        public MaterialForm()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            Padding = new Padding(3, 64, 3, 3);
            drawer = new DrawerStrip(this) { Dock = DockStyle.Left, Width = 200, Visible = false };
            Controls.Add(drawer);
            base.FormBorderStyle = FormBorderStyle.None;
        }

        // The window has no system frame: the form draws its title bar with a close box and is moved by dragging it.
        public new FormBorderStyle FormBorderStyle { get; set; } = FormBorderStyle.Sizable;

        private Point dragStart;
        private bool dragging;

        private Rectangle CloseBox
        {
            get
            {
                int status = Math.Min(StatusBarHeight, Padding.Top);
                return ControlBox && Padding.Top > status ? new Rectangle(ClientSize.Width - 48, status, 48, Padding.Top - status) : Rectangle.Empty;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            if (CloseBox.Contains(e.Location))
                Close();
            else if (e.Y < Padding.Top && WindowState == FormWindowState.Normal)
            {
                dragging = true;
                dragStart = e.Location;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragging)
                Location = new Point(Location.X + e.X - dragStart.X, Location.Y + e.Y - dragStart.Y);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragging = false;
        }

        public MaterialTabControl DrawerTabControl
        {
            get { return drawerTabControl; }
            set
            {
                if (drawerTabControl != null)
                {
                    drawerTabControl.SelectedIndexChanged -= DrawerTabControlChanged;
                    drawerTabControl.ControlAdded -= DrawerTabControlChanged;
                    drawerTabControl.ControlRemoved -= DrawerTabControlChanged;
                    drawerTabControl.HideHeaders = false;
                }
                drawerTabControl = value;
                if (value != null)
                {
                    value.HideHeaders = true;
                    value.SelectedIndexChanged += DrawerTabControlChanged;
                    value.ControlAdded += DrawerTabControlChanged;
                    value.ControlRemoved += DrawerTabControlChanged;
                }
                drawer.Visible = value != null;
                drawer.Invalidate();
            }
        }

        public bool DrawerShowIconsWhenHidden { get; set; }

        private void DrawerTabControlChanged(object sender, EventArgs e)
        {
            drawer.Invalidate();
        }

        // The drawer docks first (last in z-order), so it takes the left side below the title bar.
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (drawer != null && e.Control != drawer)
                drawer.SendToBack();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate(new Rectangle(0, 0, Width, Padding.Top));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            MaterialSkinManager skin = MaterialSkinManager.Instance;
            int top = Padding.Top;
            if (top <= 0)
                return;
            int status = Math.Min(StatusBarHeight, top);
            using (Brush dark = new SolidBrush(skin.ColorScheme.DarkPrimaryColor))
            using (Brush primary = new SolidBrush(skin.ColorScheme.PrimaryColor))
            {
                e.Graphics.FillRectangle(dark, 0, 0, ClientSize.Width, status);
                e.Graphics.FillRectangle(primary, 0, status, ClientSize.Width, top - status);
            }
            Rectangle titleRect = top > status ? new Rectangle(16, status, ClientSize.Width - 32, top - status) : new Rectangle(16, 0, ClientSize.Width - 32, top);
            TextRenderer.DrawText(e.Graphics, Text, skin.GetFont(MaterialSkinManager.fontType.H6), titleRect, skin.ColorScheme.TextColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            if (!CloseBox.IsEmpty)
                TextRenderer.DrawText(e.Graphics, "X", skin.GetFont(MaterialSkinManager.fontType.H6), CloseBox, skin.ColorScheme.TextColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        // One entry per tab page (icon from the tab control's ImageList, page text); a click selects the page.
        private class DrawerStrip : Control, ISkinned
        {
            private const int ItemHeight = 48;
            private readonly MaterialForm form;
            private int hovered = -1;

            public DrawerStrip(MaterialForm form)
            {
                this.form = form;
                SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
                Cursor = Cursors.Hand;
            }

            public Color ApplySkin(MaterialSkinManager manager, Color containerBack)
            {
                Invalidate();
                return containerBack;
            }

            private int IndexAt(int y)
            {
                TabControl tabs = form.DrawerTabControl;
                int index = (y - 8) / ItemHeight;
                return tabs != null && y >= 8 && index < tabs.TabCount ? index : -1;
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                MaterialSkinManager skin = MaterialSkinManager.Instance;
                Color highlight = skin.ColorScheme.AccentColor;
                Color text = skin.TextHighEmphasisColor;
                e.Graphics.Clear(skin.CardColor);
                using (Pen border = new Pen(skin.DividerColor))
                    e.Graphics.DrawLine(border, Width - 1, 0, Width - 1, Height);
                TabControl tabs = form.DrawerTabControl;
                if (tabs == null)
                    return;
                Font font = skin.GetFont(MaterialSkinManager.fontType.Subtitle2);
                for (int i = 0; i < tabs.TabCount; i++)
                {
                    TabPage page = tabs.TabPages[i];
                    Rectangle item = new Rectangle(0, 8 + i * ItemHeight, Width - 1, ItemHeight);
                    bool selected = i == tabs.SelectedIndex;
                    if (selected || i == hovered)
                    {
                        using (Brush b = new SolidBrush(selected ? Color.FromArgb(60, highlight) : Color.FromArgb(30, text)))
                            e.Graphics.FillRectangle(b, item);
                    }
                    Color itemText = selected ? highlight : text;
                    Image icon = SkinDraw.PageIcon(tabs, page);
                    int textX = 16;
                    if (icon != null)
                    {
                        SkinDraw.DrawTinted(e.Graphics, icon, new Rectangle(16, item.Y + 12, 24, 24), itemText);
                        textX = 56;
                    }
                    TextRenderer.DrawText(e.Graphics, page.Text, font, new Rectangle(textX, item.Y, Width - textX - 8, item.Height), itemText,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            }

            protected override void OnMouseMove(MouseEventArgs e)
            {
                base.OnMouseMove(e);
                int index = IndexAt(e.Y);
                if (index != hovered)
                {
                    hovered = index;
                    Invalidate();
                }
            }

            protected override void OnMouseLeave(EventArgs e)
            {
                base.OnMouseLeave(e);
                hovered = -1;
                Invalidate();
            }

            protected override void OnMouseClick(MouseEventArgs e)
            {
                base.OnMouseClick(e);
                int index = IndexAt(e.Y);
                if (index >= 0)
                    form.DrawerTabControl.SelectedIndex = index;
            }
        }
    }

    public class MaterialTabControl : TabControl, ISkinned
    {
        private bool hideHeaders;

        public int Depth { get; set; }
        public MouseState MouseState { get; set; }

        // Set while a MaterialTabSelector or the form's drawer shows the pages; the pages then cover the native headers.
        internal bool HideHeaders
        {
            get { return hideHeaders; }
            set
            {
                hideHeaders = value;
                RecreatePageBounds();
            }
        }

        public override Rectangle DisplayRectangle => hideHeaders ? new Rectangle(0, 0, Width, Height) : base.DisplayRectangle;

        private void RecreatePageBounds()
        {
            Rectangle r = DisplayRectangle;
            foreach (TabPage page in TabPages)
                page.Bounds = r;
            PerformLayout();
            Invalidate();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (hideHeaders)
            {
                foreach (TabPage page in TabPages)
                    page.Bounds = DisplayRectangle;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // TCM_ADJUSTRECT on Windows: no room for the headers.
            if (m.Msg == 0x1328 && hideHeaders && !DesignMode)
            {
                m.Result = (IntPtr)1;
                return;
            }
            base.WndProc(ref m);
        }

        public Color ApplySkin(MaterialSkinManager manager, Color containerBack)
        {
            BackColor = containerBack;
            return containerBack;
        }
    }

    public class MaterialTabSelector : Control, ISkinned
    {
        public enum CustomCharacterCasing
        {
            Upper
        }

        public enum TabLabelStyle
        {
            IconAndText
        }

        private MaterialTabControl baseTabControl;

        public MaterialTabSelector()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            Height = 48;
            Cursor = Cursors.Hand;
        }

        public int Depth { get; set; }
        public MouseState MouseState { get; set; }
        public CustomCharacterCasing CharacterCasing { get; set; } = CustomCharacterCasing.Upper;
        public int TabIndicatorHeight { get; set; } = 2;
        public TabLabelStyle TabLabel { get; set; }

        public MaterialTabControl BaseTabControl
        {
            get { return baseTabControl; }
            set
            {
                if (baseTabControl != null)
                {
                    baseTabControl.SelectedIndexChanged -= BaseChanged;
                    baseTabControl.ControlAdded -= BaseChanged;
                    baseTabControl.ControlRemoved -= BaseChanged;
                    baseTabControl.HideHeaders = false;
                }
                baseTabControl = value;
                if (value != null)
                {
                    value.HideHeaders = true;
                    value.SelectedIndexChanged += BaseChanged;
                    value.ControlAdded += BaseChanged;
                    value.ControlRemoved += BaseChanged;
                }
                Invalidate();
            }
        }

        private void BaseChanged(object sender, EventArgs e)
        {
            Invalidate();
        }

        public Color ApplySkin(MaterialSkinManager manager, Color containerBack)
        {
            Invalidate();
            return containerBack;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            MaterialSkinManager skin = MaterialSkinManager.Instance;
            e.Graphics.Clear(skin.ColorScheme.PrimaryColor);
            if (baseTabControl == null || baseTabControl.TabCount == 0)
                return;
            int count = baseTabControl.TabCount;
            int tabWidth = Width / count;
            Font font = skin.GetFont(MaterialSkinManager.fontType.Button);
            for (int i = 0; i < count; i++)
            {
                TabPage page = baseTabControl.TabPages[i];
                Rectangle tab = new Rectangle(i * tabWidth, 0, tabWidth, Height - TabIndicatorHeight);
                bool selected = i == baseTabControl.SelectedIndex;
                Color text = selected ? skin.ColorScheme.TextColor : Color.FromArgb(170, skin.ColorScheme.TextColor);
                Image icon = SkinDraw.PageIcon(baseTabControl, page);
                string caption = page.Text.ToUpper();
                Size textSize = TextRenderer.MeasureText(caption, font);
                int contentWidth = (icon != null ? 24 : 0) + (icon != null && caption != "" ? 8 : 0) + (caption != "" ? textSize.Width : 0);
                int x = tab.X + Math.Max(4, (tab.Width - contentWidth) / 2);
                if (icon != null)
                {
                    SkinDraw.DrawTinted(e.Graphics, icon, new Rectangle(x, tab.Y + (tab.Height - 24) / 2, 24, 24), text);
                    x += 32;
                }
                if (caption != "")
                {
                    TextRenderer.DrawText(e.Graphics, caption, font, new Rectangle(x, tab.Y, tab.Right - x, tab.Height), text,
                        TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
                if (selected)
                {
                    using (Brush indicator = new SolidBrush(skin.ColorScheme.AccentColor))
                        e.Graphics.FillRectangle(indicator, tab.X, Height - TabIndicatorHeight, tabWidth, TabIndicatorHeight);
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (baseTabControl == null || baseTabControl.TabCount == 0)
                return;
            int index = e.X / Math.Max(1, Width / baseTabControl.TabCount);
            if (index < baseTabControl.TabCount)
                baseTabControl.SelectedIndex = index;
        }
    }

    internal static class SkinDraw
    {
        internal static Image PageIcon(TabControl tabs, TabPage page)
        {
            ImageList list = tabs.ImageList;
            if (list == null)
                return null;
            if (!string.IsNullOrEmpty(page.ImageKey) && list.Images.ContainsKey(page.ImageKey))
                return list.Images[page.ImageKey];
            if (page.ImageIndex >= 0 && page.ImageIndex < list.Images.Count)
                return list.Images[page.ImageIndex];
            return null;
        }

        // Draws the icon's shape (its alpha) in one colour, as Material icons are drawn.
        internal static void DrawTinted(Graphics g, Image image, Rectangle rect, Color color)
        {
            ColorMatrix matrix = new ColorMatrix(new float[][]
            {
                new float[] { 0, 0, 0, 0, 0 },
                new float[] { 0, 0, 0, 0, 0 },
                new float[] { 0, 0, 0, 0, 0 },
                new float[] { 0, 0, 0, color.A / 255f, 0 },
                new float[] { color.R / 255f, color.G / 255f, color.B / 255f, 0, 1 }
            });
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(matrix);
                g.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
        }
    }
}
