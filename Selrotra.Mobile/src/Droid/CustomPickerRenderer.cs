/*
 * Android renderer for CustomPicker. When the element names an image, it replaces the native
 * picker background with two layers: a gray stroked rectangle as a border, and the named drawable
 * scaled to 20×15 pixels and pinned to the right edge.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using Selrotra.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomPicker), typeof(Selrotra.Droid.CustomPickerRenderer))]

namespace Selrotra.Droid
{
  public class CustomPickerRenderer: PickerRenderer
  {
    private CustomPicker element;
    public CustomPickerRenderer(Context context) : base(context)
    {

    }

    protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Picker> e)
    {
      base.OnElementChanged(e);

      // The renderer is exported only for CustomPicker, so Element has that type here.
      element = (CustomPicker)Element;

      // Without an image name the default native background is kept.
      if (Control != null && Element != null && !string.IsNullOrEmpty(element.Image))
      {
        Control.Background = AddPickerStyles(element.Image);
      }
    }

    public LayerDrawable AddPickerStyles(string drawableName)
    { 
      // A ShapeDrawable without a shape draws a rectangle over its bounds, and the Stroke style
      // below turns that into an outline.
      ShapeDrawable border = new ShapeDrawable(); 
      border.Paint.Color = Android.Graphics.Color.Gray; 
      border.SetPadding(10, 10, 10, 10); 
      border.Paint.SetStyle(Paint.Style.Stroke); 
      // Layer 0, the border, is drawn first, and the image is drawn over it.
      LayerDrawable layerDrawable = new LayerDrawable(new Drawable[] {
        border, 
        GetDrawable(drawableName) }); 

      // Zero insets on layer 0 make the border fill the whole picker.
      layerDrawable.SetLayerInset(0, 0, 0, 0, 0); 
      return layerDrawable; 
    } 
    
    private BitmapDrawable GetDrawable(string drawableName)
    {
      // The resource named must be a bitmap, or the cast below throws.
      int resourceId = Resources.GetIdentifier(drawableName, "drawable", Context.PackageName); 
      Bitmap bitmap = ((BitmapDrawable)ContextCompat.GetDrawable(Context, resourceId)).Bitmap; 
      // The bitmap is scaled to a fixed 20×15 pixels with filtering, and right gravity keeps it at
      // that size at the right edge instead of stretching it across the layer.
      return new BitmapDrawable(Resources, Bitmap.CreateScaledBitmap(bitmap, 20, 15, true)) {
        Gravity = Android.Views.GravityFlags.Right
      };
    } 
  }
}
