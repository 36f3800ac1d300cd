// Stands in for Hoho.Android.UsbSerial (not served): drivers for the USB serial adapters the Android stand-in's
// UsbManager lists. The one port of an adapter reads and writes the adapter's device file (UsbDevice.DeviceName:
// the serial device file, e.g. the device stand-in's pseudo-terminal), switched to raw mode when opened.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Android.Content;
using Android.Hardware.Usb;
using Android.OS;
using Hoho.Android.UsbSerial.Driver;

namespace Hoho.Android.UsbSerial.Driver
{
    public enum Parity
    {
        None = 0
    }

    public enum StopBits
    {
        One = 1
    }

    /// <summary>Which driver handles which USB vendor and product id.</summary>
    public class ProbeTable
    {
        private readonly Dictionary<(int, int), Type> drivers = new Dictionary<(int, int), Type>();

        public ProbeTable AddProduct(int vendorId, int productId, Type driverClass)
        {
            drivers[(vendorId, productId)] = driverClass;
            return this;
        }

        internal Type FindDriver(int vendorId, int productId)
        {
            return drivers.TryGetValue((vendorId, productId), out Type driver) ? driver : null;
        }
    }

    public class UsbSerialProber
    {
        private readonly ProbeTable probeTable;

        public UsbSerialProber(ProbeTable probeTable)
        {
            this.probeTable = probeTable;
        }

        /// <summary>A new table with the FTDI FT231X (0403:6015).</summary>
        public static ProbeTable DefaultProbeTable
        {
            get { return new ProbeTable().AddProduct(0x0403, 0x6015, typeof(FtdiSerialDriver)); }
        }

        /// <summary>A driver for each listed device the table knows.</summary>
        internal List<IUsbSerialDriver> FindAllDrivers(UsbManager usbManager)
        {
            return usbManager.DeviceList.Values
                .Select(device => (device, type: probeTable.FindDriver(device.VendorId, device.ProductId)))
                .Where(d => d.type != null)
                .Select(d => (IUsbSerialDriver)Activator.CreateInstance(d.type, d.device))
                .ToList();
        }
    }

    public interface IUsbSerialDriver
    {
        UsbDevice Device { get; }

        List<UsbSerialPort> Ports { get; }
    }

    public abstract class UsbSerialDriver : IUsbSerialDriver
    {
        protected UsbSerialDriver(UsbDevice device)
        {
            Device = device;
            Ports = new List<UsbSerialPort> { new UsbSerialPort(this) };
        }

        public UsbDevice Device { get; }

        public List<UsbSerialPort> Ports { get; }
    }

    public class CdcAcmSerialDriver : UsbSerialDriver
    {
        public CdcAcmSerialDriver(UsbDevice device) : base(device)
        {
        }
    }

    public class FtdiSerialDriver : UsbSerialDriver
    {
        public FtdiSerialDriver(UsbDevice device) : base(device)
        {
        }
    }

    /// <summary>The adapter's serial line, over its device file.</summary>
    public class UsbSerialPort
    {
        private const short POLLIN = 1;
        private const int TCSANOW = 0;

        private static readonly Dictionary<int, uint> speeds = new Dictionary<int, uint>
        {
            { 9600, 13 }, { 19200, 14 }, { 38400, 15 }, { 57600, 0x1001 }, { 115200, 0x1002 }, { 230400, 0x1003 }
        };

        private FileStream stream;

        internal UsbSerialPort(IUsbSerialDriver driver)
        {
            Driver = driver;
        }

        public IUsbSerialDriver Driver { get; }

        public void Open(UsbDeviceConnection connection)
        {
            if (connection == null) throw new ArgumentNullException(nameof(connection), "Connection is null");
            if (stream != null) throw new IOException("Already open");
            stream = new FileStream(Driver.Device.DeviceName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 0);
            Termios(t => cfmakeraw(t));
        }

        public void Close()
        {
            if (stream == null) throw new IOException("Already closed");
            stream.Dispose();
            stream = null;
        }

        /// <summary>Sets the line speed; raw mode (set at Open) is 8 data bits, no parity.</summary>
        public void SetParameters(int baudRate, int dataBits, StopBits stopBits, Parity parity)
        {
            if (speeds.TryGetValue(baudRate, out uint speed)) Termios(t => cfsetspeed(t, speed));
        }

        /// <summary>Reads what has arrived, waiting up to timeoutMillis (0: no limit); 0 when nothing came.</summary>
        public int Read(byte[] dest, int timeoutMillis)
        {
            if (stream == null) throw new IOException("Port not open");
            PollFd[] fds = { new PollFd { fd = (int)stream.SafeFileHandle.DangerousGetHandle(), events = POLLIN } };
            int ready = poll(fds, 1, timeoutMillis == 0 ? -1 : timeoutMillis);
            if (ready < 0) throw new IOException("poll failed: " + Marshal.GetLastPInvokeError());
            if (ready == 0) return 0;
            int count = stream.Read(dest, 0, dest.Length);
            if (count == 0) throw new IOException("Device closed");
            return count;
        }

        public int Write(byte[] src, int timeoutMillis)
        {
            if (stream == null) throw new IOException("Port not open");
            stream.Write(src, 0, src.Length);
            stream.Flush();
            return src.Length;
        }

        /// <summary>Changes the terminal settings of the device file; a file that is no terminal has none.</summary>
        private void Termios(Action<byte[]> change)
        {
            int fd = (int)stream.SafeFileHandle.DangerousGetHandle();
            byte[] termios = new byte[256];
            if (tcgetattr(fd, termios) != 0) return;
            change(termios);
            tcsetattr(fd, TCSANOW, termios);
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)]
        private static extern int poll([In, Out] PollFd[] fds, nuint nfds, int timeout);

        [DllImport("libc", SetLastError = true)]
        private static extern int tcgetattr(int fd, byte[] termios);

        [DllImport("libc", SetLastError = true)]
        private static extern int tcsetattr(int fd, int optionalActions, byte[] termios);

        [DllImport("libc")]
        private static extern void cfmakeraw(byte[] termios);

        [DllImport("libc")]
        private static extern int cfsetspeed(byte[] termios, uint speed);
    }
}

namespace Hoho.Android.UsbSerial.Extensions
{
    public static class AsyncExtensions
    {
        public static Task<IList<IUsbSerialDriver>> FindAllDriversAsync(this UsbSerialProber prober, UsbManager manager)
        {
            return Task.Run(() => (IList<IUsbSerialDriver>)prober.FindAllDrivers(manager));
        }
    }
}

namespace Hoho.Android.UsbSerial.Util
{
    public static class UsbManagerExtensions
    {
        /// <summary>
        /// This host has no permission dialog: access is granted, or denied where the setting ANDROID_USB_PERMISSION
        /// is "deny" (a user who says no), and the answer arrives as Android's permission broadcast does, on the main
        /// thread after what runs there now.
        /// </summary>
        public static Task<bool> RequestPermissionAsync(this UsbManager manager, UsbDevice device, Context context)
        {
            TaskCompletionSource<bool> granted = new TaskCompletionSource<bool>();
            bool allowed = Environment.GetEnvironmentVariable("ANDROID_USB_PERMISSION") != "deny";
            Looper.MainLooper.Post(() =>
            {
                Console.WriteLine("[host] USB permission " + (allowed ? "granted: " : "denied: ") + device.ProductName);
                granted.SetResult(allowed);
            });
            return granted.Task;
        }
    }
}
