using System;
using System.IO.Ports;
using Selrotra.Properties;

namespace Selrotra.Universal
{
    /// <summary>
    /// Desktop side of Serial: the System.IO.Ports port named by Settings.Default.SerialPort,
    /// 115200 baud 8N1.
    /// </summary>
    public partial class Serial
    {
        SerialPort port;

        public static string[] GetPortNames()
        {
            return SerialPort.GetPortNames();
        }

        private partial string defaultPortName()
        {
            return Settings.Default.SerialPort;
        }

        protected override partial bool linkOpen()
        {
            // A port object can exist while closed, so both checks are needed.
            return port != null && port.IsOpen;
        }

        protected override partial bool openLink()
        {
            closeLink();
            // With no port name configured, the link simply stays closed and nothing is thrown.
            if (string.IsNullOrEmpty(connectionName))
                return false;
            try
            {
                port = new SerialPort(connectionName, 115200, Parity.None, 8, StopBits.One);
                // Reads give up after 200 ms and writes after 5 s.
                port.ReadTimeout = 200;
                port.WriteTimeout = 5000;
                port.Open();
                return true;
            }
            catch (Exception)
            {
                // Missing or busy port: not connected; the caller's Reconnect tries again.
                port = null;
                return false;
            }
        }

        protected override partial void closeLink()
        {
            if (port == null)
                return;
            try
            {
                // Errors while closing are ignored; port is null afterwards in every case.
                port.Close();
            }
            catch
            {
            }
            port = null;
        }

        protected override partial int readLink(byte[] buf)
        {
            try
            {
                // Returns the bytes actually read, which can be fewer than buf.Length.
                return port.Read(buf, 0, buf.Length);
            }
            catch (TimeoutException)
            {
                // A read timeout means no data arrived, reported as 0 bytes as on Android.
                return 0;
            }
        }

        protected override partial void writeLink(byte[] data)
        {
            port.Write(data, 0, data.Length);
        }
    }

    public partial class RestApi
    {
        static string ServerAddress
        {
            get { return Settings.Default.ServerAddress; }
        }
    }
}
