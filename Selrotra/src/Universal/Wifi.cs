using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SkiaSharp;

namespace Selrotra.Universal
{
    /// <summary>
    /// The device over Wi-Fi: HTTP on its address ("host" or "host:port"):
    /// GET /status (STATUS JSON), GET /front, /back, /uv (image file), POST /wifi (body
    /// "ssid\tpassword") and POST /wps, which answer the progress lines and OK/ERR as text.
    /// An error is HTTP 500 with the message as text.
    /// </summary>
    public class Wifi : BRAVEBEX_Device
    {
        const int RequestTimeoutMs = 15000;
        const int WifiTimeoutMs = 120000;
        const int CheckTimeoutMs = 2000;

        bool connected;

        public override string TypeName
        {
            get { return "WiFi"; }
        }

        public Wifi(string address)
        {
            connectionName = address;
        }

        public override async Task<BRAVEBEX_Status> getStatus()
        {
            var answer = await request("GET", "status", null, RequestTimeoutMs);
            return JsonConvert.DeserializeObject<BRAVEBEX_Status>(answer.Text);
        }

        public override Task<SKBitmap> getFront()
        {
            return image("front");
        }

        public override Task<SKBitmap> getBack()
        {
            return image("back");
        }

        public override Task<SKBitmap> getUV()
        {
            return image("uv");
        }

        public override Task<bool> setWifiConfig(string ssid, string pwd)
        {
            return progress("wifi", ssid + "\t" + pwd);
        }

        public override Task<bool> startWifiWPS()
        {
            return progress("wps", "");
        }

        /// <summary>
        /// HTTP keeps no link open: this asks for the status to learn whether the device answers;
        /// true when it answers again after it did not.
        /// </summary>
        public override bool Reconnect()
        {
            bool before = connected;
            try
            {
                connected = !string.IsNullOrEmpty(connectionName)
                    && HttpTransfer.Send("GET", url("status"), null, null, null, CheckTimeoutMs).Status == 200;
            }
            catch (Exception)
            {
                connected = false;
            }
            return connected && !before;
        }

        public override bool isConnected()
        {
            return connected;
        }

        public override void Stop()
        {
            // nothing held open
        }

        string url(string path)
        {
            return "http://" + connectionName + "/" + path;
        }

        async Task<HttpTransfer.Answer> request(string method, string path, string body, int timeoutMs)
        {
            if (string.IsNullOrEmpty(connectionName))
                throw new BravebexException(Localizer.GetString("Not connected"));
            HttpTransfer.Answer answer;
            try
            {
                byte[] data = body == null ? null : Encoding.UTF8.GetBytes(body);
                answer = await HttpTransfer.SendAsync(method, url(path), data, "text/plain; charset=utf-8", null, timeoutMs);
            }
            catch (WebException)
            {
                connected = false;
                throw;
            }
            connected = true;
            if (answer.Status != 200)
                throw new BravebexException(answer.Text != "" ? answer.Text : "HTTP " + answer.Status);
            return answer;
        }

        async Task<SKBitmap> image(string path)
        {
            var answer = await request("GET", path, null, RequestTimeoutMs);
            return decodeImage(answer.Body);
        }

        async Task<bool> progress(string path, string body)
        {
            var answer = await request("POST", path, body, WifiTimeoutMs);
            foreach (string line in answer.Text.Split('\n'))
            {
                bool result = progressLine(line.TrimEnd('\r'), out bool done);
                if (done)
                    return result;
            }
            throw new BravebexException(Localizer.GetString("Unexpected answer from device") + ": " + answer.Text);
        }
    }
}
