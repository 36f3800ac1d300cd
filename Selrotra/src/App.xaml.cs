/*
 * Sets up the app at startup: it stores the platform code, makes the keyboard resize forms,
 * follows the OS theme and applies Material styling. It sets the GUI language, then creates the
 * shared REST client and Bluetooth connection manager before showing the shell. The static members
 * give other code access to these shared objects.
 */
using Plugin.DownloadManager;
using Plugin.DownloadManager.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.PlatformConfiguration;
using XF.Material.Forms.UI.Dialogs;
using XF.Material.Forms.UI.Dialogs.Configurations;
using Selrotra.Universal;


namespace Selrotra
{
    public partial class App : Xamarin.Forms.Application
    {
        public App(ISpecificCode userSpecificCode)
        {
            // This is assigned first because the Bluetooth check below calls through it.
            SpecificCode = userSpecificCode;
                
            // Modify adjust pan to resize for all forms 
            Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
            InitializeComponent();

            // Automatic dark mode switching
            var osTheme = Current.RequestedTheme;
            // The OS theme is copied once here, and nothing in this constructor re-reads it.
            Xamarin.Forms.Application.Current.UserAppTheme = osTheme;

            XF.Material.Forms.Material.Init(this);
            XF.Material.Forms.Material.Use("Material.Style");

            new Localizer(BravebexProperty.GuiLang);
            // The pages' resource texts (AppResources) follow the same GUI language.
            Selrotra.Resources.AppResources.Culture = new System.Globalization.CultureInfo(BravebexProperty.GuiLang);

            Xamarin.Forms.Svg.SvgImageSource.RegisterAssembly();

            App.restAPI = new RestApi(BravebexProperty.DeviceID, BravebexProperty.DevicePWD);

            App.connectionManager = new ConnectionManager();
            // Connect is attempted only when Bluetooth is on. Otherwise connectionManager exists
            // but is not connected.
            if (SpecificCode.isBluetoothEnabled(Android.App.Application.Context)) { App.connectionManager.Connect(); }

            MainPage = new AppShell();
        }

        /// <summary>
        /// This field is not assigned in this constructor.
        /// </summary>
        public static BRAVEBEX_Device bravebexDevice;

        public static ISpecificCode SpecificCode
        {
            get;
            set;
        }
        public static RestApi restAPI;
        public static ConnectionManager connectionManager;
    }
}
