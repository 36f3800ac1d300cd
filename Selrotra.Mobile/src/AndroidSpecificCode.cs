/*
 * Android implementations of the ISpecificCode operations: checking whether GPS and Bluetooth are
 * switched on, handing an APK file to the system package installer, and opening this app's system
 * settings page. Each method takes plain object parameters and casts them to Android types, so
 * shared code can call it without referencing Android. The two status checks turn any failure
 * while querying the system service into false.
 */
using System;
using System.IO;

using Android.Content;
using Android.OS;
using Android.Locations;
using Android.Bluetooth;
using Android.Hardware.Usb;
using Android.Net;

using Xamarin.Forms;

namespace Selrotra
{
  public class AndroidSpecificCode : ISpecificCode
  {
    public bool isGPSEnabled(object context)
    {
      // The cast sits outside the try, so an argument that is not a Context throws instead of
      // returning false.
      Context _context = (Context)context;

      try
      {
        // Any exception raised while getting the location service or querying the GPS provider is
        // swallowed, and the method returns false.
        return ((LocationManager)_context.GetSystemService(Context.LocationService)).IsProviderEnabled(LocationManager.GpsProvider);
      }

      catch { }

      return false;
    }

    public bool isBluetoothEnabled(object context)
    {
      Context _context = (Context)context;

      try
      {
        // On a device without Bluetooth the adapter can be null; the resulting exception is
        // caught, and false is returned.
        return ((BluetoothManager)_context.GetSystemService(Context.BluetoothService)).Adapter.IsEnabled;
      }

      catch { }

      return false;
    }

    public void StartInstaller(object _context, object _file)
    {
      Context context = (Context)_context;
      Java.IO.File file = (Java.IO.File)_file;
      Android.Net.Uri uri;

      if (Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.N)
      {
        uri = AndroidX.Core.Content.FileProvider.GetUriForFile(context, Xamarin.Essentials.AppInfo.PackageName + ".fileProvider", file);
      }

      else
      {
        uri = Android.Net.Uri.FromFile(file);
      }

      Android.Content.Intent install = new Android.Content.Intent(Intent.ActionView);
      install.SetDataAndType(uri, "application/vnd.android.package-archive");
      // Read permission lets the installer open the content URI; NewTask is needed when context is
      // not an Activity, and ClearTask empties that task first.
      install.AddFlags(Android.Content.ActivityFlags.GrantReadUriPermission);
      install.AddFlags(ActivityFlags.NewTask);
      install.AddFlags(ActivityFlags.ClearTask);

      context.StartActivity(install);
    }

    public void OpenPermissionIntent(object _context)
    {
      Context context = (Context)_context;

      Android.Content.Intent intent = new Android.Content.Intent(Android.Provider.Settings.ActionApplicationDetailsSettings);
      intent.AddCategory(Intent.CategoryDefault);
      // The "package:" scheme with this app's package name selects this app's details page in
      // system settings.
      intent.SetData(Android.Net.Uri.Parse("package:" + Xamarin.Essentials.AppInfo.PackageName));
      context.StartActivity(intent);
    }
  }
}
