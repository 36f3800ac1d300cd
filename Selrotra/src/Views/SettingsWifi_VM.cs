using System.Collections.Generic;
using Xamarin.Forms;

namespace Selrotra.Views
{
    public class SettingsWifi_VM
    {
        /// <summary>
        /// Not cached here; every get and set goes straight to BravebexProperty.WifiIPAddr, shared
        /// app-wide. A connected Wi-Fi device takes a new address in place, as on the desktop.
        /// </summary>
        public string ipAddress
        {
            get { return BravebexProperty.WifiIPAddr; }
            set
            {
                BravebexProperty.WifiIPAddr = value;
                if (App.bravebexDevice is Universal.Wifi) App.bravebexDevice.setConnectionName(value);
            }
        }

        /// <summary>
        /// Starts empty, never null unless a caller assigns null.
        /// </summary>
        public List<string> bravebexDevices { get; set; } = new List<string>();

        public SettingsWifi_VM()
        {

        }
    }
}
