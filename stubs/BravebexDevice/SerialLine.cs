// Stands in for the scanning device (BRAVEBEX): its serial line (the USB serial adapter a real device has).
// A pseudo-terminal plays it: this program holds the master side, and the slave side's device file is linked
// at the path given, which the desktop opens with System.IO.Ports and the Android host's USB serial port reads
// and writes. The slave side is switched to raw mode (no echo, no line editing, bytes pass unchanged).
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace BravebexDevice
{
    class SerialLine
    {
        const int O_RDWR = 2;
        const int O_NOCTTY = 0x100;
        const int TCSANOW = 0;

        [DllImport("libc", SetLastError = true)]
        static extern int posix_openpt(int flags);

        [DllImport("libc", SetLastError = true)]
        static extern int grantpt(int fd);

        [DllImport("libc", SetLastError = true)]
        static extern int unlockpt(int fd);

        [DllImport("libc", SetLastError = true)]
        static extern int ptsname_r(int fd, byte[] buf, UIntPtr buflen);

        [DllImport("libc", SetLastError = true)]
        static extern int open(string path, int flags);

        [DllImport("libc", SetLastError = true)]
        static extern int tcgetattr(int fd, byte[] termios);

        [DllImport("libc")]
        static extern void cfmakeraw(byte[] termios);

        [DllImport("libc", SetLastError = true)]
        static extern int tcsetattr(int fd, int optionalActions, byte[] termios);

        readonly Device device;
        readonly string linkPath;
        FileStream master;
        int slave;

        public SerialLine(Device device, string linkPath)
        {
            this.device = device;
            this.linkPath = linkPath;
        }

        /// <summary>The pseudo-terminal's slave device, e.g. /dev/pts/3.</summary>
        public string SlaveName { get; private set; }

        /// <summary>Opens the pseudo-terminal, links its slave side at the path and starts answering.</summary>
        public void Start()
        {
            int fd = posix_openpt(O_RDWR | O_NOCTTY);
            if (fd < 0 || grantpt(fd) != 0 || unlockpt(fd) != 0)
                throw new IOException("cannot open a pseudo-terminal: " + Marshal.GetLastPInvokeErrorMessage());
            var name = new byte[256];
            if (ptsname_r(fd, name, (UIntPtr)name.Length) != 0)
                throw new IOException("ptsname: " + Marshal.GetLastPInvokeErrorMessage());
            SlaveName = Encoding.ASCII.GetString(name, 0, Array.IndexOf(name, (byte)0));

            // This program keeps the slave side open too: its raw mode then stays set, and the master side does
            // not fail with EIO while no client has the port open.
            slave = open(SlaveName, O_RDWR | O_NOCTTY);
            var termios = new byte[256];
            if (slave < 0 || tcgetattr(slave, termios) != 0)
                throw new IOException("cannot set up " + SlaveName + ": " + Marshal.GetLastPInvokeErrorMessage());
            cfmakeraw(termios);
            tcsetattr(slave, TCSANOW, termios);

            string dir = Path.GetDirectoryName(linkPath);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.Delete(linkPath);
            File.CreateSymbolicLink(linkPath, SlaveName);

            master = new FileStream(new SafeFileHandle((IntPtr)fd, true), FileAccess.ReadWrite, 1);
            new Thread(Answer) { IsBackground = true, Name = "serial" }.Start();
        }

        /// <summary>Removes the link, so that no stale port stays listed.</summary>
        public void RemoveLink()
        {
            File.Delete(linkPath);
        }

        void Answer()
        {
            while (true)
            {
                string line = ReadLine();
                if (line.Length == 0)
                    continue;
                Console.WriteLine("serial: " + line.Replace("\t", "\\t"));
                device.Run(line, ReadBytes, WriteLine, WriteBytes);
            }
        }

        string ReadLine()
        {
            var line = new StringBuilder();
            var one = new byte[1];
            while (true)
            {
                if (master.Read(one, 0, 1) == 0)
                    throw new EndOfStreamException("serial line closed");
                if (one[0] == (byte)'\n')
                    return line.ToString().TrimEnd('\r');
                line.Append((char)one[0]);
            }
        }

        byte[] ReadBytes(int count)
        {
            var bytes = new byte[count];
            master.ReadExactly(bytes, 0, count);
            return bytes;
        }

        void WriteLine(string line)
        {
            WriteBytes(Encoding.UTF8.GetBytes(line + "\n"));
        }

        void WriteBytes(byte[] bytes)
        {
            master.Write(bytes, 0, bytes.Length);
            master.Flush();
        }
    }
}
