/*
 * Main Android activity. It starts Xamarin.Forms and its libraries, holds a Wi-Fi multicast lock
 * until it is destroyed, asks for Bluetooth and location permissions, and looks for a USB serial
 * port. The static usbManager and usbSerialPort are read by BackgroundDependency_Android.
 * FindConnectedUSBSerialPorts sets the port, the detach receiver clears it, and OnResume searches
 * again while it is null. Changes are broadcast through MessagingCenter under "USBDevice" with
 * "connected", "disconnected" or "permissionGranted". The receivers are registered in OnResume and
 * removed in OnPause, so they only react while the activity is in the foreground.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Xamarin.Forms;

using Android.Hardware.Usb;
using Android.Locations;
using Android.Content.Res;
using Android.Net.Wifi;

using Hoho.Android.UsbSerial.Driver;
using Hoho.Android.UsbSerial.Extensions;
using Hoho.Android.UsbSerial.Util;
using System.Collections.Generic;


namespace Selrotra.Droid
{
    [Activity(Label = "Bravebex", Icon = "@mipmap/ic_launcher", Theme = "@style/MainTheme", MainLauncher = false, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize, Name = "com.normetec.MainActivity", Exported = true)]
    [IntentFilter(new[] { "android.hardware.usb.action.USB_DEVICE_ATTACHED" })]
    [MetaData("android.hardware.usb.action.USB_DEVICE_ATTACHED", Resource = "@xml/device_filter")]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
  {
    private WifiManager wifi;
    private WifiManager.MulticastLock mlock;

    public static UsbManager usbManager;
    public static UsbSerialPort usbSerialPort;
    BroadcastReceiver detachedReceiver;
    BroadcastReceiver attachedReceiver;
    // The USB search that OnCreate or OnResume started last; one runs at a time.
    System.Threading.Tasks.Task usbSearch = System.Threading.Tasks.Task.CompletedTask;
    protected async override void OnCreate(Bundle savedInstanceState)
    {
      // Lets shared page code trigger the same back navigation as the system back button.
      Selrotra.Views.MainPage.EmulateBackPressed = OnBackPressedDispatcher.OnBackPressed;
      TabLayoutResource = Resource.Layout.Tabbar;
      ToolbarResource = Resource.Layout.Toolbar;

      base.OnCreate(savedInstanceState);

      // https://developer.xamarin.com/api/type/Android.Net.Wifi.WifiManager.MulticastLock/
      // https://xamarinhelp.com/android-multicast-sockets/
      wifi = (WifiManager)this.ApplicationContext.GetSystemService(Context.WifiService);
      // Android's Wi-Fi filters out multicast packets unless a multicast lock is held; this one
      // stays held until OnDestroy.
      mlock = wifi.CreateMulticastLock("Zeroconf lock");
      mlock.Acquire();
      Console.WriteLine(mlock + "  " + mlock.IsHeld);

      Xamarin.Essentials.Platform.Init(this, savedInstanceState);
      Xamarin.Forms.Forms.Init(this, savedInstanceState);
      XF.Material.Droid.Material.Init(this, savedInstanceState);

      Window.SetStatusBarColor(Android.Graphics.Color.Argb(255, 255, 165, 00));

      Xamarin.Forms.Svg.Droid.SvgImage.Init(this);

      // Asks for connect, scan and location permissions, but not advertise.
      string[] androidPermissionStrings = createPermissionStrings(true, true, true, false);

      // The dialog runs without blocking startup; results arrive in OnRequestPermissionsResult
      // with request code 1.
      RequestPermissions(androidPermissionStrings, 1);

      usbManager = GetSystemService(Context.UsbService) as UsbManager;

      // Because OnCreate is async void, Android regains control at this await, and OnResume can
      // run while the search is still pending. LoadApplication waits until the search, including
      // any USB permission dialog, has finished. The search is skipped when a port survives in the
      // static field from an earlier activity instance.
      if (usbSerialPort == null) await (usbSearch = FindConnectedUSBSerialPorts());

      LoadApplication(new App(new AndroidSpecificCode()));
    }

    protected override async void OnResume()
    {
      base.OnResume();

      // Retries on every resume while no port is known, for example after a detach, unless a
      // search (such as the one OnCreate still awaits) is running.
      if (usbSerialPort == null && usbSearch.IsCompleted)
      {
       await (usbSearch = FindConnectedUSBSerialPorts());
      }

      // OnPause sets both receivers to null, so each resume registers one fresh pair, and a second
      // resume without a pause does not register them twice.
      if(detachedReceiver == null) // 2020-05-03
      {
        detachedReceiver = new UsbDeviceDetachedReceiver(this);
        RegisterReceiver(detachedReceiver, new IntentFilter("android.hardware.usb.action.USB_DEVICE_DETACHED"));
      }

      if (attachedReceiver == null) // 2020-05-03
      {
        attachedReceiver = new UsbDeviceAttachedReceiver(this);
        RegisterReceiver(attachedReceiver, new IntentFilter("android.hardware.usb.action.USB_DEVICE_ATTACHED"));
      }
    }

    protected override void OnPause()
    {
      base.OnPause();
      // Broadcasts sent while the activity is paused are not received; the null reset lets
      // OnResume register the receivers again.
      if (detachedReceiver != null)
      {
        UnregisterReceiver(detachedReceiver);
        detachedReceiver = null;
      }

      if (attachedReceiver != null)
      {
        UnregisterReceiver(attachedReceiver);
        attachedReceiver = null;
      }
    }

    protected override void OnDestroy()
    {
      base.OnDestroy();
      // Releases the lock taken in OnCreate; setting it to null stops a second release.
      if(mlock != null)
      {
        mlock.Release();
        mlock = null;
      }
    }

    // With (true, true, true, false) on API 31 or higher, this yields BluetoothConnect,
    // BluetoothScan and the fine, coarse and background location permissions. Below API 31,
    // _connect and _location are not read: it always adds Bluetooth, plus fine location on API
    // 29–30 or coarse location below that. Scan or advertise then adds BluetoothAdmin, and
    // background location on API 29–30.
    private string[] createPermissionStrings(bool _connect, bool _scan, bool _location, bool _advertise)
    {
      List<string> permissions = new List<string>();
      BuildVersionCodes version = Build.VERSION.SdkInt;

      if (version >= BuildVersionCodes.S)
      {
        if (_connect) permissions.Add(Android.Manifest.Permission.BluetoothConnect);

        if (_scan) permissions.Add(Android.Manifest.Permission.BluetoothScan);

        if (_location)
        {
          permissions.Add(Android.Manifest.Permission.AccessFineLocation);
          permissions.Add(Android.Manifest.Permission.AccessCoarseLocation);
          permissions.Add(Android.Manifest.Permission.AccessBackgroundLocation);
        }

        if (_advertise) permissions.Add(Android.Manifest.Permission.BluetoothAdvertise);
      }
      else
      {
        permissions.Add(Android.Manifest.Permission.Bluetooth);

        if (version >= BuildVersionCodes.Q)
        {
          permissions.Add(Android.Manifest.Permission.AccessFineLocation);
        }
        else
        {
          permissions.Add(Android.Manifest.Permission.AccessCoarseLocation);
        }

        // A non-short-circuit | on two bools gives the same result as ||.
        if (_scan | _advertise)
        {
          permissions.Add(Android.Manifest.Permission.BluetoothAdmin);

          if (version >= BuildVersionCodes.Q)
          {
            permissions.Add(Android.Manifest.Permission.AccessBackgroundLocation);
          }
        }
      }

      return permissions.ToArray();
    }

    // Xamarin.Essentials gets the results first, so its own permission requests can complete.
    public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
    {
      Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
      base.OnRequestPermissionsResult(requestCode, permissions, grantResults); // 2020-05-03
    }

    // The typed overload exists from API 33 (Tiramisu) on.
    static UsbDevice UsbDeviceOf(Intent intent)
    {
      // The as casts give null when the extra is missing or has another type.
      return Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu ? intent.GetParcelableExtra(UsbManager.ExtraDevice, Java.Lang.Class.FromType(typeof(UsbDevice))) as UsbDevice
        : intent.GetParcelableExtra(UsbManager.ExtraDevice) as UsbDevice;
    }

    // Clears the shared port whichever device detached, so the next OnResume searches again, and
    // tells shared code "disconnected".
    class UsbDeviceDetachedReceiver : BroadcastReceiver
    {
      MainActivity activity;
      readonly string TAG = typeof(UsbDeviceDetachedReceiver).Name;

      public UsbDeviceDetachedReceiver(MainActivity activity)
      {
        this.activity = activity;
      }

      public override void OnReceive(Context context, Intent intent)
      {
        UsbDevice device = UsbDeviceOf(intent);
        Android.Util.Log.Info(TAG, "USB device detached: " + device.DeviceName);

        MainActivity.usbSerialPort = null; // 2020-05-03
        try
        {
          // MessagingCenter calls subscribers synchronously, so an exception from one of them is
          // swallowed here instead of crashing the broadcast handler.
          MessagingCenter.Send<Object, string>(this, "USBDevice", "disconnected");
        }

        catch { }
      }
    }


    // Only announces "connected"; the port search itself happens in OnResume.
    class UsbDeviceAttachedReceiver : BroadcastReceiver
    {
      MainActivity activity;
      readonly string TAG = typeof(UsbDeviceAttachedReceiver).Name;

      public UsbDeviceAttachedReceiver(MainActivity activity)
      {
        this.activity = activity;
      }

      public override void OnReceive(Context context, Intent intent)
      {
        UsbDevice device = UsbDeviceOf(intent);
        Android.Util.Log.Info(TAG, "USB device attached: " + device.DeviceName);
        
        try
        {
          MessagingCenter.Send<Object, string>(this, "USBDevice", "connected");
        }

        catch { }
      }
    }

    // Adds two vendor/product ID pairs to the library's default probe table so that those devices
    // use the CDC-ACM driver, then probes every attached device.
    internal static System.Threading.Tasks.Task<System.Collections.Generic.IList<IUsbSerialDriver>> FindAllUSBDriversAsync(UsbManager usbManager)
    {
      ProbeTable probeTable = UsbSerialProber.DefaultProbeTable;
      probeTable.AddProduct(0x1b4f, 0x0008, typeof(CdcAcmSerialDriver));

      probeTable.AddProduct(0x09d8, 0x0420, typeof(CdcAcmSerialDriver));

      UsbSerialProber prober = new UsbSerialProber(probeTable);

      return prober.FindAllDriversAsync(usbManager);
    }

    // Clears the port first, so readers see null during the search. For each driver found, it logs
    // the port count ("1 port", "2 ports") and product name. A driver whose product name exactly
    // matches the fixed string contributes its first port, and a later match replaces an earlier
    // one.
    public async System.Threading.Tasks.Task FindConnectedUSBSerialPorts()
    {
      System.Console.WriteLine("Refreshing device list ...");

      usbSerialPort = null;

      System.Collections.Generic.IList<IUsbSerialDriver> availableDrivers = await MainActivity.FindAllUSBDriversAsync(usbManager);

      foreach (IUsbSerialDriver driver in availableDrivers)
      {
        System.Collections.Generic.List<UsbSerialPort> ports = driver.Ports;
        System.Console.WriteLine(string.Format("+ {0}: {1} port{2}", driver, ports.Count, ports.Count == 1 ? string.Empty : "s"));

        string productName = driver.Device.ProductName;
        System.Console.WriteLine(productName);

        // An ordinal, case-sensitive comparison; a null product name never matches.
        if (productName == "FT231X USB UART")
        {
          usbSerialPort = driver.Ports[0]; // Write into this global FIELD the most recent serial-USB hardware
          // The port is stored before access is granted. "permissionGranted" is sent only when the
          // user allows it; when the user denies it, the port is dropped so the next resume asks again.
          if(await usbManager.RequestPermissionAsync(usbSerialPort.Driver.Device, this))
          {
            Console.WriteLine("Permissions zugelassen");
            MessagingCenter.Send<Object, string>(this, "USBDevice", "permissionGranted");
          }
          else usbSerialPort = null;
        }
      }
      Console.WriteLine("Done refreshing");
    }
  }
}
