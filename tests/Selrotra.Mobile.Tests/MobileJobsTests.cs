/*
 * End-to-end tests drive the app through its real pages on an Android main Looper thread, while a
 * separate server program and device program answer over loopback. AppFixture builds this setup
 * once for the whole "app" collection. It writes car, update and picture files into a temporary
 * directory, launches both programs, sets BravebexProperty and environment switches, then creates
 * MainActivity on the Looper thread and waits for the shell's home page. Tests touch the UI only
 * through OnMain, which posts work to the Looper and blocks for its result, and WaitFor, which
 * polls a condition the same way. Dialogs raised by pages arrive via MessagingCenter, are recorded
 * in Dialogs and are answered from Accept and Choice, which tests change and then restore.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Looper = Android.OS.Looper;
using Selrotra;
using Selrotra.Droid;
using Selrotra.Universal;
using Selrotra.ViewModels;
using Selrotra.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using XF.Material.Forms.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Selrotra.Mobile.Tests
{
    /// <summary>
    /// Starts the server and device stand-ins on free loopback ports, then the app as the Android
    /// host does (main Looper thread, MainActivity's OnCreate and OnResume). Dialogs are noted in
    /// Dialogs and answered: alerts with Accept, action sheets with Choice.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        /// <summary>
        /// Passed to both programs and set as BravebexProperty.DeviceID, so the app, the server and
        /// the device program share one id; several tests compare against it.
        /// </summary>
        public const string DeviceId = "BRAVEBEX-MT01";
        /// <summary>
        /// A new GUID per fixture keeps separate runs from sharing files; Dispose deletes the whole
        /// tree.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "selrotra-mobile-tests-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Filled by the MessagingCenter handlers and read by Shown, both under a lock on the list
        /// itself; alert entries read "Title: Message", action-sheet entries only the title.
        /// </summary>
        public readonly List<string> Dialogs = new List<string>();
        /// <summary>
        /// Answer for the next action sheet; when null, the sheet's Cancel text is returned
        /// instead. Tests set it before triggering a sheet and leave it set afterwards.
        /// </summary>
        public string Choice;
        /// <summary>
        /// Result handed to every alert. Tests that need a refusal set it to false and restore true
        /// in finally, because the fixture is shared by all tests.
        /// </summary>
        public bool Accept = true;
        public string DeviceAddress;
        /// <summary>
        /// Created on the Looper thread; use it only through OnMain.
        /// </summary>
        public MainActivity Activity;
        /// <summary>The device the app connected to while it started.</summary>
        public BRAVEBEX_Device StartDevice;
        /// <summary>How often the user allowed the USB adapter while the app started.</summary>
        public int UsbPermissionsAtStart;
        /// <summary>
        /// The bytes stored as the update file; the update test expects the logged download size to
        /// equal its length, 14 bytes for this text.
        /// </summary>
        public readonly byte[] Update = Encoding.ASCII.GetBytes("update package");
        /// <summary>
        /// Every program launched by Start, killed in Dispose.
        /// </summary>
        private readonly List<Process> processes = new List<Process>();

        /// <summary>
        /// Order matters: the files must exist before the programs read them, the programs must be
        /// up before the app connects at start, and the MessagingCenter subscriptions must exist
        /// before the activity can raise dialogs or USB messages.
        /// </summary>
        public AppFixture()
        {
            Directory.CreateDirectory(Path.Combine(Dir, "updates"));
            Environment.SetEnvironmentVariable("ANDROID_PREFERENCES", Path.Combine(Dir, "prefs.json"));
            // One maker with one model, so typing "au" in the register test yields exactly one
            // autocomplete entry.
            File.WriteAllText(Path.Combine(Dir, "cars.json"), "[{\"id\":1,\"name\":\"Audi\",\"models\":[{\"id\":10,\"name\":\"A4\"}]}]");
            // The index lists one Android package whose filename matches the file written next;
            // its version is the one named in the start-up dialog.
            File.WriteAllText(Path.Combine(Dir, "updates", "update.json"), "[{\"product\":\"selrotra\",\"platform\":\"Android\",\"extension\":\".apk\","
                + "\"version\":\"9.0.0\",\"filename\":\"Selrotra-9.0.0.apk\",\"changes\":\"\"}]");
            File.WriteAllBytes(Path.Combine(Dir, "updates", "Selrotra-9.0.0.apk"), Update);
            // Initial strip id for the front picture; tests overwrite FrontPath with their own id
            // before scanning.
            Images.WriteFront(FrontPath, "STRIP-0000");
            // The same back picture is also passed as the UV picture below.
            Images.WriteBack(Path.Combine(Dir, "back.png"));

            int serverPort = FreePort();
            // Start blocks until the server prints a line containing "listening", so the app never
            // connects to a port that is not yet served.
            Start("EvaluationServer", "listening", "--port", serverPort.ToString(), "--device", DeviceId, "--password", "secret",
                "--cars", Path.Combine(Dir, "cars.json"), "--updates", Path.Combine(Dir, "updates"));
            int devicePort = FreePort();
            DeviceAddress = "127.0.0.1:" + devicePort;
            // The serial path lies inside Dir. The USB test reads its link target, deletes it and
            // recreates the link to unplug and replug the adapter.
            Environment.SetEnvironmentVariable("BRAVEBEX_SERIAL_DEVICE", Path.Combine(Dir, "ttyUSB-MT"));
            Start("BravebexDevice", "ready", "--id", DeviceId, "--http-port", devicePort.ToString(), "--pty", Path.Combine(Dir, "ttyUSB-MT"),
                "--front", FrontPath, "--back", Path.Combine(Dir, "back.png"), "--uv", Path.Combine(Dir, "back.png"));
            // The id and password match the --device and --password given to the server, so REST
            // calls from both the app and the tests are accepted.
            BravebexProperty.ServerAddress = "http://127.0.0.1:" + serverPort + "/";
            BravebexProperty.DeviceID = DeviceId;
            BravebexProperty.DevicePWD = "secret";
            // The app starts on a phone with Bluetooth on and Wi-Fi chosen (USB messages leave that connection alone).
            Environment.SetEnvironmentVariable("ANDROID_BLUETOOTH", "on");
            // Wi-Fi to the device program is the mode that the start-up test expects to find
            // connected.
            BravebexProperty.ConnectionMode = ConnectionMode.WIFI;
            BravebexProperty.WifiIPAddr = DeviceAddress;

            // Pages raise alerts through MessagingCenter, each carrying a TaskCompletionSource;
            // completing it here answers the dialog without any platform UI. TrySetResult leaves
            // an already answered dialog unchanged.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, a) =>
            {
                lock (Dialogs) Dialogs.Add(a.Title + ": " + a.Message);
                a.Result.TrySetResult(Accept);
            });
            // An action sheet is answered with Choice, or with its Cancel text while Choice is
            // null.
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, a) =>
            {
                lock (Dialogs) Dialogs.Add(a.Title);
                a.Result.TrySetResult(Choice ?? a.Cancel);
            });

            // Captured by the handler below and read back through OnMain once start-up has
            // finished.
            int usbPermissions = 0;
            MessagingCenter.Subscribe<object, string>(this, "USBDevice", (sender, message) =>
            {
                if (message == "permissionGranted") usbPermissions++;
            });

            // Completed inside the posted callback, so the constructor continues only after
            // OnCreate and OnResume have run on the Looper thread.
            var started = new TaskCompletionSource<bool>();
            var thread = new Thread(() =>
            {
                // PrepareMainLooper binds the main Looper to this thread; OnMain posts to
                // Looper.MainLooper, so all work the app does on its main thread runs here.
                Looper.PrepareMainLooper();
                Looper.MainLooper.Post(() =>
                {
                    Activity = new MainActivity();
                    Activity.PerformCreate(null);
                    Activity.PerformResume();
                    started.SetResult(true);
                });
                // Loop keeps processing posted work and does not return; the thread is marked
                // background so it cannot keep the test process alive.
                Looper.Loop();
            });
            thread.IsBackground = true;
            thread.Start();
            started.Task.Wait();
            // The shell is set after OnCreate, so the constructor waits for AppShell before
            // reading App state.
            WaitFor(() => Application.Current?.MainPage is AppShell);
            // Captured right after start, so connection changes made by later tests cannot affect
            // the start-up assertions.
            StartDevice = App.bravebexDevice;
            // Waits for the home page and enables its platform, which lets its start-up dialogs,
            // such as the update offer, reach the handlers above.
            Current<MainPage>();
            UsbPermissionsAtStart = OnMain(() => usbPermissions);
        }

        public void Dispose()
        {
            // Kill(true) ends each program together with any process it started; waiting for exit
            // before deleting Dir keeps their open files from blocking the delete.
            foreach (Process process in processes)
            {
                process.Kill(true);
                process.WaitForExit();
            }
            Directory.Delete(Dir, true);
        }

        /// <summary>The device stand-in reads its front picture from here at every request.</summary>
        public string FrontPath
        {
            get { return Path.Combine(Dir, "front.png"); }
        }

        /// <summary>Connects the app over Wi-Fi to the device stand-in (or to another address), as the settings would.</summary>
        public void ConnectWifi(string address = null)
        {
            BravebexProperty.ConnectionMode = ConnectionMode.WIFI;
            // Disconnect followed by Connect on the Looper makes the new mode and address take
            // effect.
            BravebexProperty.WifiIPAddr = address ?? DeviceAddress;
            OnMain(() => { App.connectionManager.Disconnect(); App.connectionManager.Connect(); });
        }

        public bool Shown(string text)
        {
            // Substring match, so a dialog counts if the text appears in its title or message.
            // Entries are never removed, so this also sees dialogs raised by earlier tests.
            lock (Dialogs) return Dialogs.Any(d => d.Contains(text));
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick an unused loopback port; the listener is stopped at once
            // so a program can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Runs a stand-in's built program and waits for the line that says it is up.</summary>
        private void Start(string name, string upLine, params string[] args)
        {
            // bin/<Configuration>/net10.0 of this project and of the stand-in beside it.
            string bin = AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            // bin ends in bin/<Configuration>/<framework>, so the name of its parent is the
            // configuration, e.g. Debug.
            string config = Path.GetFileName(Path.GetDirectoryName(bin));
            // Going up five levels passes the framework, configuration, bin, project and tests
            // folders, which reaches the folder holding both tests and stubs.
            string root = Path.GetFullPath(Path.Combine(bin, "..", "..", "..", "..", ".."));
            // Standard output is redirected so its lines can be watched for the ready text;
            // redirection needs UseShellExecute set to false.
            var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
            info.ArgumentList.Add(Path.Combine(root, "stubs", name, "bin", config, "net10.0", name + ".dll"));
            foreach (string arg in args) info.ArgumentList.Add(arg);
            Process process = Process.Start(info);
            processes.Add(process);
            var up = new TaskCompletionSource<bool>();
            // A null Data means the output stream closed, that is, the program ended before
            // reporting ready; this ends the wait with false instead of running out the 30 s.
            process.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null) up.TrySetResult(false);
                else if (e.Data.Contains(upLine)) up.TrySetResult(true);
            };
            process.BeginOutputReadLine();
            // Either a 30 s timeout or an early exit throws, which fails fixture construction and
            // with it every test in the collection.
            if (!up.Task.Wait(30000) || !up.Task.Result) throw new InvalidOperationException(name + " did not start");
        }

        /// <summary>Runs <paramref name="action"/> on the main thread and returns its result.</summary>
        public T OnMain<T>(Func<T> action)
        {
            // Exceptions thrown on the Looper travel through the TaskCompletionSource, and
            // GetResult rethrows them unwrapped rather than as AggregateException, so assertions
            // inside action fail normally. Calling this from the Looper thread itself would block
            // that thread forever, because the posted callback could never run.
            var result = new TaskCompletionSource<T>();
            Looper.MainLooper.Post(() =>
            {
                try
                {
                    result.SetResult(action());
                }
                catch (Exception e)
                {
                    result.SetException(e);
                }
            });
            return result.Task.GetAwaiter().GetResult();
        }

        public void OnMain(Action action)
        {
            // Wraps the action so both overloads share the same posting and exception path.
            OnMain(() =>
            {
                action();
                return true;
            });
        }

        /// <summary>Waits (up to 20 s) until <paramref name="condition"/>, read on the main thread, holds.</summary>
        public void WaitFor(Func<bool> condition)
        {
            // Each check runs on the Looper, so UI state is read on the thread that writes it.
            // Between checks the test thread sleeps 50 ms, which leaves the Looper free for queued
            // work; at that rate 20 s allows roughly 400 checks. An exception from condition ends
            // the wait at once.
            DateTime end = DateTime.UtcNow.AddSeconds(20);
            while (!OnMain(condition))
            {
                if (DateTime.UtcNow > end) throw new TimeoutException("condition not reached");
                Thread.Sleep(50);
            }
        }

        public T GoTo<T>(string route) where T : Page
        {
            // The task from GoToAsync is discarded because navigation completes on later Looper
            // turns; Current waits for the page instead.
            OnMain(() => { _ = Shell.Current.GoToAsync(route); });
            return Current<T>();
        }

        /// <summary>Waits until the page shown is a <typeparamref name="T"/>; its dialogs then reach the user.</summary>
        public T Current<T>() where T : Page
        {
            WaitFor(() => Shell.Current.CurrentPage is T);
            return OnMain(() =>
            {
                // Only the page that is current is enabled here; pages that tests build and push
                // themselves set IsPlatformEnabled in their initializer.
                Shell.Current.CurrentPage.IsPlatformEnabled = true;
                return (T)Shell.Current.CurrentPage;
            });
        }

        /// <summary>The first view under <paramref name="root"/> that is a <typeparamref name="T"/> and matches.</summary>
        public T Find<T>(Element root, Func<T, bool> match = null) where T : Element
        {
            // A null match accepts the first T found.
            return OnMain(() => FindIn(root, match ?? (v => true)));
        }

        private static T FindIn<T>(Element element, Func<T, bool> match) where T : Element
        {
            // Depth-first, pre-order search over logical children: the element is tested before
            // its children, and the first child subtree with a hit wins.
            if (element is T found && match(found)) return found;
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                T inChild = FindIn(child, match);
                if (inChild != null) return inChild;
            }
            return null;
        }
    }

    /// <summary>
    /// Binds the fixture to the "app" collection, so one AppFixture, one app instance and one pair
    /// of programs serve every test in MobileJobsTests; with parallelization off, the tests run one
    /// after another.
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }

    [Collection("app")]
    public class MobileJobsTests
    {
        /// <summary>
        /// Shared by all tests, so Choice, Accept, the current page and BravebexProperty values
        /// carry over from one test to the next; each test navigates to its own starting page.
        /// </summary>
        private readonly AppFixture app;

        public MobileJobsTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void StartShowsHomeInShellWithAllPages()
        {
            app.GoTo<MainPage>("//Home");
            // Flattens shell items, then sections, then contents, to read the route of every page
            // in order.
            string[] routes = app.OnMain(() => Shell.Current.Items.SelectMany(i => i.Items).SelectMany(s => s.Items).Select(c => c.Route).ToArray());

            Assert.Equal(new[] { "Home", "Register", "Evaluate", "Settings", "About" }, routes);
        }

        [Fact]
        public void StartConnectsTheChosenDeviceWhenBluetoothIsOn()
        {
            // StartDevice was captured at start-up, while Wi-Fi was the chosen mode and Bluetooth
            // was on.
            Assert.IsType<Wifi>(app.StartDevice);
        }

        [Fact]
        public void StartAsksForTheUsbAdapterOnce()
        {
            // Exactly one permissionGranted message had arrived when the fixture read the count.
            Assert.Equal(1, app.UsbPermissionsAtStart);
        }

        [Fact]
        public void DeniedUsbPermissionIsAskedForAgainAtTheNextResume()
        {
            // The switch makes the permission request fail; it is cleared in finally so later
            // tests see the default.
            Environment.SetEnvironmentVariable("ANDROID_USB_PERMISSION", "deny");
            try
            {
                // The returned task is awaited on the test thread rather than inside OnMain, which
                // leaves the Looper free for any work the task posts.
                app.OnMain(() => app.Activity.FindConnectedUSBSerialPorts()).Wait();
                Assert.Null(MainActivity.usbSerialPort);
            }
            finally
            {
                Environment.SetEnvironmentVariable("ANDROID_USB_PERMISSION", null);
            }
            // A resume after the denial requests the adapter again; the port appears only once
            // that request succeeds.
            app.OnMain(() => app.Activity.PerformResume());
            app.WaitFor(() => MainActivity.usbSerialPort != null);
        }

        [Fact]
        public void UnitsChosenInSettingsReachRegisterPage()
        {
            // The register page is opened first so that its view model exists and can be watched
            // while the settings change.
            var register = app.GoTo<RegisterTestPage>("//Register");
            var settings = app.GoTo<SettingMainPage>("//Settings");
            var group = app.OnMain(() => settings.FindByName<MaterialCheckboxGroup>("checkBoxGroup"));
            var boxes = app.OnMain(() => group.Boxes());
            var vm = app.OnMain(() => (RegisterTestViewModel)register.BindingContext);

            // The user ticks "Use miles" and "Use hp".
            app.OnMain(() => { boxes[0].IsChecked = true; boxes[1].IsChecked = true; });

            // The icons switch to the miles and hp images and the stored flags follow; unticking
            // afterwards restores km and kW so later tests start from those defaults.
            app.WaitFor(() => vm.km_Miles == "mi.svg" && vm.kw_hp == "hp.svg");
            Assert.True(BravebexProperty.RegisterMiles && BravebexProperty.RegisterHP);
            app.OnMain(() => { boxes[0].IsChecked = false; boxes[1].IsChecked = false; });
            app.WaitFor(() => vm.km_Miles == "km.svg" && vm.kw_hp == "kw.svg");
        }

        /// <summary>
        /// The expected log line carries the byte count, 14 for Update, so a download of any other
        /// size never satisfies the wait.
        /// </summary>
        [Fact]
        public void UpdateOfferedAtStartIsDownloadedAndChecked()
        {
            // The fixture accepted the offer the home page made at start.
            app.WaitFor(() => Logger.GetText().Contains("Update downloaded: " + app.Update.Length + " bytes. Checksum OK"));

            // Alert entries are recorded as "Title: Message", so one Contains checks both parts.
            Assert.True(app.Shown("Update available: New software available: Version 9.0.0"));
        }

        /// <summary>
        /// The index selects the entry of Settings_VM.Choices returned by the action sheet and,
        /// cast, the ConnectionMode expected afterwards.
        /// </summary>
        [Theory]
        [InlineData(2, typeof(Wifi))]
        [InlineData(0, typeof(Serial))]
        [InlineData(1, typeof(Bluetooth))]
        public void ConnectionChoiceConnectsThatDeviceType(int index, Type type)
        {
            var settings = app.GoTo<SettingMainPage>("//Settings");
            // Each case starts from mode (index+1)%3, so the choice always differs from the
            // current mode: index 2 starts from 0, index 0 from 1, index 1 from 2.
            BravebexProperty.ConnectionMode = (ConnectionMode)((index + 1) % 3);
            BravebexProperty.WifiIPAddr = app.DeviceAddress;
            app.Choice = Settings_VM.Choices[index];
            var change = app.Find<Button>(settings, b => b.Text == "Change Connection Type");

            app.OnMain(() => change.SendClicked());

            // The device object is replaced asynchronously, so the test waits for the expected
            // type before checking the stored mode and the label.
            app.WaitFor(() => type.IsInstanceOfType(App.bravebexDevice));
            Assert.Equal((ConnectionMode)index, BravebexProperty.ConnectionMode);
            Assert.Equal(Settings_VM.Choices[index], app.OnMain(() => settings.FindByName<Label>("ConnectionText").Text));
        }

        [Fact]
        public void UsbUnplugDropsTheDeviceAndReplugConnectsIt()
        {
            // Switches to the USB mode and reconnects on the Looper, so the next line sees a
            // device that is already connected.
            BravebexProperty.ConnectionMode = ConnectionMode.BRAVEBEX;
            app.OnMain(() => { App.connectionManager.Disconnect(); App.connectionManager.Connect(); });
            Assert.True(App.bravebexDevice.isConnected());
            string link = Environment.GetEnvironmentVariable("BRAVEBEX_SERIAL_DEVICE");
            // The link target is kept so the same link can be recreated after the delete.
            string target = new FileInfo(link).LinkTarget;
            // On Android 11 (API 30), before the typed extras.
            Environment.SetEnvironmentVariable("ANDROID_API_LEVEL", "30");
            try
            {
                // Removing the link is how unplugging appears to the app; the device is dropped
                // and App.bravebexDevice becomes null.
                File.Delete(link);
                app.WaitFor(() => App.bravebexDevice == null);

                File.CreateSymbolicLink(link, target);
                // Android brings the activity (its intent filter names the adapter) back, whose OnResume looks again.
                app.OnMain(() => { _ = app.Activity.FindConnectedUSBSerialPorts(); });
                app.WaitFor(() => App.bravebexDevice is Serial serial && serial.isConnected());
            }
            finally
            {
                Environment.SetEnvironmentVariable("ANDROID_API_LEVEL", null);
            }
        }

        [Fact]
        public void GermanChosenInSettingsIsStoredForTheNextStart()
        {
            var settings = app.GoTo<SettingMainPage>("//Settings");
            var picker = app.OnMain(() => settings.FindByName<Picker>("mCB_LanguageSetting"));
            try
            {
                // Index 1 stores "de" as the interface language; finally puts the picker back to
                // its first entry.
                app.OnMain(() => picker.SelectedIndex = 1);

                Assert.Equal("de", BravebexProperty.GuiLang);
                app.WaitFor(() => app.Shown("Please restart application"));
                // At the next start the pages' texts come from the German resources.
                var texts = new System.Resources.ResourceManager("Selrotra.Resources.AppResources", typeof(App).Assembly);
                // The German resources are read directly, because the change takes effect only at
                // the next start, as the restart dialog says.
                Assert.Equal("Einstellungen", texts.GetString("SettingsMenu", new System.Globalization.CultureInfo("de")));
            }
            finally
            {
                app.OnMain(() => picker.SelectedIndex = 0);
            }
        }

        [Fact]
        public async Task RegisterScansTheStripCompletesTheMakerAndSends()
        {
            const string strip = "STRIP-4711";
            Images.WriteFront(app.FrontPath, strip);
            // Reconnects over Wi-Fi so that the scan reads the front picture just written.
            app.ConnectWifi();
            MainPage home = app.GoTo<MainPage>("//Home");
            // The handler is invoked directly, with the page as sender, instead of through a tap.
            app.OnMain(() => home.OpenRegisterCommand(home, EventArgs.Empty));
            var page = app.Current<RegisterTestPage>();
            var vm = app.OnMain(() => (RegisterTestViewModel)page.BindingContext);

            // Choosing the test type scans the strip's QR code and checks it with the server.
            app.OnMain(() => page.FindByName<Picker>("mCB_TypeOfTest").SelectedIndex = 0);
            // The strip id appears only after the scan and the server check have both finished.
            app.WaitFor(() => vm.TestStripID == strip);

            // A retry that reads a strip registered before leaves no strip to send; a good one brings it back.
            var other = new TestPreparation { type = "fca_brake_fluid", starttime = DateTimeOffset.Now.ToUnixTimeSeconds() };
            other.test_strip_id["value"] = "STRIP-4712";
            Assert.True(await new RestApi(AppFixture.DeviceId, "secret").RegisterBravebexTest(other));
            Images.WriteFront(app.FrontPath, "STRIP-4712");
            app.OnMain(() => page.FindByName<Button>("mB_RetryQRCode").SendClicked());
            app.WaitFor(() => page.FindByName<Label>("ml_QrCode").Text == "Test is already registered");
            // The rejected strip leaves TestStripID empty, so nothing can be sent until a good
            // retry.
            Assert.Equal("", vm.TestStripID);
            Images.WriteFront(app.FrontPath, strip);
            app.OnMain(() => page.FindByName<Button>("mB_RetryQRCode").SendClicked());
            app.WaitFor(() => vm.TestStripID == strip);

            // A wrong number blocks sending until it is corrected or cleared.
            var year = app.OnMain(() => page.FindByName<MaterialTextField>("mTB_Year"));
            // A non-numeric year disables sending, while an empty year is accepted, so the field
            // is optional.
            app.OnMain(() => year.Text = "19x5");
            Assert.False(vm.SendButtonEnabled);
            app.OnMain(() => year.Text = "");
            Assert.True(vm.SendButtonEnabled);

            var maker = app.OnMain(() => page.FindByName<MaterialTextField>("mTB_CarMaker"));
            var list = app.OnMain(() => page.FindByName<ListView>("mLB_Autocomplete"));
            // The lowercase input still yields the single maker from cars.json and makes the
            // autocomplete frame visible.
            app.OnMain(() => maker.Text = "au");
            app.WaitFor(() => vm.AutocompleteItems.Count == 1 && page.FindByName<Frame>("mLB_AutocompleteFrame").IsVisible);
            // Tapping row 0 copies the maker's name into the view model.
            app.OnMain(() => list.NotifyRowTapped(0, null));
            Assert.Equal("Audi", vm.CarMaker);

            app.OnMain(() => { vm.LicensePlate = "M-XY 123"; vm.Km = "12000"; vm.EMail = "max@example.de"; });
            app.OnMain(() => page.FindByName<Button>("mB_SendData").SendClicked());

            // After sending, the app returns home, shows a success alert and clears the strip id,
            // and the server then reports the strip as registered.
            app.WaitFor(() => Shell.Current.CurrentPage is MainPage);
            Assert.True(app.Shown("Test registered successfuly!"));
            Assert.Equal("", vm.TestStripID);
            var check = await new RestApi(AppFixture.DeviceId, "secret").ValidateQRCode(strip);
            Assert.Equal(TestStripValidationResult.Validation.STRIP_ALREADY_REGISTERED, check.result);
        }

        [Fact]
        public async Task EvaluateScansARegisteredStripAndSendsTheImages()
        {
            const string strip = "STRIP-0815";
            Images.WriteFront(app.FrontPath, strip);
            var api = new RestApi(AppFixture.DeviceId, "secret");
            var preparation = new TestPreparation { type = "fca_brake_fluid", starttime = DateTimeOffset.Now.ToUnixTimeSeconds() };
            preparation.test_strip_id["value"] = strip;
            // The strip is registered through the REST API first, so the evaluation scan finds a
            // strip that is ready for evaluation.
            Assert.True(await api.RegisterBravebexTest(preparation));
            app.ConnectWifi();
            MainPage home = app.GoTo<MainPage>("//Home");

            // The home page's button opens the evaluation page, which starts the scan at once.
            app.OnMain(() => home.OpenEvaluationCommand(home, EventArgs.Empty));
            var page = app.Current<EvaluationPage>();
            // The OK button is enabled only after the scan and the check, by which time the label
            // shows the strip id.
            app.WaitFor(() => page.FindByName<Button>("mB_EvalOK").IsEnabled);
            Assert.Equal(strip, app.OnMain(() => page.FindByName<Label>("QRCoder_Label").Text));
            app.OnMain(() => page.FindByName<Button>("mB_EvalOK").SendClicked());

            // Under two hours of exposure the user is asked first; the fixture says yes.
            app.WaitFor(() => Shell.Current.CurrentPage is MainPage);
            // The strip was registered moments ago, well under two hours, so the warning appears;
            // the accepting answer lets the evaluation proceed, after which the server reports the
            // strip as used.
            Assert.True(app.Shown("Please allow at least 2 hours exposure time!"));
            Assert.Equal(TestStripValidationResult.Validation.ALREADY_USED, (await api.ValidateQRCode(strip)).result);
        }

        [Fact]
        public void WifiScanFindsTheDeviceAndPickingItSetsAddressAndName()
        {
            var settings = app.GoTo<SettingMainPage>("//Settings");
            // The test creates and pushes this page itself, so platform enabling is set here
            // rather than through Current.
            var page = new SettingsWifiPage { IsPlatformEnabled = true };
            app.OnMain(() => Shell.Current.Navigation.PushAsync(page));
            // Scan results are listed as "address (name)".
            string entry = "127.0.0.1 (" + AppFixture.DeviceId + ")";
            // The device announces a second service: its name is heard twice.
            using var mdns = new Makaretu.Dns.MulticastService(nics => System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Loopback)) { UseIpv6 = false };
            using var discovery = new Makaretu.Dns.ServiceDiscovery(mdns);
            // Advertises the device id as a _bravebex._tcp service on port 80, reachable only on
            // loopback.
            discovery.Advertise(new Makaretu.Dns.ServiceProfile(AppFixture.DeviceId, "_bravebex._tcp", 80, new[] { IPAddress.Loopback }));
            mdns.Start();

            app.OnMain(() => page.FindByName<Button>("mbScanWifi").SendClicked());

            var group = app.OnMain(() => page.FindByName<MaterialRadioButtonGroup>("radioButtonGroup"));
            // Choices can be null until the scan has found something.
            app.WaitFor(() => group.Choices != null && group.Choices.Contains(entry));
            // Boxes and Choices share one order, so the box at the entry's index is the one
            // ticked.
            app.OnMain(() => group.Boxes()[group.Choices.IndexOf(entry)].IsChecked = true);
            // Picking an entry stores the address without a port and puts the name into the
            // settings page's device-name field.
            Assert.Equal("127.0.0.1", BravebexProperty.WifiIPAddr);
            Assert.Equal(AppFixture.DeviceId, app.OnMain(() => settings.FindByName<MaterialTextField>("mTB_DeviceName").Text));
            app.OnMain(() => Shell.Current.Navigation.PopAsync());
        }

        [Fact]
        public void BluetoothScanAsksToTurnBluetoothOnWhenItIsOff()
        {
            app.GoTo<SettingMainPage>("//Settings");
            var page = new SettingsBTPage { IsPlatformEnabled = true };
            app.OnMain(() => Shell.Current.Navigation.PushAsync(page));
            // The alert is answered with false, as if the user declined to turn Bluetooth on;
            // finally restores Accept and the Bluetooth switch and pops the page.
            app.Accept = false;
            Environment.SetEnvironmentVariable("ANDROID_BLUETOOTH", "off");
            try
            {
                app.OnMain(() => page.FindByName<Button>("mbScanBT").SendClicked());

                app.WaitFor(() => app.Shown("Please turn on Bluetooth first."));
            }
            finally
            {
                app.Accept = true;
                Environment.SetEnvironmentVariable("ANDROID_BLUETOOTH", "on");
                app.OnMain(() => Shell.Current.Navigation.PopAsync());
            }
        }

        [Fact]
        public void WifiConfigurationOverUsbSendsSsidAndShowsTheDeviceProgress()
        {
            // Switching to USB connects the device's serial line and offers its Wi-Fi configuration.
            var settings = app.GoTo<SettingMainPage>("//Settings");
            // Starting from Wi-Fi means that the first choice, which connects a Serial device, is
            // a real change.
            BravebexProperty.ConnectionMode = ConnectionMode.WIFI;
            app.Choice = Settings_VM.Choices[0];
            var change = app.Find<Button>(settings, b => b.Text == "Change Connection Type");
            app.OnMain(() => change.SendClicked());
            app.WaitFor(() => App.bravebexDevice is Serial);
            app.OnMain(() => settings.FindByName<Button>("mB_WifiConfiguration").SendClicked());
            var page = app.Current<WifiConfigPage>();
            // The WPS frame is visible as soon as the page opens.
            Assert.True(app.OnMain(() => page.FindByName<View>("FrameWPS").IsVisible));
            app.OnMain(() =>
            {
                page.FindByName<MaterialTextField>("mTB_SSID").Text = "Workshop";
                page.FindByName<MaterialTextField>("mTB_PWD").Text = "wifi-secret";
                page.FindByName<Button>("mB_WifiConfig").SendClicked();
            });

            // The device program reports success, the SSID is stored, and Loglist gains at least
            // one progress row.
            app.WaitFor(() => app.Shown("WiFi connection successful!"));
            Assert.Equal("Workshop", BravebexProperty.SSID);
            Assert.True(app.OnMain(() => page.FindByName<StackLayout>("Loglist").Children.Count) > 0);
            app.OnMain(() => Shell.Current.Navigation.PopAsync());
        }

        [Fact]
        public void TestConnectionReachesTheTypedWifiAddressTakesTheDeviceIdAndShowsTheFrontImage()
        {
            // Connecting to an address other than the device program's and blanking the id means
            // the test connection must use the address typed next and learn the id from the
            // device.
            app.ConnectWifi("127.0.0.1:1");
            BravebexProperty.DeviceID = "";
            var settings = app.GoTo<SettingMainPage>("//Settings");
            var page = new SettingsWifiPage { IsPlatformEnabled = true };
            app.OnMain(() => Shell.Current.Navigation.PushAsync(page));
            // Typing into this field sets the address that the test connection uses after the page
            // is popped.
            app.OnMain(() => page.FindByName<MaterialTextField>("mTWifiIpAddr").Text = app.DeviceAddress);
            app.OnMain(() => Shell.Current.Navigation.PopAsync());

            app.OnMain(() => settings.FindByName<Button>("mB_TestConnection").SendClicked());

            app.WaitFor(() => Shell.Current.CurrentPage is ImageViewPage);
            Assert.Equal(AppFixture.DeviceId, BravebexProperty.DeviceID);
            app.OnMain(() => Shell.Current.Navigation.PopAsync());
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            var about = app.GoTo<AboutPage>("//About");

            // The text is compared exactly, prefix included.
            Assert.Equal("Version: 1.0.0.0", app.OnMain(() => about.FindByName<Label>("Version").Text));
        }

        [Fact]
        public void BackOnHomeAsksBeforeExit()
        {
            app.GoTo<MainPage>("//Home");
            // Declining the exit question keeps the app running for the remaining tests; Accept is
            // restored in finally.
            app.Accept = false;
            try
            {
                app.OnMain(() => Shell.Current.SendBackButtonPressed());

                app.WaitFor(() => app.Shown("Are you sure to exit?"));
            }
            finally
            {
                app.Accept = true;
            }
        }

        [Fact]
        public void LogViewerShowsTheLog()
        {
            app.GoTo<SettingMainPage>("//Settings");
            // The viewer is expected to show the tag and the message joined as "test: log viewer
            // line".
            Logger.Log("test", "log viewer line");

            app.OnMain(() => Shell.Current.Navigation.PushAsync(new LogviewPage()));

            // The page's content is a ScrollView holding one Label with the whole log.
            app.WaitFor(() => Shell.Current.CurrentPage is LogviewPage page
                && ((Label)((ScrollView)page.Content).Content).Text.Contains("test: log viewer line"));
        }
    }
}

namespace Selrotra.Mobile.Tests
{
    /// <summary>The device stand-in's camera pictures, made for the tests.</summary>
    public static class Images
    {
        /// <summary>A front picture with the strip's QR code where the register page looks for it.</summary>
        public static void WriteFront(string path, string stripId)
        {
            // The matrix has the requested 400 by 400 cells, drawn one pixel each from (200,700),
            // so the code covers x 200 to 599 and y 700 to 1099 of the 1600 by 1200 white picture.
            var matrix = new ZXing.QrCode.QRCodeWriter().encode(stripId, ZXing.BarcodeFormat.QR_CODE, 400, 400);
            using (var bitmap = new SkiaSharp.SKBitmap(1600, 1200))
            {
                bitmap.Erase(SkiaSharp.SKColors.White);
                for (int y = 0; y < matrix.Height; y++)
                    for (int x = 0; x < matrix.Width; x++)
                        if (matrix[x, y]) bitmap.SetPixel(200 + x, 700 + y, SkiaSharp.SKColors.Black);
                Write(path, bitmap);
            }
        }

        /// <summary>A back-light picture: dark, with the bright test window at its usual place.</summary>
        public static void WriteBack(string path)
        {
            using (var bitmap = new SkiaSharp.SKBitmap(1600, 1200))
            using (var canvas = new SkiaSharp.SKCanvas(bitmap))
            {
                canvas.Clear(new SkiaSharp.SKColor(30, 30, 30));
                // DrawRect takes x, y, width and height, so this draws an 880 by 970 rectangle
                // spanning (680,115) to (1560,1085) inside the 1600 by 1200 frame.
                canvas.DrawRect(680, 115, 880, 970, new SkiaSharp.SKPaint { Color = new SkiaSharp.SKColor(220, 220, 200) });
                // Flush completes the drawing into the bitmap before it is encoded.
                canvas.Flush();
                Write(path, bitmap);
            }
        }

        private static void Write(string path, SkiaSharp.SKBitmap bitmap)
        {
            // Encoded as PNG and written whole, replacing any earlier picture at path, so the
            // device program serves the new strip on its next request.
            using (var data = bitmap.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100))
                File.WriteAllBytes(path, data.ToArray());
        }
    }
}

namespace Selrotra.Mobile.Tests
{
    /// <summary>
    /// Extension helpers for reaching controls that the material selection groups build internally.
    /// </summary>
    public static class ViewExtensions
    {
        /// <summary>The check boxes of a selection group, one per choice (the user ticks them).</summary>
        public static CheckBox[] Boxes(this MaterialSelectionGroup group)
        {
            // Relies on the group's Content being a StackLayout of rows, each a StackLayout whose
            // first child is the CheckBox; any other layout throws InvalidCastException.
            return ((StackLayout)group.Content).Children.Select(row => (CheckBox)((StackLayout)row).Children[0]).ToArray();
        }
    }
}
