/*
 * Runs the main window of a desktop client for a test-strip reader. It restores saved settings and
 * window placement, opens a serial, Bluetooth or Wi-Fi connection chosen on the connection tabs,
 * and keeps that connection alive from a 2.5-second timer, which also triggers a one-time password
 * check against the REST server. Registration reads the strip's QR code from a front scan,
 * validates it with the server, collects vehicle data and sends a TestPreparation record.
 * Evaluation captures back, front, QR and UV images, checks the strip again and, after the user
 * confirms, uploads three images and then their IDs. These flows share the device object, the
 * RestApi client, testStripID, testData and scannedImage, so a connection change or a new scan
 * replaces what other handlers read. A self-disabling timer offers a program update, and one
 * autocomplete list box serves both the maker and model boxes through mTB_autocomplete.
 */
using MaterialSkin.Controls;
using MaterialSkin;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Text;
using System.Threading.Tasks;
using SkiaSharp;
using System.Runtime.InteropServices;
using System.IO;
using ZXing.Common;
using System.Drawing.Imaging;
using Selrotra.Universal;
using Selrotra.Properties;
using MaterialSkin.Animations;

namespace Selrotra
{
    public partial class MainForm : MaterialForm
    {
        /// <summary>
        /// The open device connection. Load or changeConnection builds it from
        /// Settings.Default.ConnectionMode (0 serial, 1 Bluetooth, 2 Wi-Fi), and it is disposed
        /// before each rebuild and on closing. While it is null, the scan timer calls
        /// changeConnection.
        /// </summary>
        Universal.BRAVEBEX_Device bravebexDevice;
        /// <summary>
        /// Last status read from the device. Its id becomes the shown device ID and the user name
        /// for the REST client.
        /// </summary>
        Universal.BRAVEBEX_Status bravebexStatus;
        /// <summary>
        /// Static, so the image, firmware and log windows opened from here receive the same skin
        /// manager and theme.
        /// </summary>
        public static MaterialSkinManager materialSkinManager;
        /// <summary>
        /// Result of the last evaluation scan. Its images and strip ID are filled only after the
        /// server accepts the strip, and mB_EvalOK_Click reads them; clearTestData replaces it with
        /// an empty instance.
        /// </summary>
        Universal.TestData testData;
        /// <summary>
        /// Created on first use and created again after the user closes it, since a closed form is
        /// disposed. LogRefreshTimer redraws it once a second while it is open.
        /// </summary>
        LogfileForm logfileForm;
        /// <summary>
        /// Indexed by the IMG_ID constants. evaluation adds the list view items in the order front,
        /// back, UV, QR, so an item's index is also its slot here, and listView1_ItemActivate
        /// relies on that.
        /// </summary>
        SKBitmap[] scannedImage = new SKBitmap[4];
        /// <summary>
        /// Strip ID from the last registration QR scan that the server accepted. Empty means there
        /// is no strip, and mB_SendData_Click then refuses to send.
        /// </summary>
        string testStripID = "";
        /// <summary>
        /// Rebuilt from the form fields on every send, so values from an earlier registration never
        /// carry over.
        /// </summary>
        Universal.TestPreparation testPreparation = new Universal.TestPreparation();

        //Images IDs
        const int IMG_ID_FRONT = 0;
        const int IMG_ID_BACK = 1;
        const int IMG_ID_UV = 2;
        const int IMG_ID_QR = 3;
        /// <summary>
        /// Created in MainForm_Load with the stored device ID and password. updateDeviceName and
        /// updateDevicePWD push new credentials into it.
        /// </summary>
        Universal.RestApi restAPI = null;
        /// <summary>
        /// Held in a field so the download started from the update tick stays referenced after that
        /// handler returns.
        /// </summary>
        FileDownloader fileDownloader = null;
        /// <summary>
        /// Becomes true once the server has answered the password check, whether it accepted or
        /// refused. An exception leaves it false, so the next connected timer tick asks again.
        /// </summary>
        bool API_connectionChecked = false;

        /// <summary>
        /// Last maker list returned for the maker box's text.
        /// </summary>
        List<Universal.Manuf> manufacturers;
        /// <summary>
        /// ID of the maker last picked from the list, parsed from the item's secondary text. It is
        /// -1 when the maker was typed by hand or the ID was not a number. GetCarsAsync receives it
        /// with the model search text.
        /// </summary>
        int manufacturer_id;
        /// <summary>
        /// Set by clearRegistrationForm so that its reset of the test type does not start a QR
        /// scan; the type handler clears it again.
        /// </summary>
        bool skipScan;
        /// <summary>
        /// The text box the shared autocomplete list currently serves. It is set when the maker or
        /// model box gets focus, and every list handler writes into it.
        /// </summary>
        MaterialSkin.Controls.MaterialTextBox2 mTB_autocomplete;

        /// <summary>
        /// Shell lookup of a known folder by GUID. With PreserveSig false, a failing HRESULT is
        /// thrown as an exception and the path comes back as the return value.
        /// </summary>
        [DllImport("shell32", CharSet = CharSet.Unicode, ExactSpelling = true, PreserveSig = false)]
        private static extern string SHGetKnownFolderPath(
            [MarshalAs(UnmanagedType.LPStruct)] Guid rfid, uint dwFlags, nint hToken = default);

        /// <summary>
        /// Builds the controls and then applies the saved theme. Nothing here touches the device or
        /// the server; that starts in MainForm_Load.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            // Set after InitializeComponent so these numeric fields stay left to right, whatever
            // the localized resources applied to them.
            mTB_OilChangeAt.RightToLeft = RightToLeft.No;
            mTB_OilDrivenKm.RightToLeft = RightToLeft.No;
            mTB_km.RightToLeft = RightToLeft.No;
            mTB_Power.RightToLeft = RightToLeft.No;
            mTB_Year.RightToLeft = RightToLeft.No;

            // The form is registered with the shared skin manager before the theme is chosen, so
            // the scheme set below reaches it.
            materialSkinManager = MaterialSkinManager.Instance;
            materialSkinManager.EnforceBackcolorOnAllComponents = true;
            materialSkinManager.AddFormToManage(this);
            // These assignments raise the theme and dark-mode handlers only when the value
            // changes; those handlers save and call setTheme. The explicit setTheme call covers
            // the case where neither value changed and no event fired.
            mCB_Theme.SelectedIndex = Settings.Default.DesignTheme;
            mCB_DarkMode.Checked = Settings.Default.DesignDark;

            setTheme();
        }

        /// <summary>
        /// Runs once, after the constructor. It creates the REST client, restores placement, fills
        /// the help texts and settings controls, and opens the first device connection. The update
        /// and log timers are already enabled by the designer, and the update tick uses restAPI,
        /// which is created first here.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            restAPI = new Universal.RestApi(Settings.Default.DeviceID, Settings.Default.DevicePWD);

            // Size and location are set before maximizing, so RestoreBounds holds the saved normal
            // geometry when the user later restores the window. The maximized window is also made
            // borderless.
            if (Settings.Default.MainWnd_Maximised == true)
            {
                Location = Settings.Default.MainWnd_Location;
                Size = Settings.Default.MainWnd_Size;

                FormBorderStyle = FormBorderStyle.None;
                WindowState = FormWindowState.Maximized;
            }
            else
            {
                if (Settings.Default.MainWnd_Minimised == true)
                {
                    WindowState = FormWindowState.Minimized;
                    Location = Settings.Default.MainWnd_Location;
                    Size = Settings.Default.MainWnd_Size;
                }
                else
                {
                    // Saved coordinates of -1 on either axis leave the window at its default
                    // position and size.
                    if ((Settings.Default.MainWnd_Location.X != -1) & (Settings.Default.MainWnd_Location.Y != -1))
                    {
                        Location = Settings.Default.MainWnd_Location;
                        Size = Settings.Default.MainWnd_Size;
                    }
                }
            }

            // The product version, parsed as a Version, is shown on the about tab.
            Version appVersion = new Version(Application.ProductVersion);
            mLabel_VersionNr.Text = string.Format("  {0}", appVersion);

            // The help texts are built as RTF bullet lists. The first line gets its bullet from
            // the RtfBuilder header and the others from their own bullet group. The localized
            // strings pass through ToRtf's Unicode escaping.
            richTextBox1.SelectionBullet = true;
            richTextBox1.BulletIndent = 20;
            RtfBuilder rtfRegister = new RtfBuilder();
            rtfRegister.AppendLine(Universal.Localizer.GetString("Please insert a new test."), firstLine: true);
            rtfRegister.AppendLine(Universal.Localizer.GetString("Press REGISTER."));
            rtfRegister.AppendLine(Universal.Localizer.GetString("Enter all required data. If the data is unknown, leave the field blank."));
            rtfRegister.AppendLine(Universal.Localizer.GetString("Drop ONE drop of oil on the braveBex test and let it mature. Engine oil at least 2 hours. Brake, power steering and transmission oil at least 30 minutes."), lastLine: true);

            richTextBox1.Rtf = rtfRegister.ToRtf();
            // Selecting all text lets one SelectionFont call set the font for every paragraph;
            // Arabic gets 16 pt instead of 13 pt. SelectionLength 0 then removes the visible
            // selection.
            richTextBox1.SelectAll();

            if (Settings.Default.GuiLang == "ar")
            {
                // Arabic
                richTextBox1.SelectionFont = new Font("Roboto", 16);
            }
            else
            {
                richTextBox1.SelectionFont = new Font("Roboto", 13);
            }
            richTextBox1.SelectionLength = 0;

            richTextBox2.SelectionBullet = true;
            richTextBox2.BulletIndent = 20;
            RtfBuilder rtfEvaluate = new RtfBuilder();
            rtfEvaluate.AppendLine(Universal.Localizer.GetString("The matured test should be evaluated within 48 hours if possible."), firstLine: true);
            rtfEvaluate.AppendLine(Universal.Localizer.GetString("Insert the test into the device and click on EVALUATE."));
            rtfEvaluate.AppendLine(Universal.Localizer.GetString("If the scans are OK, press SEND. The images are sent to the evaluation server."));
            rtfEvaluate.AppendLine(Universal.Localizer.GetString("After a short time you will receive a PDF file with the result by e-mail."), lastLine: true);
            richTextBox2.Rtf = rtfEvaluate.ToRtf();
            richTextBox2.SelectAll();
            if (Settings.Default.GuiLang == "ar")
            {
                // Arabic
                richTextBox2.SelectionFont = new Font("Roboto", 16);
            }
            else
            {
                richTextBox2.SelectionFont = new Font("Roboto", 13);
            }
            richTextBox2.SelectionLength = 0;

            // Setting these texts raises their TextChanged handlers. The password handler saves
            // the password and updates restAPI, which is why restAPI is created first. The Wi-Fi
            // address handler saves the address, and with no device yet it updates no connection.
            mTB_DeviceID.Text = Settings.Default.DeviceID;
            mTB_DevicePWD.Text = Settings.Default.DevicePWD;
            mTWifiIpAddr.Text = Settings.Default.WifiIPAddr;
            mTBTAddr.Text = Settings.Default.BTAddr;

