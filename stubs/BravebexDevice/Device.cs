// Stands in for the scanning device (BRAVEBEX): its command handler, one for the serial line and the HTTP
// server alike. It holds the device's state (id, firmware version, Wi-Fi network) and answers the project's
// line protocol (see README.md): STATUS, FRONT, BACK, UV, WIFI, WPS, FW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;

namespace BravebexDevice
{
    class Device
    {
        readonly string id;
        readonly string address;
        readonly Dictionary<string, string> images;
        int fwMaj;
        int fwMin;
        string ssid;
        readonly object busy = new object();

        public Device(string id, int fwMaj, int fwMin, string front, string back, string uv, string address)
        {
            this.id = id;
            this.fwMaj = fwMaj;
            this.fwMin = fwMin;
            this.address = address;
            images = new Dictionary<string, string> { { "FRONT", front }, { "BACK", back }, { "UV", uv } };
        }

        public string Id
        {
            get { return id; }
        }

        /// <summary>
        /// Runs one command line. readPayload reads the raw bytes that follow the command line (FW); it is null
        /// where the transport carries none. Answer lines go to writeLine (without "\n"), raw bytes to writeData.
        /// A refused command answers "ERR message". One command runs at a time, as on the one real device.
        /// </summary>
        public void Run(string line, Func<int, byte[]> readPayload, Action<string> writeLine, Action<byte[]> writeData)
        {
            int space = line.IndexOf(' ');
            string verb = (space < 0 ? line : line.Substring(0, space)).ToUpperInvariant();
            string arg = space < 0 ? "" : line.Substring(space + 1);
            lock (busy)
            {
                try
                {
                    switch (verb)
                    {
                        case "STATUS":
                            writeLine(JsonSerializer.Serialize(new { id, fw_maj = fwMaj, fw_min = fwMin }));
                            break;
                        case "FRONT":
                        case "BACK":
                        case "UV":
                            SendImage(images[verb], writeLine, writeData);
                            break;
                        case "WIFI":
                            SetWifi(arg, writeLine);
                            break;
                        case "WPS":
                            StartWps(writeLine);
                            break;
                        case "FW":
                            UpdateFirmware(arg, readPayload, writeLine);
                            break;
                        default:
                            throw new RefusedException("unknown command");
                    }
                }
                catch (RefusedException e)
                {
                    writeLine("ERR " + e.Message);
                }
            }
        }

        void SendImage(string file, Action<string> writeLine, Action<byte[]> writeData)
        {
            byte[] bytes;
            try
            {
                bytes = File.ReadAllBytes(file);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                throw new RefusedException("camera failure: " + e.Message);
            }
            writeLine("IMG " + bytes.Length);
            writeData(bytes);
        }

        // arg: "<ssid>\t<password>"
        void SetWifi(string arg, Action<string> writeLine)
        {
            int tab = arg.IndexOf('\t');
            string newSsid = tab < 0 ? arg : arg.Substring(0, tab);
            if (newSsid.Length == 0)
                throw new RefusedException("empty SSID");
            writeLine("# connecting to " + newSsid);
            Thread.Sleep(500);
            ssid = newSsid;
            writeLine("# connected, IP " + address);
            writeLine("OK");
        }

        void StartWps(Action<string> writeLine)
        {
            writeLine("# WPS started, press the WPS button of the access point");
            Thread.Sleep(700);
            writeLine("# WPS: access point found");
            Thread.Sleep(700);
            writeLine("# WPS: credentials received");
            Thread.Sleep(600);
            writeLine("# connected, IP " + address);
            writeLine("OK");
        }

        // arg: the length n of the firmware image that follows the command line.
        void UpdateFirmware(string arg, Func<int, byte[]> readPayload, Action<string> writeLine)
        {
            if (readPayload == null)
                throw new RefusedException("firmware is taken over the serial line only");
            if (!int.TryParse(arg, out int length) || length < 0)
                throw new RefusedException("bad firmware length");
            byte[] image = readPayload(length);
            writeLine("# received " + length + " bytes");

            int end = Array.IndexOf(image, (byte)'\n');
            string header = Encoding.ASCII.GetString(image, 0, end < 0 ? image.Length : end).TrimEnd('\r');
            Match m = Regex.Match(header, @"^BRAVEBEX-FW (\d+)\.(\d+)$");
            if (!m.Success)
                throw new RefusedException("bad firmware header");
            int maj = int.Parse(m.Groups[1].Value);
            int min = int.Parse(m.Groups[2].Value);

            writeLine("# writing firmware " + maj + "." + min);
            Thread.Sleep(500);
            writeLine("# verifying");
            Thread.Sleep(300);
            fwMaj = maj;
            fwMin = min;
            writeLine("# firmware " + maj + "." + min + " installed");
            writeLine("OK");
        }

        class RefusedException : Exception
        {
            public RefusedException(string message) : base(message)
            {
            }
        }
    }
}
