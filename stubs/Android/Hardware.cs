// Stands in for the Android host (Mono.Android: Android.Hardware.Usb, Android.Net, Android.Net.Wifi, Android.Locations,
// Android.Bluetooth): the system services the app asks for. The USB bus holds one "FT231X USB UART" while the serial
// device file named by the setting BRAVEBEX_SERIAL_DEVICE exists; this host has no GPS, and a Bluetooth adapter
// without a radio that is switched on or off by the setting ANDROID_BLUETOOTH ("on"; anything else is off).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Android.Content;

namespace Android.Hardware.Usb
{
    public class UsbManager : Java.Lang.Object
    {
        public const string ExtraDevice = "device";
        private const string ActionAttached = "android.hardware.usb.action.USB_DEVICE_ATTACHED";
        private const string ActionDetached = "android.hardware.usb.action.USB_DEVICE_DETACHED";

        private static readonly object sync = new object();
        private static UsbDevice present;
        private static Timer watcher;

        internal UsbManager()
        {
        }

        public IDictionary<string, UsbDevice> DeviceList
        {
            get
            {
                Dictionary<string, UsbDevice> list = new Dictionary<string, UsbDevice>();
                UsbDevice device = CurrentDevice();
                if (device != null) list.Add(device.DeviceName, device);
                return list;
            }
        }

        public UsbDeviceConnection OpenDevice(UsbDevice device)
        {
            // There is no permission check here; a connection is given whenever the device file
            // exists, where Android throws a SecurityException when the app lacks permission for
            // the device.
            return File.Exists(device.DeviceName) ? new UsbDeviceConnection() : null;
        }

        private static UsbDevice CurrentDevice()
        {
            string path = Environment.GetEnvironmentVariable("BRAVEBEX_SERIAL_DEVICE");
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            lock (sync)
            {
                return present != null && present.DeviceName == path ? present : new UsbDevice(path);
            }
        }

        /// <summary>Once a receiver is registered, sends the attach and detach broadcasts as the device file comes and goes.</summary>
        internal static void WatchDevices()
        {
            lock (sync)
            {
                if (watcher != null) return;
                present = CurrentDevice();
                // The device file is polled every second, so an attach or detach reaches receivers
                // up to a second late; on Android the system sends these broadcasts itself when
                // the bus changes.
                watcher = new Timer(_ =>
                {
                    UsbDevice now = CurrentDevice();
                    Intent intent;
                    lock (sync)
                    {
                        if ((now == null) == (present == null)) return;
                        intent = new Intent(now != null ? ActionAttached : ActionDetached).PutExtra(ExtraDevice, now ?? present);
                        present = now;
                    }
                    Context.SendBroadcast(intent);
                }, null, 1000, 1000);
            }
        }
    }

    public class UsbDevice : Java.Lang.Object
    {
        internal UsbDevice(string deviceName)
        {
            DeviceName = deviceName;
        }

        /// <summary>The device file the serial line runs over.</summary>
        public string DeviceName { get; }

        public string ProductName
        {
            // The name and the two IDs below are fixed in this stub, where Android reads them from
            // the attached device's descriptors.
            get { return "FT231X USB UART"; }
        }

        public int VendorId
        {
            get { return 0x0403; }
        }

        public int ProductId
        {
            get { return 0x6015; }
        }
    }

    public class UsbDeviceConnection : Java.Lang.Object
    {
        internal UsbDeviceConnection()
        {
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string text;

        private Uri(string text)
        {
            this.text = text;
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public static Uri FromFile(Java.IO.File file)
        {
            return new Uri("file://" + file.AbsolutePath);
        }

        public override string ToString()
        {
            return text;
        }
    }
}

namespace Android.Net.Wifi
{
    public class WifiManager : Java.Lang.Object
    {
        internal WifiManager()
        {
        }

        /// <summary>This host's network stack delivers multicast anyway; the lock only keeps its state.</summary>
        public MulticastLock CreateMulticastLock(string tag)
        {
            return new MulticastLock(tag);
        }

        public class MulticastLock : Java.Lang.Object
        {
            private readonly string tag;
            private int count;

            internal MulticastLock(string tag)
            {
                this.tag = tag;
            }

            public bool IsHeld
            {
                get { return count > 0; }
            }

            public void Acquire()
            {
                count++;
            }

            public void Release()
            {
                if (count == 0) throw new InvalidOperationException("MulticastLock under-locked " + tag);
                count--;
            }

            public override string ToString()
            {
                return "MulticastLock{ " + tag + "; held: " + IsHeld + " }";
            }
        }
    }
}

namespace Android.Locations
{
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";

        internal LocationManager()
        {
        }

        /// <summary>This host has no location provider.</summary>
        public bool IsProviderEnabled(string provider)
        {
            return false;
        }
    }
}

namespace Android.Bluetooth
{
    public class BluetoothManager : Java.Lang.Object
    {
        internal BluetoothManager()
        {
        }

        public BluetoothAdapter Adapter { get; } = new BluetoothAdapter();
    }

    public class BluetoothAdapter : Java.Lang.Object
    {
        internal BluetoothAdapter()
        {
        }

        public bool IsEnabled
        {
            get { return Environment.GetEnvironmentVariable("ANDROID_BLUETOOTH") == "on"; }
        }
    }
}
