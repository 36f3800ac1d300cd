using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using SkiaSharp;

namespace Selrotra.Universal
{
    /// <summary>
    /// Client side of the device's line protocol, shared by Serial and Bluetooth. Each command is
    /// one line ending in "\n"; the device answers:
    ///   STATUS            -> one JSON line {"id":...,"fw_maj":...,"fw_min":...}
    ///   FRONT | BACK | UV -> "IMG n" and then n raw bytes (a PNG or JPEG file)
    ///   WIFI ssid\tpwd, WPS -> lines "# text" (progress), then "OK" or "ERR message"
    /// Any command may be answered with "ERR message" (thrown as BravebexException). A transport
    /// supplies the link: open/close and reading/writing raw bytes.
    /// </summary>
    public abstract class LineDevice : BRAVEBEX_Device
    {
        // Longest silence of the device before a command fails; Wi-Fi set-up may take long.
        const int AnswerTimeoutMs = 15000;
        const int WifiTimeoutMs = 120000;

        readonly object sync = new object();
        readonly byte[] buffer = new byte[65536];
        int bufferPos, bufferLen;
        int timeoutMs;

        protected abstract bool linkOpen();
        /// <summary>
        /// Opens the link; false when it cannot be opened now.
        /// </summary>
        protected abstract bool openLink();
        protected abstract void closeLink();
        /// <summary>
        /// Reads what has arrived into buf (from index 0), waiting a short while; 0 when nothing
        /// came. Throws when the link is broken.
        /// </summary>
        protected abstract int readLink(byte[] buf);
        protected abstract void writeLink(byte[] data);

        public override bool isConnected()
        {
            return linkOpen();
        }

        public override bool Reconnect()
        {
            // A command running now is using the link: nothing to reopen, and no need to wait.
            if (!Monitor.TryEnter(sync))
                return false;
            try
            {
                if (linkOpen())
                    return false;
                return openLink();
            }
            finally
            {
                Monitor.Exit(sync);
            }
        }

        public override void Stop()
        {
            lock (sync)
            {
                closeLink();
            }
        }

        public override Task<BRAVEBEX_Status> getStatus()
        {
            return run(AnswerTimeoutMs, () => JsonConvert.DeserializeObject<BRAVEBEX_Status>(command("STATUS")));
        }

        public override Task<SKBitmap> getFront()
        {
            return run(AnswerTimeoutMs, () => image("FRONT"));
        }

        public override Task<SKBitmap> getBack()
        {
            return run(AnswerTimeoutMs, () => image("BACK"));
        }

        public override Task<SKBitmap> getUV()
        {
            return run(AnswerTimeoutMs, () => image("UV"));
        }

        public override Task<bool> setWifiConfig(string ssid, string pwd)
        {
            return run(WifiTimeoutMs, () => progress("WIFI " + ssid + "\t" + pwd));
        }

        public override Task<bool> startWifiWPS()
        {
            return run(WifiTimeoutMs, () => progress("WPS"));
        }

        /// <summary>
        /// Runs one command off the caller's thread, one at a time, opening the link first if
        /// needed. A broken or silent link is closed, so no half-read answer is left for the next
        /// command and Reconnect opens it afresh.
        /// </summary>
        Task<T> run<T>(int timeout, Func<T> job)
        {
            return Task.Run(() =>
            {
                lock (sync)
                {
                    if (!linkOpen() && !openLink())
                        throw new BravebexException(Localizer.GetString("Not connected"));
                    timeoutMs = timeout;
                    bufferPos = bufferLen = 0;
                    try
                    {
                        return job();
                    }
                    catch (BravebexException)
                    {
                        throw;
                    }
                    catch (Exception ex) when (ex is IOException || ex is TimeoutException || ex is InvalidOperationException || ex is UnauthorizedAccessException)
                    {
                        closeLink();
                        throw new BravebexException(ex.Message);
                    }
                }
            });
        }

        /// <summary>
        /// Sends the command and returns its one-line answer.
        /// </summary>
        string command(string cmd)
        {
            writeLine(cmd);
            string answer = readLine();
            if (answer.StartsWith("ERR"))
                throw new BravebexException(answer.Length > 4 ? answer.Substring(4) : answer);
            return answer;
        }

        SKBitmap image(string cmd)
        {
            string answer = command(cmd);
            if (!answer.StartsWith("IMG ") || !int.TryParse(answer.Substring(4), out int length) || length <= 0)
            {
                closeLink();
                throw new BravebexException(Localizer.GetString("Unexpected answer from device") + ": " + answer);
            }
            return decodeImage(readBytes(length));
        }

        bool progress(string cmd)
        {
            writeLine(cmd);
            while (true)
            {
                bool result = progressLine(readLine(), out bool done);
                if (done)
                    return result;
            }
        }

        void writeLine(string line)
        {
            writeLink(Encoding.UTF8.GetBytes(line + "\n"));
        }

        string readLine()
        {
            var line = new MemoryStream();
            while (true)
            {
                if (bufferPos == bufferLen)
                    fill();
                byte b = buffer[bufferPos++];
                if (b == (byte)'\n')
                    break;
                if (b != (byte)'\r')
                    line.WriteByte(b);
            }
            return Encoding.UTF8.GetString(line.ToArray());
        }

        byte[] readBytes(int count)
        {
            byte[] data = new byte[count];
            int done = 0;
            while (done < count)
            {
                if (bufferPos == bufferLen)
                    fill();
                int n = Math.Min(count - done, bufferLen - bufferPos);
                Array.Copy(buffer, bufferPos, data, done, n);
                bufferPos += n;
                done += n;
            }
            return data;
        }

        /// <summary>
        /// Waits for the next bytes from the link; throws TimeoutException after timeoutMs of
        /// silence.
        /// </summary>
        void fill()
        {
            Stopwatch silence = Stopwatch.StartNew();
            while (true)
            {
                int n = readLink(buffer);
                if (n > 0)
                {
                    bufferPos = 0;
                    bufferLen = n;
                    return;
                }
                if (silence.ElapsedMilliseconds > timeoutMs)
                    throw new TimeoutException(Localizer.GetString("Device not answering"));
            }
        }
    }
}
