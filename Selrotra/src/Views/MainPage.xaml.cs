/*
 * Lays out two frames side by side or stacked by page shape, opens the Register or Evaluate
 * routes, asks before leaving on back, and checks for an app update when built. In Bluetooth mode
 * the constructor warns if Bluetooth is off, then ends the process. An accepted update is
 * downloaded to the external cache, its SHA-256 is compared with the expected value, and only on a
 * match is the installer started. Exit uses shared state: PromptForExit sets AcceptBack before
 * calling EmulateBackPressed, so that back press is let through rather than prompting again.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.DownloadManager;
using Selrotra.Universal;
using System.Reflection;
using XF.Material.Forms.UI.Dialogs;
using System.Threading.Tasks;
using System.Linq;
using System.Collections.Specialized;
using Java.IO;
using Plugin.DownloadManager.Abstractions;
using System.Security.Cryptography;
using System.IO;

namespace Selrotra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Set to true just before navigating to the Evaluate route; nothing on this page resets
        /// it.
        /// </summary>
        public static bool AutostartScan = false;
        /// <summary>
        /// Last size the grid was built for, so OnSizeAllocated rebuilds only when the size really
        /// changes.
        /// </summary>
        private double width;
        private double height;

        /// <summary>
        /// Static callback run after the user confirms exit.
        /// </summary>
        public static Action EmulateBackPressed;
        /// <summary>
        /// Once set to true it stays true, so every later back press goes to default handling.
        /// </summary>
        private bool AcceptBack;

        public MainPage()
        {
            InitializeComponent();
            width = Width;
            height = Height;

            // Before any size is allocated, width and height are read from the page and are equal,
            // so width > height is false and the stacked layout is built first.
            UpdateLayout();

            // CheckUpdates is async void, so the constructor does not wait for the server; its
            // errors are logged inside it.
            CheckUpdates();

            if (BravebexProperty.ConnectionMode == ConnectionMode.BT)
            {
                var result = App.SpecificCode.isBluetoothEnabled(Android.App.Application.Context);
                if (!result)
                {
                    // The alert is shown on the main thread once the page has finished building.
                    // The process is killed whether or not settings were opened, so the user must
                    // restart after enabling Bluetooth.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        result = await DisplayAlert(Localizer.GetString("Warning"), Localizer.GetString("Please turn on Bluetooth first and restart the application."), Localizer.GetString("Open Bluetooth Settings"), Localizer.GetString("Cancel"));
                        if (result)
                        {
                            // NewTask is needed because the activity is started from the
                            // application context, not from an activity.
                            var intent = new Android.Content.Intent(Android.Provider.Settings.ActionBluetoothSettings).AddFlags(Android.Content.ActivityFlags.NewTask);
                            Android.App.Application.Context.StartActivity(intent);
                        }
                        Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
                    });
                }
            }
        }
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // UpdateLayout clears and re-adds every child, so skipping repeated calls with an
            // unchanged size avoids needless rebuilds.
            if (this.width != width || this.height != height)
            {
                this.width = width;
                this.height = height;
                UpdateLayout();
            }
        }
        private void UpdateLayout()
        {
            // After this, Frame1 and Frame2 are the only children of the grid, whatever it held
            // before.
            grid.RowDefinitions.Clear();
            grid.ColumnDefinitions.Clear();
            grid.Children.Clear();

            // For example, 800 by 480 gives two equal star columns in one auto row, while 480 by
            // 800 gives one column with Frame1 above Frame2.
            if (width > height)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
                grid.Children.Add(Frame1, 0, 0);
                grid.Children.Add(Frame2, 1, 0);
            }
            else
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Auto) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Auto) });
                grid.Children.Add(Frame1, 0, 0);
                grid.Children.Add(Frame2, 0, 1);
            }


        }
        /// <summary>
        /// The leading "//" makes this an absolute Shell route.
        /// </summary>
        public async void OpenRegisterCommand(object sender, EventArgs args)
        {
            // Navigate to the new page
            await Shell.Current.GoToAsync("//Register");
        }
        public async void OpenEvaluationCommand(object sender, EventArgs args)
        {
            AutostartScan = true;
            // Navigate to the new page
            await Shell.Current.GoToAsync("//Evaluate");
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning false hands the press to the platform; returning true consumes it.
            if (AcceptBack) return false;

            // PromptForExit is async void and returns at once, so this press is consumed while the
            // dialog is still open.
            PromptForExit();

            return true;

        }
        private async void PromptForExit()
        {
            // A null result, as when the dialog closes without a choice, is treated as No.
            bool exit = (await MaterialDialog.Instance.ConfirmAsync(message: Localizer.GetString("Are you sure to exit?"),
                                                                             confirmingText: Localizer.GetString("Yes"),
                                                                             dismissiveText: Localizer.GetString("No"))) ?? false;

            if (exit)
            {
                // Set before the callback so the back press it leads to is not caught and prompted
                // again.
                AcceptBack = true;
                EmulateBackPressed.Invoke();
            }

        }
        private async void CheckUpdates()
        {
            try
            {
                // The running assembly's version is sent so the server can decide whether a newer
                // build exists.
                Version appVersion = Assembly.GetExecutingAssembly().GetName().Version;

                // A null result means no update is offered, and nothing more happens.
                var update = await App.restAPI.CheckForUpdate("selrotra",".apk", appVersion, "Android");
                if (update != null)
                {
                    string message = Localizer.GetString("New software available: Version") + " " + update.Version +"\n";
                    // The changes section is added only when the translated text is not empty.
                    if (update.LastChangesTranslated != "") message += Localizer.GetString("Changes:") + "\n" + update.LastChangesTranslated + "\n\n";
                    message += Localizer.GetString("Would you like to download and install the update now?");
                    
                    bool answer = await DisplayAlert(Localizer.GetString("Update available"), message,
                        Localizer.GetString("Yes"), Localizer.GetString("No"));

                    if (answer)
                    {
                        var context = Android.App.Application.Context;
                        // The target path is fixed here; PathNameForDownloadedFile returns it for
                        // whatever file the manager asks about.
                        var outputFile = new Java.IO.File(context.ExternalCacheDir, update.Filename);

                        var downloadManager = CrossDownloadManager.Current;
                        var file = downloadManager.CreateDownloadFile(App.restAPI.getDownloadURL() + update.Filename);
                        downloadManager.PathNameForDownloadedFile = new System.Func<Plugin.DownloadManager.Abstractions.IDownloadFile, string>(f =>
                        {
                            return outputFile.AbsolutePath;
                        });
                        downloadManager.Start(file, true);

                        // This handler runs on every change to the download manager's collection
                        // until this file is completed, so it checks this file's own status each time.
                        NotifyCollectionChangedEventHandler queueChanged = null;
                        queueChanged = new NotifyCollectionChangedEventHandler((sender, e) =>
                        {
                            if(file.Status == DownloadFileStatus.COMPLETED)
                            {
                                // Unsubscribing first makes sure the completed file is checked and
                                // installed only once.
                                downloadManager.CollectionChanged -= queueChanged;
                                //Check checksum
                                try
                                {
                                    // The whole file is read into memory to hash it.
                                    var bytes = System.IO.File.ReadAllBytes(outputFile.AbsoluteFile.ToString());
                                    if(bytes != null)
                                    {
                                        using (SHA256 mySHA256 = SHA256.Create())
                                        {
                                            string downloadsha256 = "";

                                            var hashValue = mySHA256.ComputeHash(bytes);
                                            // Each byte becomes two uppercase hex digits, so byte
                                            // 0x0A gives "0A" and a 32-byte hash gives 64
                                            // characters.
                                            for (int i = 0; i < hashValue.Length; i++) downloadsha256 += string.Format("{0:X2}", hashValue[i]);

                                            // Whitespace is stripped from the expected hash, and
                                            // both sides are lowercased below, so spacing or
                                            // letter case in the server value does not cause a
                                            // mismatch.
                                            string verify = string.Concat(update.SHA256.Where(c => !char.IsWhiteSpace(c)));

                                            if (downloadsha256.ToLower() == verify.ToLower())
                                            {
                                                Logger.Log("CheckUpdates", "Update downloaded: "+ bytes.Length +" bytes. Checksum OK");

                                                //Start installer
                                                App.SpecificCode.StartInstaller(context, outputFile);
                                            } 
                                            else
                                            {
                                                // On a mismatch the file is deleted and the
                                                // installer is not started.
                                                Logger.Log("CheckUpdates", "Update downloaded: " + bytes.Length + " bytes. Checksum Wrong");
                                                //delete file
                                                outputFile.Delete();
                                            } 
                                        }
                                    }
                                   
                                    
                                }
                                catch
                                {
                                    // Any error while reading or hashing is logged, and the file
                                    // is removed.
                                    Logger.Log("CheckUpdates", "Error downloading " + update.Filename);

                                    //delete file
                                    outputFile.Delete();
                                }

                                
                            } else
                            {
                                //delete file
                                outputFile.Delete();
                            }
                        });
                        // Subscribed after Start; the handler stays attached until a change event
                        // finds this file completed.
                        downloadManager.CollectionChanged += queueChanged;
         
              


                    }
                   
                }
            }
            catch (Exception e)
            {
                // This catch covers the version check, dialog and download setup; it does not
                // cover the handler, which runs later.
                Logger.Log("CheckUpdates", "Error downloading " + e.Message);
            }
        }
    }
}
