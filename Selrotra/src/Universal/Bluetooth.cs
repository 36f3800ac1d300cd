using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace Selrotra.Universal
{
    /// <summary>
    /// The device over Bluetooth: an RFCOMM link to its serial port profile service, carrying the
    /// same line protocol as the serial line.
    /// </summary>
    public class Bluetooth : LineDevice
    {
        BluetoothClient client;
        NetworkStream stream;

        public override string TypeName
        {
            get { return "Bluetooth"; }
        }

        /// <param name="connectNow">connect in the constructor; otherwise on first use or Reconnect</param>
        /// <param name="address">the device's Bluetooth address, e.g. "00:11:22:33:44:55"</param>
        public Bluetooth(bool connectNow, string address)
        {
            connectionName = address;
            if (connectNow)
                openLink();
        }

        /// <summary>
        /// Devices in reach; an empty list when there is none or no Bluetooth adapter.
        /// </summary>
        public static Task<List<BluetoothDeviceInfo>> discoverDevices()
        {
            return Task.Run(() =>
            {
                BluetoothClient discovery = null;
                try
                {
                    discovery = new BluetoothClient();
                    return discovery.DiscoverDevices().ToList();
                }
                catch (Exception ex)
                {
                    Logger.Log("Bluetooth", ex.Message);
                    return new List<BluetoothDeviceInfo>();
                }
                finally
                {
                    release(discovery);
                }
            });
        }

        protected override bool linkOpen()
        {
            return client != null && client.Connected;
        }

        protected override bool openLink()
        {
            closeLink();
            if (!BluetoothAddress.TryParse(connectionName ?? "", out BluetoothAddress address))
                return false;
            try
            {
                client = new BluetoothClient();
                client.Connect(address, BluetoothService.SerialPort);
                stream = client.GetStream();
                return true;
            }
            catch (Exception)
            {
                // No adapter, device out of reach or refused: not connected; Reconnect tries again.
                closeLink();
                return false;
            }
        }

        protected override void closeLink()
        {
            try
            {
                stream?.Dispose();
                release(client);
            }
            catch
            {
            }
            stream = null;
            client = null;
        }

        /// <summary>
        /// Disposes the client. InTheHand's Linux socket closes itself a second time in its
        /// finalizer after Dispose, which fails and ends the process; a disposed socket needs no
        /// finalizer, so it is taken off the finalizer queue.
        /// </summary>
        static void release(BluetoothClient client)
        {
            if (client == null)
                return;
            Socket socket = client.Client;
            client.Dispose();
            if (socket != null)
                GC.SuppressFinalize(socket);
        }

        protected override int readLink(byte[] buf)
        {
            // Waits up to 200 ms for data (or the link's end) without a receive timeout, which could
            // leave the socket unusable.
            if (!client.Client.Poll(200000, SelectMode.SelectRead))
                return 0;
            int n = stream.Read(buf, 0, buf.Length);
            if (n == 0)
                throw new IOException(Localizer.GetString("Connection closed"));
            return n;
        }

        protected override void writeLink(byte[] data)
        {
            stream.Write(data, 0, data.Length);
        }
    }
}
