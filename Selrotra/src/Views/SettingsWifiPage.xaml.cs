/*
 * Scans the local network over Zeroconf for hosts whose display name starts with "BRAVEBEX-" and
 * lists each one as a radio choice. Picking a choice writes its address into the view model and
 * the IP field, stores its name as the device ID, and sends that ID through MessagingCenter. The
 * view model's device list and the radio choices are filled from the same list, so the selection
 * handler can find an entry by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Zeroconf;
using XF.Material;
using XF.Material.Forms;
using XF.Material.Forms.UI;


using Selrotra.Universal;

namespace Selrotra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsWifiPage : ContentPage
    {
        SettingsWifi_VM settingsWifi_VM;
        public SettingsWifiPage()
        {
            InitializeComponent();

            settingsWifi_VM = new SettingsWifi_VM();
            this.BindingContext = settingsWifi_VM;        
        }
        

        /// <summary>
        /// Browses every domain that is announced, resolves all of them in one call and keeps only
        /// the matching hosts as name to address. If nothing matches, it returns an empty
        /// dictionary rather than null.
        /// </summary>
        public async Task<Dictionary<string,string>> EnumerateAllServicesFromAllHosts()
        {
            Dictionary<string, string> devices_with_bravebexNames = new Dictionary<string, string>();
            var domains = await ZeroconfResolver.BrowseDomainsAsync();
            IReadOnlyList<IZeroconfHost> resp = await ZeroconfResolver.ResolveAsync(
                            domains.Select(g => g.Key)
                            );
            foreach (var host in resp)
            {
                Console.WriteLine(host);
                if (host.DisplayName.StartsWith("BRAVEBEX-"))
                {
                    // A name announced twice is kept once, with the address heard last.
                    devices_with_bravebexNames[host.DisplayName] = host.IPAddress;
                }
            }
            return devices_with_bravebexNames;
        }

        private async void mbScanWifi_Click(object sender, EventArgs e)
        {
            // The scan button and the IP field stay disabled until all attempts end, so a second
            // scan cannot overlap this one.
            mbScanWifi.IsEnabled = false;
            
            mLabelWait.Text = Localizer.GetString("Please wait...");
            mLabelWait.IsVisible = true;
            mTWifiIpAddr.IsEnabled = false;

            Dictionary<string, string> devices_with_bravebexNames = null;

            // There are up to three attempts. For example, if attempt one finds 0 hosts and
            // attempt two finds 2, the loop stops after attempt two.
            for (int i = 0; i < 3; i++)
            {
                devices_with_bravebexNames = await EnumerateAllServicesFromAllHosts();
                if(devices_with_bravebexNames.Count > 0) break;
            }
                
            if(devices_with_bravebexNames.Count > 0)
            {
                mLabelWait.Text = "";
                List<string> bravebexDevs = new List<string>();
                foreach (var pair in devices_with_bravebexNames)
                {
                    // Each entry has the form "address (name)", for example "<ip>
                    // (BRAVEBEX-SR-001)". The selection handler takes this format apart again.
                    bravebexDevs.Add(pair.Value + " (" + pair.Key + ")");
                }
                // Index i of bravebexDevices and of the radio choices must name the same device,
                // because the selection handler looks the entry up by index.
                settingsWifi_VM.bravebexDevices = bravebexDevs;
                
                radioButtonGroup.Choices = bravebexDevs;


            }
            else //Device not found
            {
                mLabelWait.Text = Localizer.GetString("no device found");
            }
             
            mbScanWifi.IsEnabled = true;
            mTWifiIpAddr.IsEnabled = true;

        }

        private void radioButtonGroup_SelectedIndexChanged(object sender, SelectedIndexChangedEventArgs e)
        {
            int index = e.Index;
            
            // Splitting on spaces gives exactly two parts only when neither the address nor the
            // name contains a space. Any other entry is ignored.
            string[] data = settingsWifi_VM.bravebexDevices[index].Split(' ');

            if (data.Length == 2)
            {
                settingsWifi_VM.ipAddress = data[0];
                mTWifiIpAddr.Text = data[0];

                //1. extract deviceId before e.g. "BRAVEBEX-SR-001"
                data[1] = data[1].Replace("(", "").Replace(")", "");
                BravebexProperty.DeviceID = data[1];

                //2. send message for settings other pages
                MessagingCenter.Send((object)this, "SetDeviceID",  data[1]);
            }
        }
    }
}