            // Each Checked assignment raises its handler only when the value changes. The explicit
            // refresh calls set the unit suffixes in either case.
            mCb_HP.Checked = Settings.Default.RegisterHP;
            refresh_KW_HP();
            mCb_Miles.Checked = Settings.Default.RegisterMiles;
            refresh_KM_Miles();
            // GuiLangInit's selection raises the GUI language handler, which stores the same
            // language code again.
            RegLangInit();
            GuiLangInit();

            // Selects the stored connection tab. If this changes the selected index, the tab
            // handler also runs and calls changeConnection.
            materialTabControl3.SelectedIndex = Settings.Default.ConnectionMode;
            


            // The first port scan tick comes 2.5 seconds later; if no device exists by then, that
            // tick calls changeConnection.
            timerSerialPortScanner.Enabled = true;
            // Mode numbers follow the order of the connection tabs: serial, Bluetooth, Wi-Fi.
            // Firmware update is offered only over serial, and Wi-Fi setup only over serial or
            // Bluetooth.
            switch (Settings.Default.ConnectionMode)
            {
                case 0: // seriel
                    mB_WIFI_Config.Enabled = true;
                    mB_FirmwareUpdate.Enabled = true;
                    bravebexDevice = new Universal.Serial();
                    break;
                case 1: // Bluetooth
                    mB_WIFI_Config.Enabled = true;
                    mB_FirmwareUpdate.Enabled = false;
                    bravebexDevice = new Universal.Bluetooth(false, Settings.Default.BTAddr);
                    break;
                case 2: // Wifi
                    mB_WIFI_Config.Enabled = false;
                    mB_FirmwareUpdate.Enabled = false;
                    bravebexDevice = new Universal.Wifi(Settings.Default.WifiIPAddr);
                    break;
            }

            // The first status read runs on a thread-pool thread so the load does not wait for the
            // device. Any exception is discarded; the timer's later ticks call Reconnect.
            Task.Run(async () => {
                try
                {
                    if (bravebexDevice != null)
                    {
                        bravebexStatus = await bravebexDevice.getStatus();
                        if (bravebexStatus != null)
                        {
                            // SetDeviceIDText marshals the text to the UI thread. updateDeviceName
                            // saves the ID and updates restAPI directly from this pool thread.
                            SetDeviceIDText(bravebexStatus.id);
                            updateDeviceName(bravebexStatus.id);
                        }
                    }
                }
                catch { }
            });

