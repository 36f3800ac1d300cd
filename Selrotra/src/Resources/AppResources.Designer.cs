namespace Selrotra.Resources {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Selrotra.Resources.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to About.
        /// </summary>
        internal static string AboutMenu {
            get {
                return ResourceManager.GetString("AboutMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Back.
        /// </summary>
        internal static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bluetooth.
        /// </summary>
        internal static string Bluetooth {
            get {
                return ResourceManager.GetString("Bluetooth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bluetooth Address.
        /// </summary>
        internal static string Bluetooth_Address {
            get {
                return ResourceManager.GetString("Bluetooth_Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BLUETOOTH SETTINGS.
        /// </summary>
        internal static string BLUETOOTH_SETTINGS {
            get {
                return ResourceManager.GetString("BLUETOOTH_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Car maker.
        /// </summary>
        internal static string Car_maker {
            get {
                return ResourceManager.GetString("Car_maker", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Car model.
        /// </summary>
        internal static string Car_model {
            get {
                return ResourceManager.GetString("Car_model", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Change Connection Type.
        /// </summary>
        internal static string Change_Connection_Type {
            get {
                return ResourceManager.GetString("Change_Connection_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Complete all the required data.
        /// </summary>
        internal static string Complete_all_the_required_data {
            get {
                return ResourceManager.GetString("Complete_all_the_required_data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configure connection.
        /// </summary>
        internal static string Configure_connection {
            get {
                return ResourceManager.GetString("Configure_connection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CONNECTION.
        /// </summary>
        internal static string CONNECTION {
            get {
                return ResourceManager.GetString("CONNECTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Currently used:.
        /// </summary>
        internal static string Currently_used {
            get {
                return ResourceManager.GetString("Currently_used", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device Name.
        /// </summary>
        internal static string Device_Name {
            get {
                return ResourceManager.GetString("Device_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Device Password.
        /// </summary>
        internal static string Device_Password {
            get {
                return ResourceManager.GetString("Device_Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drip one drop of oil neatly
        ///from about 2cm height onto the test line.
        ///Immediately ensure that the test line is completely covered with oil..
        /// </summary>
        internal static string Drip_one_drop_of_oil {
            get {
                return ResourceManager.GetString("Drip_one_drop_of_oil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Driven since last oil change.
        /// </summary>
        internal static string Driven_since_last_oil_change {
            get {
                return ResourceManager.GetString("Driven since last oil change", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Email address for the report.
        /// </summary>
        internal static string Email_address_for_the_report {
            get {
                return ResourceManager.GetString("Email_address_for_the_report", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter the WiFi name.
        /// </summary>
        internal static string Enter_the_WiFi_name {
            get {
                return ResourceManager.GetString("Enter_the_WiFi_name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to EVALUATE.
        /// </summary>
        internal static string EVALUATE {
            get {
                return ResourceManager.GetString("EVALUATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Evaluate.
        /// </summary>
        internal static string EvaluateMenu {
            get {
                return ResourceManager.GetString("EvaluateMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Evaluation.
        /// </summary>
        internal static string Evaluation {
            get {
                return ResourceManager.GetString("Evaluation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Front.
        /// </summary>
        internal static string Front {
            get {
                return ResourceManager.GetString("Front", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please enter a valid IP address.
        ///Example: 192.168.47.1.
        /// </summary>
        internal static string Hint1 {
            get {
                return ResourceManager.GetString("Hint1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The Device Password is saved in the device as a key.
        /// </summary>
        internal static string Hint2 {
            get {
                return ResourceManager.GetString("Hint2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Only not already connected braveBex devices are displayed.
        /// </summary>
        internal static string Hint3 {
            get {
                return ResourceManager.GetString("Hint3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home.
        /// </summary>
        internal static string HomeMenu {
            get {
                return ResourceManager.GetString("HomeMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BRAVEBEX DEVICE.
        /// </summary>
        internal static string BRAVEBEX_DEVICE {
            get {
                return ResourceManager.GetString("BRAVEBEX_DEVICE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ImageViewer.
        /// </summary>
        internal static string ImageViewer {
            get {
                return ResourceManager.GetString("ImageViewer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IP Address.
        /// </summary>
        internal static string IP_Address {
            get {
                return ResourceManager.GetString("IP_Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LANGUAGE.
        /// </summary>
        internal static string LANGUAGE {
            get {
                return ResourceManager.GetString("LANGUAGE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language for the report.
        /// </summary>
        internal static string Language_for_the_report {
            get {
                return ResourceManager.GetString("Language_for_the_report", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Language.
        /// </summary>
        internal static string LanguageSetting {
            get {
                return ResourceManager.GetString("LanguageSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last oil change at.
        /// </summary>
        internal static string Last_oil_change_at {
            get {
                return ResourceManager.GetString("Last_oil_change_at", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to License plate / Name.
        /// </summary>
        internal static string License_plate_or_Name {
            get {
                return ResourceManager.GetString("License_plate_or_Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Logfile.
        /// </summary>
        internal static string LogfileMenu {
            get {
                return ResourceManager.GetString("LogfileMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Oil applied at.
        /// </summary>
        internal static string Oil_applied_at {
            get {
                return ResourceManager.GetString("Oil_applied_at", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to One. Register.
        /// </summary>
        internal static string One_Register {
            get {
                return ResourceManager.GetString("One_Register", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OR.
        /// </summary>
        internal static string or {
            get {
                return ResourceManager.GetString("or", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Or use the WPS.
        /// </summary>
        internal static string Or_use_the_WPS {
            get {
                return ResourceManager.GetString("Or_use_the_WPS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please insert a new test into the slot (Slot 2).
        /// </summary>
        internal static string Please_insert_a_new_test_into_the_slot {
            get {
                return ResourceManager.GetString("Please_insert_a_new_test_into_the_slot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Power: 75%.
        /// </summary>
        internal static string Power {
            get {
                return ResourceManager.GetString("Power", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Press EVALUATE.
        /// </summary>
        internal static string Press_EVALUATE {
            get {
                return ResourceManager.GetString("Press_EVALUATE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Press REGISTER.
        /// </summary>
        internal static string Press_REGISTER {
            get {
                return ResourceManager.GetString("Press_REGISTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to QR-Img.
        /// </summary>
        internal static string QR_IMG {
            get {
                return ResourceManager.GetString("QR_IMG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quit.
        /// </summary>
        internal static string QuitMenu {
            get {
                return ResourceManager.GetString("QuitMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to REGISTER.
        /// </summary>
        internal static string REGISTER {
            get {
                return ResourceManager.GetString("REGISTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Register Test.
        /// </summary>
        internal static string Register_Test {
            get {
                return ResourceManager.GetString("Register_Test", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Register.
        /// </summary>
        internal static string RegisterMenu {
            get {
                return ResourceManager.GetString("RegisterMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You have already registered the test.
        ///Reinsert the braveBex test?.
        /// </summary>
        internal static string Reinsert_the_braveBex_test {
            get {
                return ResourceManager.GetString("Reinsert_the_braveBex_test", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retry.
        /// </summary>
        internal static string Retry {
            get {
                return ResourceManager.GetString("Retry", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SEARCH.
        /// </summary>
        internal static string SEARCH {
            get {
                return ResourceManager.GetString("SEARCH", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Search BRAVEBEX Device.
        /// </summary>
        internal static string Search_BRAVEBEX_Devices {
            get {
                return ResourceManager.GetString("Search_BRAVEBEX_Devices", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select the type of test.
        /// </summary>
        internal static string Select_the_type_of_test {
            get {
                return ResourceManager.GetString("Select_the_type_of_test", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send.
        /// </summary>
        internal static string Send {
            get {
                return ResourceManager.GetString("Send", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Send data.
        /// </summary>
        internal static string Send_data {
            get {
                return ResourceManager.GetString("Send_data", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SEND WIFI DATA.
        /// </summary>
        internal static string SEND_WIFI_DATA {
            get {
                return ResourceManager.GetString("SEND_WIFI_DATA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Settings.
        /// </summary>
        internal static string SettingsMenu {
            get {
                return ResourceManager.GetString("SettingsMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SSID.
        /// </summary>
        internal static string SSID {
            get {
                return ResourceManager.GetString("SSID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Start WPS on bravebex device.
        /// </summary>
        internal static string Start_WPS_on_bravebex {
            get {
                return ResourceManager.GetString("Start_WPS_on_bravebex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test Connection.
        /// </summary>
        internal static string Test_Connection {
            get {
                return ResourceManager.GetString("Test_Connection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Test in two.
        /// </summary>
        internal static string Test_in_two_steps {
            get {
                return ResourceManager.GetString("Test_in_two_steps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to When pressing the EVALUATE button, the braveBex software will evaluate the UV spectrum and PDF data.
        ///During the evaluation, bravebex software may not allow you to perform evaluation in some cases..
        /// </summary>
        internal static string The_braveBex_software_will_evaluate {
            get {
                return ResourceManager.GetString("The_braveBex_software_will_evaluate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Total distance driven.
        /// </summary>
        internal static string Total_distance_traveled {
            get {
                return ResourceManager.GetString("Total_distance_traveled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Transmission type.
        /// </summary>
        internal static string Transmission_type {
            get {
                return ResourceManager.GetString("Transmission_type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Two. Evaluate.
        /// </summary>
        internal static string Two_Evaluate {
            get {
                return ResourceManager.GetString("Two_Evaluate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Type of Test.
        /// </summary>
        internal static string Type_of_Test {
            get {
                return ResourceManager.GetString("Type_of_Test", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UNITS.
        /// </summary>
        internal static string UNITS {
            get {
                return ResourceManager.GetString("UNITS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to USB.
        /// </summary>
        internal static string USB {
            get {
                return ResourceManager.GetString("USB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use hp.
        /// </summary>
        internal static string Use_hp {
            get {
                return ResourceManager.GetString("Use_hp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use miles.
        /// </summary>
        internal static string Use_miles {
            get {
                return ResourceManager.GetString("Use_miles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to UV.
        /// </summary>
        internal static string UV {
            get {
                return ResourceManager.GetString("UV", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wifi.
        /// </summary>
        internal static string Wifi {
            get {
                return ResourceManager.GetString("Wifi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WIFI CONFIG.
        /// </summary>
        internal static string WIFI_CONFIG {
            get {
                return ResourceManager.GetString("WIFI_CONFIG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WIFI PASSWORD.
        /// </summary>
        internal static string WIFI_PASSWORD {
            get {
                return ResourceManager.GetString("WIFI_PASSWORD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WIFI SETTINGS.
        /// </summary>
        internal static string WIFI_SETTINGS {
            get {
                return ResourceManager.GetString("WIFI_SETTINGS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Year.
        /// </summary>
        internal static string Year {
            get {
                return ResourceManager.GetString("Year", resourceCulture);
            }
        }
    }
}
