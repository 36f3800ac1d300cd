// Stands in for the scanning device (BRAVEBEX): its Wi-Fi side, an HTTP server. Each request becomes one
// command of the line protocol for the device's command handler: the path names the command (GET /status ->
// STATUS, GET /front -> FRONT, POST /wifi with body "<ssid>\t<password>" -> WIFI <ssid>\t<password>, ...).
// Answers: an image as its bytes; other commands as text, their answer lines one per line; "ERR message"
// as HTTP 500 with the message as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace BravebexDevice
{
    class HttpServer
    {
        readonly Device device;
        readonly HttpListener listener = new HttpListener();

        public HttpServer(Device device, string host, int port)
        {
            this.device = device;
            listener.Prefixes.Add("http://" + host + ":" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "http" }.Start();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    // A broken or refused request (HttpListener answers a POST without length itself) ends
                    // that request only.
                    Console.WriteLine("http: " + e.Message);
                }
            }
        }

        void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd().TrimEnd('\r', '\n');
            string command = request.Url.AbsolutePath.Trim('/');
            if (body.Length > 0)
                command += " " + body;
            Console.WriteLine("http: " + request.HttpMethod + " " + request.Url.AbsolutePath);

            var lines = new List<string>();
            byte[] data = null;
            device.Run(command, null, lines.Add, bytes => data = bytes);

            HttpListenerResponse response = context.Response;
            string last = lines.Count > 0 ? lines[lines.Count - 1] : "";
            byte[] answer;
            if (last.StartsWith("ERR"))
            {
                response.StatusCode = 500;
                response.ContentType = "text/plain; charset=utf-8";
                answer = Encoding.UTF8.GetBytes(last.Substring(3).Trim());
            }
            else if (data != null)
            {
                response.ContentType = ImageType(data);
                answer = data;
            }
            else
            {
                string text = string.Join("\n", lines) + "\n";
                response.ContentType = (text.StartsWith("{") ? "application/json" : "text/plain") + "; charset=utf-8";
                answer = Encoding.UTF8.GetBytes(text);
            }
            response.ContentLength64 = answer.Length;
            response.OutputStream.Write(answer, 0, answer.Length);
            response.Close();
        }

        static string ImageType(byte[] data)
        {
            if (data.Length > 3 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G')
                return "image/png";
            if (data.Length > 1 && data[0] == 0xFF && data[1] == 0xD8)
                return "image/jpeg";
            return "application/octet-stream";
        }
    }
}