            // Autocomplete
            this.mTB_CarMaker.MouseWheel += mTB_CarMaker_MouseWheel;
            // Wheel events on the maker and model boxes move the selection in the shared
            // autocomplete list.
            this.mTB_CarModel.MouseWheel += mTB_CarModel_MouseWheel;
        }

        /// <summary>
        /// Stores the device name as the device ID and gives restAPI that ID with the stored
        /// password, so later server calls use the device name as their user.
        /// </summary>
        private void updateDeviceName(string DeviceName)
        {
            Settings.Default.DeviceID = DeviceName;
            Settings.Default.Save();
            restAPI.updateUsernamePassword(Settings.Default.DeviceID, Settings.Default.DevicePWD);
        }

        /// <summary>
        /// Counterpart for the password. It is called on every keystroke in the password box, so
        /// each change is saved and sent to restAPI at once.
        /// </summary>
        private void updateDevicePWD(string DevicePWD)
        {
            Settings.Default.DevicePWD = DevicePWD;
            Settings.Default.Save();
            restAPI.updateUsernamePassword(Settings.Default.DeviceID, Settings.Default.DevicePWD);
        }
        
        /// <summary>
        /// Replaces the device connection with one for Settings.Default.ConnectionMode and reads
        /// the new device's status. It is called from the tab handler, the port list, the Bluetooth
        /// list and the timer. Errors are shown in a snackbar and logged, not thrown.
        /// </summary>
        private async Task changeConnection()
        {
            if (bravebexDevice != null) bravebexDevice.Dispose();  // vorherige verbindung beenden
            try
            {
                switch (Settings.Default.ConnectionMode)
                {
                    case 0: // seriel
                        mB_WIFI_Config.Enabled = true;
                        mB_FirmwareUpdate.Enabled = true;
                        bravebexDevice = new Universal.Serial();
                        break;
                    case 1: // Bluetooth
                        mB_WIFI_Config.Enabled = true;
                        mB_FirmwareUpdate.Enabled = false;
                        // The Bluetooth object is constructed on a thread-pool thread so the UI
                        // thread is not held during construction. The code after the await resumes
                        // on the UI thread.
                        bravebexDevice = await Task.Run(() =>
                        {
                            return new Universal.Bluetooth(true, Settings.Default.BTAddr);
                        });
                        break;
                    case 2: // Wifi
                        mB_WIFI_Config.Enabled = false;
                        mB_FirmwareUpdate.Enabled = false;
                        bravebexDevice = new Universal.Wifi(Settings.Default.WifiIPAddr);
                        break;
                }
                if (bravebexDevice != null) // test connection
                {
                    // verzögerung eingebaut wegen bt langsamen start
                    System.Threading.Thread.Sleep(1000);
                    // Before this read the calling thread sleeps for one second; when called from
                    // UI handlers, that pauses the window for that second.
                    bravebexStatus = await bravebexDevice.getStatus();
                    if (bravebexStatus != null)
                    {
                        SetDeviceIDText(bravebexStatus.id);
                        updateDeviceName(bravebexStatus.id);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("changeConnection" + ex.Message);
                new MaterialSnackBar(ex.Message, 3000, Universal.Localizer.GetString("OK"), false).Show(this);
                Universal.Logger.Log("changeConnection", ex.Message);
            }
        }

        /// <summary>
        /// Saves window placement, then closes the device. For maximized or minimized windows
        /// RestoreBounds gives the normal-state geometry. The minimized flag is saved as false in
        /// every branch, so the next start never begins minimized.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.MainWnd_Size = this.Size;

            if (this.WindowState == FormWindowState.Maximized)
            {
                Settings.Default.MainWnd_Location = this.RestoreBounds.Location;
                Settings.Default.MainWnd_Size = RestoreBounds.Size;

                Settings.Default.MainWnd_Maximised = true;
                Settings.Default.MainWnd_Minimised = false;
            }
            else
            {
                if (this.WindowState == FormWindowState.Normal)
                {
                    Settings.Default.MainWnd_Location = this.Location;
                    Settings.Default.MainWnd_Size = this.Size;
                    Settings.Default.MainWnd_Maximised = false;
                    Settings.Default.MainWnd_Minimised = false;
                }
                else
                {
                    Settings.Default.MainWnd_Location = this.RestoreBounds.Location;
                    Settings.Default.MainWnd_Size = RestoreBounds.Size;
                    Settings.Default.MainWnd_Maximised = false;
                    Settings.Default.MainWnd_Minimised = false;
                }
            }
            Settings.Default.Save();
            // The scan timer is stopped before the device is stopped and disposed, so no new tick
            // starts against the disposed connection.
            timerSerialPortScanner.Enabled = false;
            if (bravebexDevice != null)
            {
                bravebexDevice.Stop();
                bravebexDevice.Dispose();
            }
        }

        /// <summary>
        /// Runs when the selected connection tab changes, whether the user or Load selected it. The
        /// tab index becomes the stored connection mode, and then the connection is rebuilt.
        /// </summary>
        private async void materialTabControl3_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            int oldMode = Settings.Default.ConnectionMode;
            // BaseTabControl is materialTabControl3, so this is the newly selected tab index: 0, 1
            // or 2.
            Settings.Default.ConnectionMode = materialTabSelector2.BaseTabControl.SelectedIndex;
            Settings.Default.Save();

            if(oldMode == 1 && Settings.Default.ConnectionMode == 2)  // wenn wechsel von Bluetooth auf wifi dann stop und neustart wegen Bug in Firmware
            {
                // The ?? "" passes an empty text if the localizer returns null. The snackbar stays
                // for the same 10 seconds as the wait below.
                MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("Please wait 10 seconds for reconnection") ?? "", 10000, Universal.Localizer.GetString("OK"), false);
                snackBar.Show(this);
                await TaskDelay(10000);
            }

            await changeConnection();
        }

        private async Task TaskDelay(int delay)
        {
            await Task.Delay(delay);
        }

        /// <summary>
        /// Runs the password check at most once per successful answer. GetDeviceInfo returning
        /// false means the server refused the device ID and password; true means it accepted them.
        /// Both outcomes are logged.
        /// </summary>
        private async Task API_Connection_Check()
        {
            if (API_connectionChecked == false)
            {
                try
                {
                    if( ! await restAPI.GetDeviceInfo()) {
                        MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("Error") + ": " + Universal.Localizer.GetString("Not connected! Please check password!"), 3000, Universal.Localizer.GetString("OK"), false);
                        snackBar.Show(this);
                        Universal.Logger.Log("API_Connection_Check", Universal.Localizer.GetString("Error") + ": " + Universal.Localizer.GetString("Not connected! Please check password!"));
                    }
                    else
                    {
                        Universal.Logger.Log("API_Connection_Check", Universal.Localizer.GetString("Password accepted") ?? "");
                    }
                    API_connectionChecked = true;
                }
                catch {}
            }
        }

        #region Evaluation
        /// <summary>
        /// Main tab 1 is the registration page. Following the designer's page order, tab 0 is
        /// start, 2 evaluation, 3 settings and 4 about.
        /// </summary>
        private void mb_RegisterTest_Click(object sender, EventArgs evt)
        {
            mTabControl_Main.SelectedIndex = 1;
        }

        private async void mB_Evaluate_Click(object sender, EventArgs evt)
        {
            await evaluation();
        }

        /// <summary>
        /// Replaces testData instead of resetting its fields, so a new scan starts from a new empty
        /// record.
        /// </summary>
        private void clearTestData()                    // testdatastruktur löschen
        {
            testData = new Universal.TestData();
        }

        /// <summary>
        /// Scans one matured strip. Back, front, QR crop and UV images are taken in that order and
        /// shown as thumbnails, then the strip ID is checked with the server. testData is filled
        /// and OK enabled only when every step succeeds; any failure leaves OK disabled and shows a
        /// snackbar.
        /// </summary>
        private async Task evaluation()
        {
            clearTestData();

            materialLabel66.Text = Universal.Localizer.GetString("Scanning");

            // The loading panel, whose progress bar has a maximum of 3 in the designer, replaces
            // the buttons during the scan. Retry is enabled early so it can be used after a
            // failure.
            panelEvaluationButton.Visible = false;
                panelLoading.Visible = true;
            mB_EvalOK.Enabled = false;
            mB_EvalRetry.Enabled = true;
            this.materialProgressBar2.Value = 0;

            // Switches to the evaluation tab so the thumbnails appear as they arrive.
            mTabControl_Main.SelectedIndex = 2;
            // A new ImageList on each run scales every thumbnail to 256 x 256 at 24-bit color. The
            // full-size bitmaps stay in scannedImage for the viewer.
            ImageList imageList = new ImageList();
            imageList.ImageSize = new Size(256, 256);
            imageList.ColorDepth = ColorDepth.Depth24Bit;

            // Items are added in the order front, back, UV, QR so their indices equal the IMG_ID
            // constants. Images are attached later by key, in scan order.
            listView1.Items.Clear();
            var listViewItemFront = listView1.Items.Add(Universal.Localizer.GetString("Front Light"));
            var listViewItemBack = listView1.Items.Add(Universal.Localizer.GetString("Back Light"));
            var listViewItemUV = listView1.Items.Add(Universal.Localizer.GetString("UV Light"));
            var listViewItemQR = listView1.Items.Add(Universal.Localizer.GetString("QR Code"));
            listView1.LargeImageList = imageList;
            try
            {
                // One instance serves the whole scan. The back image is taken first because its
                // camera-model check decides the rotation applied to the front and UV images.
                Universal.ImageFunctions imgf = new Universal.ImageFunctions();

                //Rückseite
                SKBitmap originalBack = await bravebexDevice.getBack();
                bool newCameraModel = imgf.isNewCameraModel(originalBack);
                imgf.OptionalImageRotation(originalBack, newCameraModel);
                SKBitmap bmp_Back = imgf.windowDetection(originalBack);

                materialProgressBar2.Value = 1;
                bmp_Back = imgf.CopyRegionToBitmap(originalBack, imgf.Window_880_970);
                bmp_Back = imgf.AWB_like_gimp(bmp_Back, 1);         // 878 x 971 

                scannedImage[IMG_ID_BACK] = bmp_Back;
                imageList.Images.Add("Back", SK2Bitmap.ToBitmap(bmp_Back));
                listViewItemBack.ImageKey = "Back";

                // Vorderseite
                SKBitmap originalFront = await bravebexDevice.getFront();
                imgf.OptionalImageRotation(originalFront, newCameraModel);
                // Calibration runs on the rotated front image before ColorCorrection, which
                // replaces originalFront. The QR crop below is cut from this corrected image.
                imgf.ColorCorrectionCalibration(originalFront);
                originalFront = imgf.ColorCorrection(originalFront, 0);
                SKBitmap bmp_Front = imgf.CopyRegionToBitmap(originalFront, imgf.Window_880_970); // 878 x 971
                scannedImage[IMG_ID_FRONT] = bmp_Front;     // für spätere Bildanzeige
                imageList.Images.Add("Front", SK2Bitmap.ToBitmap(bmp_Front));
                listViewItemFront.ImageKey = "Front";

                materialProgressBar2.Value = 2;
                // QR-Code
                SKBitmap bmp_QRCode = imgf.CopyRegionToBitmap(originalFront, imgf.Window_QRCode);
                bmp_QRCode = imgf.AWB_like_gimp(bmp_QRCode, 0);
                scannedImage[IMG_ID_QR] = bmp_QRCode;     // für spätere Bildanzeige
                imageList.Images.Add("QR", SK2Bitmap.ToBitmap(bmp_QRCode));
                listViewItemQR.ImageKey = "QR";

                // The decoded ID replaces the QR item's caption. A decode failure throws into the
                // catch blocks below, so in that case the UV image is not taken.
                Universal.QRDecoder qrDecoder = new Universal.QRDecoder();
                string stripID = qrDecoder.Decode(bmp_QRCode);
                listViewItemQR.Text = stripID;

                //UV Licht
                SKBitmap originalUV = await bravebexDevice.getUV();
                // The UV image is only rotated and cropped; it gets no color correction.
                imgf.OptionalImageRotation(originalUV, newCameraModel);
                SKBitmap bmp_UV = imgf.CopyRegionToBitmap(originalUV, imgf.Window_880_970);  // 878 x 971
                scannedImage[IMG_ID_UV] = bmp_UV;     // für spätere Bildanzeige
                imageList.Images.Add("UV", SK2Bitmap.ToBitmap(bmp_UV));
                listViewItemUV.ImageKey = "UV";

                this.materialProgressBar2.Value = 3;


                // The server check runs after all images are shown. An unregistered or already
                // used strip throws, which leaves testData unfilled and OK disabled.
                var validationResult = await restAPI.ValidateQRCode(stripID);
                if (validationResult.result == TestStripValidationResult.Validation.STRIP_NOT_REGISTERED)
                    throw new BravebexException(Universal.Localizer.GetString("Test is not registered!"));

                if (validationResult.result == TestStripValidationResult.Validation.ALREADY_USED)
                    throw new BravebexException(Universal.Localizer.GetString("Test is already scanned!"));

                // The Minutes value from the server response is kept for the 120-minute exposure
                // check in mB_EvalOK_Click.
                testData.FrontImage = bmp_Front;
                testData.BackImage = bmp_Back;
                testData.UVImage = bmp_UV;
                testData.StripID = stripID;
                testData.isValid = true;
                testData.Minutes = validationResult.Minutes;
                mB_EvalOK.Enabled = true;

            }
            catch (System.Net.WebException ex)
            {
                MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("WIFI error") + ": " + ex.Message, 3000, Universal.Localizer.GetString("OK"), false);
                Universal.Logger.Log("evaluation", Universal.Localizer.GetString("WIFI error") + ": " + ex.Message);
                snackBar.Show(this);
            }
            catch (BravebexException ex)
            {
                MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("BRAVEBEX error") + ": " + ex.Message, 3000, Universal.Localizer.GetString("OK"), false);
                Universal.Logger.Log("evaluation", Universal.Localizer.GetString("BRAVEBEX error") + ": " + ex.Message);
                snackBar.Show(this);
            }
            catch (Exception ex)
            {
                MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("Error") + ": " + ex.Message, 3000, Universal.Localizer.GetString("OK"), false);
                Universal.Logger.Log("evaluation", Universal.Localizer.GetString("Error") + ": " + ex.Message);
                snackBar.Show(this);
            }

            // Reached after success and after every caught error. The loading panel gives way to
            // the buttons, whose enabled states decide which actions remain.
            panelLoading.Visible = false;
            panelEvaluationButton.Visible = true;
        }

        private async void mB_EvalRetry_Click(object sender, EventArgs e)
        {
            await evaluation();
        }

        private void mB_EvalCancel_Click(object sender, EventArgs e)
        {
            mTabControl_Main.SelectedIndex = 0;
        }

        /// <summary>
        /// Sends the scanned test. It warns when the server reported fewer than 120 minutes (the
        /// two hours in the message), uploads the front, back and UV images in that order, and then
        /// uploads the returned IDs with the test record.
        /// </summary>
        private async void mB_EvalOK_Click(object sender, EventArgs evt)
        {
            // Example: with Minutes at 90 the warning appears, and No returns without uploading;
            // with Minutes at 150 the upload starts directly.
            if (testData.Minutes < 120)
            {
                
                DialogResult dialogResult = MessageBox.Show(this, Universal.Localizer.GetString("Please allow at least 2 hours exposure time! Non-compliance can lead to inaccurate results. This makes manual evaluation necessary and delays the sending of the report.") + "\n\n" + Universal.Localizer.GetString("Would you still like to send the images now?"), Universal.Localizer.GetString("Warning"), MessageBoxButtons.YesNo, MessageBoxIcon.Hand);
                if (dialogResult == DialogResult.No)
                {
                    return;
                }
            }


            try
            {
                this.materialProgressBar2.Value = 0;
                materialLabel66.Text = Universal.Localizer.GetString("Sending");
                panelEvaluationButton.Visible = false;
                panelLoading.Visible = true;

                // Images uploaden
                testData.FrontImageID = await restAPI.ImageUpload(testData.FrontImage, "bmp_front.jpg");
                materialProgressBar2.Value = 1;
                testData.BackImageID = await restAPI.ImageUpload(testData.BackImage, "bmp_back.jpg");
                materialProgressBar2.Value = 2;
                testData.UVImageID = await restAPI.ImageUpload(testData.UVImage, "bmp_uv.jpg");
                materialProgressBar2.Value = 3;

                // The record is sent only after all three images have IDs. A failed upload throws
                // before this line, so no record with missing IDs is sent.
                await restAPI.UploadImageIDs(testData);

                panelEvaluationButton.Visible = false;
                panelLoading.Visible = false;
                // On success the view returns to the start tab and testData is emptied.
                mTabControl_Main.SelectedIndex = 0;
                clearTestData();

                MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("Data successfully transmitted"), 2000);
                Universal.Logger.Log("mB_EvalOK_Click", "Data successfully transmitted");
                snackBar.Show(this);
            }
            catch (System.Net.WebException ex)
            {
                MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("WIFI error") + ": " + ex.Message, 3000, Universal.Localizer.GetString("OK"), false);
                Universal.Logger.Log("mB_EvalOK_Click", Universal.Localizer.GetString("WIFI error") + ": " + ex.Message);
                snackBar.Show(this);
                // On failure the buttons come back, but both end disabled below, so another send
                // needs a new scan started with Evaluate.
                panelEvaluationButton.Visible = true;
            }
            catch (Universal.BravebexException ex)
            {
                MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("BRAVEBEX error") + ": " + ex.Message, 3000, Universal.Localizer.GetString("OK"), false);
                Universal.Logger.Log("mB_EvalOK_Click", Universal.Localizer.GetString("BRAVEBEX error") + ": " + ex.Message);
                snackBar.Show(this);
                panelEvaluationButton.Visible = true;
            }
            catch(Exception ex)
            {
                MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("Error") + ": " + ex.Message, 3000, Universal.Localizer.GetString("OK"), false);
                Universal.Logger.Log("mB_EvalOK_Click", Universal.Localizer.GetString("Error") + ": " + ex.Message);
                snackBar.Show(this);
                panelEvaluationButton.Visible = true;
            }

            panelLoading.Visible = false;
            mB_EvalOK.Enabled = false;
            mB_EvalRetry.Enabled = false;
        }

        /// <summary>
        /// Opens the full-size image behind the activated thumbnail in a modal viewer; the item's
        /// index selects the scannedImage slot.
        /// </summary>
        private void listView1_ItemActivate(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count >= 0)
            {
                int index = listView1.SelectedItems[0].Index;
                if (index >= 0)
                {
                    ImageViewForm form = new ImageViewForm(bravebexDevice, materialSkinManager, scannedImage[index]);
                    form.ShowDialog(this);
                }
            }
            // Clearing the selection lets a one-click activation of the same item open it again.
            listView1.SelectedItems.Clear();
        }
        #endregion

        #region Connection SERIAL
        /// <summary>
        /// Every 2.5 seconds this refreshes the serial port list. If no connection exists it
        /// creates one; otherwise it lets the device reconnect and updates the status bar. The
        /// timer keeps ticking during the awaits, so a slow tick can overlap the next one.
        /// </summary>
        private async void timerSerialPortScanner_Tick(object sender, EventArgs e)
        {
            // The list is rebuilt on each tick and the stored port is reselected by name, so ports
            // that are plugged in or removed show up within one interval.
            string[] seriellPorts = Serial.GetPortNames();

            mLB_SerialPorts.Items.Clear();
            int itemIndex = 0;
            foreach (string port in seriellPorts)
            {
                mLB_SerialPorts.Items.Add(new MaterialListBoxItem(port));
                if (port == Settings.Default.SerialPort)
                    mLB_SerialPorts.SelectedIndex = itemIndex;
                itemIndex++;
            }

            if (bravebexDevice == null)     // wenn noch keine Verbindung besteht --> hier soll die Verbindung hergestellt werden
            {
                await changeConnection();
            }
            else   // erst wenn Verbindung hergestellt ist darf Read Status aufgerufen werden, nicht im Retry Modus
            {
                // Reconnect runs on a thread-pool thread so a blocking reconnect does not freeze
                // the window.
                if (await Task.Run(() => { return bravebexDevice.Reconnect(); }))    // wenn Verbindung trotz bestehendem Port nicht mehr funktioniert dann eventuell eine Retry durchführen
                {
                    Console.WriteLine("Read Status");
                }
                if (bravebexDevice.isConnected())
                {
                    toolStripStatusLabel_Connected.Text = bravebexDevice.TypeName + " " + Universal.Localizer.GetString("connected");
                    toolStripStatusLabel_Color.BackColor = System.Drawing.Color.LightGreen;
                    // With the device connected its ID is the server user: the password is checked
                    // here, retried on later ticks until the server answers.
                    await API_Connection_Check();
                }
                else
                {
                    toolStripStatusLabel_Connected.Text = bravebexDevice.TypeName + " " + Universal.Localizer.GetString("not connected");
                    toolStripStatusLabel_Color.BackColor = System.Drawing.Color.Red;
                    // When the device is not connected, the port selection is dropped; the next
                    // tick reselects the stored port if it is still listed.
                    mLB_SerialPorts.SelectedIndex = -1;
                }
            }  
        }

        /// <summary>
        /// Stores the picked port name before changeConnection builds a new serial device with no
        /// arguments.
        /// </summary>
        private async void mLB_SerialPorts_SelectedIndexChanged(object sender, MaterialListBoxItem selectedItem)
        {
            Settings.Default.SerialPort = selectedItem.Text;
            Settings.Default.Save();

            await changeConnection();
        }
        #endregion

        #region Connection Bluetooth

        /// <summary>
        /// Disables the scan button and the address box while discovery runs and shows a wait text.
        /// Found devices are listed with the name as text and the address as secondary text.
        /// </summary>
        private async void mbScanBT_Click(object sender, EventArgs e)
        {
            mbScanBT.Enabled = false;
            mLabelWaitBT.Text = Universal.Localizer.GetString("please wait...");
            mLabelWaitBT.Visible = true;
            panelBTDevicesFound.Visible = false;
            mTBTAddr.Enabled = false;

            var devices = await Bluetooth.discoverDevices();

            if (devices.Count > 0)
            {
                mLabelWaitBT.Text = "";
                mlbBTDevices.Clear();
                foreach (var device in devices)
                {
                    // DeviceAddress + "" turns the address into its string form for the secondary
                    // text, which mlbBTDevices_Click reads back as the address.
                    mlbBTDevices.AddItem(new MaterialListBoxItem(device.DeviceName, device.DeviceAddress + ""));
                }

                panelBTDevicesFound.Visible = true;
            }
            else
            {
                mLabelWaitBT.Text = Universal.Localizer.GetString("no device found");
            }

            mbScanBT.Enabled = true;
            mTBTAddr.Enabled = true;
        }

        /// <summary>
        /// A picked device's name becomes the device ID and server user, and its address is stored.
        /// The connection is rebuilt only when the address differs from the one stored before.
        /// </summary>
        private async void mlbBTDevices_Click(object sender, EventArgs e)
        {
            String devicename = ((MaterialListBox)sender).SelectedItem.Text;
            mTB_DeviceID.Text = devicename;
            updateDeviceName(devicename);

            string previousBTAddr = Settings.Default.BTAddr;
            mTBTAddr.Text = ((MaterialListBox)sender).SelectedItem.SecondaryText;
            Settings.Default.BTAddr = mTBTAddr.Text;
            Settings.Default.Save();
            if (previousBTAddr != Settings.Default.BTAddr)               // änderunung vornehmen
            {
                await changeConnection();
            }
        }

        #endregion

        #region Connection Wifi

        /// <summary>
        /// Browses mDNS domains (two retries, two seconds apart), resolves every service found, and
        /// returns a map from display name to IP address for the matching devices.
        /// </summary>
        public async Task<Dictionary<string, string>> EnumerateAllServicesFromAllHosts()
        {
            var domains = await Zeroconf.ZeroconfResolver.BrowseDomainsAsync(retries: 2, retryDelayMilliseconds: 2000);

            var response = await Zeroconf.ZeroconfResolver.ResolveAsync(domains.Select(g => g.Key));

            Dictionary<string, string> devices = new Dictionary<string, string>();
            foreach (var resp in response)
            {
                Console.WriteLine(resp);
                // Only mDNS services whose display name starts with "BRAVEBEX-" are kept, each name once.
                if (resp.DisplayName.StartsWith("BRAVEBEX-"))
                    devices[resp.DisplayName] = resp.IPAddress;
            }

            return devices;
        }

        /// <summary>
        /// Same flow as the Bluetooth scan, but each list item holds the IP address as text and the
        /// device name as secondary text, the reverse of the Bluetooth list.
        /// </summary>
        private async void mbScanWifi_Click(object sender, EventArgs e)
        {
            mbScanWifi.Enabled = false;
            mLabelWait.Text = Universal.Localizer.GetString("please wait...");
            mLabelWait.Visible = true;
            panelWifiDevicesFound.Visible = false;
            mTWifiIpAddr.Enabled = false;

            Dictionary<string, string> wifidevices = await EnumerateAllServicesFromAllHosts();

            if (wifidevices.Count > 0)
            {
                mLabelWait.Text = "";
                mlbWifiDevices.Clear();
                foreach (var device in wifidevices)
                {
                    mlbWifiDevices.AddItem(new MaterialListBoxItem(device.Value, device.Key));
                }

                panelWifiDevicesFound.Visible = true;
            }
            else
            {
                mLabelWait.Text = Universal.Localizer.GetString("no device found");
            }

            mbScanWifi.Enabled = true;
            mTWifiIpAddr.Enabled = true;
        }

        /// <summary>
        /// Setting the address box raises its TextChanged handler, which saves the address and
        /// passes it to a current Wi-Fi connection. Unlike a Bluetooth pick, no new connection is
        /// built here.
        /// </summary>
        private void mlbWifiDevices_Click(object sender, EventArgs e)
        {
            mTWifiIpAddr.Text = ((MaterialListBox)sender).SelectedItem.Text;

            String devicename = ((MaterialListBox)sender).SelectedItem.SecondaryText;
            mTB_DeviceID.Text = devicename;
            updateDeviceName(devicename);
        }

        /// <summary>
        /// Runs on every keystroke. The address is saved each time, and an existing Wi-Fi
        /// connection gets the new address in place instead of being rebuilt.
        /// </summary>
        private void mTWifiIpAddr_TextChanged(object sender, EventArgs e)
        {
            Settings.Default.WifiIPAddr = mTWifiIpAddr.Text;
            Settings.Default.Save();
            if (bravebexDevice is Wifi)
            {
                bravebexDevice.setConnectionName(Settings.Default.WifiIPAddr);
            }
        }

        #endregion

        /// <summary>
        /// Runs once a second; it redraws only while the log window exists and is not disposed.
        /// </summary>
        private void LogRefreshTimer_Tick(object sender, EventArgs e)
        {
            if (logfileForm != null && !logfileForm.IsDisposed)
                logfileForm.redraw();
        }

        /// <summary>
        /// Invoke runs the update on the UI thread and waits for it, so callers on pool threads,
        /// such as the load-time status task, can use this. It needs the box's window handle to
        /// exist.
        /// </summary>
        private void SetDeviceIDText(string text)
        {
            mTB_DeviceID.Invoke(new Action(() =>
            {
                mTB_DeviceID.Text = text;
            }));
        }

        private void mTB_DevicePWD_TextChanged(object sender, EventArgs e)
        {
            updateDevicePWD(mTB_DevicePWD.Text);
        }

        /// <summary>
        /// Reads the status, updates the device ID, captures one front image with white balance and
        /// opens it in a non-modal viewer. The test button and the Bluetooth address box are
        /// disabled meanwhile. Errors are logged under the tag mB_TestSerialPort_Click.
        /// </summary>
        private async void mB_TestConnectionClick(object sender, EventArgs evt)
        {
            mB_TestConnection.Enabled = false;
            mTBTAddr.Enabled = false;
            try
            {
                bravebexStatus = await bravebexDevice.getStatus();
                if (bravebexStatus != null)
                {
                    SetDeviceIDText(bravebexStatus.id);
                    updateDeviceName(bravebexStatus.id);
                }

                SKBitmap capture = await bravebexDevice.getFront();
                Universal.ImageFunctions imgf = new Universal.ImageFunctions();
                capture = imgf.AWB_like_gimp(capture, 0);

                ImageViewForm imageViewForm = new ImageViewForm(bravebexDevice, materialSkinManager, capture);
                imageViewForm.Show(this);
            }
            catch (System.Net.WebException ex)
            {
                MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("WIFI error") + ": " + ex.Message, 3000, Universal.Localizer.GetString("OK"), false);
                Universal.Logger.Log("mB_TestSerialPort_Click", Universal.Localizer.GetString("WIFI error") + ": " + ex.Message);
                snackBar.Show(this);
            }
            catch (BravebexException ex)
            {
                MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("BRAVEBEX error") + ": " + ex.Message, 3000, Universal.Localizer.GetString("OK"), false);
                Universal.Logger.Log("mB_TestSerialPort_Click", Universal.Localizer.GetString("BRAVEBEX error") + ": " + ex.Message);
                snackBar.Show(this);
            }
            catch (Exception ex)
            {
                MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("Error") + ": " + ex.Message, 3000, Universal.Localizer.GetString("OK"), false);
                Universal.Logger.Log("mB_TestSerialPort_Click", Universal.Localizer.GetString("Error") + ": " + ex.Message);
                snackBar.Show(this);
            }

            mTBTAddr.Enabled = true;
            mB_TestConnection.Enabled = true;
        }

        private void mB_WIFI_Config_Click(object sender, EventArgs e)
        {
            WifiForm wifiForm = new WifiForm(bravebexDevice);
            wifiForm.Show(this);
        }

        /// <summary>
        /// The firmware window receives the stored serial port, the device and the port-scan timer.
        /// </summary>
        private void mB_FirmwareUpdate_Click(object sender, EventArgs e)
        {
            FirmwareForm formFirmware = new FirmwareForm(materialSkinManager, Settings.Default.SerialPort, bravebexDevice, timerSerialPortScanner);
            formFirmware.Show(this);
        }
        private void mB_Logfile_Click(object sender, EventArgs e)
        {
            if (logfileForm == null || logfileForm.IsDisposed)
            {
                logfileForm = new LogfileForm(materialSkinManager);
            }
            logfileForm.Show();
        }

        #region GUI Settings

        /// <summary>
        /// Applies Settings.Default. DesignDark picks the dark or light theme, and DesignTheme
        /// picks the color scheme: 1 orange, 2 green, 3 blue-grey, while 0 and any other value give
        /// indigo.
        /// </summary>
        private void setTheme()
        {
            if (Settings.Default.DesignDark == true)
                materialSkinManager.Theme = MaterialSkinManager.Themes.DARK;
            else
                materialSkinManager.Theme = MaterialSkinManager.Themes.LIGHT;

            switch (Settings.Default.DesignTheme)
            {
                case 1: materialSkinManager.ColorScheme = new ColorScheme(
                    Primary.Orange700, Primary.Orange800,
                    Primary.Red600, Accent.Red700,
                    TextShade.WHITE); break;
                case 3: materialSkinManager.ColorScheme = new ColorScheme(
                    Primary.BlueGrey800, Primary.BlueGrey900,
                    Primary.BlueGrey500, Accent.LightBlue400,
                    TextShade.WHITE); break;
                case 2: materialSkinManager.ColorScheme = new ColorScheme(
                    Primary.Green600, Primary.Green700,
                    Primary.Green200, Accent.Red100,
                    TextShade.WHITE); break;
                default: materialSkinManager.ColorScheme = new ColorScheme(
                    Primary.Indigo500, Primary.Indigo700,
                    Primary.Indigo100, Accent.Pink200,
                    TextShade.WHITE); break;
            }
            // Invalidate repaints the form with the new colors.
            this.Invalidate();
        }

        /// <summary>
        /// Saves the index before calling setTheme, which reads the setting and not the combo box.
        /// </summary>
        private void mCB_Theme_SelectedIndexChanged(object sender, EventArgs e)
        {
            Settings.Default.DesignTheme = mCB_Theme.SelectedIndex;
            Settings.Default.Save();
            setTheme();
        }

        private void mCB_DarkMode_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.DesignDark = mCB_DarkMode.Checked;
            Settings.Default.Save();
            setTheme();
        }
        /// <summary>
        /// Fills the GUI language list with full names and selects the stored code. mCB_GuiLang is
        /// sorted in the designer, so item positions do not follow GUI_LANG; instead the code is
        /// mapped to its name, and the name is searched for. Example: "de" is index 1 in GUI_LANG,
        /// giving "German", which is found at sorted position 7.
        /// </summary>
        public void GuiLangInit()
        {
            mCB_GuiLang.Items.Clear();

            for (var i = 0; i < GUI_LANG_FULL.Length; ++i)
                mCB_GuiLang.Items.Add(GUI_LANG_FULL[i]);

            // An unknown code gives -1 and leaves nothing selected.
            int Index = Array.IndexOf(GUI_LANG, Settings.Default.GuiLang);
            if (Index >= 0)
            {
                int j = 0;
                foreach (object Item in mCB_GuiLang.Items)
                {
                    if ((string)Item == GUI_LANG_FULL[Index])
                    {
                        mCB_GuiLang.SelectedIndex = j;
                        break;
                    }
                    j++;
                }
            }
        }

        /// <summary>
        /// Maps the selected name back to its code through the parallel arrays, because the sorted
        /// list index differs from the array index. With no valid selection, "en" is stored.
        /// </summary>
        private void mCB_GuiLang_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The bounds test guards the Items lookup; GUI_LANG and the list both hold 19 entries.
            if (mCB_GuiLang.SelectedIndex < 0 || mCB_GuiLang.SelectedIndex >= GUI_LANG.Length)
            {
                Settings.Default.GuiLang = "en";
                Settings.Default.Save();
                return;
            }

            String lang = mCB_GuiLang.Items[mCB_GuiLang.SelectedIndex].ToString();

            for (var i = 0; i < GUI_LANG_FULL.Length; ++i)
                if (lang == GUI_LANG_FULL[i])
                {
                    Settings.Default.GuiLang = GUI_LANG[i];
                    Settings.Default.Save();
                }
        }

        /// <summary>
        /// SelectionChangeCommitted fires only for user choices, so the restart notice does not
        /// appear when GuiLangInit selects the stored language.
        /// </summary>
        private void mCB_GuiLang_SelectionChangeCommitted(object sender, EventArgs e)
        {
            MaterialMessageBox.Show(this, Universal.Localizer.GetString("Please restart application to change the langunage."), true, FlexibleMaterialForm.ButtonsPosition.Right);
        }


        /// <summary>
        /// Saves the choice and switches the km or mi suffix on the three distance boxes.
        /// </summary>
        private void mCb_MilesCheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.RegisterMiles = mCb_Miles.Checked;
            Settings.Default.Save();
            refresh_KM_Miles();
        }

        /// <summary>
        /// Saves the choice and switches the kW or hp suffix on the power box.
        /// </summary>
        private void mCb_HP_CheckedChanged(object sender, EventArgs e)
        {
            Settings.Default.RegisterHP = mCb_HP.Checked;
            Settings.Default.Save();
            refresh_KW_HP();
        }

        

        #endregion

        /// <summary>
        /// Asks the shell for the known folder with this fixed GUID; the update download is saved
        /// there. A failure throws, and the update tick catches it.
        /// </summary>
        string GetDownloadFolder()
        {
            return SHGetKnownFolderPath(new Guid("374DE290-123F-4565-9164-39C4925E467B"), 0);
        }

        /// <summary>
        /// Asks the server whether a version newer than the running one exists for the given
        /// product, extension and platform strings. If the user agrees, it downloads the file into
        /// the folder returned by GetDownloadFolder.
        /// </summary>
        private async void CheckUpdatesTimer_Tick(object sender, EventArgs e)
        {
            // Disabled first, so the tick never repeats, even when the check throws.
            CheckUpdatesTimer.Enabled = false;      // stop timer
            try
            {
                Version appVersion = new Version(Application.ProductVersion);
                // Only a non-null result leads to the prompt; the message lists the changes only
                // when the server sent a non-empty text.
                RestApi.DownloadItem onlineInfo = await restAPI.CheckForUpdate("Selrotra", ".exe", appVersion, "Windows, 64-bit");

                if (onlineInfo != null)
                {
                    var msg = Universal.Localizer.GetString("New software available: Version") + " " + onlineInfo.Version + "\n";
                    if (onlineInfo.LastChangesTranslated != "")
                        msg += Universal.Localizer.GetString("Changes:") + "\n" + onlineInfo.LastChangesTranslated + "\n\n";
                    msg += Universal.Localizer.GetString("Would you like to download and install the update now?");

                    if (MessageBox.Show(this, msg, Universal.Localizer.GetString("Update Information"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
                    {
                        // Only the last path segment of the server's file name is used for the
                        // local path, and an empty name, "." or ".." ends the handler without
                        // downloading. The download URL still uses the full server name.
                        string fileName = Path.GetFileName(onlineInfo.Filename);
                        if (string.IsNullOrEmpty(fileName) || fileName == "." || fileName == "..")
                            return;
                        string savePath = Path.Combine(GetDownloadFolder(), fileName);
                        // The downloader reports into the status strip's progress bar and label,
                        // and it is given the server's SHA256 value for the file.
                        fileDownloader = new FileDownloader(toolStripProgressBar1, toolStripStatusLabel_Download, restAPI.getDownloadURL() + onlineInfo.Filename, savePath, onlineInfo.SHA256);
                        fileDownloader.StartDownload();
                    }
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        #region Registration 
        /// <summary>
        /// Collects bullet paragraphs and wraps them into one RTF document for the help boxes.
        /// </summary>
        class RtfBuilder
        {
            private StringBuilder _builder = new StringBuilder();

            /// <summary>
            /// Adds one paragraph. firstLine skips the bullet group because the header in ToRtf
            /// already opens the first paragraph with one. lastLine skips the CRLF, so the text
            /// runs straight into the closing " }".
            /// </summary>
            public void AppendLine(string text, bool firstLine = false, bool lastLine = false)
            {
                if (!firstLine)
                {
                    _builder.Append(@"{\pntext\f1\'B7\tab}");   // Bullet with tab
                }
                _builder.Append(text);
                _builder.Append(@"\par");       // \par ist Zeilenende
                if (!lastLine)
                    _builder.Append("\r\n");    // Zeilenumbruch für den RTF-Code
            }

            public string ToRtf()
            {
                // Die nachfolgenden Zeilen sind notwendig, da RTF nicht "echte" Unicodezeichen unterstützt.
                string text = _builder.ToString();


                // Hier suchen wir alle Zeichen, welche außerhalb der ASCII-Tabelle liegen
                // und übertragen diese in den formatierten RTF-Code.
                byte[] utf16bytes = Encoding.Unicode.GetBytes(text);
                string RTFText = "";
                for (int i = 0; i < utf16bytes.Length; i += 2)
                {
                    Int16 unicode = (Int16)(utf16bytes[i] | (utf16bytes[i + 1] << 8));
                    // RTF writes characters from 0x8000 up as negative numbers, as this signed value has them.
                    if (unicode > 256 || unicode < 0)
                        RTFText += string.Format("\\u{0}?", unicode);
                    else
                        RTFText += text[(i / 2)];
                }
                // The two headers differ only in the first paragraph's number text: the Arabic
                // header has {\pntext\qr} in place of the bullet and tab.
                if (Settings.Default.GuiLang == "ar")
                {
                    // Arabic
                    return @"{\rtf1\ansi\ansicpg1252\deff0\nouicompat\deflang1031{\fonttbl{\f0\fnil\fcharset0 Arial;}{\f1\fnil\fcharset2 Symbol;}}{\*\generator Riched20 10.0.19041}\viewkind4\uc1" + "\r\n" +
                              @"\pard{\pntext\qr}{\*\pn\pnlvlblt\pnf1\pnindent0{\pntxtb\'B7}}\fi-360\li720\sl276\slmult1\f0\fs26\lang7 " + RTFText + @" }" + '\0';
                }
                else
                    return @"{\rtf1\ansi\ansicpg1252\deff0\nouicompat\deflang1031{\fonttbl{\f0\fnil\fcharset0 Arial;}{\f1\fnil\fcharset2 Symbol;}}{\*\generator Riched20 10.0.19041}\viewkind4\uc1" + "\r\n" +
                              @"\pard{\pntext\f1\'B7\tab}{\*\pn\pnlvlblt\pnf1\pnindent0{\pntxtb\'B7}}\fi-360\li720\sl276\slmult1\f0\fs26\lang7 " + RTFText + @" }" + '\0';
            }
        }

        /// <summary>
        /// Parallel arrays for the program language: the code at an index belongs to the name at
        /// the same index, and both hold 19 entries. Entries must be added to or removed from both
        /// together.
        /// </summary>
        private static readonly string[] GUI_LANG = { "en", "de", "fr", "it", "pt", "es", "tr", "ru", "bg", "zh", "ja", "el", "ro", "cs", "ku", "sr", "ar", "nl", "vi" };

        private static readonly string[] GUI_LANG_FULL = 
            { "English", "German", "French", "Italian", "Portuguese", "Spanish", "Turkish", "Russian", "Bulgarian", "Chinese", "Japanese", "Greek", "Romanian", "Czech", "Kurdish", "Serbian", "Arabic", "Dutch", "Vietnamese" };

        /// <summary>
        /// Parallel arrays for the report language sent with a registration, 17 entries each. Index
        /// 1, "en", is the fallback in mB_SendData_Click.
        /// </summary>
        private static readonly string[] LANG =
            { "de", "en", "el", "es", "fr", "id", "it", "ja", "ms", "nl", "pl", "pt", "ro", "ru", "sr", "tr", "vi" };
        private static readonly string[] LANG_FULL =
            { "German", "English", "Greek", "Spanish", "French", "Indonesian", "Italian", "Japanese", "Malay", "Dutch", "Polish", "Portuguese", "Romanian", "Russian", "Serbian", "Turkish", "Vietnamese" };

        /// <summary>
        /// The register language list is not sorted, so its item index equals the LANG index. The
        /// names are localized for display, and an unknown stored code gives -1, which leaves
        /// nothing selected.
        /// </summary>
        public void RegLangInit()
        {
            mCB_Language.Items.Clear();

            foreach (string Item in LANG_FULL)
                mCB_Language.Items.Add(Universal.Localizer.GetString(Item));

            mCB_Language.SelectedIndex = Array.IndexOf(LANG, Settings.Default.RegisterLang);
        }

        /// <summary>
        /// Resets the registration page after a successful send. It clears all fields, hides the
        /// data card until a test type is chosen again, reselects the stored report language, and
        /// sets the date and time to now.
        /// </summary>
        private void clearRegistrationForm()
        {
            // Must come before the type reset below, whose change event would otherwise start a QR
            // scan.
            skipScan = true;
            mCB_TypeOfTest.SelectedIndex = -1;
            mTB_LicensePlate.Clear();
            mTB_CarMaker.Clear();
            mTB_Year.Clear();
            mTB_CarModel.Clear();
            mTB_Power.Clear();
            mTB_km.Clear();
            mTB_OilChangeAt.Clear();
            mTB_OilDrivenKm.Clear();
            mTB_EMail.Clear();
            mCB_TransmissionType.SelectedIndex = -1;
            ml_QrCode.Text = "";
            mCard_Register.Visible = false;
            mCB_Language.SelectedIndex = Array.IndexOf(LANG, Settings.Default.RegisterLang);

            dateTimePicker_Date.Value = DateTime.Now;
            dateTimePicker_Time.Value = DateTime.Now;
        }

        /// <summary>
        /// Shows the data card with the fields for the chosen test: oil mileage for the two engine
        /// types, transmission type for gearbox, and neither otherwise. Index -1 after a reset
        /// takes the default branch. Then the QR code is scanned unless skipScan is set.
        /// </summary>
        private async void mCB_TypeOfTest_SelectedIndexChanged(object sender, EventArgs e)
        {
            mCard_Register.Visible = true;
            switch (mCB_TypeOfTest.SelectedIndex)
            {
                case 0: // Engine Gasoline
                case 1: // Engine Diesel
                    panel_OilKM.Visible = true;
                    mCB_TransmissionType.Visible = false;
                    break;
                case 2: // Gearbox
                    panel_OilKM.Visible = false;
                    mCB_TransmissionType.Visible = true;
                    break;
                case 3: // Power Steering
                case 4: // Brake Fluid
                default:
                    panel_OilKM.Visible = false;
                    mCB_TransmissionType.Visible = false;
                    break;
            }
            if (!skipScan)
                await ScanQRCode();
            // Cleared on every change, so only the one change caused by clearRegistrationForm is
            // skipped.
            skipScan = false;
        }

        private async void mB_RetryQRCode_Click(object sender, EventArgs e)
        {
            await ScanQRCode();
        }

        /// <summary>
        /// Reads the strip ID for registration. It takes a front image, decodes a fixed crop, and
        /// asks the server whether the strip may be registered. On success it sets testStripID and
        /// returns true; on any error it shows the message in the label and a snackbar, shows the
        /// retry button and returns false.
        /// </summary>
        private async Task<bool> ScanQRCode()
        {
            mB_RetryQRCode.Visible = false;
            // While scanning, the retry button is hidden and the label moves to its place; on
            // failure the label moves back to the right of the button.
            ml_QrCode.Location = new Point(mB_RetryQRCode.Location.X, ml_QrCode.Location.Y);

            ml_QrCode.Text = Universal.Localizer.GetString("Scanning...");
            ml_QrCode.HighEmphasis = true;
            // Until this scan succeeds, no strip is there to register.
            testStripID = "";

            pictureBoxQR.Image = null;
            try
            {
                Universal.ImageFunctions imgf = new Universal.ImageFunctions();

                //Vorderseite
                SKBitmap originalFront = await bravebexDevice.getFront();

                //QRCode
                string stripID = "";
                // Two passes. If the first decode fails, the front image is rotated in place and
                // the crop is cut again from the rotated image; a second failure shows that crop
                // in pictureBoxQR and rethrows.
                for (int i = 0; i < 2; i++ )        // 2 mal probieren
                {
                    // A fixed region 800 x 600 pixels in size, starting 600 pixels down. It is cut
                    // anew on each pass so the rotation from a first failure applies.
                    SKBitmap bmp_QRCode = imgf.CopyRegionToBitmap(originalFront, new Rectangle(0, 600, 800, 600));
                    bmp_QRCode = imgf.AWB_like_gimp(bmp_QRCode, 1);

                    try
                    {
                        Universal.QRDecoder qrDecoder = new Universal.QRDecoder();
                        stripID = qrDecoder.Decode(bmp_QRCode);
                    }
                    catch (Universal.BravebexException ex)
                    {
                        if(i == 0)        // beim ersten Fehlversuch Bild drehen
                        {
                            imgf.OptionalImageRotation(originalFront, true);
                            continue;
                        }
                        else
                        { 
                            pictureBoxQR.Image = SK2Bitmap.ToBitmap(bmp_QRCode);
                            testStripID = "";
                            throw ex;
                        }
                    }
                }

                // test der id
                var validationResult = await restAPI.ValidateQRCode(stripID);
                // Server result: "already registered" or "already used" throws with a localized
                // message, and any other result accepts the ID.
                if (validationResult.result == Universal.TestStripValidationResult.Validation.STRIP_ALREADY_REGISTERED)
                    throw new Universal.BravebexException(Universal.Localizer.GetString("Test is already registered"));

                if (validationResult.result == Universal.TestStripValidationResult.Validation.ALREADY_USED)
                    throw new Universal.BravebexException(Universal.Localizer.GetString("Test is already used"));

                ml_QrCode.Text = Universal.Localizer.GetString("QR Code:") + " " + stripID; 
                ml_QrCode.HighEmphasis = false;
                // testStripID is set only here, after the server has accepted the strip, and that
                // is what allows sending.
                testStripID = stripID;
                return true;
            }
            catch (System.Net.WebException ex)
            {
                MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("WIFI error") + ": " + ex.Message, 3000, Universal.Localizer.GetString("OK"), false);
                Universal.Logger.Log("evaluation", Universal.Localizer.GetString("WIFI error") + ": " + ex.Message);
                ml_QrCode.Text = ex.Message;
                ml_QrCode.HighEmphasis = true;
                snackBar.Show(this);
            }
            catch (Universal.BravebexException ex)
            {
                MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("BRAVEBEX error") + ": " + ex.Message, 3000, Universal.Localizer.GetString("OK"), false);
                Universal.Logger.Log("evaluation", Universal.Localizer.GetString("BRAVEBEX error") + ": " + ex.Message);
                ml_QrCode.Text = ex.Message;
                ml_QrCode.HighEmphasis = true;
                snackBar.Show(this);
            }
            catch (Exception ex)
            {
                MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("Error") + ": " + ex.Message, 3000, Universal.Localizer.GetString("OK"), false);
                Universal.Logger.Log("evaluation", Universal.Localizer.GetString("Error") + ": " + ex.Message);
                if(ex.InnerException != null)
                    Universal.Logger.Log("evaluation", Universal.Localizer.GetString("Error") + ": " + ex.InnerException.Message);
                else
                    Universal.Logger.Log("evaluation", "ohne InnerException");
                ml_QrCode.Text = ex.Message;
                ml_QrCode.HighEmphasis = true;
                snackBar.Show(this);
            }
            mB_RetryQRCode.Visible = true;
            ml_QrCode.Location = new Point(mB_RetryQRCode.Location.X + mB_RetryQRCode.Width + 10, ml_QrCode.Location.Y);
            return false;
        }

        /// <summary>
        /// Builds a TestPreparation from the form and registers it with the server. It needs a
        /// server-accepted strip ID; without one, only an error dialog appears.
        /// </summary>
        private async void mB_SendData_Click(object sender, EventArgs evt)     // das aktuelle Testset mit den Bildern an den Server senden
        {
            if (testStripID != "")
            {
                // The test type sets the server type string; the two engine types share one type
                // and differ only in the fuel field.
                testPreparation = new Universal.TestPreparation();
                switch (mCB_TypeOfTest.SelectedIndex)
                {
                    case 0: // Engine Gasoline
                        testPreparation.type = "mc_engine_oil";
                        testPreparation.field_car_fuel = new Dictionary<string, string>();
                        testPreparation.field_car_fuel.Add("value", "gasoline");
                        break;
                    case 1: // Engine Diesel
                        testPreparation.type = "mc_engine_oil";
                        testPreparation.field_car_fuel = new Dictionary<string, string>();
                        testPreparation.field_car_fuel.Add("value", "diesel");
                        break;
                    case 2: // Gearbox
                        testPreparation.type = "fca_transmission_oil";
                        break;
                    case 3: // Power Steering
                        testPreparation.type = "fca_power_steering_fluid";
                        break;
                    case 4: // Brake Fluid
                        testPreparation.type = "fca_brake_fluid";
                        break;
                }
                testPreparation.test_strip_id = new Dictionary<string, string>();
                testPreparation.test_strip_id.Add("value", testStripID); // QR-Codeauswertung

                testPreparation.field_car_mark = new Dictionary<string, string>();
                testPreparation.field_car_mark.Add("value", mTB_LicensePlate.Text);

                testPreparation.field_car_manufacturer = new Dictionary<string, string>();
                testPreparation.field_car_manufacturer.Add("value", mTB_CarMaker.Text);
                // The year is included only when filled; license plate, maker and model are sent
                // even when empty.
                if (mTB_Year.Text != "")
                {
                    testPreparation.field_car_yearofmanufacture = new Dictionary<string, string>();
                    testPreparation.field_car_yearofmanufacture.Add("value", mTB_Year.Text);
                }
                testPreparation.field_car_model = new Dictionary<string, string>();
                testPreparation.field_car_model.Add("value", mTB_CarModel.Text);

                // Power is sent in kW as a whole number. With the hp setting, 150 hp × 0.735499 =
                // 110.32, which gives "110". An empty or invalid box sends "0".
                if (checkNumber(mTB_Power, out double power))
                {
                    if (Settings.Default.RegisterHP)
                    {
                        power = power * 0.735499;
                    }
                    testPreparation.field_car_power = new Dictionary<string, string>();
                    testPreparation.field_car_power.Add("value", power.ToString("N0"));     // immer in kW senden
                }
                else
                {
                    testPreparation.field_car_power = new Dictionary<string, string>();
                    testPreparation.field_car_power.Add("value", "0");
                }

                // Mileage is sent in km. With the miles setting, 10000 mi × 1.60934 = 16093.4
                // gives "16,093" under en-US, because N0 rounds and adds the current culture's
                // group separator. An empty or invalid box sends "0".
                if (checkNumber(mTB_km, out double km))
                {
                    if (Settings.Default.RegisterMiles)
                    {
                        km = km * 1.60934;
                    }
                    testPreparation.field_car_mileage = new Dictionary<string, string>();
                    testPreparation.field_car_mileage.Add("value", km.ToString("N0"));      // immer in km senden
                }
                else
                {
                    testPreparation.field_car_mileage = new Dictionary<string, string>();
                    testPreparation.field_car_mileage.Add("value", "0");
                }


                // Mileage since the oil change is sent only for the two engine types and converted
                // like the total. An empty or invalid box leaves the field unset instead of
                // sending "0".
                if (mCB_TypeOfTest.SelectedIndex == 0 || mCB_TypeOfTest.SelectedIndex == 1)     // oil km
                {
                    if(checkNumber(mTB_OilDrivenKm, out double oilkm))
                    {
                        if (Settings.Default.RegisterMiles)
                        {
                            oilkm = oilkm * 1.60934;
                        }
                        testPreparation.field_car_mileagesinceoilchange = new Dictionary<string, string>();
                        testPreparation.field_car_mileagesinceoilchange.Add("value", oilkm.ToString("N0"));         // immer in km senden
                    }
                }

                // Transmission type is sent only for gearbox; with no selection the field stays
                // unset.
                if (mCB_TypeOfTest.SelectedIndex == 2)      // Transmission
                {
                    switch (mCB_TransmissionType.SelectedIndex)
                    {
                        case 0:     // Manual
                            testPreparation.field_car_transmission_type = new Dictionary<string, string>();
                            testPreparation.field_car_transmission_type.Add("value", "manual");
                            break;
                        case 1:     // Automatic
                            testPreparation.field_car_transmission_type = new Dictionary<string, string>();
                            testPreparation.field_car_transmission_type.Add("value", "automatic");
                            break;
                        case 2:     // CVT
                            testPreparation.field_car_transmission_type = new Dictionary<string, string>();
                            testPreparation.field_car_transmission_type.Add("value", "cvt");
                            break;
                    }
                }

                //  Sprache für den Bericht holen
                if (mCB_Language.SelectedIndex < 0 || mCB_Language.SelectedIndex >= LANG.Length)
                {
                    // With no valid report language the selection falls back to index 1, English.
                    // The chosen code is then saved as the default for the next registration.
                    mCB_Language.SelectedIndex = 1; // EN
                }

                testPreparation.lang = LANG[mCB_Language.SelectedIndex];
                Settings.Default.RegisterLang = testPreparation.lang;
                Settings.Default.Save();

                // The mail address is sent as typed, and empty is allowed. The start time below
                // joins the date picker's date with the time picker's time of day, reads the
                // result as local time, and converts it to Unix seconds.
                testPreparation.customer_mail = new Dictionary<string, string>();
                testPreparation.customer_mail.Add("value", mTB_EMail.Text);

                // set Starttime
                testPreparation.starttime = ((DateTimeOffset)(dateTimePicker_Date.Value.Date + dateTimePicker_Time.Value.TimeOfDay)).ToUnixTimeSeconds();

                try // send
                {
                    // true means the test is registered: the dialog confirms, the view goes to the
                    // start tab, and the form is cleared. false keeps the entered data for another
                    // try.
                    if (await restAPI.RegisterBravebexTest(testPreparation))
                    {
                        MaterialDialog resultDialog = new MaterialDialog(this, Universal.Localizer.GetString("Success"), Universal.Localizer.GetString("Test registered successfuly!"), Universal.Localizer.GetString("OK"));
                        resultDialog.ShowDialog(this);

                        mTabControl_Main.SelectedIndex = 0; 
                        clearRegistrationForm();
                    }
                    else
                    {
                        MaterialDialog resultDialog = new MaterialDialog(this, Universal.Localizer.GetString("Error"), Universal.Localizer.GetString("Test not registered!"), Universal.Localizer.GetString("OK"));
                        resultDialog.ShowDialog(this);
                    }

                }
                catch (System.Net.WebException ex)
                {
                    MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("WIFI error") + ": " + ex.Message, 3000, Universal.Localizer.GetString("OK"), false);
                    Universal.Logger.Log("evaluation", Universal.Localizer.GetString("WIFI error") + ": " + ex.Message);
                    snackBar.Show(this);
                }
                catch (BravebexException ex)
                {
                    MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("BRAVEBEX error") + ": " + ex.Message, 3000, Universal.Localizer.GetString("OK"), false);
                    Universal.Logger.Log("evaluation", Universal.Localizer.GetString("BRAVEBEX error") + ": " + ex.Message);
                    snackBar.Show(this);
                }
                catch (Exception ex)
                {
                    MaterialSnackBar snackBar = new MaterialSnackBar(Universal.Localizer.GetString("Error") + ": " + ex.Message, 3000, Universal.Localizer.GetString("OK"), false);
                    Universal.Logger.Log("evaluation", Universal.Localizer.GetString("Error") + ": " + ex.Message);
                    snackBar.Show(this);
                }
            }
            else
            {
                MaterialDialog qrcodeDialog = new MaterialDialog(this, "Error", Universal.Localizer.GetString("Please check the QR Code"), Universal.Localizer.GetString("OK"));
                qrcodeDialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Changes only the suffix text; the typed value is converted to kW when sending.
        /// </summary>
        private void refresh_KW_HP()
        {
            String unit = Settings.Default.RegisterHP ? Universal.Localizer.GetString("hp") : Universal.Localizer.GetString("kW");
            mTB_Power.PrefixSuffixText = unit;
        }

        private void mCb_HPCheckedChanged_old(object sender, EventArgs e)
        {
            Settings.Default.RegisterHP = mCb_HP.Checked;
            Settings.Default.Save();
            refresh_KW_HP();
        }

        /// <summary>
        /// Sets the same suffix on the total, at-change and since-change distance boxes; conversion
        /// to km happens when sending.
        /// </summary>
        private void refresh_KM_Miles() // KM oder Miles
        {
            String unit = Settings.Default.RegisterMiles ? Universal.Localizer.GetString("mi") : Universal.Localizer.GetString("km");
            mTB_km.PrefixSuffixText = unit;
            mTB_OilChangeAt.PrefixSuffixText = unit;
            mTB_OilDrivenKm.PrefixSuffixText = unit;
        }

        private void mCb_MilesCheckedChanged_old(object sender, EventArgs e)
        {
            Settings.Default.RegisterMiles = mCb_Miles.Checked;
            Settings.Default.Save();
            refresh_KM_Miles();
        }

        /// <summary>
        /// Parses a text box as a non-negative number and sets its error state. Empty text gives no
        /// error and returns false with 0. A negative value or non-number shows the error message
        /// and returns false. Parsing uses the current culture, so under en-US "12,345" reads as
        /// 12345 and "1.5" as 1.5.
        /// </summary>
        private bool checkNumber(MaterialSkin.Controls.MaterialTextBox2 tb, out double value)
        {
            string s = tb.Text.Trim();
            value = 0;
            try
            {
                if (s != "")
                {
                    double v = Convert.ToDouble(s);
                    // The throw jumps to the catch below, so negative values get the same error as
                    // unreadable ones.
                    if(v<0)
                        throw new Exception();

                    value = v;
                }
                else
                {
                    tb.SetErrorState(false);
                    return false;
                }
                tb.SetErrorState(false);
                return true;
            }
            catch
            {
                tb.ErrorMessage = Universal.Localizer.GetString("Check number");
                tb.SetErrorState(true);
                return false;
            }
        }

        /// <summary>
        /// Checks the power text on every change and updates the send button.
        /// </summary>
        private void mTB_Power_TextChanged(object sender, EventArgs e)
        {
            checkNumber(mTB_Power, out double value);
            FormValidation();
        }

        /// <summary>
        /// Derives one oil mileage from the total and the other one: write = total − read. With
        /// read as the mileage at the oil change it writes the mileage since the change, and the
        /// reverse. Example: a total of 120,000 with the change at 105,000 gives 15,000.
        /// </summary>
        private void CheckKm(MaterialSkin.Controls.MaterialTextBox2 read, MaterialSkin.Controls.MaterialTextBox2 write)
        {
            // The total comes from mTB_km; if it is empty or invalid, both oil fields are emptied.
            if(checkNumber(mTB_km, out double km_gesamt))
            {
                if (read.Text != "")
                {
                    if (checkNumber(read, out double km_vergangen))
                    {
                        double km_write = km_gesamt - km_vergangen;
                        // A negative result means read exceeds the total, so the derived box is
                        // cleared and read is flagged.
                        if (km_write >= 0)
                        {
                            write.Text = String.Format("{0:n0}", km_write);
                            write.SelectionStart = write.Text.Length;
                            write.SelectionLength = 0;
                            write.SetErrorState(false);
                            read.SetErrorState(false);
                        }
                        else
                        {
                            write.Text = "";
                            read.ErrorMessage = Universal.Localizer.GetString("Check number");
                            read.SetErrorState(true);
                        }
                    }
                }
                else
                {
                    write.Text = "";
                }
            }
            else
            {
                read.Text = "";
                write.Text = "";
            }
        }

        /// <summary>
        /// Whichever oil field has text counts as the input. With a change mileage given, the
        /// since-change value is derived; otherwise the change mileage is derived.
        /// </summary>
        private void mTB_km_TextChanged(object sender, EventArgs e)
        {
            if (mTB_OilChangeAt.Text != "")
            {
                // Gesamtlaufleistung
                CheckKm(mTB_OilChangeAt, mTB_OilDrivenKm);
            }
            else
            {
                CheckKm(mTB_OilDrivenKm, mTB_OilChangeAt);
            }
            FormValidation();
        }

        private void mTB_OilChangeAt_TextChanged(object sender, EventArgs e)
        {
            CheckKm(mTB_OilChangeAt, mTB_OilDrivenKm);
            FormValidation();
        }

        private void mTB_OilDrivenKm_TextChanged(object sender, EventArgs e)
        {
            CheckKm(mTB_OilDrivenKm, mTB_OilChangeAt);
            FormValidation();
        }

        /// <summary>
        /// On leaving the box, a valid value is rewritten in n0 form, for example 120000 becomes
        /// 120,000 under en-US, and checkNumber can parse that back.
        /// </summary>
        private void mTB_km_Leave(object sender, EventArgs e)
        {
            if(checkNumber(mTB_km, out double value))
            {
                mTB_km.Text = String.Format("{0:n0}", value);
            }
            FormValidation();
        }

        private void mTB_OilChangeAt_Leave(object sender, EventArgs e)
        {
            if (checkNumber(mTB_OilChangeAt, out double value))
            {
                mTB_OilChangeAt.Text = String.Format("{0:n0}", value);
            }
            FormValidation();
        }
        private void mTB_OilDrivenKm_Leave(object sender, EventArgs e)
        {
            if (checkNumber(mTB_OilDrivenKm, out double value))
            {
                mTB_OilDrivenKm.Text = String.Format("{0:n0}", value);
            }
            FormValidation();
        }

        /// <summary>
        /// Empty counts as valid because the mail address is optional.
        /// </summary>
        public static bool EmailIsValid(string email)
        {
            email = email.Trim();
            if (email == "")
                return true;
            return Regex.IsMatch(email, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
        }

        /// <summary>
        /// Sets the error state only when the box is left; FormValidation then enables or disables
        /// sending.
        /// </summary>
        private void mTB_EMail_Leave(object sender, EventArgs e)
        {
            if (EmailIsValid(mTB_EMail.Text) == false)
            {
                mTB_EMail.ErrorMessage = Universal.Localizer.GetString("Check email address");
                mTB_EMail.SetErrorState(true);
            }
            else
            {
                mTB_EMail.SetErrorState(false);
            }
            FormValidation();
        }

        // Autocomplete

        private void mTB_CarMaker_Enter(object sender, EventArgs e)
        {
            // The shared list now serves the maker box and is placed just below it.
            mTB_autocomplete = mTB_CarMaker;
            setAutocompleteLBPos();
        }

        private void mTB_CarMaker_Leave(object sender, EventArgs e)
        {
            mLB_Autocomplete.Visible = false;
        }
        
        

        /// <summary>
        /// Queries makers for the typed text and fills the shared list with names and IDs. When the
        /// text equals the selected list item, it came from the list, so the list is hidden and no
        /// query is sent.
        /// </summary>
        private async void mTB_CarMaker_TextChanged(object sender, EventArgs e)
        {
            var searchValue = mTB_CarMaker.Text;

            //Wenn Text der gleiche wie die Listboxselection --> Abbrechen
            var selectedIndex = mLB_Autocomplete.SelectedIndex;
            if(( selectedIndex >= 0) && (selectedIndex < mLB_Autocomplete.Items.Count))
            {
                if (mLB_Autocomplete.Items[mLB_Autocomplete.SelectedIndex].Text == searchValue)
                {
                    mLB_Autocomplete.Visible = false;       // Liste ausblenden
                    return;
                }
            }
            manufacturer_id = -1;       // typed by hand: no maker picked


            try
            {
                manufacturers = await restAPI.GetCarManufAsync(searchValue);
                if (searchValue != mTB_CarMaker.Text) return;   // a reply for older text
                mLB_Autocomplete.Items.Clear();
                if (manufacturers.Count > 0)
                {
                    foreach (var item in manufacturers)
                    {
                        mLB_Autocomplete.Items.Add(new MaterialListBoxItem(item.name, item.id.ToString()));
                    }
                    // The first suggestion is preselected so Return or a click takes it without
                    // moving the selection first.
                    mLB_Autocomplete.SelectedIndex = 0;          
                    // spezial muss bei autocompletebox das sichtbare item gesetzt werden und nachdem die komplette Liste aufgebaut wurde
                    mLB_Autocomplete.Visible = true;        // Liste anzeigen
                }
                else
                {
                    mLB_Autocomplete.Visible = false;       // Liste ausblenden
                }
            }
            catch
            {
                mLB_Autocomplete.Visible = false;       // Liste ausblenden
            }
            
            
    }

        /// <summary>
        /// Keys typed in the maker box also drive the list: Up, Down and Return.
        /// </summary>
        private void mTB_CarMaker_KeyDown(object sender, KeyEventArgs e)
        {
            mLB_Autocomplete_KeyDown(sender, e);
        }

        private void mTB_CarMaker_MouseWheel(object sender, MouseEventArgs e)
        {
            mLB_Autocomplete_MouseWheel(sender, e);
        }

        private void mTB_CarMaker_Click(object sender, EventArgs e)
        {
            mLB_Autocomplete_Click();
        }
        /// <summary>
        /// Send stays disabled while any of the six checked boxes shows an error; an empty field is
        /// not an error.
        /// </summary>
        private void FormValidation()
        {
            if (mTB_Year.GetErrorState() || mTB_Power.GetErrorState() || mTB_km.GetErrorState()
                || mTB_OilChangeAt.GetErrorState() || mTB_OilDrivenKm.GetErrorState() || mTB_EMail.GetErrorState())
            {
                mB_SendData.Enabled = false;
            }
            else
            {
                mB_SendData.Enabled = true;
            }
        }

        private void mTB_Year_Enter(object sender, EventArgs e)
        {
        }


        private void mTB_CarModel_Enter(object sender, EventArgs e)
        {
            mTB_autocomplete = mTB_CarModel;
            setAutocompleteLBPos();
        }

        private void mTB_CarModel_Leave(object sender, EventArgs e)
        {
            mLB_Autocomplete.Visible = false;
            
        }

        /// <summary>
        /// Model search, working like the maker search; it passes manufacturer_id and never changes
        /// it.
        /// </summary>
        private async void mTB_CarModel_TextChanged(object sender, EventArgs e)
        {
            var searchValue = mTB_CarModel.Text;
            
            //Wenn Text der gleiche wie die Listboxselection --> Abbrechen
            var selectedIndex = mLB_Autocomplete.SelectedIndex;
            if ((selectedIndex >= 0) && (selectedIndex < mLB_Autocomplete.Items.Count))
            {
                if (mLB_Autocomplete.Items[mLB_Autocomplete.SelectedIndex].Text == searchValue)
                {
                    mLB_Autocomplete.Visible = false;       // Liste ausblenden
                    return;
                }
            }
            try
            {
                // Models are filtered by the manufacturer chosen last. This is -1 if that choice
                // had an ID that is not numeric, or if the maker was typed by hand since.
                var cars = await restAPI.GetCarsAsync(manufacturer_id, searchValue);
                if (searchValue != mTB_CarModel.Text) return;   // a reply for older text

                mLB_Autocomplete.Items.Clear();
                if (cars.Count > 0)
                {
                    foreach (var item in cars)
                    {
                        mLB_Autocomplete.Items.Add(new MaterialListBoxItem(item.name, item.id.ToString()));
                    }
                    mLB_Autocomplete.SelectedIndex = 0;          
                                                                 // spezial muss bei autocompletebox das sichtbare item gesetzt werden und nachdem die komplette Liste aufgebaut wurde
                    mLB_Autocomplete.Visible = true;        // Liste anzeigen
                }
                else
                {
                    mLB_Autocomplete.Visible = false;       // Liste ausblenden
                }
            }
            catch 
            {
                mLB_Autocomplete.Visible = false;       // Liste ausblenden
            }
    }

        private void mTB_CarModel_KeyDown(object sender, KeyEventArgs e)
        {
            mLB_Autocomplete_KeyDown(sender, e);
        }

        private void mTB_CarModel_MouseWheel(object sender, MouseEventArgs e)
        {
            mLB_Autocomplete_MouseWheel(sender, e);
        }

        private void mTB_CarModel_Click(object sender, EventArgs e)
        {
            mLB_Autocomplete_Click();
        }

        //*******************************************************************

        private void setAutocompleteLBPos()                 // Setzen der Autocomplete Position
        {
            // The list and both boxes sit in the same card, so the box's location can be used
            // directly. The list goes just below the box, as wide as the box and 200 pixels high.
            Point autocompletePos = mTB_autocomplete.Location;
            autocompletePos += new Size(0, mTB_autocomplete.Size.Height);
            mLB_Autocomplete.Location = autocompletePos;
            mLB_Autocomplete.Size = new Size(mTB_autocomplete.Size.Width, 200);
        }

        /// <summary>
        /// Up and Down move the selection within the list's bounds and scroll one step (1 for up,
        /// -1 for down). Return copies the selected item into the served box, takes the maker ID
        /// when that box is the maker box, hides the list and puts focus back in the box.
        /// </summary>
        private void mLB_Autocomplete_KeyDown(object sender, KeyEventArgs e)
        {
            int index = mLB_Autocomplete.SelectedIndex;
            if (e.KeyCode == Keys.Up)
            {
                if (index > 0)
                    mLB_Autocomplete.SelectedIndex--;
                mLB_Autocomplete.ScrollManual(1);
            }
            else if (e.KeyCode == Keys.Down)
            {
                if (index < mLB_Autocomplete.Items.Count - 1)
                    mLB_Autocomplete.SelectedIndex++;
                mLB_Autocomplete.ScrollManual(-1);
            }
            else if (e.KeyCode == Keys.Return)
            {
                if (index >= 0)
                {
                    mTB_autocomplete.Text = mLB_Autocomplete.Items[index].Text;
                    if(ReferenceEquals(mTB_autocomplete, mTB_CarMaker))
                    {
                        // A non-numeric ID leaves -1, which the model search then receives.
                        if (!int.TryParse(mLB_Autocomplete.Items[index].SecondaryText, out manufacturer_id))
                            manufacturer_id = -1;
                    }
                    mLB_Autocomplete.Visible = false;
                    SetFokusToTB();
                }
            }
        }

        /// <summary>
        /// Clicking the text box accepts the selected suggestion, but only while the list is
        /// visible.
        /// </summary>
        private void mLB_Autocomplete_Click()
        {
            if (mLB_Autocomplete.Visible)
            {
                int index = mLB_Autocomplete.SelectedIndex;
                if (index >= 0)
                {
                    mTB_autocomplete.Text = mLB_Autocomplete.Items[index].Text;
                    if (ReferenceEquals(mTB_autocomplete, mTB_CarMaker))
                    {
                        if (!int.TryParse(mLB_Autocomplete.Items[index].SecondaryText, out manufacturer_id))
                            manufacturer_id = -1;
                    }
                    mLB_Autocomplete.Visible = false;
                    SetFokusToTB();
                }
            }
        }

        /// <summary>
        /// Each wheel event moves one item, whatever the size of Delta: a negative Delta moves
        /// down, anything else moves up.
        /// </summary>
        private void mLB_Autocomplete_MouseWheel(object sender, MouseEventArgs e)
        {
            int wheelDirection = (e.Delta < 0) ? -1 : 1;

            int index = mLB_Autocomplete.SelectedIndex;
            if (wheelDirection == 1)            //up
            {
                if (index > 0)
                    mLB_Autocomplete.SelectedIndex--;
                mLB_Autocomplete.ScrollManual(1);
            }
            else if (wheelDirection == -1)          // down
            {
                if (index < mLB_Autocomplete.Items.Count - 1)
                    mLB_Autocomplete.SelectedIndex++;
                mLB_Autocomplete.ScrollManual(-1);
            }
        }

        /// <summary>
        /// Copies the newly selected item into the served box. When that raises the box's
        /// TextChanged, the handler finds the text equal to the selected item and hides the list
        /// instead of querying again.
        /// </summary>
        private void mLB_Autocomplete_SelectedIndexChanged(object sender, MaterialListBoxItem selectedItem)         // Neu Text in Auswahl setzen
        {
            mTB_autocomplete.Text = selectedItem.Text;
            if (ReferenceEquals(mTB_autocomplete, mTB_CarMaker))
            {
                if (!int.TryParse(selectedItem.SecondaryText, out manufacturer_id))
                    manufacturer_id = -1;
            }
            SetFokusToTB();
        }

        /// <summary>
        /// Puts focus back into the served box with the caret at the end. When called from another
        /// thread, it re-invokes itself on the UI thread.
        /// </summary>
        private void SetFokusToTB()
        {
            if(mTB_autocomplete.InvokeRequired)
            {
                Action safeMethod = delegate () { SetFokusToTB(); };
                mTB_autocomplete.Invoke(safeMethod);

            }else
            {
                mTB_autocomplete.Select();
                ActiveControl = mTB_autocomplete;
                mTB_autocomplete.Focus();

                mTB_autocomplete.SelectionStart = mTB_autocomplete.Text.Length;
                mTB_autocomplete.SelectionLength = 0;
            }
        }

        /// <summary>
        /// When the list hides and the served box has text, a Tab keystroke is sent 20 ms later
        /// from a pool thread, moving focus to the next control.
        /// </summary>
        private async void mLB_Autocomplete_VisibleChanged(object sender, EventArgs e)
        {
            if (mLB_Autocomplete.Visible == false && mTB_autocomplete.Text != "")
            {    // kurze Zeitverzögerung, um den Focus korrekt zu setzen
                await Task.Run(() => {
                    System.Threading.Thread.Sleep(20);

                    Console.WriteLine("Endsleep");

                    SendKeys.SendWait("\t");
                });
                
            }

        }

        #endregion

        //*******************************************************************
    }
}
