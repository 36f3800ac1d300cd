using MaterialSkin;
using MaterialSkin.Controls;
using SkiaSharp;
using System.Drawing;
using System.Windows.Forms;

namespace Selrotra
{
    /// <summary>
    /// Shows one scanned image of the device, zoomed to fit the window.
    /// </summary>
    public class ImageViewForm : MaterialForm
    {
        public ImageViewForm(Universal.BRAVEBEX_Device bravebexDevice, MaterialSkinManager materialSkinManager, SKBitmap bitmap)
        {
            Text = Universal.Localizer.GetString("Image") + (bravebexDevice != null ? " (" + bravebexDevice.TypeName + ")" : "");
            Size = new Size(800, 700);
            PictureBox pictureBox = new PictureBox
            {
                Dock = DockStyle.Fill,
                SizeMode = PictureBoxSizeMode.Zoom
            };
            // A scan that failed leaves its slot empty; the window then stays blank.
            if (bitmap != null)
                pictureBox.Image = SK2Bitmap.ToBitmap(bitmap);
            Controls.Add(pictureBox);
            materialSkinManager.AddFormToManage(this);
        }
    }
}
