/*
 * Runs the EvaluationServer build as a child process on a loopback port and points
 * Settings.Default's ServerAddress at it. The server is fed with a car list, an update list and an
 * installer file written to a temp folder. xUnit builds ServerFixture once for RestApiTests and
 * disposes it after the last test. Each test gets a fresh RestApiTests instance, and so a RestApi
 * with the right credentials, and drives it end to end.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using SkiaSharp;
using Selrotra.Properties;
using Selrotra.Universal;
using Xunit;

namespace Selrotra.Tests
{
    /// <summary>
    /// The evaluation server stand-in as a process on a free loopback port, offering update 1.1.0
    /// and the maker Audi with model A4; Settings' ServerAddress points at it.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        readonly Process server;
        /// <summary>
        /// A new GUID per fixture keeps this temp folder apart from other runs; Dispose deletes it
        /// recursively.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "selrotra-core-tests-" + Guid.NewGuid().ToString("N"));

        public ServerFixture()
        {
            Directory.CreateDirectory(folder);
            // One maker with one model, so the search test can expect exactly one hit at each
            // level.
            File.WriteAllText(Path.Combine(folder, "cars.json"), "[{\"id\":1,\"name\":\"Audi\",\"models\":[{\"id\":10,\"name\":\"A4\"}]}]");
            File.WriteAllText(Path.Combine(folder, "update.json"), "[{\"product\":\"Selrotra\",\"platform\":\"Windows, 64-bit\",\"extension\":\".exe\","
                + "\"version\":\"1.1.0\",\"filename\":\"Selrotra-1.1.0.exe\",\"changes\":\"faster\"}]");
            // The installer sits beside update.json in the folder passed as --updates.
            File.WriteAllText(Path.Combine(folder, "Selrotra-1.1.0.exe"), "installer");

            // Climbs from the test binaries' folder until a parent holds stubs; if none does,
            // GetDirectoryName ends at null and Path.Combine throws.
            string root = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs")))
                root = Path.GetDirectoryName(root);
            // built with the tests (ProjectReference), in the same configuration
            string configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
            // For a base folder such as bin/Debug/net10.0/ the parent's name is Debug, so the
            // server DLL comes from the same configuration's output.
            string dll = Path.Combine(root, "stubs", "EvaluationServer", "bin", configuration, "net10.0", "EvaluationServer.dll");
            int port = FreePort();
            server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --port {port} --device BRAVEBEX-0001 --password secret "
                + $"--cars \"{Path.Combine(folder, "cars.json")}\" --updates \"{folder}\"") { RedirectStandardOutput = true, UseShellExecute = false });
            Settings.Default["ServerAddress"] = $"http://127.0.0.1:{port}/";
            // Polls up to 100 times with 100 ms pauses, about ten seconds; the first accepted
            // connection returns from the constructor, and a refused one throws SocketException
            // and waits.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new Exception("evaluation server did not start");
        }

        public static int FreePort()
        {
            // Binding to port 0 makes the OS assign a free port; the listener is stopped so the
            // server process can bind that number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // The server is stopped and awaited before its input folder is deleted.
            server.Kill();
            server.WaitForExit();
            Directory.Delete(folder, true);
        }
    }

    public class RestApiTests : IClassFixture<ServerFixture>
    {
        readonly RestApi api = new RestApi("BRAVEBEX-0001", "secret");

        public RestApiTests(ServerFixture server)
        {
        }

        [Fact]
        public async Task PasswordCheckFollowsTheCredentials()
        {
            // The same instance switches to a wrong password; GetDeviceInfo then reports false,
            // and ValidateQRCode must throw instead of returning a result.
            Assert.True(await api.GetDeviceInfo());
            api.updateUsernamePassword("BRAVEBEX-0001", "wrong");
            Assert.False(await api.GetDeviceInfo());
            await Assert.ThrowsAsync<BravebexException>(() => api.ValidateQRCode("BX-1"));
        }

        [Fact]
        public async Task StripGoesFromNotRegisteredToRegisteredToUsed()
        {
            // Eight random hex digits give a strip the server has not seen, so the first
            // validation finds it unregistered.
            string strip = "BX-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Equal(TestStripValidationResult.Validation.STRIP_NOT_REGISTERED, (await api.ValidateQRCode(strip)).result);

            // Started 3 × 3600 = 10800 s ago, which the server reports back as 180 minutes.
            var preparation = new TestPreparation { lang = "en", type = "mc_engine_oil", starttime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 3 * 3600 };
            preparation.test_strip_id["value"] = strip;
            Assert.True(await api.RegisterBravebexTest(preparation));
            // Registering the same preparation a second time must fail.
            Assert.False(await api.RegisterBravebexTest(preparation));

            var registered = await api.ValidateQRCode(strip);
            Assert.Equal(TestStripValidationResult.Validation.STRIP_ALREADY_REGISTERED, registered.result);
            Assert.Equal(180, registered.Minutes);

            // A 64 × 48 orange bitmap is uploaded three times, and each upload must return its own
            // ID.
            var image = new SKBitmap(64, 48);
            image.Erase(SKColors.Orange);
            var testData = new TestData { StripID = strip };
            testData.FrontImageID = await api.ImageUpload(image, "bmp_front.jpg");
            testData.BackImageID = await api.ImageUpload(image, "bmp_back.jpg");
            testData.UVImageID = await api.ImageUpload(image, "bmp_uv.jpg");
            Assert.NotEqual(testData.FrontImageID, testData.BackImageID);
            await api.UploadImageIDs(testData);

            Assert.Equal(TestStripValidationResult.Validation.ALREADY_USED, (await api.ValidateQRCode(strip)).result);
            // Once the strip is used, sending its image IDs again throws.
            await Assert.ThrowsAsync<BravebexException>(() => api.UploadImageIDs(testData));
        }

        [Fact]
        public async Task UpdateIsOfferedOnlyWhenNewer()
        {
            var item = await api.CheckForUpdate("Selrotra", ".exe", new Version("1.0.0"), "Windows, 64-bit");
            Assert.Equal("1.1.0", item.Version);
            Assert.Equal("Selrotra-1.1.0.exe", item.Filename);
            // 64 characters is the hex form of a 32-byte SHA-256 digest.
            Assert.Equal(64, item.SHA256.Length);
            // The same version written with four parts must get no offer, and an .apk request for
            // Android matches no entry.
            Assert.Null(await api.CheckForUpdate("Selrotra", ".exe", new Version("1.1.0.0"), "Windows, 64-bit"));
            Assert.Null(await api.CheckForUpdate("Selrotra", ".apk", new Version("1.0.0"), "Android"));
            Assert.Equal(Settings.Default.ServerAddress + "download/", api.getDownloadURL());
        }

        [Fact]
        public async Task CarMakersAndModelsAreSearchedByText()
        {
            // The lower-case query au must find Audi, and the maker's id then scopes the model
            // search.
            var makers = await api.GetCarManufAsync("au");
            Assert.Equal("Audi", Assert.Single(makers).name);
            var models = await api.GetCarsAsync(makers[0].id, "a");
            Assert.Equal("A4", Assert.Single(models).name);
        }
    }
}
