/*
 * A Xamarin.Forms page lets the user scan for Bluetooth devices, pick one from a radio list, and
 * connect to it. On Android 12 and newer, the scan handler first checks that Bluetooth is on. It
 * then fills the view model's device list and the radio group with the same "name (address)"
 * strings, in the same order. The selection handler relies on that shared order: it looks up the
 * picked string by index, splits out name and address, stores them and reconnects through the
 * app's connection manager.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XF.Material.Forms.UI.Dialogs;
using Selrotra.Resources;
using Selrotra.Universal;
using Android.Bluetooth;
using Android.Content;
using Android.Runtime;
using Android.OS;
using InTheHand.Net.Sockets;

namespace Selrotra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsBTPage : ContentPage
    {
        private SettingsBT_VM settingsBT_VM;
        public SettingsBTPage()
        {
            InitializeComponent();
            settingsBT_VM = new SettingsBT_VM();
            this.BindingContext = settingsBT_VM;
        }

        

        [Obsolete]
        private async void mbScanBT_Click(object sender, EventArgs e)
        {
            if (Device.OS == TargetPlatform.Android && Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.S)
            {
                if (!App.SpecificCode.isBluetoothEnabled(Android.App.Application.Context))
                {
                    bool answer = await DisplayAlert(Selrotra.Universal.Localizer.GetString("Warning"), Selrotra.Universal.Localizer.GetString("Please turn on Bluetooth first."),
                  Selrotra.Universal.Localizer.GetString("Open Bluetooth Settings"), Selrotra.Universal.Localizer.GetString("Cancel"));
                    if (answer == true)
                    {
                        var intent = new Intent(Android.Provider.Settings.ActionBluetoothSettings).AddFlags(ActivityFlags.NewTask);
                        Android.App.Application.Context.StartActivity(intent);
                    }
                    // Ends without scanning even when the settings screen is opened, so the user
                    // has to tap scan again afterwards.
                    return;
                }
            }

            // The scan button and address field stay disabled while discovery runs and are enabled
            // again at the end.
            mbScanBT.IsEnabled = false;
            mLabelWait.Text = Selrotra.Universal.Localizer.GetString("Please wait...");
            mLabelWait.IsVisible = true;
            mTBTAddr.IsEnabled = false;
            List<BluetoothDeviceInfo> devices = await Bluetooth.discoverDevices();
            if (devices.Count > 0)
            {
                mLabelWait.Text = "";
                List<string> devs = new List<string>();
                foreach (BluetoothDeviceInfo device in devices)
                {
                    devs.Add(String.Format("{0} ({1})", device.DeviceName, device.DeviceAddress));
                }
                // Both lists get the same instance, so a radio index maps directly to a view model
                // entry.
                settingsBT_VM.bravebexDevices = devs;
                radioButtonGroup.Choices = devs;
            }
            else
            {
                mLabelWait.Text = Selrotra.Universal.Localizer.GetString("no device found");
            }


            mbScanBT.IsEnabled = true;
            mTBTAddr.IsEnabled = true;
        }

        private async void radioButtonGroup_SelectedIndexChanged(object sender, XF.Material.Forms.UI.SelectedIndexChangedEventArgs e)
        {
            int index = e.Index;
            // Splitting on single spaces only gives two parts when the name has no spaces: "Kit
            // (AA:BB)" gives ["Kit", "(AA:BB)"], but "My Kit (AA:BB)" gives three parts and the
            // selection is ignored.
            string[] parts = settingsBT_VM.bravebexDevices[index].Split(' ');
            if (parts.Length == 2)
            {
                BravebexProperty.DeviceID = parts[0];
                MessagingCenter.Send((object)this, "SetDeviceID", parts[0]);
                // Removes the parentheses, so "(AA:BB)" becomes "AA:BB".
                parts[1] = parts[1].Replace("(", "").Replace(")", "");
                settingsBT_VM.BTAddress = parts[1];
                mTBTAddr.Text = parts[1];
                using (await MaterialDialog.Instance.LoadingDialogAsync("Connecting..."))
                {
                    // The disconnect and reconnect run off the UI thread while the loading dialog
                    // shows, and the dialog is disposed once both finish.
                    await Task.Run(() =>
                    {
                        App.connectionManager.Disconnect();
                        App.connectionManager.Connect();
                    });
                }
            }
        }
    }
}
