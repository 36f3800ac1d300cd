/*
 * Lets the user send WiFi credentials to, or start WPS on, the device held in App.bravebexDevice.
 * The constructor shows the WPS controls only for non-Bluetooth devices and prefills the SSID
 * field. Each button handler disables its button and clears Loglist. It then registers cbText as
 * the device callback, so progress text from the device appears as labels while the operation is
 * awaited. Afterwards it reports the result or error through a Material dialog or snackbar and the
 * logger, then resets the callback and re-enables the button.
 */
using Selrotra.Universal;
using System;
using System.Net;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XF.Material.Forms.UI.Dialogs;
using Application = Xamarin.Forms.Application;

namespace Selrotra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WifiConfigPage : ContentPage
    {
        public WifiConfigPage()
        {
            InitializeComponent();

            // WPS is offered only when the device is not a Universal.Bluetooth instance, and the
            // button is both disabled and hidden in that case.
            if (App.bravebexDevice is Universal.Bluetooth)
            {
                mB_WPSStart.IsEnabled = false;
                FrameWPS.IsVisible = false;
            }
            else
            {
                mB_WPSStart.IsEnabled = true;
                FrameWPS.IsVisible = true;
            }

            // This SSID is the value stored by the WiFi handler after its last call that did not
            // throw.
            mTB_SSID.Text = BravebexProperty.SSID;
        }

        private async void mB_WifiConfig_Click(object sender, EventArgs evt)
        {
            // Disabling the button blocks a second overlapping run while the call is awaited.
            mB_WifiConfig.IsEnabled = false;
            Loglist.Children.Clear();
            // The callback is shared device state: it is set before the call and reset to null
            // afterwards, so device text reaches Loglist only during this run.
            App.bravebexDevice.setCallback(cbText);

            try
            {
                var success = await App.bravebexDevice.setWifiConfig(mTB_SSID.Text, mTB_PWD.Text);

                string text;
                if (success) text = Localizer.GetString("WiFi connection successful!");
                else text = Localizer.GetString("WiFi connection unsuccessful!");

                // The SSID is saved even when success is false; only a thrown exception skips this
                // step.
                BravebexProperty.SSID = mTB_SSID.Text;

                await MaterialDialog.Instance.AlertAsync(text, title: Localizer.GetString("WiFi Configuration"));
            }
            catch (WebException e)
            {
                // The specific handlers come before the general Exception catch, so no exception
                // escapes this async void handler and the cleanup below always runs.
                await MaterialDialog.Instance.SnackbarAsync(message: Localizer.GetString("WIFI error") + ": " + e.Message,
                                    actionButtonText: Localizer.GetString("OK"),
                                    msDuration: 3000);
                Logger.Log("mB_WifiConfig_Click", Localizer.GetString("WIFI error") + ": " + e.Message);
            }
            catch (BravebexException e)
            {
                await MaterialDialog.Instance.SnackbarAsync(message: Localizer.GetString("BRAVEBEX error") + ": " + e.Message,
                                    actionButtonText: Localizer.GetString("OK"),
                                    msDuration: 3000);
                Logger.Log("mB_WifiConfig_Click", Localizer.GetString("BRAVEBEX error") + ": " + e.Message);
            }
            catch (Exception e)
            {
                await MaterialDialog.Instance.SnackbarAsync(message: Localizer.GetString("Error") + ": " + e.Message,
                                    actionButtonText: Localizer.GetString("OK"),
                                    msDuration: 3000);
                Logger.Log("mB_WifiConfig_Click", Localizer.GetString("Error") + ": " + e.Message);
            }

            // Every path reaches this line, because each exception is caught above.
            App.bravebexDevice.setCallback(null);

            mB_WifiConfig.IsEnabled = true;
        }

        private async void mB_WPSStart_Click(object sender, EventArgs evt)
        {
            mB_WPSStart.IsEnabled = false;
            Loglist.Children.Clear();
            App.bravebexDevice.setCallback(cbText);

            try
            {
                // This handler follows the same pattern as the WiFi handler, but it stores no
                // SSID.
                var success = await App.bravebexDevice.startWifiWPS();

                string text;
                if (success) text = Localizer.GetString("WPS connection successful!");
                else text = Localizer.GetString("WPS connection unsuccessful!");

                await MaterialDialog.Instance.AlertAsync(text, title: Localizer.GetString("WiFi Configuration"));
            }
            catch (WebException e)
            {
                await MaterialDialog.Instance.SnackbarAsync(message: Localizer.GetString("WIFI error") + ": " + e.Message,
                                    actionButtonText: Localizer.GetString("OK"),
                                    msDuration: 3000);
                Logger.Log("mB_WifiConfig_Click", Localizer.GetString("WIFI error") + ": " + e.Message);
            }
            catch (BravebexException e)
            {
                await MaterialDialog.Instance.SnackbarAsync(message: Localizer.GetString("BRAVEBEX error") + ": " + e.Message,
                                    actionButtonText: Localizer.GetString("OK"),
                                    msDuration: 3000);
                Logger.Log("mB_WifiConfig_Click", Localizer.GetString("BRAVEBEX error") + ": " + e.Message);
            }
            catch (Exception e)
            {
                await MaterialDialog.Instance.SnackbarAsync(message: Localizer.GetString("Error") + ": " + e.Message,
                                    actionButtonText: Localizer.GetString("OK"),
                                    msDuration: 3000);
                Logger.Log("mB_WifiConfig_Click", Localizer.GetString("Error") + ": " + e.Message);
            }

            App.bravebexDevice.setCallback(null);

            mB_WPSStart.IsEnabled = true;
        }

        private void cbText(String text)
        {
            // The device may call back from a non-UI thread, so the label is added on the main
            // thread, and labels appear in the order the calls are queued.
            Device.BeginInvokeOnMainThread(() =>
            {
                var label = new Label
                {
                    Text = text
                };

                Loglist.Children.Add(label);
            });
        }
    }
}
