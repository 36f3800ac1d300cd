namespace Selrotra.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("en")]
        public string GuiLang {
            get {
                return ((string)(this["GuiLang"]));
            }
            set {
                this["GuiLang"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DeviceID {
            get {
                return ((string)(this["DeviceID"]));
            }
            set {
                this["DeviceID"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string DevicePWD {
            get {
                return ((string)(this["DevicePWD"]));
            }
            set {
                this["DevicePWD"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string WifiIPAddr {
            get {
                return ((string)(this["WifiIPAddr"]));
            }
            set {
                this["WifiIPAddr"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BTAddr {
            get {
                return ((string)(this["BTAddr"]));
            }
            set {
                this["BTAddr"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string SerialPort {
            get {
                return ((string)(this["SerialPort"]));
            }
            set {
                this["SerialPort"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int ConnectionMode {
            get {
                return ((int)(this["ConnectionMode"]));
            }
            set {
                this["ConnectionMode"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RegisterHP {
            get {
                return ((bool)(this["RegisterHP"]));
            }
            set {
                this["RegisterHP"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool RegisterMiles {
            get {
                return ((bool)(this["RegisterMiles"]));
            }
            set {
                this["RegisterMiles"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("en")]
        public string RegisterLang {
            get {
                return ((string)(this["RegisterLang"]));
            }
            set {
                this["RegisterLang"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int DesignTheme {
            get {
                return ((int)(this["DesignTheme"]));
            }
            set {
                this["DesignTheme"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool DesignDark {
            get {
                return ((bool)(this["DesignDark"]));
            }
            set {
                this["DesignDark"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-1, -1")]
        public global::System.Drawing.Point MainWnd_Location {
            get {
                return ((global::System.Drawing.Point)(this["MainWnd_Location"]));
            }
            set {
                this["MainWnd_Location"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1024, 768")]
        public global::System.Drawing.Size MainWnd_Size {
            get {
                return ((global::System.Drawing.Size)(this["MainWnd_Size"]));
            }
            set {
                this["MainWnd_Size"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MainWnd_Maximised {
            get {
                return ((bool)(this["MainWnd_Maximised"]));
            }
            set {
                this["MainWnd_Maximised"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool MainWnd_Minimised {
            get {
                return ((bool)(this["MainWnd_Minimised"]));
            }
            set {
                this["MainWnd_Minimised"] = value;
            }
        }

        /// <summary>Base address of the evaluation server; set in the program's .config file.</summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:8090/")]
        public string ServerAddress {
            get {
                return ((string)(this["ServerAddress"]));
            }
        }
    }
}
