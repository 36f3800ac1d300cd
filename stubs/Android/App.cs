// Stands in for the Android host (Mono.Android: Android.App, Android.Content, Android.Content.PM, Android.Content.Res,
// Android.Provider, Android.Manifest): the application context, the activity lifecycle the host example drives, intents
// (starting another activity is printed, not executed) and broadcast receivers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android
{
    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string AccessBackgroundLocation = "android.permission.ACCESS_BACKGROUND_LOCATION";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string Bluetooth = "android.permission.BLUETOOTH";
            public const string BluetoothAdmin = "android.permission.BLUETOOTH_ADMIN";
            public const string BluetoothAdvertise = "android.permission.BLUETOOTH_ADVERTISE";
            public const string BluetoothConnect = "android.permission.BLUETOOTH_CONNECT";
            public const string BluetoothScan = "android.permission.BLUETOOTH_SCAN";
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public const string ActionBluetoothSettings = "android.settings.BLUETOOTH_SETTINGS";
    }
}

namespace Android.App
{
    /// <summary>The process-wide application context.</summary>
    public class Application : Context
    {
        private static Application context;
        private static string packageName;

        public static Context Context
        {
            get { return context ??= new Application(); }
        }

        /// <summary>The app's assembly: the one its first activity comes from.</summary>
        internal static Assembly AppAssembly { get; set; }

        /// <summary>
        /// The package named by the AndroidManifest.xml shipped beside the app, as Android reads it from the
        /// installed package; without one, the entry assembly's name.
        /// </summary>
        internal static string Package
        {
            get
            {
                if (packageName == null)
                {
                    string manifest = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
                    packageName = File.Exists(manifest)
                        ? (string)XDocument.Load(manifest).Root.Attribute("package")
                        : Assembly.GetEntryAssembly().GetName().Name.ToLowerInvariant();
                }
                return packageName;
            }
        }

