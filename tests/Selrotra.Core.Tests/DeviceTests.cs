/*
 * Tests the two device transports by playing the device's side of each protocol with canned
 * answers: Serial over a socat pseudo-terminal pair, and Wifi over an HttpListener on loopback.
 * Both tests check the parsed status id and a pixel of the shared teal PNG returned as the camera
 * image. They also check that a device error becomes a BravebexException carrying the device's
 * text, and that "#" progress lines reach the registered callback without the marker. The serial
 * playback task answers exactly one line per dictionary entry, so the client's calls must send
 * exactly those command lines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SkiaSharp;
using Selrotra.Properties;
using Selrotra.Universal;
using Xunit;

namespace Selrotra.Tests
{
    public class DeviceTests
    {
        /// <summary>
        /// Built once and returned by both fake devices; the tests compare a decoded pixel with
        /// Teal.
        /// </summary>
        static readonly byte[] Png = MakePng();

        static byte[] MakePng()
        {
            var bmp = new SKBitmap(40, 30);
            bmp.Erase(SKColors.Teal);
            return bmp.Encode(SKEncodedImageFormat.Png, 100).ToArray();
        }

        /// <summary>
        /// The device's side of the line protocol on a pseudo-terminal pair made by socat; Serial
        /// opens the other end.
        /// </summary>
        [Fact]
        public async Task SerialSpeaksTheLineProtocol()
        {
            // socat links its two ptys as symlinks in this directory, so the paths are known
            // before it starts.
            string dir = Directory.CreateTempSubdirectory("selrotra-pty").FullName;
            var socat = Process.Start("socat", $"pty,raw,echo=0,link={dir}/device pty,raw,echo=0,link={dir}/client");
            try
            {
                // socat creates the links some time after starting; this polls every 50 ms with no
                // time limit.
                while (!File.Exists($"{dir}/device") || !File.Exists($"{dir}/client"))
                    Thread.Sleep(50);
                using (var device = new SerialPort($"{dir}/device", 115200))
                {
                    device.Open();
                    // Keys are the exact command lines the client must send (ReadLine drops the
                    // "\n"); the WIFI line keeps the space in the password and uses a tab between
                    // SSID and password.
                    var answers = new Dictionary<string, byte[]>
                    {
                        { "STATUS", Encoding.ASCII.GetBytes("{\"id\":\"BRAVEBEX-0007\",\"fw_maj\":1,\"fw_min\":2}\n") },
                        { "FRONT", Concat(Encoding.ASCII.GetBytes("IMG " + Png.Length + "\n"), Png) },
                        { "BACK", Encoding.ASCII.GetBytes("ERR no back light\n") },
                        { "WIFI home\tpass word", Encoding.ASCII.GetBytes("# connecting to home\n# connected\nOK\n") },
                        { "WPS", Encoding.ASCII.GetBytes("# WPS started\nERR no access point\n") },
                    };
                    // Loops answers.Count times, so exactly five command lines are expected; a
                    // line that is not a key throws KeyNotFoundException here, which surfaces at
                    // await play.
                    var play = Task.Run(() =>
                    {
                        for (int i = 0; i < answers.Count; i++)
                        {
                            byte[] answer = answers[device.ReadLine()];
                            device.Write(answer, 0, answer.Length);
                        }
                    });

                    // Set before Serial is constructed, so it opens the client end of the pair.
                    Settings.Default.SerialPort = $"{dir}/client";
                    using (var serial = new Serial())
                    {
                        Assert.True(serial.isConnected());
                        Assert.Equal("BRAVEBEX-0007", (await serial.getStatus()).id);
                        SKBitmap front = await serial.getFront();
                        Assert.Equal(SKColors.Teal, front.GetPixel(5, 5));
                        // Expects "ERR no back light" to become an exception whose message is the
                        // text after "ERR ".
                        Assert.Equal("no back light", (await Assert.ThrowsAsync<BravebexException>(() => serial.getBack())).Message);
                        var progress = new List<string>();
                        // Registered before setWifiConfig, so the "#" lines of both following
                        // commands are collected.
                        serial.setCallback(progress.Add);
                        Assert.True(await serial.setWifiConfig("home", "pass word"));
                        Assert.False(await serial.startWifiWPS());
                        Assert.Equal(new[] { "connecting to home", "connected", "WPS started", "no access point" }, progress);
                        serial.Stop();
                        Assert.False(serial.isConnected());
                        Assert.True(serial.Reconnect());
                    }
                    // Rethrows any exception from the playback task, such as an unexpected command
                    // line.
                    await play;
                }
            }
            finally
            {
                // Killing socat first removes the ptys before the directory with their links is
                // deleted.
                socat.Kill();
                socat.WaitForExit();
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// Wifi against a small HTTP device on the loopback.
        /// </summary>
        [Fact]
        public async Task WifiSpeaksHttp()
        {
            int port = ServerFixture.FreePort();
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // Handles one request at a time; Stop makes GetContext throw HttpListenerException,
            // which ends the task.
            var serve = Task.Run(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (HttpListenerException) { return; }
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    string path = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath;
                    // The answer is chosen by method and path. POST /wifi matches only with the
                    // body "home\tpw"; every other request, GET /uv included, gets "camera
                    // broken".
                    byte[] answer = path == "GET /status" ? Encoding.ASCII.GetBytes("{\"id\":\"BRAVEBEX-0008\",\"fw_maj\":1,\"fw_min\":0}")
                        : path == "GET /front" ? Png
                        : path == "POST /wifi" && body == "home\tpw" ? Encoding.ASCII.GetBytes("# connecting\nOK\n")
                        : Encoding.ASCII.GetBytes("camera broken");
                    // Only GET /uv gets status 500; other unmatched requests return "camera
                    // broken" with 200.
                    context.Response.StatusCode = path == "GET /uv" ? 500 : 200;
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
            });

            var wifi = new Wifi($"127.0.0.1:{port}");
            Assert.True(wifi.Reconnect());
            Assert.True(wifi.isConnected());
            Assert.Equal("BRAVEBEX-0008", (await wifi.getStatus()).id);
            Assert.Equal(SKColors.Teal, (await wifi.getFront()).GetPixel(1, 1));
            // Expects the 500 response to become a BravebexException carrying the response body.
            Assert.Equal("camera broken", (await Assert.ThrowsAsync<BravebexException>(() => wifi.getUV())).Message);
            var progress = new List<string>();
            wifi.setCallback(progress.Add);
            Assert.True(await wifi.setWifiConfig("home", "pw"));
            // "# connecting" is passed on as "connecting", and the "OK" line yields true.
            Assert.Equal(new[] { "connecting" }, progress);

            listener.Stop();
            await serve;
            // With the listener stopped the request fails with WebException, after which
            // isConnected reports false.
            await Assert.ThrowsAsync<WebException>(() => wifi.getStatus());
            Assert.False(wifi.isConnected());
        }

        /// <summary>
        /// Joins the "IMG &lt;length&gt;\n" header and the PNG bytes for the FRONT answer.
        /// </summary>
        static byte[] Concat(byte[] a, byte[] b)
        {
            var all = new byte[a.Length + b.Length];
            a.CopyTo(all, 0);
            b.CopyTo(all, a.Length);
            return all;
        }
    }
}
