/*
 * Lets the user register a test strip against a vehicle: it reads the strip's QR code from the
 * connected device's front image, checks the code with the server, then sends the strip together
 * with the vehicle data entered on the page. ScanQRCode stores a strip ID in the view model only
 * after the server accepts it, and mB_SendData_Click refuses to send while that ID is empty. The
 * send handler builds a TestPreparation from the view model and the raw text fields, converting
 * units where the stored settings say so. UpdateLayout rebuilds the grid when the orientation
 * changes, and the QR crop kept in bitmap_QR is drawn on a canvas and can be opened full size.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using XF.Material.Forms.UI;
using XF.Material.Forms.UI.Dialogs;

using Selrotra.Universal;
using Selrotra.ViewModels;
using Xamarin.Essentials;

namespace Selrotra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterTestPage : ContentPage
    {
        List<Manuf> manufacturers;

        /// <summary>
        /// Latest processed QR crop. The canvas draws it and a tap opens it, and each scan pass
        /// disposes the old bitmap before replacing it.
        /// </summary>
        SKBitmap bitmap_QR;

        RegisterTestViewModel registerTestViewModel;
        /// <summary>
        /// When true, the next test-type change shows the matching panels without starting a scan,
        /// then the flag resets.
        /// </summary>
        bool skipScan;

        int manufacturer_id = -1;

        /// <summary>
        /// Replaced with a fresh instance on every send, so no field from an earlier attempt
        /// carries over.
        /// </summary>
        Selrotra.Universal.TestPreparation testPreparation = new Selrotra.Universal.TestPreparation();

        /// <summary>
        /// Starts as Landscape, so the constructor's UpdateLayout only rebuilds the grid when the
        /// device is not in landscape at that moment.
        /// </summary>
        private DeviceOrientation lastOrientation = DeviceOrientation.Landscape;


        FieldMarker AutocompleteField;

        public RegisterTestPage()
        {
            InitializeComponent();
            // The item template is set before UpdateLayout runs, so it is in place whatever layout
            // is chosen.
            mLB_Autocomplete.ItemTemplate = CreateAutocompleteItemTemplate();

            UpdateLayout();

            registerTestViewModel = new RegisterTestViewModel();
            BindingContext = registerTestViewModel;
            
            // the RegisterTestPage will subscribe to the "SetUnits" message
            MessagingCenter.Subscribe<object, string>(this, "SetUnits", (sender, arg) =>
            {
                registerTestViewModel.updateUnits();
            });

        }
        protected override bool OnBackButtonPressed()
        {
            // The back press returns to the absolute "//Home" route instead of popping the
            // navigation stack.
            BackToMain();
            // Returning true consumes the press, so the platform's default back handling does not
            // also run.
            return true;
        }

        private async void BackToMain()
        {
            await Shell.Current.GoToAsync("//Home");
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            UpdateLayout();
        }

        /// <summary>
        /// Rebuilds the grid only when the orientation differs from the last one handled, so
        /// repeated size changes in one orientation leave the grid alone.
        /// </summary>
        private void UpdateLayout()
        {
            DeviceOrientation currentOrientation = Xamarin.Forms.Device.Info.CurrentOrientation;

            if (currentOrientation != lastOrientation)
            {
                lastOrientation = currentOrientation;

                // Definitions and children are cleared first so each view is added exactly once,
                // in its new cell.
                grid.RowDefinitions.Clear();
                grid.ColumnDefinitions.Clear();
                grid.Children.Clear();



                if (lastOrientation == DeviceOrientation.Landscape)
                {
                    // Four star columns share the width 25:8:25:13. For example, the first column
                    // gets 25/71 of the grid.
                    grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(25, GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(8, GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(25, GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(13, GridUnitType.Star) });


                    // The five-argument Add takes left, right, top and bottom bounds, so a span
                    // such as 1 to 4 covers columns 1 to 3. The three-argument Add places a view
                    // in one column and row.
                    grid.Children.Add(mTB_LicensePlate, 0, 1, 0, 1);
                    grid.Children.Add(mTB_CarMaker, 0, 1);                    
                    grid.Children.Add(mTB_Year, 1, 1);
                    grid.Children.Add(mTB_CarModel, 2, 1);
                    grid.Children.Add(Frame_Power, 3, 1);

                    grid.Children.Add(Frame_km, 0, 2);
                    // The oil panel and the transmission frame overlap each other. The test-type
                    // handler never makes both visible, so only one is seen.
                    grid.Children.Add(panel_OilKM, 1, 4, 2, 3);
                    grid.Children.Add(mCB_TransmissionType_Frame, 1, 3, 2, 3);

                    grid.Children.Add(Frame_Lang, 0, 1, 3, 4);

                    grid.Children.Add(mTB_EMail, 0, 1, 4, 5);

                    grid.Children.Add(mB_SendData, 0, 5);
                    grid.Children.Add(Frame_Retry, 1, 4, 5, 6);
                }
                else // assuming portrait
                {
                    // Portrait uses two star columns in a 2:1 ratio and auto-height rows that size
                    // to their content.
                    grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(50, GridUnitType.Star) });
                    grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(25, GridUnitType.Star) });
    
                    for (int i = 0; i < 8; i++)
                    {
                        grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Auto) });
                    }


                    grid.Children.Add(mTB_LicensePlate, 0, 0);
                    grid.Children.Add(mTB_CarMaker, 0, 1);
                    grid.Children.Add(mTB_Year, 1, 1);
                    grid.Children.Add(mTB_CarModel, 0, 2);
                    grid.Children.Add(Frame_Power, 1, 2);
                    grid.Children.Add(Frame_km, 0, 3);

                    grid.Children.Add(panel_OilKM, 0, 2, 4, 5);
                    // This shares row 4 with the oil panel, which works for the same reason as in
                    // landscape: the two are never visible together.
                    grid.Children.Add(mCB_TransmissionType_Frame, 0, 2, 4, 5);

                    grid.Children.Add(Frame_Lang, 0, 2, 5, 6);

                    grid.Children.Add(mTB_EMail, 0, 2, 6, 7);

                    grid.Children.Add(mB_SendData, 0, 7);
                    grid.Children.Add(Frame_Retry, 0, 2, 8, 9);



                }


            }
        }


        /// <summary>
        /// Resets the view model and the QR label and hides the register card. skipScan is set so
        /// the next test-type change does not trigger a scan.
        /// </summary>
        private void clearRegistrationForm()
        {
            skipScan = true;
            registerTestViewModel.clearViewModel();
            ml_QrCode.Text = "";
            mCard_Register.IsVisible = false;
        }

        /// <summary>
        /// Index 0 and 1 use the oil panel and 2 the transmission type; every other index hides
        /// both. This index order matches the one mB_SendData_Click uses for the test type.
        /// </summary>
        private async void mCB_TypeOfTest_SelectedIndexChanged(object sender, EventArgs e)
        {
            mCard_Register.IsVisible = true;

            switch (mCB_TypeOfTest.SelectedIndex)
            {
                case 0:
                case 1:
                    panel_OilKM.IsVisible = true;
                    mCB_TransmissionType_Frame.IsVisible = false;

                    break;
                case 2:
                    panel_OilKM.IsVisible = false;
                    mCB_TransmissionType_Frame.IsVisible = true;

                    break;
                case 3:
                case 4:
                default:
                    panel_OilKM.IsVisible = false;
                    mCB_TransmissionType_Frame.IsVisible = false;
                    break;
            }

            // A scan follows the change unless skipScan is set. The flag is cleared afterwards
            // either way, so later changes scan again.
            if (!skipScan)
            {
                await ScanQRCode();
            }
            skipScan = false;
        }



        private async void mB_RetryQRCode_Click(object sender, EventArgs e)
        {
            await ScanQRCode();
        }

        /// <summary>
        /// Returns true only when a code was decoded and the server accepted it. Every caught
        /// failure shows the retry button and a red message and returns false.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> ScanQRCode()
        {
            mB_RetryQRCode.IsVisible = false;
            ml_QrCode.Text = Localizer.GetString("Scanning...");
            ml_QrCode.TextColor = Color.DarkGray;
            pictureBoxQR.IsVisible = false;
            // Until this scan succeeds, no strip is there to register.
            registerTestViewModel.TestStripID = "";
            try
            {
                // With no device connected, the BravebexException handler below reports the error.
                if (App.bravebexDevice == null)
                {
                    throw new BravebexException(Localizer.GetString("Not connected"));
                }

                ImageFunctions imgf = new ImageFunctions();

                using SKBitmap bitmap_Front = await App.bravebexDevice.getFront();

                String stripID = "";

                // Two decode passes. If the first fails, the front image is rotated and the second
                // pass crops it again. If the second fails, the QR picture is shown and the
                // exception is rethrown to the outer handlers.
                for (int i = 0; i < 2; i++)
                {
                    // The crop from the previous pass, or from an earlier scan, is disposed here
                    // because the field is about to be replaced.
                    bitmap_QR?.Dispose();
                    using SKBitmap crop = imgf.CopyRegionToBitmap(bitmap_Front, new System.Drawing.Rectangle(0, 600, 800, 600));
                    // The white-balanced crop is stored in the field, so the canvas can show the
                    // image the decoder actually read.
                    bitmap_QR = imgf.AWB_like_gimp(crop, 1);

                    try
                    {
                        QRDecoder qrDecoder = new QRDecoder();
                        stripID = qrDecoder.Decode(bitmap_QR);

                    } catch (BravebexException ex)
                    {
                        if (i == 0)
                        {
                            imgf.OptionalImageRotation(bitmap_Front, true);
                            continue;
                        }
                
                        pictureBoxQR.IsVisible = true;
                        registerTestViewModel.TestStripID = "";

                        throw ex;
                    }
                }


                // The decoded ID is checked with the server before it is stored, so TestStripID
                // stays empty when the strip is already registered or already used.
                TestStripValidationResult stripValidationResult = await App.restAPI.ValidateQRCode(stripID);

                // Only these two results are rejected. Any other result is accepted and the ID is
                // stored.
                if(stripValidationResult.result == TestStripValidationResult.Validation.STRIP_ALREADY_REGISTERED)
                {
                    throw new BravebexException(Localizer.GetString("Test is already registered"));
                }
                else if (stripValidationResult.result == TestStripValidationResult.Validation.ALREADY_USED)
                {
                    throw new BravebexException(Localizer.GetString("Test is already used"));
                }
                ml_QrCode.Text = Localizer.GetString("QR Code:") + " " + stripID;
                ml_QrCode.TextColor = Color.DarkGray;

                registerTestViewModel.TestStripID = stripID;
                return true;
                
            }
            catch (System.Net.WebException ex)
            {
                // All three handlers do the same things: show the retry button, put the message in
                // red on the label, show a five-second snackbar and log the error. They differ
                // only in the prefix.
                mB_RetryQRCode.IsVisible = true;
                ml_QrCode.Text = ex.Message;
                ml_QrCode.TextColor = Color.Red;
                await MaterialDialog.Instance.SnackbarAsync(Localizer.GetString("WIFI error") + ": " + ex.Message, Localizer.GetString("OK"), 5000);

                Logger.Log("evaluation", Localizer.GetString("WIFI error") + ": " + ex.Message);
            }
            catch (BravebexException ex)
            {
                mB_RetryQRCode.IsVisible = true;
                ml_QrCode.Text = ex.Message;
                ml_QrCode.TextColor = Color.Red;
                await MaterialDialog.Instance.SnackbarAsync(Localizer.GetString("BRAVEBEX error") + ": " + ex.Message, Localizer.GetString("OK"), 5000);

                Logger.Log("evaluation", Localizer.GetString("BRAVEBEX error") + ": " + ex.Message);

            }
            catch (Exception ex)
            {
                mB_RetryQRCode.IsVisible = true;
                ml_QrCode.Text = ex.Message;
                ml_QrCode.TextColor = Color.Red;
                await MaterialDialog.Instance.SnackbarAsync(Localizer.GetString("Error") + ": " + ex.Message, Localizer.GetString("OK"), 5000);


                Logger.Log("evaluation", Localizer.GetString("Error") + ": " + ex.Message);

                // The inner exception's message is logged when there is one, otherwise a fixed
                // marker line is logged.
                if(ex.InnerException != null)
                {
                    Logger.Log("evaluation", Localizer.GetString("Error") + ": " + ex.InnerException.Message);
                } else
                {
                    Logger.Log("evaluation", "ohne InnerException");

                }
            }

            return false;
        }

        private async void mB_SendData_Click(object sender, EventArgs evt)
        {
            // The ID is set only by a scan the server accepted, so an empty ID means there was no
            // valid scan.
            if(registerTestViewModel.TestStripID == "")
            {
                await MaterialDialog.Instance.AlertAsync(Localizer.GetString("Please check the QR Code"),Localizer.GetString("Error"));
                return;
            }

            testPreparation = new Selrotra.Universal.TestPreparation();

            // Maps the test-type index to the server type. Indexes 0 and 1 share one type and
            // differ only in the fuel value. An index outside 0–4 leaves the type unset.
            switch (registerTestViewModel.TypeOfTest)
            {
                case 0:
                    testPreparation.type = "mc_engine_oil";
                    testPreparation.field_car_fuel = new Dictionary<string, string>();
                    testPreparation.field_car_fuel.Add("value", "gasoline");
                    break;
                case 1:
                    testPreparation.type = "mc_engine_oil";
                    testPreparation.field_car_fuel = new Dictionary<string, string>();
                    testPreparation.field_car_fuel.Add("value", "diesel");
                    break;
                case 2:
                    testPreparation.type = "fca_transmission_oil";
                    break;
                case 3:
                    testPreparation.type = "fca_power_steering_fluid";
                    break;
                case 4:
                    testPreparation.type = "fca_brake_fluid";
                    break;
            }

            testPreparation.test_strip_id = new Dictionary<string, string>();
            testPreparation.test_strip_id.Add("value", registerTestViewModel.TestStripID);

            testPreparation.field_car_mark = new Dictionary<string, string>();
            testPreparation.field_car_mark.Add("value", registerTestViewModel.LicensePlate);
            
            testPreparation.field_car_manufacturer = new Dictionary<string, string>();
            testPreparation.field_car_manufacturer.Add("value", registerTestViewModel.CarMaker);

            // Year is sent only when it is not empty. Power and mileage, by contrast, are always
            // sent, with "0" as the fallback.
            if (registerTestViewModel.Year != "")
            {
                testPreparation.field_car_yearofmanufacture = new Dictionary<string, string>();
                testPreparation.field_car_yearofmanufacture.Add("value", registerTestViewModel.Year);
            }


            testPreparation.field_car_model = new Dictionary<string, string>();
            testPreparation.field_car_model.Add("value", registerTestViewModel.CarModel);

            double power_eingabe;
            // The power field is parsed directly. Empty or invalid text is sent as "0".
            if (checkNumber(mTB_Power, out power_eingabe))
            {
                if (BravebexProperty.RegisterHP)
                {
                    // When the setting is on, horsepower is converted to kilowatts. For example,
                    // 150 × 0.735499 = 110.32, and "N0" formats this as "110".
                    power_eingabe = power_eingabe * 0.735499;
                }
                testPreparation.field_car_power = new Dictionary<string, string>();
                // "N0" rounds to a whole number and adds the current culture's group separators.
                // For example, 12000 becomes "12,000" in an English culture.
                testPreparation.field_car_power.Add("value", power_eingabe.ToString("N0"));
            } else
            {
                testPreparation.field_car_power = new Dictionary<string, string>();
                testPreparation.field_car_power.Add("value", "0");
            }


            double mileage_eingabe;
            if (checkNumber(mTB_km, out mileage_eingabe))
            {
                if (BravebexProperty.RegisterMiles)
                {
                    // When the setting is on, miles are converted to kilometres. For example, 100
                    // miles gives 160.934, which is sent as "161".
                    mileage_eingabe = mileage_eingabe * 1.60934;
                }
                testPreparation.field_car_mileage = new Dictionary<string, string>();
                testPreparation.field_car_mileage.Add("value", mileage_eingabe.ToString("N0"));
            } else
            {
                testPreparation.field_car_mileage = new Dictionary<string, string>();
                testPreparation.field_car_mileage.Add("value", "0");
            }
            
            // Mileage since the oil change is sent only for the two oil tests. Unlike total
            // mileage, it is left out entirely when the text is empty or invalid.
            if (registerTestViewModel.TypeOfTest == 0 || registerTestViewModel.TypeOfTest == 1)
            {
                double miliage_eingabe;
                if (checkNumber(mTB_OilDrivenKm, out miliage_eingabe))
                {
                    if (BravebexProperty.RegisterMiles)
                    {
                        miliage_eingabe = miliage_eingabe * 1.60934;
                    }
                    testPreparation.field_car_mileagesinceoilchange = new Dictionary<string, string>();
                    testPreparation.field_car_mileagesinceoilchange.Add("value", miliage_eingabe.ToString("N0"));

                }
            } else if (registerTestViewModel.TypeOfTest == 2)
            {
                // When no transmission type is selected, the index is -1 and no transmission field
                // is sent.
                switch (mCB_TransmissionType.SelectedIndex)
                {
                    case 0:
                        testPreparation.field_car_transmission_type = new Dictionary<string, string>();
                        testPreparation.field_car_transmission_type.Add("value", "manual");
                        break;
                    case 1:
                        testPreparation.field_car_transmission_type = new Dictionary<string, string>();
                        testPreparation.field_car_transmission_type.Add("value", "automatic");
                        break;
                    case 2:
                        testPreparation.field_car_transmission_type = new Dictionary<string, string>();
                        testPreparation.field_car_transmission_type.Add("value", "cvt");
                        break;
                    default:
                        break;
                }
            }

            // An out-of-range language index is reset to 1, so the LANG lookup below cannot go out
            // of bounds. The chosen code is also saved as the stored default.
            if (registerTestViewModel.Language < 0 || registerTestViewModel.Language >= RegisterTestViewModel.LANG.Length)
            {
                registerTestViewModel.Language = 1;
            }
            testPreparation.lang = RegisterTestViewModel.LANG[registerTestViewModel.Language];
            BravebexProperty.RegisterLang = testPreparation.lang;
            
            testPreparation.customer_mail = new Dictionary<string, string>();
            testPreparation.customer_mail.Add("value", registerTestViewModel.EMail);

            // Adds StartTime to midnight of StartDate. The cast to DateTimeOffset uses the local
            // offset unless the DateTime is UTC, and the result is sent as Unix seconds.
            var testDate = registerTestViewModel.StartDate.Date + registerTestViewModel.StartTime;
            testPreparation.starttime = ((DateTimeOffset)testDate).ToUnixTimeSeconds();

            try
            {
                // Only a true result clears the form and returns home. A false result or an
                // exception leaves the entered data in place so the user can resend.
                if (await App.restAPI.RegisterBravebexTest(testPreparation))
                {
                    await MaterialDialog.Instance.AlertAsync(Localizer.GetString("Test registered successfuly!"), Localizer.GetString("Success"));
                    clearRegistrationForm();
                    BackToMain();
                }
                else {
                    await MaterialDialog.Instance.AlertAsync(Localizer.GetString("Test not registered!"), Localizer.GetString("Error"));
                }
            }
            catch (System.Net.WebException ex)
            {
                await MaterialDialog.Instance.SnackbarAsync(Localizer.GetString("WIFI error") + ": " + ex.Message, Localizer.GetString("OK"), 5000);
                Logger.Log("evaluation", Localizer.GetString("WIFI error") + ": " + ex.Message);
            }
            catch (BravebexException ex)
            {
                await MaterialDialog.Instance.SnackbarAsync(Localizer.GetString("BRAVEBEX error") + ": " + ex.Message, Localizer.GetString("OK"), 5000);
                Logger.Log("evaluation", Localizer.GetString("BRAVEBEX error") + ": " + ex.Message);
            }
            catch (Exception ex)
            {
                await MaterialDialog.Instance.SnackbarAsync(Localizer.GetString("Error") + ": " + ex.Message, Localizer.GetString("OK"), 5000);
                Logger.Log("evaluation", Localizer.GetString("Error") + ": " + ex.Message);
            }

        }

        void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
        {
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            // The canvas is cleared on every paint, so it stays blank until a scan has produced a
            // bitmap.
            canvas.Clear();

            SKCanvasView canvasView = (SKCanvasView)sender;


            if (bitmap_QR != null)
            {
                // The whole bitmap is stretched to the full canvas size, without keeping its
                // aspect ratio.
                canvas.DrawBitmap(bitmap_QR,
                    new SKRect(0, 0, bitmap_QR.Width, bitmap_QR.Height),
                    new SKRect(0, 0, info.Width, info.Height));
            }

        }

        public async void OnCanvasViewTapped(object sender, EventArgs args)
        {
            SKCanvasView canvasView = (SKCanvasView)sender;
            if (bitmap_QR != null)
            {
                // Opens the current crop on a new page, without animation.
                await Navigation.PushAsync(new ImageViewPage(bitmap_QR), false);
            }
        }

        /// <summary>
        /// Returns true only for a non-negative number that parses in the current culture. Empty
        /// text returns false and clears the error. Parse failures and negative values set the
        /// error text and return false. value is 0 whenever the result is false.
        /// </summary>
        private bool checkNumber(MaterialTextField tb, out double value)
        {
            // value starts at 0 so every false return leaves it at zero.
            string entry = tb.Text.Trim();
            value = 0;
            try
            {
                if (entry != "")
                {
                    double number = Convert.ToDouble(entry);
                    if (number < 0)
                        throw new Exception();
                    value = number;
                }
                else {
                    tb.HasError = false;
                    return false;
                }
                tb.HasError = false;
                return true;
            }
            catch
            {
                tb.ErrorText = Localizer.GetString("Check number");
                tb.HasError = true;
            }
            return false;

        }

        private void mTB_Power_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The parsed value is not used; the call only updates the field's error state before
            // the form is validated.
            checkNumber(mTB_Power, out double value);
            FormValidation();

        }

        /// <summary>
        /// Writes the total kilometres in mTB_km minus the value in read to write. For example, a
        /// total of 120000 and a read of 95000 give "25,000" in an English culture.
        /// </summary>
        private void CheckKm(MaterialTextField read, MaterialTextField write)
        {
            if (checkNumber(mTB_km, out double km_total))
            {
                if (read.Text != "")
                {
                    // When read does not parse, checkNumber has already flagged it, and write
                    // keeps its previous text.
                    if (checkNumber(read, out double km_read))
                    {
                        double diff = km_total - km_read;
                        // A negative difference means the read value is larger than the total. In
                        // that case write is emptied and read is flagged.
                        if (diff >= 0)
                        {
                            write.Text = string.Format("{0:n0}", diff);
                            write.HasError = false;
                            read.HasError = false;
                        } else
                        {
                            write.Text = "";
                            read.ErrorText = Localizer.GetString("Check number");
                            read.HasError = true;
                        }
                    }
                } else {
                    write.Text = "";
                }
            } else
            {
                // When the total is empty or invalid, both the read and write fields are emptied,
                // so no difference is left standing.
                read.Text = "";
                write.Text = "";
            }

        }
    }
}