        /// <summary>Folder of the app's private data (preferences, cache), from ANDROID_PREFERENCES' folder.</summary>
        internal static string PreferencesPath
        {
            get
            {
                return Environment.GetEnvironmentVariable("ANDROID_PREFERENCES")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".selrotra-android", "prefs.json");
            }
        }
    }

    /// <summary>
    /// An activity. The host example starts it through PerformCreate and PerformResume, as Android's activity thread does.
    /// </summary>
    public class Activity : Context
    {
        private bool resumed;

        public Activity()
        {
            Android.App.Application.AppAssembly ??= GetType().Assembly;
            OnBackPressedDispatcher = new AndroidX.Activity.OnBackPressedDispatcher(this);
        }

        public Android.Views.Window Window { get; } = new Android.Views.Window();

        public AndroidX.Activity.OnBackPressedDispatcher OnBackPressedDispatcher { get; }

        public bool IsFinishing { get; private set; }

        public void PerformCreate(Bundle savedInstanceState)
        {
            OnCreate(savedInstanceState);
        }

        public void PerformResume()
        {
            resumed = true;
            OnResume();
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        /// <summary>With no one else handling it, a back press finishes the activity.</summary>
        public virtual void OnBackPressed()
        {
            Finish();
        }

        /// <summary>Pauses and destroys the activity on the main thread; the only activity gone, the host's loop ends.</summary>
        public void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Looper.MainLooper.Post(() =>
            {
                if (resumed) OnPause();
                resumed = false;
                OnDestroy();
                Console.WriteLine("[host] activity finished");
                Looper.MainLooper.Quit();
            });
        }

        /// <summary>This host has no permission dialog: every requested permission is granted.</summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            Console.WriteLine("[host] permissions granted: " + string.Join(", ", permissions));
            Permission[] results = permissions.Select(p => Permission.Granted).ToArray();
            Looper.MainLooper.Post(() => OnRequestPermissionsResult(requestCode, permissions, results));
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public string Name { get; set; }
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
        public string Resource { get; set; }
    }
}

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string BluetoothService = "bluetooth";
        public const string LocationService = "location";
        public const string UsbService = "usb";
        public const string WifiService = "wifi";

        private static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();
        internal static readonly List<(Context Context, BroadcastReceiver Receiver, IntentFilter Filter)> Receivers = new List<(Context, BroadcastReceiver, IntentFilter)>();

        public Context ApplicationContext
        {
            get { return Android.App.Application.Context; }
        }

        public string PackageName
        {
            get { return Android.App.Application.Package; }
        }

        public Android.Content.Res.Resources Resources
        {
            get { return new Android.Content.Res.Resources(); }
        }

        /// <summary>The app's cache folder: "cache" beside the preferences file.</summary>
        public Java.IO.File ExternalCacheDir
        {
            get
            {
                string dir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(Android.App.Application.PreferencesPath)), "cache");
                Directory.CreateDirectory(dir);
                return new Java.IO.File(dir);
            }
        }

        public Java.Lang.Object GetSystemService(string name)
        {
            lock (services)
            {
                if (!services.TryGetValue(name, out Java.Lang.Object service))
                {
                    service = name switch
                    {
                        WifiService => new Android.Net.Wifi.WifiManager(),
                        UsbService => new Android.Hardware.Usb.UsbManager(),
                        LocationService => new Android.Locations.LocationManager(),
                        BluetoothService => new Android.Bluetooth.BluetoothManager(),
                        _ => null
                    };
                    services[name] = service;
                }
                return service;
            }
        }

        /// <summary>No other activities live on this host: the request is shown to the user instead.</summary>
        public void StartActivity(Intent intent)
        {
            Console.WriteLine("[host] start activity: " + intent.Action + " " + intent.Data + (intent.Type != null ? " (" + intent.Type + ")" : ""));
        }

        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (Receivers)
            {
                Receivers.Add((this, receiver, filter));
            }
            Android.Hardware.Usb.UsbManager.WatchDevices();
            // Always returns null here, while Android returns the current sticky broadcast
            // matching the filter, if there is one.
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            lock (Receivers)
            {
                if (Receivers.RemoveAll(r => r.Receiver == receiver) == 0) throw new ArgumentException("Receiver not registered: " + receiver);
            }
        }

        /// <summary>Delivers a broadcast on the main thread to every receiver whose filter has its action.</summary>
        internal static void SendBroadcast(Intent intent)
        {
            List<(Context Context, BroadcastReceiver Receiver, IntentFilter Filter)> targets;
            lock (Receivers)
            {
                targets = Receivers.Where(r => r.Filter.MatchAction(intent.Action)).ToList();
            }
            foreach (var target in targets)
            {
                Looper.MainLooper.Post(() => target.Receiver.OnReceive(target.Context, intent));
            }
        }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class IntentFilter : Java.Lang.Object
    {
        private readonly string action;

        public IntentFilter(string action)
        {
            this.action = action;
        }

        public bool MatchAction(string action)
        {
            return this.action == action;
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        ClearTask = 0x8000,
        NewTask = 0x10000000
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryDefault = "android.intent.category.DEFAULT";

        private readonly Dictionary<string, Java.Lang.Object> extras = new Dictionary<string, Java.Lang.Object>();

        public Intent(string action)
        {
            Action = action;
        }

        public string Action { get; }
        public Android.Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public List<string> Categories { get; } = new List<string>();

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetDataAndType(Android.Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            Categories.Add(category);
            return this;
        }

        public Intent PutExtra(string name, Java.Lang.Object value)
        {
            extras[name] = value;
            return this;
        }

        /// <summary>Deprecated from API 33 on, where the typed overload takes its place.</summary>
        public Java.Lang.Object GetParcelableExtra(string name)
        {
            return extras.TryGetValue(name, out Java.Lang.Object value) ? value : null;
        }

        /// <summary>Added in API 33: on an older Android the method is not there.</summary>
        public Java.Lang.Object GetParcelableExtra(string name, Java.Lang.Class clazz)
        {
            if ((int)Android.OS.Build.VERSION.SdkInt < 33) throw new MissingMethodException("Intent", "getParcelableExtra(String, Class)");
            return extras.TryGetValue(name, out Java.Lang.Object value) && clazz.Type.IsInstanceOfType(value) ? value : null;
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800
    }
}

namespace Android.Content.Res
{
    /// <summary>The app's resources: identifiers are the fields of its generated Resource class.</summary>
    public class Resources : Java.Lang.Object
    {
        /// <summary>The id of resource <paramref name="name"/> of type <paramref name="defType"/>, 0 when there is none.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            // defPackage is ignored here, while Android uses it to find the package when name
            // carries none. Only the app assembly's Resource class is searched.
            FieldInfo field = ResourceClass(defType)?.GetField(name, BindingFlags.Public | BindingFlags.Static);
            return field != null ? (int)field.GetValue(null) : 0;
        }

        /// <summary>The name of the resource with this id, null when there is none.</summary>
        internal static string GetName(int id, string defType)
        {
            return ResourceClass(defType)?.GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id)?.Name;
        }

        private static Type ResourceClass(string defType)
        {
            string nested = ".Resource+" + char.ToUpperInvariant(defType[0]) + defType.Substring(1);
            return Android.App.Application.AppAssembly?.GetTypes().FirstOrDefault(t => t.FullName.EndsWith(nested));
        }
    }
}
