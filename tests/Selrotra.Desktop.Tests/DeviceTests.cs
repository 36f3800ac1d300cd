/*
 * Starts the EvaluationServer and BravebexDevice builds once for the class as child processes,
 * with three generated PNG scans and a pseudo-terminal serial link named after this process's ID.
 * MainForm and its owned forms are then driven against them. Each test opens MainForm from
 * Settings.Default and pumps the message loop with Until, so awaited work resumes on the installed
 * WindowsFormsSynchronizationContext. DialogCloser closes modal dialogs on a timer and records
 * their texts. StandIns.Dispose stops the processes, deletes the link and the folder, and resets
 * the connection settings.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using MaterialSkin.Controls;
using Selrotra.Properties;
using Selrotra.Universal;
using Xunit;
using static Selrotra.Desktop.Tests.DesktopTests;

namespace Selrotra.Desktop.Tests
{
    /// <summary>
    /// The device stand-in (serial line on a pseudo-terminal linked as /dev/ttyUSB-..., HTTP on a free port, mDNS)
    /// and the server stand-in, started once for the device tests from their Release builds.
    /// </summary>
    public sealed class StandIns : IDisposable
    {
        public const string Password = "secret";
        /// <summary>
        /// The process ID keeps the device ID, strip, serial link and temp folder apart from those
        /// of another run on the same machine.
        /// </summary>
        static readonly int pid = Process.GetCurrentProcess().Id;
        public readonly string Id = "BRAVEBEX-T" + pid;
        public readonly string Strip = "STRIP-T" + pid;
        // Mono lists /dev/ttyUSB* as serial ports.
        public readonly string SerialPort = "/dev/ttyUSB-T" + pid;
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "selrotra-tests-" + pid);
        /// <summary>
        /// Filled in the constructor from freshly picked ports: host:port for the device's HTTP
        /// side, and a URL with a trailing slash for the server.
        /// </summary>
        public readonly string WifiAddress;
        public readonly string ServerAddress;
        /// <summary>
        /// Each process is added before its readiness wait, so Dispose can stop it even when
        /// starting fails.
        /// </summary>
        readonly List<Process> processes = new List<Process>();

        [DllImport("libc")]
        static extern int kill(int pid, int signal);

        public StandIns()
        {
            // Four directories above the test binaries' folder; the stubs' Release outputs are
            // looked for under it, whatever configuration the tests use.
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
            Directory.CreateDirectory(Dir);
            // Scans in the geometry ImageFunctions documents: window at 680,115 (880 x 970), the strip's QR code at 250,750.
            string front = Scan("front", Color.FromArgb(200, 215, 190), Color.FromArgb(150, 120, 60), true);
            string back = Scan("back", Color.FromArgb(25, 25, 30), Color.FromArgb(235, 230, 220), false);
            string uv = Scan("uv", Color.FromArgb(20, 10, 40), Color.FromArgb(90, 60, 160), false);
            int httpPort = FreePort(), serverPort = FreePort();
            WifiAddress = "127.0.0.1:" + httpPort;
            ServerAddress = "http://127.0.0.1:" + serverPort + "/";
            // The server must print listening and the device ready; if either fails, Dispose stops
            // what was started and removes the folder before the exception goes on.
            try
            {
                Start(root + "/stubs/EvaluationServer/bin/Release/net10.0/EvaluationServer.dll", "listening",
                    "--port", serverPort, "--device", Id, "--password", Password, "--updates", Dir);
                Start(root + "/stubs/BravebexDevice/bin/Release/net10.0/BravebexDevice.dll", "ready", "--id", Id, "--front", front,
                    "--back", back, "--uv", uv, "--http-host", "127.0.0.1", "--http-port", httpPort, "--pty", SerialPort);
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        string Scan(string name, Color background, Color window, bool qrCode)
        {
            string file = Path.Combine(Dir, name + ".png");
            using (Bitmap bmp = new Bitmap(1600, 1200))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // A 1600 × 1200 background, then the window from 680,115 to 1560,1085.
                g.Clear(background);
                using (Brush brush = new SolidBrush(window))
                    g.FillRectangle(brush, 680, 115, 880, 970);
                if (qrCode)
                {
                    // A 300 × 300 matrix set at 250,750 covers 250–549 by 750–1049, on the
                    // background left of the window's x 680.
                    var matrix = new ZXing.QrCode.QRCodeWriter().encode(Strip, ZXing.BarcodeFormat.QR_CODE, 300, 300);
                    for (int y = 0; y < matrix.Height; y++)
                        for (int x = 0; x < matrix.Width; x++)
                            if (matrix[x, y])
                                bmp.SetPixel(250 + x, 750 + y, Color.Black);
                }
                bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
            return file;
        }

        static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // Starts "dotnet dll args" and waits until it prints the line holding ready.
        void Start(string dll, string ready, params object[] args)
        {
            // Each argument is wrapped in double quotes so that paths with spaces stay one
            // argument; numbers become text through the concatenation.
            var info = new ProcessStartInfo("dotnet", "\"" + dll + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // Both streams go into the error message; the lock is needed because the stdout and
            // stderr callbacks can run at once on different threads.
            var output = new System.Text.StringBuilder();
            var up = new ManualResetEventSlim();
            Process process = new Process { StartInfo = info };
            DataReceivedEventHandler read = (s, e) =>
            {
                lock (output)
                    output.AppendLine(e.Data);
                // A null Data marks the end of a stream and never counts as ready.
                if (e.Data != null && e.Data.Contains(ready))
                    up.Set();
            };
            process.OutputDataReceived += read;
            process.ErrorDataReceived += read;
            process.EnableRaisingEvents = true;
            // An exit also releases the wait, so a crashing process fails at once instead of after
            // 30 s; HasExited then tells the two cases apart.
            process.Exited += (s, e) => up.Set();
            process.Start();
            processes.Add(process);
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            if (!up.Wait(30000) || process.HasExited)
                throw new Exception(Path.GetFileName(dll) + " did not start: " + output);
        }

        public void Dispose()
        {
            foreach (Process process in processes)
            {
                // SIGTERM lets the device remove its serial link.
                kill(process.Id, 15);
                // A process still running 5 s after SIGTERM is killed outright.
                if (!process.WaitForExit(5000))
                    process.Kill();
            }
            // File.Delete does not throw when the link is already gone; the folder goes with its
            // scans and downloads.
            File.Delete(SerialPort);
            Directory.Delete(Dir, true);
            // The connection values written by the tests are reset and saved, so they are not left
            // in the stored settings.
            Settings.Default.ConnectionMode = 0;
            Settings.Default.SerialPort = "";
            Settings.Default.WifiIPAddr = "";
            Settings.Default.DeviceID = "";
            Settings.Default.DevicePWD = "";
            Settings.Default.Save();
        }
    }

    /// <summary>
    /// The desktop jobs with the device and the server, through MainForm's and the forms' own handlers while the
    /// test runs the message loop (needs a display and LD_PRELOAD=libmonopty.so for the serial line).
    /// </summary>
    public class DeviceTests : IClassFixture<StandIns>
    {
        readonly StandIns standIns;
        /// <summary>
        /// Replaced on each Open and disposed by Close, so each test records only its own dialog
        /// texts.
        /// </summary>
        DialogCloser dialogs;

        public DeviceTests(StandIns standIns)
        {
            this.standIns = standIns;
        }

        // The main window as started with these settings, the server at the stand-in; awaits resume in the message loop.
        MainForm Open(int connectionMode, string serialPort, string wifiAddress)
        {
            // Awaits in the form's code capture this context and resume through the message loop
            // that Until pumps on this thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            Settings.Default["ServerAddress"] = standIns.ServerAddress;
            Settings.Default.ConnectionMode = connectionMode;
            Settings.Default.SerialPort = serialPort;
            Settings.Default.WifiIPAddr = wifiAddress;
            // An empty device ID leaves it to be filled from the device's status; the password is
            // the one the server was started with.
            Settings.Default.DeviceID = "";
            Settings.Default.DevicePWD = StandIns.Password;
            // Started before the form is built, so dialogs shown while it loads are closed as
            // well.
            dialogs = new DialogCloser();
            MainForm form = new MainForm();
            form.Show();
            return form;
        }

        void Close(MainForm form)
        {
            // Owned forms such as the image viewer or the firmware form are disposed first, then
            // the form, then the dialog timer.
            foreach (Form owned in form.OwnedForms)
                owned.Dispose();
            form.Close();
            form.Dispose();
            dialogs.Dispose();
        }

        // Runs the message loop until done holds.
        static void Until(string what, Func<bool> done, int seconds = 30)
        {
            // Each round checks done, fails with the last five log lines once the limit has
            // passed, then pumps messages and sleeps 20 ms; with fewer than five lines Skip gets a
            // negative count and keeps them all.
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                string[] log = Logger.GetText().Split('\n');
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out waiting until " + what + "; log ends:\n"
                    + string.Join("\n", log.Skip(log.Length - 5)));
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        static T Result<T>(Task<T> task)
        {
            // Pumps messages until the task completes instead of blocking on Result, which would
            // stall a continuation that needs this thread; a faulted task throws
            // AggregateException from Result.
            Until("the request ends", () => task.IsCompleted);
            return task.Result;
        }

        static string LastLog(string where)
        {
            // Trims carriage returns and returns the last line containing " where: ", or null when
            // no line does.
            return Logger.GetText().Split('\n').Select(l => l.TrimEnd('\r')).LastOrDefault(l => l.Contains(" " + where + ": "));
        }

        /// <summary>
        /// Closes the modal dialogs (MaterialDialog, MessageBox) the code under test opens, as a user's OK would,
        /// and keeps their texts; so no dialog waits for a user.
        /// </summary>
        sealed class DialogCloser : IDisposable
        {
            public readonly List<string> Texts = new List<string>();
            /// <summary>
            /// A WinForms timer ticks on the UI thread, both while Until pumps and inside a modal
            /// dialog's own message loop, so dialogs opened with ShowDialog are reached.
            /// </summary>
            readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };

            public DialogCloser()
            {
                timer.Tick += (s, e) =>
                {
                    // ToList copies the modal forms first because closing one changes
                    // Application.OpenForms; the title and each direct child's text are kept
                    // before closing.
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        Texts.Add(dialog.Text);
                        Texts.AddRange(dialog.Controls.Cast<Control>().Select(c => c.Text));
                        dialog.Close();
                    }
                };
                timer.Start();
            }

            public void Dispose()
            {
                timer.Dispose();
            }
        }

        [Fact]
        public void SerialPortIsListedPickedAndConnectedAndTheDeviceIsTheServerUser()
        {
            MainForm form = Open(0, "", "");
            try
            {
                // The port scanner's tick lists the device's port; the stored (empty) port is not connected.
                MaterialListBox ports = Get<MaterialListBox>(form, "mLB_SerialPorts");
                ToolStripStatusLabel status = Get<ToolStripStatusLabel>(form, "toolStripStatusLabel_Connected");
                // The scanner's tick must list the device's link, while the empty stored port
                // leaves the status at not connected.
                Until("the port list shows the device", () => ports.Items.Any(i => i.Text == standIns.SerialPort) && status.Text == "USB not connected");

                // Picking it connects; the device's status sets its ID, which with the password is the server's user.
                // (The scanner waits meanwhile: a tick before the status would check the password with no ID yet.)
                Get<System.Windows.Forms.Timer>(form, "timerSerialPortScanner").Enabled = false;
                // The list is passed as sender and the device's item as the second argument, as a
                // selection would pass them.
                Call(form, "mLB_SerialPorts_SelectedIndexChanged", ports, ports.Items.First(i => i.Text == standIns.SerialPort));
                Until("the device ID is set", () => Get<MaterialTextBox2>(form, "mTB_DeviceID").Text == standIns.Id);
                Assert.Equal(standIns.SerialPort, Settings.Default.SerialPort);
                Assert.Equal(standIns.Id, Settings.Default.DeviceID);
                // The scanner is stopped, so one tick is run by hand once the ID is known; the
                // status and the password check follow from it.
                Call(form, "timerSerialPortScanner_Tick", null, EventArgs.Empty);
                Until("the status bar says connected", () => status.Text == "USB connected");
                Until("the password is checked", () => Get<bool>(form, "API_connectionChecked"));
                Assert.EndsWith("Password accepted", LastLog("API_Connection_Check"));
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void WifiTabReachesTheDeviceAndItsScanAndTheMdnsScanFindsIt()
        {
            MainForm form = Open(0, "", standIns.WifiAddress);
            try
            {
                // As a user does: the settings page, then the Wi-Fi tab of its connection tabs.
                MaterialTabControl connection = Get<MaterialTabControl>(form, "materialTabControl3");
                ((TabControl)connection.Parent.Parent).SelectedTab = (TabPage)connection.Parent;
                // Lets the settings page come up before Wi-Fi tab index 2 is chosen, which must
                // connect, store ConnectionMode 2 and leave a Wifi device object.
                Application.DoEvents();
                connection.SelectedIndex = 2;
                Until("the device answers over Wi-Fi", () => Get<MaterialTextBox2>(form, "mTB_DeviceID").Text == standIns.Id);
                Assert.Equal(2, Settings.Default.ConnectionMode);
                Assert.IsType<Wifi>(Get<BRAVEBEX_Device>(form, "bravebexDevice"));

                // Test connection: the front scan, white-balanced, in the image viewer.
                Call(form, "mB_TestConnectionClick", null, EventArgs.Empty);
                // The viewer's only PictureBox holds the front scan at full size; pixel 100,100
                // lies on the background, left of the window at x 680.
                Until("the image viewer opens", () => form.OwnedForms.OfType<ImageViewForm>().Any());
                Bitmap image = (Bitmap)form.OwnedForms.OfType<ImageViewForm>().Single().Controls.OfType<PictureBox>().Single().Image;
                Assert.Equal(new Size(1600, 1200), image.Size);
                // The scan's (200, 215, 190) background is the brightest part: white after the balance.
                Assert.Equal(Color.White.ToArgb(), image.GetPixel(100, 100).ToArgb());

                // The mDNS part runs only when multicast is routed over loopback; otherwise the
                // test ends after the image check.
                if (MulticastOnLoopback())
                {
                    MaterialListBox found = Get<MaterialListBox>(form, "mlbWifiDevices");
                    // The device announces a second service: its name is heard twice.
                    using var mdns = new Makaretu.Dns.MulticastService(nics => System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                        .Where(n => n.NetworkInterfaceType == System.Net.NetworkInformation.NetworkInterfaceType.Loopback)) { UseIpv6 = false };
                    // Announces the device's ID as a _bravebex._tcp service on IPv4 loopback
                    // interfaces only.
                    using var discovery = new Makaretu.Dns.ServiceDiscovery(mdns);
                    discovery.Advertise(new Makaretu.Dns.ServiceProfile(standIns.Id, "_bravebex._tcp", 80, new[] { System.Net.IPAddress.Loopback }));
                    mdns.Start();
                    Call(form, "mbScanWifi_Click", null, EventArgs.Empty);
                    // The scan is over when its button is enabled again; it gets 60 s instead of
                    // the usual 30.
                    Until("the scan ends", () => Get<MaterialButton>(form, "mbScanWifi").Enabled, 60);
                    Assert.Contains(standIns.Id, found.Items.Select(i => i.SecondaryText));
                    // Selecting the found entry and running its click handler must store the
                    // loopback address as the Wi-Fi address.
                    found.SelectedItem = found.Items.Single(i => i.SecondaryText == standIns.Id);
                    Call(form, "mlbWifiDevices_Click", found, EventArgs.Empty);
                    Assert.Equal("127.0.0.1", Settings.Default.WifiIPAddr);
                }
            }
            finally
            {
                Close(form);
            }
        }

        // run.sh routes 224.0.0.0/4 to lo (needs root); without it the device's mDNS answers are not seen.
        static bool MulticastOnLoopback()
        {
            return File.ReadAllLines("/proc/net/route").Any(l => l.StartsWith("lo\t000000E0\t"));
        }

        [Fact]
        public void DeviceWifiSetupAndFirmwareUpdateGoOverTheSerialLine()
        {
            MainForm form = Open(0, standIns.SerialPort, "");
            try
            {
                // The Wi-Fi dialog is an owned form; SSID and password are typed in and its
                // configure handler runs over the serial line.
                Call(form, "mB_WIFI_Config_Click", null, EventArgs.Empty);
                WifiForm wifi = form.OwnedForms.OfType<WifiForm>().Single();
                Get<MaterialTextBox2>(wifi, "mTB_SSID").Text = "Workshop";
                Get<MaterialTextBox2>(wifi, "mTB_PWD").Text = "secret";
                Call(wifi, "mB_WifiConfig_Click", null, EventArgs.Empty);
                // LastLog returns null until a WifiForm line exists, hence the null-conditional
                // comparison with true.
                Until("the device reports success", () => LastLog("WifiForm")?.EndsWith("WiFi connection successful!") == true);
                Assert.Equal(new[] { "connecting to Workshop", "connected, IP 127.0.0.1" }, Get<ListBox>(wifi, "listBoxLog").Items.Cast<string>());

                // The file as a user picks it: the update goes over the port, the device reports the new version.
                Call(form, "mB_FirmwareUpdate_Click", null, EventArgs.Empty);
                FirmwareForm firmware = form.OwnedForms.OfType<FirmwareForm>().Single();
                string file = Path.Combine(standIns.Dir, "firmware.bin");
                // The file's first line names 2.3, the version the status read afterwards must
                // show.
                File.WriteAllText(file, "BRAVEBEX-FW 2.3\nimage\n");
                // Set directly in place of the file dialog.
                typeof(FirmwareForm).GetField("fileName", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(firmware, file);
                Call(firmware, "mB_Start_Click", null, EventArgs.Empty);
                ListBox log = Get<ListBox>(firmware, "listBoxLog");
                // The update counts as finished once the main form's port scanner runs again.
                Until("the update ends", () => Get<System.Windows.Forms.Timer>(form, "timerSerialPortScanner").Enabled);
                Assert.Equal("Firmware update successful!", log.Items.Cast<string>().Last());
                BRAVEBEX_Status status = Result(Get<BRAVEBEX_Device>(form, "bravebexDevice").getStatus());
                Assert.Equal(new[] { 2, 3 }, new[] { status.fw_maj, status.fw_min });
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void UpdateWithAnotherChecksumThanOfferedIsDeletedNotStarted()
        {
            // Needed because FileDownloader is used without a form: awaited work resumes on this
            // thread while Until pumps messages.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // Written into the folder the server got as --updates; its content differs from the
            // text whose hash is offered.
            File.WriteAllText(Path.Combine(standIns.Dir, "Selrotra-9.0.0.exe"), "changed on the way");
            string saved = Path.Combine(standIns.Dir, "Downloads", "Selrotra-9.0.0.exe");
            string offered;
            // Upper-case hex without dashes, 64 characters, as BitConverter.ToString gives it once
            // the dashes are removed.
            using (var sha256 = System.Security.Cryptography.SHA256.Create())
                offered = BitConverter.ToString(sha256.ComputeHash(System.Text.Encoding.ASCII.GetBytes("the offered update"))).Replace("-", "");
            var label = new ToolStripStatusLabel();

            // StartDownload only has to start; the result arrives later on the status label, and
            // the mismatched file must not remain at the save path.
            Assert.True(new FileDownloader(new ToolStripProgressBar(), label, standIns.ServerAddress + "download/Selrotra-9.0.0.exe", saved, offered).StartDownload());

            Until("the download ends", () => label.Text == "Checksum wrong");
            Assert.False(File.Exists(saved));
        }

        [Fact]
        public void RegisteredTestIsEvaluatedAndSent()
        {
            // Wi-Fi mode; a separate RestApi with the device's credentials checks the strip on the
            // server apart from the form.
            MainForm form = Open(2, "", standIns.WifiAddress);
            RestApi server = new RestApi(standIns.Id, StandIns.Password);
            try
            {
                // Registration: choosing the type scans the strip's QR code, which the server finds unregistered.
                // Started three hours ago: the evaluation gives no exposure warning.
                DateTime start = DateTime.Now.AddHours(-3);
                // Both pickers get a start three hours back, which the server reports as about 180
                // minutes.
                Get<DateTimePicker>(form, "dateTimePicker_Date").Value = start;
                Get<DateTimePicker>(form, "dateTimePicker_Time").Value = start;
                // Type index 4 is chosen without skipScan, so a QR scan starts and the label shows
                // the strip once it is read.
                Get<MaterialComboBox>(form, "mCB_TypeOfTest").SelectedIndex = 4;
                Until("the strip is read", () => Get<MaterialLabel>(form, "ml_QrCode").Text == "QR Code: " + standIns.Strip);
                // A retry that cannot reach the device leaves no strip to send; a good one brings it back.
                var device = typeof(MainForm).GetField("bravebexDevice", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                object connected = device.GetValue(form);
                // Loopback port 1 serves as a device that cannot be reached; the retry must leave
                // an empty strip ID, and the connected device is put back afterwards.
                device.SetValue(form, new Wifi("127.0.0.1:1"));
                Call(form, "mB_RetryQRCode_Click", null, EventArgs.Empty);
                Until("the retry fails", () => Get<MaterialLabel>(form, "ml_QrCode").Text != "Scanning...");
                Assert.Equal("", Get<string>(form, "testStripID"));
                device.SetValue(form, connected);
                Call(form, "mB_RetryQRCode_Click", null, EventArgs.Empty);
                Until("the strip is read again", () => Get<string>(form, "testStripID") == standIns.Strip);
                Get<MaterialTextBox2>(form, "mTB_LicensePlate").Text = "B-T 100";
                Call(form, "mB_SendData_Click", null, EventArgs.Empty);
                // SelectedIndex −1 marks the cleared form; the success text is one that
                // DialogCloser recorded.
                Until("the form is cleared", () => Get<MaterialComboBox>(form, "mCB_TypeOfTest").SelectedIndex == -1);
                Assert.Contains("Test registered successfuly!", dialogs.Texts);
                Assert.Equal("", Get<MaterialTextBox2>(form, "mTB_LicensePlate").Text);
                TestStripValidationResult registered = Result(server.ValidateQRCode(standIns.Strip));
                Assert.Equal(TestStripValidationResult.Validation.STRIP_ALREADY_REGISTERED, registered.result);
                // 179 to 181 allows for the minutes that pass while the test runs.
                Assert.InRange(registered.Minutes, 179, 181);

                // Evaluation: three scans, the strip read from the front scan, then the uploads mark it used.
                Call(form, "mB_Evaluate_Click", null, EventArgs.Empty);
                // The send button is enabled once all three scans are evaluated; the fourth list
                // row then holds the strip read from the front scan.
                MaterialButton send = Get<MaterialButton>(form, "mB_EvalOK");
                Until("the scans are evaluated", () => send.Enabled);
                Assert.Equal(standIns.Strip, Get<ListView>(form, "listView1").Items[3].Text);
                Call(form, "mB_EvalOK_Click", null, EventArgs.Empty);
                // The button is disabled again once the images are sent, after which the server
                // must report the strip as used.
                Until("the images are sent", () => !send.Enabled);
                Assert.EndsWith("Data successfully transmitted", LastLog("mB_EvalOK_Click"));
                Assert.Equal(TestStripValidationResult.Validation.ALREADY_USED, Result(server.ValidateQRCode(standIns.Strip)).result);
                // With a start three hours back, no recorded dialog text may be Warning.
                Assert.DoesNotContain("Warning", dialogs.Texts);
            }
            finally
            {
                Close(form);
            }
        }
    }
}
