using System;
using System.Threading.Tasks;
using SkiaSharp;

namespace Selrotra.Universal
{
    /// <summary>
    /// A BRAVEBEX device over one transport (Serial, Bluetooth, Wifi). The device answers STATUS,
    /// takes the front, back and UV light scans, and sets up its own Wi-Fi (SSID/password or
    /// WPS), reporting progress text to the callback set with setCallback.
    /// </summary>
    public abstract class BRAVEBEX_Device : IDisposable
    {
        protected Action<string> callback;
        /// <summary>
        /// Transport address: serial port name, Bluetooth address or Wi-Fi "host[:port]".
        /// </summary>
        protected string connectionName;

        public abstract string TypeName { get; }

        public abstract Task<BRAVEBEX_Status> getStatus();
        public abstract Task<SKBitmap> getFront();
        public abstract Task<SKBitmap> getBack();
        public abstract Task<SKBitmap> getUV();
        /// <summary>
        /// True when the device reports OK, false when it reports ERR after trying.
        /// </summary>
        public abstract Task<bool> setWifiConfig(string ssid, string pwd);
        public abstract Task<bool> startWifiWPS();

        /// <summary>
        /// Opens the link again when it is down; true when it was reopened just now.
        /// </summary>
        public abstract bool Reconnect();
        public abstract bool isConnected();
        /// <summary>
        /// Closes the link (frees the port); Reconnect opens it again.
        /// </summary>
        public abstract void Stop();

        public void setCallback(Action<string> cb)
        {
            callback = cb;
        }

        public void setConnectionName(string name)
        {
            connectionName = name;
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// Reads the answer of WIFI/WPS: progress lines "# text" go to the callback, then "OK" (true)
        /// or "ERR message" (false; the message goes to the callback too).
        /// </summary>
        protected bool progressLine(string line, out bool done)
        {
            done = true;
            if (line == "OK")
                return true;
            if (line.StartsWith("ERR"))
            {
                callback?.Invoke(line.Length > 4 ? line.Substring(4) : line);
                return false;
            }
            done = false;
            if (line.StartsWith("# "))
                callback?.Invoke(line.Substring(2));
            return false;
        }

        /// <summary>
        /// Decodes an image file (PNG or JPEG) into a bitmap of the platform's 32-bit colour type,
        /// which the ImageFunctions expect.
        /// </summary>
        protected static SKBitmap decodeImage(byte[] data)
        {
            SKBitmap bmp = SKBitmap.Decode(data);
            if (bmp == null)
                throw new BravebexException(Localizer.GetString("Image not readable"));
            if (bmp.ColorType != SKImageInfo.PlatformColorType)
            {
                SKBitmap copy = bmp.Copy(SKImageInfo.PlatformColorType);
                bmp.Dispose();
                bmp = copy;
            }
            return bmp;
        }
    }
}
