/*
 * Starts the shared Forms app on Android: it sets the toolbar layouts, initializes the platform
 * libraries, keeps a static reference to itself and forwards permission results to the permissions
 * plugin.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Plugin.CurrentActivity;

namespace Selrotra.Droid
{
    /// <summary>
    /// These configuration changes reach the running activity instead of recreating it, so
    /// rotation, resizing and light/dark switches keep the loaded Forms app.
    /// </summary>
    [Activity(Label = "Bravebex 2", Icon = "@drawable/icon", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize )]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            // These layout resources are assigned before base.OnCreate so that it can build the
            // tab bar and toolbar from them.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(savedInstanceState);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);

            // Set before LoadApplication, so code run while the App is built can already reach the
            // activity through Instance.
            _Instance = this;

            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            global::Xamarin.Forms.FormsMaterial.Init(this, savedInstanceState);
            Zeroconf.ZeroconfDroid.Initializer.Init(Android.App.Application.Context);
            SkiaSharp.Views.Forms.SKCanvasViewRenderer.Preserve();
            XF.Material.Forms.Material.Init(this);
            SkiaSharp.Views.Forms.Effects.Init();
            Acr.UserDialogs.UserDialogs.Init(this);
            LoadApplication(new App(new AndroidSpecificCode()));
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // The results go to the permissions plugin so that its pending requests complete.
            Plugin.Permissions.PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        private static MainActivity _Instance;
        public static MainActivity Instance { get { return _Instance; } }
    }
}
