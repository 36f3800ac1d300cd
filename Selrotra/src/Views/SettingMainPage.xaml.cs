/*
 * Runs the settings screen for connection type, units, interface language and a live device test,
 * with a view model built around App.restAPI as its binding context. The device ID is applied in
 * one place: it updates the label and BravebexProperty.DeviceID, then refreshes the REST
 * credentials. That path runs at startup, on each "SetDeviceID" message and after a successful
 * status read. Changing the connection type reconnects App.connectionManager and recomputes which
 * configuration buttons are enabled. The other handlers open sub-pages, save settings or broadcast
 * "SetUnits".
 */
using System;
using Xamarin.Forms;
using XF.Material.Forms.UI.Dialogs;
using Selrotra.Universal;
using Selrotra.ViewModels;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Svg;

namespace Selrotra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingMainPage : ContentPage
    {
        private Settings_VM settings_VM;

        public SettingMainPage()
        {
            InitializeComponent();

            settings_VM = new Settings_VM(App.restAPI);
            // This runs before the binding context is set, so the REST client gets the stored ID
            // and password as soon as the page is built.
            SetDeviceIDText(BravebexProperty.DeviceID);

            BindingContext = settings_VM;

            // Any sender that publishes "SetDeviceID" goes through the same path as the
            // constructor, so the label, the stored property and the credentials stay in step.
            MessagingCenter.Subscribe<object, string>(this, "SetDeviceID", (sender, arg) => {
                SetDeviceIDText(arg);
            });

            SetConfigureConnectionEnabled();
        }

        private void SetDeviceIDText(string text)
        {
            mTB_DeviceName.Text = text;
            // The property is written before updateUsernamePassword reads it, so the credentials
            // pair the new ID with the existing DevicePWD.
            BravebexProperty.DeviceID = text;
            App.restAPI.updateUsernamePassword(BravebexProperty.DeviceID, BravebexProperty.DevicePWD);
        }

        protected override bool OnBackButtonPressed()
        {
            BackToMain();
            // Returning true marks the back press as handled, which suppresses the default pop;
            // the page instead goes to the absolute "//Home" route.
            return true;
        }

        private async void BackToMain()
        {
            await Shell.Current.GoToAsync("//Home");
        }

        private void SetConfigureConnectionEnabled()
        {
            // The USB connection has nothing to configure, so the configure button stays
            // disabled for it.
            btConfigureConnection.IsEnabled = settings_VM.ConnectionTypeIndex != (int)ConnectionMode.BRAVEBEX;
            // Device Wi-Fi setup is disabled while Wi-Fi is the active connection type.
            mB_WifiConfiguration.IsEnabled = !(settings_VM.ConnectionTypeIndex == (int)ConnectionMode.WIFI);
        }

        private async void ConnectionSelect_Clicked(object sender, EventArgs e)
        {
            // This is captured before the dialog can change the index, so reconnection happens
            // only when the choice really differs.
            int previousIndex = settings_VM.ConnectionTypeIndex;
            int connection = await MaterialDialog.Instance.SelectChoiceAsync(Localizer.GetString("Select the connection type you want to use"),
                Settings_VM.Choices, settings_VM.ConnectionTypeIndex, Localizer.GetString("OK"), Localizer.GetString("Cancel"));
            // A negative result is treated as no selection and leaves the index, the text and the
            // connection untouched.
            if (connection >= 0)
            {
                settings_VM.ConnectionTypeIndex = connection;
                ConnectionText.Text = settings_VM.ConnectionTypeText;
                // Picking the same type again only refreshes the text; a new type disconnects,
                // reconnects, and then recomputes the button states.
                if (previousIndex != connection)
                {
                    App.connectionManager.Disconnect();
                    App.connectionManager.Connect();
                    SetConfigureConnectionEnabled();
                }
            }
        }

        private async void OnSettingsClicked(object sender, EventArgs e)
        {
            // USB has no settings page and falls through without navigating.
            switch (settings_VM.ConnectionTypeIndex)
            {
                case (int)ConnectionMode.BT:
                    await Navigation.PushAsync(new SettingsBTPage(), true);
                    break;
                case (int)ConnectionMode.WIFI:
                    await Navigation.PushAsync(new SettingsWifiPage(), true);
                    break;
            }
        }

        private async void mB_WifiConfigurationClick(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new WifiConfigPage(), true);
        }

        private void checkBoxGroup_SelectedIndicesChanged(object sender, XF.Material.Forms.UI.SelectedIndicesChangedEventArgs e)
        {
            // The selected indices are stored first, so subscribers to the empty-payload
            // "SetUnits" message see the new units.
            settings_VM.UnitsSelected = e.Indices;
            MessagingCenter.Send<object, string>(this, "SetUnits", "");
        }

        private async void mB_TestConnectionClick(object sender, EventArgs evt)
        {
            // The button stays disabled while the test runs, and the final catch-all handler lets
            // it be re-enabled afterwards.
            mB_TestConnection.IsEnabled = false;
            try
            {
                // Having no device is raised as a BravebexException, so it reaches the "BRAVEBEX
                // error" handler.
                if (App.bravebexDevice == null) throw new BravebexException(Localizer.GetString("Not connected"));
                BRAVEBEX_Status status;
                // A null status skips the ID refresh, but the front snapshot is still fetched,
                // passed through AWB_like_gimp and shown.
                if ((status = await App.bravebexDevice.getStatus()) != null) SetDeviceIDText(status.id);
                var snapshot = await App.bravebexDevice.getFront();
                var imageFunctions = new ImageFunctions();
                snapshot = imageFunctions.AWB_like_gimp(snapshot, 0);
                await Navigation.PushAsync(new ImageViewPage(snapshot), false);
            }
            catch (System.Net.WebException e)
            {
                await MaterialDialog.Instance.SnackbarAsync(Localizer.GetString("WIFI error") + ": " + e.Message, Localizer.GetString("OK"), 3 * 1000);
                Logger.Log("mB_TestSerialPort_Click", Localizer.GetString("WIFI error") + ": " + e.Message);
            }
            catch (BravebexException e)
            {
                await MaterialDialog.Instance.SnackbarAsync(Localizer.GetString("BRAVEBEX error") + ": " + e.Message, Localizer.GetString("OK"), 3 * 1000);
                Logger.Log("mB_TestSerialPort_Click", Localizer.GetString("BRAVEBEX error") + ": " + e.Message);
            }
            catch (Exception e)
            {
                await MaterialDialog.Instance.SnackbarAsync(Localizer.GetString("Error") + ": " + e.Message, Localizer.GetString("OK"), 3 * 1000);
                Logger.Log("mB_TestSerialPort_Click", Localizer.GetString("Error") + ": " + e.Message);
            }
            mB_TestConnection.IsEnabled = true;

        }

        private async void mCB_LanguageSetting_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The previous language is kept so the restart alert appears only when the code
            // actually changes.
            string guiLang = BravebexProperty.GuiLang;
                
            var selectedIndex = mCB_LanguageSetting.SelectedIndex;
            if (selectedIndex >= 0)
            {
                // The picker's index is used directly as a position in GuiLangCode, and an index
                // of -1 (no selection) is skipped. The new code is saved at once.
                string lang = settings_VM.GuiLangCode[selectedIndex];
                BravebexProperty.GuiLang = lang;                

                if (guiLang!=lang)
                    await MaterialDialog.Instance.AlertAsync(Localizer.GetString("Please restart application to change the langunage."));
             }
                
        }

        private async void mB_ViewLogfileClick(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new LogviewPage(), true);
        }
    }
}
