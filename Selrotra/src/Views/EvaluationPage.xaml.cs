/*
 * Runs one scan of a test strip on the connected device and lets the user send the result. Each
 * call to evaluation resets testData and the four preview bitmaps, then fetches back, front and UV
 * images from App.bravebexDevice. It crops and colour-corrects them with ImageFunctions, decodes
 * the strip ID from a QR region of the front image, and checks that ID through App.restAPI.
 * testData is filled and the OK button enabled only when a run gets through every step; the OK
 * handler then uploads the images and posts their IDs. The four SKCanvasViews share one paint
 * handler and one tap handler, each picking the bitmap field that matches the sender.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Essentials;
using XF.Material.Forms.UI.Dialogs;
using Selrotra.Universal;
using Selrotra.Resources;

namespace Selrotra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EvaluationPage : ContentPage
    {
        /// <summary>
        /// Replaced at the start of each scan and again after a successful send. The OK handler
        /// reads Minutes and the images from it, and it is only complete after a run of evaluation
        /// has finished.
        /// </summary>
        TestData testData;
        /// <summary>
        /// One bitmap per canvas view; a null field makes that canvas paint blank.
        /// </summary>
        SKBitmap bitmap_Front, bitmap_Back, bitmap_UV, bitmap_QR;

        public EvaluationPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // SendClicked raises the Clicked event, so this runs mB_EvalRetry_Click. evaluation
            // clears AutostartScan first, so coming back to the page does not start another scan
            // unless the flag is set again.
            if (MainPage.AutostartScan) mB_EvalRetry.SendClicked();  
        }

        protected override bool OnBackButtonPressed()
        {
            BackToMain();
            // Returning true suppresses the default back handling, because BackToMain navigates to
            // the home route instead.
            return true;
        }

        private async void BackToMain()
        {
            await Shell.Current.GoToAsync("//Home");
        }

        private void clearTestData()
        {
            this.testData = new TestData();
        }

        private async Task evaluation()
        {
            MainPage.AutostartScan = false;
            this.clearTestData();

            RefreshView.IsEnabled = true;
            RefreshView.IsRefreshing = true;
            this.materialLabel66.Text = Localizer.GetString("Scanning");
            panelEvaluationButton.IsVisible = false;
            panelLoading.IsVisible = true;
            mB_EvalOK.IsEnabled = false;
            mB_EvalRetry.IsEnabled = true;
            this.materialProgressBar2.Progress = 0.0;
            // Clearing each field and then invalidating makes every canvas repaint empty, so
            // images from an earlier scan do not stay visible during the new one.
            bitmap_Front = null; Front.InvalidateSurface();
            bitmap_Back = null; Back.InvalidateSurface();
            bitmap_UV = null; UV.InvalidateSurface();
            bitmap_QR = null; QRCode.InvalidateSurface();
            QRCoder_Label.Text = "QR Code";

            var t0 = DateTime.Now;
            try
            {
                // Thrown before any device call and caught by the BravebexException handler, which
                // shows the localized message.
                if (App.bravebexDevice == null) throw new BravebexException(Localizer.GetString("Not connected"));
                ImageFunctions imgf = new ImageFunctions();

                // BackImage:
                SKBitmap bck = await App.bravebexDevice.getBack();
                // The camera model is detected from the back image only, and the result is reused
                // for the front and UV rotation, so the back image must be fetched first.
                var isNewCamera = imgf.isNewCameraModel(bck);  
                imgf.OptionalImageRotation(bck, isNewCamera);
                var BackImage = imgf.windowDetection(bck);
                this.materialProgressBar2.Progress = 0.25;
                BackImage = imgf.CopyRegionToBitmap(bck, imgf.Window_880_970);
                BackImage = imgf.AWB_like_gimp(BackImage, 1);
                bitmap_Back = BackImage;
                Back.InvalidateSurface();

                // FrontImage:
                SKBitmap frt = await App.bravebexDevice.getFront();
                imgf.OptionalImageRotation(frt, isNewCamera);
                // Calibration runs on the raw front frame before the next line replaces frt with
                // the corrected bitmap.
                imgf.ColorCorrectionCalibration(frt);
                frt = imgf.ColorCorrection(frt, 0);
                var FrontImage = imgf.CopyRegionToBitmap(frt, imgf.Window_880_970);

                bitmap_Front = FrontImage;
                Front.InvalidateSurface();
                this.materialProgressBar2.Progress = 0.5;

                // QR-Image:
                var qr = imgf.CopyRegionToBitmap(frt, imgf.Window_QRCode);
                qr = imgf.AWB_like_gimp(qr, 0);
                bitmap_QR = qr;
                QRCode.InvalidateSurface();
                QRDecoder qrDecoder = new QRDecoder();
                string stripID = qrDecoder.Decode(qr);
                QRCoder_Label.Text = stripID;

                // UVImage:
                SKBitmap uv = await App.bravebexDevice.getUV();
                imgf.OptionalImageRotation(uv, isNewCamera);
                var UVImage = imgf.CopyRegionToBitmap(uv, imgf.Window_880_970);
                bitmap_UV = UVImage;
                UV.InvalidateSurface();

                this.materialProgressBar2.Progress = 0.75;

                var t1 = DateTime.Now;
                // Logs the time spent fetching and processing the images, measured before the
                // server round trip.
                Console.WriteLine(String.Format("Zeit: {0}", t1 - t0));

                // Validate QRCode on Server:
                TestStripValidationResult stripValidationResult = await App.restAPI.ValidateQRCode(stripID);
                // Either status aborts the run through BravebexException; any other result carries
                // on to fill testData.
                if (stripValidationResult.result == TestStripValidationResult.Validation.STRIP_NOT_REGISTERED) throw new BravebexException(Localizer.GetString("Test is not registered!"));
                if (stripValidationResult.result == TestStripValidationResult.Validation.ALREADY_USED) throw new BravebexException(Localizer.GetString("Test is already scanned!"));

                this.materialProgressBar2.Progress = 1.0;

                // testData is filled only here, after every step has succeeded, so an earlier
                // failure leaves it empty and mB_EvalOK stays disabled from the reset above.
                testData.FrontImage = FrontImage;
                testData.BackImage = BackImage;
                testData.UVImage = UVImage;
                testData.StripID = stripID;
                testData.isValid = true;
                testData.Minutes = stripValidationResult.Minutes;
                mB_EvalOK.IsEnabled = true;
            }
            catch (System.Net.WebException e)
            {
                // Handlers run in order, most specific first: network errors, then device or
                // validation errors, then anything else. Each handler jumps the bar to full and
                // reports the message in a snackbar and the log.
                this.materialProgressBar2.Progress = 1.0;
                await MaterialDialog.Instance.SnackbarAsync(Localizer.GetString("WIFI error") + ": " + e.Message, Localizer.GetString("OK"), 5000);
                Logger.Log("evaluation", Localizer.GetString("WIFI error") + ": " + e.Message);
            }
            catch (BravebexException e)
            {
                this.materialProgressBar2.Progress = 1.0;
                await MaterialDialog.Instance.SnackbarAsync(Localizer.GetString("BRAVEBEX error") + ": " + e.Message, Localizer.GetString("OK"), 5000);
                Logger.Log("evaluation", Localizer.GetString("BRAVEBEX error") + ": " + e.Message);
            }
            catch (Exception e)
            {
                this.materialProgressBar2.Progress = 1.0;
                await MaterialDialog.Instance.SnackbarAsync(Localizer.GetString("Error") + ": " + e.Message, Localizer.GetString("OK"), 5000);
                Logger.Log("evaluation", Localizer.GetString("Error") + ": " + e.Message);
            }

            // Reached after a successful run and after any caught error, so the buttons and the
            // refresh indicator are always restored.
            panelLoading.IsVisible = false;
            panelEvaluationButton.IsVisible = true;

            RefreshView.IsRefreshing = false;
            RefreshView.IsEnabled = false;
        }

        private async void mB_EvalRetry_Click(object sender, EventArgs e)
        {
            await evaluation();
        }

        private async void mB_EvalCancel_Click(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("//Home");
        }

        private async void mB_EvalOK_Click(object sender, EventArgs evt)
        {
            // An exposure under 120 minutes (2 hours) asks for confirmation. For example, Minutes
            // 90 shows the warning, and any answer other than Yes returns without sending.
            if (testData.Minutes < 120)
            {
                string msg = Localizer.GetString("Please allow at least 2 hours exposure time! Non-compliance can lead to inaccurate results. This makes manual evaluation necessary and delays the sending of the report.") + "\n\n"
                    + Localizer.GetString("Would you still like to send the images now?");
                var result = await MaterialDialog.Instance.ConfirmAsync(msg, Localizer.GetString("Warning"), Localizer.GetString("Yes"), Localizer.GetString("No"));
                if (result != true) return;
            }
            try
            {
                this.materialProgressBar2.Progress = 0.0;
                this.materialLabel66.Text = Localizer.GetString("Sending");
                panelEvaluationButton.IsVisible = false;
                panelLoading.IsVisible = true;
                // Uploads run one after another, and each returned ID is stored on testData; the
                // bar advances in thirds.
                testData.FrontImageID = await App.restAPI.ImageUpload(testData.FrontImage, "bmp_front.jpg");
                this.materialProgressBar2.Progress = 0.33;
                testData.BackImageID = await App.restAPI.ImageUpload(testData.BackImage, "bmp_back.jpg");
                this.materialProgressBar2.Progress = 0.66;
                testData.UVImageID = await App.restAPI.ImageUpload(testData.UVImage, "bmp_uv.jpg");
                this.materialProgressBar2.Progress = 1.0;
                // Sends the record with all three image IDs, and only after every upload has
                // succeeded.
                await App.restAPI.UploadImageIDs(testData);
                panelLoading.IsVisible = false;
                await Shell.Current.GoToAsync("//Home");
                // Cleared only after a successful send and the return home.
                clearTestData();
                await MaterialDialog.Instance.SnackbarAsync(Localizer.GetString("Data successfully transmitted"), Localizer.GetString("OK"), 2000);
                Logger.Log("mB_EvalOK_Click", "Data successfully transmitted");
            }
            catch (System.Net.WebException e)
            {
                await MaterialDialog.Instance.SnackbarAsync(Localizer.GetString("WIFI error") + ": " + e.Message, Localizer.GetString("OK"), 3000);
                Logger.Log("mB_EvalOK_Click", Localizer.GetString("WIFI error") + ": " + e.Message);
                panelEvaluationButton.IsVisible = true;
            }
            catch (BravebexException e)
            {
                await MaterialDialog.Instance.SnackbarAsync(Localizer.GetString("BRAVEBEX error") + ": " + e.Message, Localizer.GetString("OK"), 3000);
                Logger.Log("mB_EvalOK_Click", Localizer.GetString("BRAVEBEX error") + ": " + e.Message);
                panelEvaluationButton.IsVisible = true;
            }
            catch (Exception e)
            {
                await MaterialDialog.Instance.SnackbarAsync(Localizer.GetString("Error") + ": " + e.Message, Localizer.GetString("OK"), 3000);
                Logger.Log("mB_EvalOK_Click", Localizer.GetString("Error") + ": " + e.Message);
                panelEvaluationButton.IsVisible = true;
            }
            // This runs after failures too, so OK is disabled and a fresh scan through Retry is
            // needed before sending again.
            panelLoading.IsVisible = false;
            mB_EvalOK.IsEnabled = false;
            mB_EvalRetry.IsEnabled = true;

            panelEvaluationButton.IsVisible = true;
        }

		void OnCanvasViewPaintSurface(object sender, SKPaintSurfaceEventArgs args)
		{
            SKImageInfo info = args.Info;
            SKSurface surface = args.Surface;
            SKCanvas canvas = surface.Canvas;

            canvas.Clear();
            SKCanvasView canvasView = (SKCanvasView)sender;
            SKBitmap bitmap = null;

            // The sender's Id is compared with each named canvas in turn; a sender that matches
            // none leaves bitmap null and the canvas stays cleared.
            if (canvasView.Id == Front.Id) bitmap = bitmap_Front;
            else if (canvasView.Id == Back.Id) bitmap = bitmap_Back;
            else if (canvasView.Id == UV.Id) bitmap = bitmap_UV;
            else if (canvasView.Id == QRCode.Id) bitmap = bitmap_QR;

            // Stretches the whole bitmap over the whole canvas without keeping the aspect ratio.
            // For example, a 200×100 bitmap on a 400×400 canvas is scaled ×2 horizontally and ×4
            // vertically.
            if (bitmap != null) canvas.DrawBitmap(bitmap, new SKRect(0.0f, 0.0f, bitmap.Width, bitmap.Height),
                    new SKRect(0.0f, 0.0f, info.Width, info.Height), null);
        }

        public async void OnCanvasViewTapped(object sender, EventArgs args)
        {
            SKCanvasView canvasView = (SKCanvasView)sender;
            SKBitmap bitmap = null;

            if (canvasView.Id == Front.Id) bitmap = bitmap_Front;
            else if (canvasView.Id == Back.Id) bitmap = bitmap_Back;
            else if (canvasView.Id == UV.Id) bitmap = bitmap_UV;
            else if (canvasView.Id == QRCode.Id) bitmap = bitmap_QR;

            if (bitmap != null)
            {
                // Opens the tapped image in ImageViewPage without animation. Tapping an empty
                // canvas does nothing.
                await Navigation.PushAsync(new ImageViewPage(bitmap), false);
            }
        }
    }
}
