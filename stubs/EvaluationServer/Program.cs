// Stands in for the evaluation server: answers the REST requests RestApi makes (accounts, test strips,
// image uploads, car makers and models, the offered update and its download) on 127.0.0.1, state in memory.
// Start: EvaluationServer --port <n> --device <id> --password <pwd> [--cars <cars.json>] [--updates <folder>]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace EvaluationServer
{
    class Strip
    {
        public string Preparation;      // the TestPreparation JSON as registered
        public long StartTime;          // unix seconds
        public bool Used;
        public List<int> Images = new List<int>();
    }

    class UploadedFile
    {
        public string Name;
        public byte[] Data;
    }

    static class Program
    {
        static string deviceId;
        static string password;
        static string carsFile;
        static string updateFolder;

        static readonly object sync = new object();
        static readonly Dictionary<string, Strip> strips = new Dictionary<string, Strip>();
        static readonly Dictionary<int, UploadedFile> files = new Dictionary<int, UploadedFile>();
        static int lastFileId = 0;

        static int Main(string[] args)
        {
            string port = Arg(args, "--port");
            deviceId = Arg(args, "--device");
            password = Arg(args, "--password");
            carsFile = Arg(args, "--cars");
            updateFolder = Arg(args, "--updates");
            if (port == null || deviceId == null || password == null)
            {
                Console.Error.WriteLine("usage: EvaluationServer --port <n> --device <id> --password <pwd> [--cars <cars.json>] [--updates <folder>]");
                return 2;
            }

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("EvaluationServer listening on http://127.0.0.1:" + port + "/");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                Task.Run(() => Handle(context));
            }
        }

        static string Arg(string[] args, string name)
        {
            int i = Array.IndexOf(args, name);
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
        }

        static void Handle(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            try
            {
                string[] path = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
                if (path[0] == "api")
                {
                    if (!Authorized(request))
                    {
                        response.AddHeader("WWW-Authenticate", "Basic realm=\"evaluation\"");
                        Send(response, 401, new { status = "error", message = "wrong device id or password" });
                    }
                    else
                    {
                        Api(request, response, path);
                    }
                }
                else if (request.HttpMethod == "GET" && path.Length == 2 && path[0] == "download")
                {
                    Download(response, path[1]);
                }
                else
                {
                    Send(response, 404, new { status = "error", message = "not found" });
                }
                Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " -> " + response.StatusCode);
            }
            catch (Exception ex)
            {
                Console.WriteLine(request.HttpMethod + " " + request.Url.PathAndQuery + " failed: " + ex.Message);
                try
                {
                    Send(response, 500, new { status = "error", message = ex.Message });
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                response.Close();
            }
        }

        static bool Authorized(HttpListenerRequest request)
        {
            string header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return false;
            try
            {
                string pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
                return pair == deviceId + ":" + password;
            }
            catch (FormatException)
            {
                return false;
            }
        }

        static void Api(HttpListenerRequest request, HttpListenerResponse response, string[] path)
        {
            string method = request.HttpMethod;
            string route = string.Join("/", path.Skip(1).Take(2));

            if (method == "GET" && path.Length == 2 && path[1] == "device")
            {
                Send(response, 200, new { id = deviceId });
            }
            else if (method == "GET" && path.Length >= 2 && path.Length <= 3 && path[1] == "strip")
            {
                ValidateStrip(response, path.Length == 3 ? path[2] : "");
            }
            else if (method == "POST" && path.Length == 2 && path[1] == "strip")
            {
                RegisterStrip(response, ReadJson(request));
            }
            else if (method == "POST" && path.Length == 4 && path[1] == "strip" && path[3] == "images")
            {
                StripImages(response, path[2], ReadJson(request));
            }
            else if (method == "POST" && path.Length == 2 && path[1] == "file")
            {
                UploadFile(response, ReadJson(request));
            }
            else if (method == "GET" && route == "car/manufacturers" && path.Length == 3)
            {
                string name = request.QueryString["name"] ?? "";
                Send(response, 200, LoadCars()
                    .Where(m => Contains((string)m["name"], name))
                    .Select(m => new { id = (int)m["id"], name = (string)m["name"] }));
            }
            else if (method == "GET" && route == "car/models" && path.Length == 3)
            {
                string name = request.QueryString["name"] ?? "";
                if (!int.TryParse(request.QueryString["manufacturer"], out int manufacturer))
                {
                    Send(response, 400, new { status = "error", message = "manufacturer id missing" });
                    return;
                }
                JsonNode maker = LoadCars().FirstOrDefault(m => (int)m["id"] == manufacturer);
                var models = maker?["models"]?.AsArray() ?? new JsonArray();
                Send(response, 200, models
                    .Where(m => Contains((string)m["name"], name))
                    .Select(m => new { id = (int)m["id"], name = (string)m["name"] }));
            }
            else if (method == "GET" && path.Length == 2 && path[1] == "update")
            {
                OfferUpdate(response, request.QueryString["product"], request.QueryString["extension"], request.QueryString["platform"]);
            }
            else
            {
                Send(response, 404, new { status = "error", message = "not found" });
            }
        }

        static bool OddStripId(string id)
        {
            return string.IsNullOrWhiteSpace(id) || id.Any(char.IsControl);
        }

        static void ValidateStrip(HttpListenerResponse response, string id)
        {
            if (OddStripId(id))
            {
                Send(response, 200, new { status = "error", message = "invalid test strip id", minutes = "0" });
                return;
            }
            lock (sync)
            {
                if (!strips.TryGetValue(id, out Strip strip))
                {
                    Send(response, 200, new { status = "not_registered", message = "test strip is not registered", minutes = "0" });
                    return;
                }
                long minutes = (DateTimeOffset.UtcNow.ToUnixTimeSeconds() - strip.StartTime) / 60;
                if (strip.Used)
                    Send(response, 200, new { status = "used", message = "test strip is already used", minutes = minutes.ToString() });
                else
                    Send(response, 200, new { status = "registered", message = "test strip is registered", minutes = minutes.ToString() });
            }
        }

        static void RegisterStrip(HttpListenerResponse response, JsonNode body)
        {
            string id = Text(body?["test_strip_id"]?["value"]);
            if (OddStripId(id) || !(body["starttime"] is JsonValue start) || !start.TryGetValue(out long startTime))
            {
                Send(response, 400, new { status = "error", message = "test_strip_id or starttime missing" });
                return;
            }
            lock (sync)
            {
                if (strips.ContainsKey(id))
                {
                    Send(response, 409, new { status = "error", message = "test strip is already registered" });
                    return;
                }
                strips[id] = new Strip { Preparation = body.ToJsonString(), StartTime = startTime };
            }
            Send(response, 200, new { status = "ok" });
        }

        static void StripImages(HttpListenerResponse response, string id, JsonNode body)
        {
            JsonArray images = body?["images"] as JsonArray;
            lock (sync)
            {
                if (!strips.TryGetValue(id, out Strip strip))
                {
                    Send(response, 404, new { status = "error", message = "test strip is not registered" });
                    return;
                }
                if (strip.Used)
                {
                    Send(response, 409, new { status = "error", message = "test strip is already used" });
                    return;
                }
                var ids = new List<int>();
                foreach (JsonNode image in images ?? new JsonArray())
                {
                    if (!(image?["target_id"] is JsonValue target) || !target.TryGetValue(out int fileId) || !files.ContainsKey(fileId))
                    {
                        Send(response, 400, new { status = "error", message = "image is not an uploaded file" });
                        return;
                    }
                    ids.Add(fileId);
                }
                if (ids.Count == 0)
                {
                    Send(response, 400, new { status = "error", message = "no images" });
                    return;
                }
                strip.Images = ids;
                strip.Used = true;
            }
            Send(response, 200, new { status = "ok" });
        }

        static void UploadFile(HttpListenerResponse response, JsonNode body)
        {
            string name = Text((body?["filename"] as JsonArray)?.FirstOrDefault()?["value"]);
            string data = Text((body?["data"] as JsonArray)?.FirstOrDefault()?["value"]);
            byte[] bytes;
            try
            {
                bytes = Convert.FromBase64String(data ?? "");
            }
            catch (FormatException)
            {
                bytes = null;
            }
            if (string.IsNullOrEmpty(name) || bytes == null || bytes.Length == 0)
            {
                Send(response, 400, new { status = "error", message = "filename or data missing" });
                return;
            }
            int id;
            lock (sync)
            {
                id = ++lastFileId;
                files[id] = new UploadedFile { Name = name, Data = bytes };
            }
            Send(response, 200, new { fid = new[] { new { value = id } } });
        }

        static bool Contains(string text, string part)
        {
            return text != null && text.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        static JsonArray LoadCars()
        {
            return carsFile == null ? new JsonArray() : JsonNode.Parse(File.ReadAllText(carsFile)).AsArray();
        }

        static void OfferUpdate(HttpListenerResponse response, string product, string extension, string platform)
        {
            string list = updateFolder == null ? null : Path.Combine(updateFolder, "update.json");
            JsonNode offer = null;
            if (list != null && File.Exists(list))
            {
                offer = JsonNode.Parse(File.ReadAllText(list)).AsArray()
                    .Where(u => string.Equals((string)u["product"], product, StringComparison.OrdinalIgnoreCase)
                        && string.Equals((string)u["extension"], extension, StringComparison.OrdinalIgnoreCase)
                        && string.Equals((string)u["platform"], platform, StringComparison.OrdinalIgnoreCase)
                        && UpdateFile((string)u["filename"]) != null)
                    .OrderByDescending(u => Version.Parse((string)u["version"]))
                    .FirstOrDefault();
            }
            if (offer == null)
            {
                Send(response, 404, new { status = "error", message = "no update offered" });
                return;
            }
            string hash;
            using (FileStream stream = File.OpenRead(UpdateFile((string)offer["filename"])))
            {
                hash = Convert.ToHexString(SHA256.HashData(stream)).ToLowerInvariant();
            }
            Send(response, 200, new
            {
                Version = (string)offer["version"],
                Filename = (string)offer["filename"],
                LastChangesTranslated = (string)offer["changes"] ?? "",
                SHA256 = hash,
            });
        }

        // The full path of a plain file name inside the update folder, or null (no path escape).
        static string UpdateFile(string name)
        {
            if (updateFolder == null || string.IsNullOrEmpty(name) || name == "." || name == ".." || Path.GetFileName(name) != name
                || name.IndexOf('\\') >= 0)
                return null;
            string full = Path.Combine(updateFolder, name);
            return File.Exists(full) ? full : null;
        }

        static void Download(HttpListenerResponse response, string name)
        {
            string full = UpdateFile(name);
            if (full == null)
            {
                Send(response, 404, new { status = "error", message = "not found" });
                return;
            }
            byte[] bytes = File.ReadAllBytes(full);
            response.StatusCode = 200;
            response.ContentType = "application/octet-stream";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        // The node's text when it is a JSON string, else null.
        static string Text(JsonNode node)
        {
            return node is JsonValue value && value.TryGetValue(out string text) ? text : null;
        }

        static JsonNode ReadJson(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                string text = reader.ReadToEnd();
                try
                {
                    return JsonNode.Parse(text) as JsonObject;
                }
                catch (JsonException)
                {
                    return null;
                }
            }
        }

        static void Send(HttpListenerResponse response, int status, object body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(body));
            response.StatusCode = status;
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
