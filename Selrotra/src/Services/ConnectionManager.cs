using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Selrotra.Universal;

namespace Selrotra
{
    /// <summary>
    /// Creates and drops App.bravebexDevice for the connection type chosen in the settings, and
    /// follows MainActivity's "USBDevice" messages while the USB connection is chosen.
    /// </summary>
    public class ConnectionManager
    {
        public ConnectionManager()
        {
            MessagingCenter.Subscribe<object, string>(this, "USBDevice", (sender, arg) =>
            {
                // Attach and detach concern only the USB link; Bluetooth and Wi-Fi keep theirs.
                if (BravebexProperty.ConnectionMode != ConnectionMode.BRAVEBEX) return;

                if (arg == "connected" || arg == "permissionGranted")
                {
                    Disconnect();
                    Connect();
                }
                else if (arg == "disconnected")
                {
                    Disconnect();
                }
            });
        }

        public void Connect()
        {
            try
            {
                switch (BravebexProperty.ConnectionMode)
                {
                    case ConnectionMode.BRAVEBEX:
                        App.bravebexDevice = new Universal.Serial();
                        break;
                    case ConnectionMode.BT:
                        // Connecting to a Bluetooth device blocks for a while, so it runs off the
                        // calling (UI) thread; the device is set once the link is made.
                        string address = BravebexProperty.BTAddr;
                        Task.Run(() =>
                        {
                            try
                            {
                                App.bravebexDevice = new Universal.Bluetooth(true, address);
                            }
                            catch (Exception e)
                            {
                                Logger.Log("ConnectionManager", e.Message);
                            }
                        });
                        break;
                    case ConnectionMode.WIFI:
                        App.bravebexDevice = new Universal.Wifi(BravebexProperty.WifiIPAddr);
                        break;
                }
            }
            catch (Exception e)
            {
                // The pages report "Not connected" while no device is set.
                Logger.Log("ConnectionManager", e.Message);
            }
        }

        public void Disconnect()
        {
            BRAVEBEX_Device device = App.bravebexDevice;
            App.bravebexDevice = null;
            device?.Dispose();
        }
    }
}
