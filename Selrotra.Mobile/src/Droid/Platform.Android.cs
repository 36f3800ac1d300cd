using Android.Hardware.Usb;
using Hoho.Android.UsbSerial.Driver;
using Xamarin.Forms;

namespace Selrotra.Universal
{
    /// <summary>
    /// The Android activity's USB state: the serial port of the FT231X adapter (null until one is
    /// found and allowed) and the USB manager.
    /// </summary>
    public interface IBackgroundDependency
    {
        UsbSerialPort getSerialPort();
        UsbManager getUsbManager();
    }

    /// <summary>
    /// Android side of Serial: the USB serial port of IBackgroundDependency, 115200 baud 8N1.
    /// </summary>
    public partial class Serial
    {
        UsbSerialPort port;

        private partial string defaultPortName()
        {
            return "USB";
        }

        protected override partial bool linkOpen()
        {
            return port != null;
        }

        protected override partial bool openLink()
        {
            // Any port from an earlier open is closed first, so a reopen never leaves two ports in
            // use and port stays null on every failed path.
            closeLink();
            var usb = DependencyService.Get<IBackgroundDependency>();
            UsbSerialPort found = usb?.getSerialPort();
            if (found == null)
                return false;
            try
            {
                // OpenDevice gives null when the app has no permission for the adapter; that
                // counts as not connected rather than as an error.
                UsbDeviceConnection connection = usb.getUsbManager().OpenDevice(found.Driver.Device);
                if (connection == null)
                    return false;
                found.Open(connection);
                found.SetParameters(115200, 8, StopBits.One, Parity.None);
                // port is set only after Open and SetParameters have both succeeded, so linkOpen
                // is true only for a configured port.
                port = found;
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        protected override partial void closeLink()
        {
            try
            {
                // Errors while closing are ignored; the port is dropped either way.
                port?.Close();
            }
            catch
            {
            }
            port = null;
        }

        protected override partial int readLink(byte[] buf)
        {
            // Reads wait at most 200 ms and writes 5000 ms, the same limits as the desktop port.
            return port.Read(buf, 200);
        }

        protected override partial void writeLink(byte[] data)
        {
            port.Write(data, 5000);
        }
    }

    public partial class RestApi
    {
        static string ServerAddress
        {
            get { return BravebexProperty.ServerAddress; }
        }
    }
}
