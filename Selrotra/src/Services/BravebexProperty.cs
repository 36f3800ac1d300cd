using Xamarin.Essentials;

namespace Selrotra
{
    /// <summary>
    /// How the app reaches the BRAVEBEX device. The values are the picker indexes of
    /// Settings_VM.Choices (USB, Bluetooth, Wifi).
    /// </summary>
    public enum ConnectionMode
    {
        /// <summary>
        /// These numbers are stored in the preferences and used as picker indexes, so changing them
        /// changes the meaning of saved settings.
        /// </summary>
        BRAVEBEX = 0,
        BT = 1,
        WIFI = 2
    }

    /// <summary>
    /// The phone app's settings, each stored under its own name in the platform preferences.
    /// </summary>
    public static class BravebexProperty
    {
        /// <summary>
        /// Each key is the property name taken through nameof, so renaming a property loses the
        /// value stored under the old name.
        /// </summary>
        public static string GuiLang
        {
            get { return Preferences.Get(nameof(GuiLang), "en"); }
            set { Preferences.Set(nameof(GuiLang), value); }
        }

        public static string DeviceID
        {
            get { return Preferences.Get(nameof(DeviceID), ""); }
            set { Preferences.Set(nameof(DeviceID), value); }
        }

        public static string DevicePWD
        {
            get { return Preferences.Get(nameof(DevicePWD), ""); }
            set { Preferences.Set(nameof(DevicePWD), value); }
        }

        public static string WifiIPAddr
        {
            get { return Preferences.Get(nameof(WifiIPAddr), ""); }
            set { Preferences.Set(nameof(WifiIPAddr), value); }
        }

        public static string BTAddr
        {
            get { return Preferences.Get(nameof(BTAddr), ""); }
            set { Preferences.Set(nameof(BTAddr), value); }
        }

        public static ConnectionMode ConnectionMode
        {
            // The stored number is cast as it is. A value outside 0 to 2 gives an enum value with
            // no named member, not the default.
            get { return (ConnectionMode)Preferences.Get(nameof(ConnectionMode), (int)ConnectionMode.BRAVEBEX); }
            // Stored as an int, since the preferences hold numbers, not enums.
            set { Preferences.Set(nameof(ConnectionMode), (int)value); }
        }

        public static bool RegisterHP
        {
            get { return Preferences.Get(nameof(RegisterHP), false); }
            set { Preferences.Set(nameof(RegisterHP), value); }
        }

        public static bool RegisterMiles
        {
            get { return Preferences.Get(nameof(RegisterMiles), false); }
            set { Preferences.Set(nameof(RegisterMiles), value); }
        }

        public static string RegisterLang
        {
            get { return Preferences.Get(nameof(RegisterLang), "en"); }
            set { Preferences.Set(nameof(RegisterLang), value); }
        }

        public static string SSID
        {
            get { return Preferences.Get(nameof(SSID), ""); }
            set { Preferences.Set(nameof(SSID), value); }
        }

        /// <summary>Base address of the evaluation server, ending with "/".</summary>
        public static string ServerAddress
        {
            // The default applies until a value is set; a value written without a trailing "/" is
            // returned unchanged.
            get { return Preferences.Get(nameof(ServerAddress), "http://localhost:8090/"); }
            set { Preferences.Set(nameof(ServerAddress), value); }
        }
    }
}
