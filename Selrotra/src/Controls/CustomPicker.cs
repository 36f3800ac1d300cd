using Xamarin.Forms;

namespace Selrotra.Controls
{
    /// <summary>
    /// A Picker whose Image names a drawable the platform renderer draws at its right edge.
    /// </summary>
    public class CustomPicker : Picker
    {
        public static readonly BindableProperty ImageProperty =
            BindableProperty.Create(nameof(Image), typeof(string), typeof(CustomPicker), string.Empty);

        public string Image
        {
            get { return (string)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
    }
}
