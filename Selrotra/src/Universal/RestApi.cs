using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SkiaSharp;

namespace Selrotra.Universal
{
    /// <summary>
    /// Client of the evaluation server. The base address is a setting (ServerAddress, from the
    /// platform file) ending in "/". Every "api/" request carries HTTP Basic authentication with
    /// the device ID and its password. JSON is read and written with Newtonsoft.Json.
    /// </summary>
    public partial class RestApi : IDisposable
    {
        const int TimeoutMs = 100000;

        /// <summary>
        /// The update the server offers (GET api/update).
        /// </summary>
        public class DownloadItem
        {
            public string Version { get; set; }
            public string Filename { get; set; }
            public string LastChangesTranslated { get; set; }
            public string SHA256 { get; set; }
        }

        string authorization;

        public RestApi(string deviceId, string password)
        {
            updateUsernamePassword(deviceId, password);
        }

        public void updateUsernamePassword(string deviceId, string password)
        {
            authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(deviceId + ":" + password));
        }

        /// <summary>
        /// Password check: true when the server accepts the device ID and password.
        /// </summary>
        public async Task<bool> GetDeviceInfo()
        {
            var answer = await send("GET", "api/device", null);
            if (answer.Status == 401)
                return false;
            check(answer);
            return true;
        }

        public async Task<TestStripValidationResult> ValidateQRCode(string stripId)
        {
            var answer = await send("GET", "api/strip/" + Uri.EscapeDataString(stripId), null);
            check(answer);
            var validation = JsonConvert.DeserializeObject<TestStripValidation>(answer.Text);
            var result = new TestStripValidationResult();
            switch (validation.status)
            {
                case "ok": result.result = TestStripValidationResult.Validation.OK; break;
                case "not_registered": result.result = TestStripValidationResult.Validation.STRIP_NOT_REGISTERED; break;
                case "registered": result.result = TestStripValidationResult.Validation.STRIP_ALREADY_REGISTERED; break;
                case "used": result.result = TestStripValidationResult.Validation.ALREADY_USED; break;
                default: result.result = TestStripValidationResult.Validation.ERROR; break;
            }
            result.Minutes = int.TryParse(validation.minutes, out int minutes) ? minutes : 0;
            return result;
        }

        /// <summary>
        /// Car makers whose name contains the text.
        /// </summary>
        public async Task<List<Manuf>> GetCarManufAsync(string text)
        {
            var answer = await send("GET", "api/car/manufacturers?name=" + Uri.EscapeDataString(text ?? ""), null);
            check(answer);
            return JsonConvert.DeserializeObject<List<Manuf>>(answer.Text);
        }

        /// <summary>
        /// Models of the maker whose name contains the text.
        /// </summary>
        public async Task<List<Car>> GetCarsAsync(int manufacturerId, string text)
        {
            var answer = await send("GET", "api/car/models?manufacturer=" + manufacturerId + "&name=" + Uri.EscapeDataString(text ?? ""), null);
            check(answer);
            return JsonConvert.DeserializeObject<List<Car>>(answer.Text);
        }

        /// <summary>
        /// Uploads the image as a JPEG file named name; returns the server's file ID.
        /// </summary>
        public async Task<int> ImageUpload(SKBitmap bmp, string name)
        {
            var imageData = new ImageData();
            imageData.filename.Add(new Value(name));
            imageData.data.Add(new Value(Convert.ToBase64String(bmp.SaveJPG())));
            var answer = await send("POST", "api/file", imageData);
            check(answer);
            var response = JsonConvert.DeserializeObject<ImageDataResponse>(answer.Text);
            if (response.fid.Count == 0)
                throw new BravebexException(Localizer.GetString("Server error") + ": " + answer.Text);
            return response.fid[0].value;
        }

        /// <summary>
        /// Attaches the three uploaded images (front, back, UV) to the strip, which makes it used.
        /// </summary>
        public async Task UploadImageIDs(TestData testData)
        {
            var body = new Dictionary<string, object>
            {
                { "images", new[]
                    {
                        new Dictionary<string, int> { { "target_id", testData.FrontImageID } },
                        new Dictionary<string, int> { { "target_id", testData.BackImageID } },
                        new Dictionary<string, int> { { "target_id", testData.UVImageID } },
                    }
                },
            };
            var answer = await send("POST", "api/strip/" + Uri.EscapeDataString(testData.StripID) + "/images", body);
            check(answer);
        }

        /// <summary>
        /// Registers the test; false when the server refuses it (strip already registered: 409,
        /// no strip ID: 400).
        /// </summary>
        public async Task<bool> RegisterBravebexTest(TestPreparation testPreparation)
        {
            var answer = await send("POST", "api/strip", testPreparation);
            if (answer.Status == 409 || answer.Status == 400)
                return false;
            check(answer);
            return true;
        }

        /// <summary>
        /// The offered update of the product for the platform, or null when none is offered or it
        /// is not newer than version.
        /// </summary>
        public async Task<DownloadItem> CheckForUpdate(string product, string extension, Version version, string platform)
        {
            var answer = await send("GET", "api/update?product=" + Uri.EscapeDataString(product) + "&extension=" + Uri.EscapeDataString(extension)
                + "&platform=" + Uri.EscapeDataString(platform), null);
            if (answer.Status == 404)
                return null;
            check(answer);
            var item = JsonConvert.DeserializeObject<DownloadItem>(answer.Text);
            return isNewer(new Version(item.Version), version) ? item : null;
        }

        /// <summary>
        /// Where the update files are downloaded from (no authentication); the file name follows.
        /// </summary>
        public string getDownloadURL()
        {
            return ServerAddress + "download/";
        }

        public void Dispose()
        {
            // Each request stands alone; nothing is held open.
        }

        /// <summary>
        /// Compares versions with missing parts counted as 0, so 1.0.0 equals 1.0.0.0.
        /// </summary>
        static bool isNewer(Version offered, Version current)
        {
            return full(offered) > full(current);
        }

        static Version full(Version v)
        {
            return new Version(v.Major, v.Minor, Math.Max(v.Build, 0), Math.Max(v.Revision, 0));
        }

        Task<HttpTransfer.Answer> send(string method, string path, object json)
        {
            byte[] body = json == null ? null : Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(json));
            return HttpTransfer.SendAsync(method, ServerAddress + path, body, "application/json", authorization, TimeoutMs);
        }

        /// <summary>
        /// Throws for any answer but 200: a refused password (401) as such, others with the status
        /// and the server's text.
        /// </summary>
        static void check(HttpTransfer.Answer answer)
        {
            if (answer.Status == 200)
                return;
            if (answer.Status == 401)
                throw new BravebexException(Localizer.GetString("Not connected! Please check password!"));
            // The server's error answers are JSON with a "message"; other text is shown as it is.
            string message = answer.Text;
            try
            {
                message = JsonConvert.DeserializeObject<TestStripValidation>(answer.Text)?.message ?? message;
            }
            catch (JsonException)
            {
            }
            throw new BravebexException(Localizer.GetString("Server error") + ": HTTP " + answer.Status + " " + message);
        }
    }
}
