// Stands in for the scanning device (BRAVEBEX), which these machines lack: one plain program that plays the
// device's side of the project's protocol (README.md) over HTTP (Wi-Fi), over a pseudo-terminal (the serial
// line) and announces itself by mDNS.
//
// Command line (--front, --back and --uv are required; the images are served as the files' bytes):
//   dotnet BravebexDevice.dll --front <file> --back <file> --uv <file>
//       [--id BRAVEBEX-0001]           device id: STATUS reports it, mDNS announces it as the instance name
//       [--fw 1.0]                     firmware version <maj>.<min> at start; a firmware update changes it
//       [--http-host 127.0.0.1]        IPv4 address the HTTP server listens on and mDNS announces
//       [--http-port 80]               HTTP port (announced with the _http._tcp service)
//       [--pty /dev/ttyUSB-BRAVEBEX]   where the serial line's device file is linked; without it, no serial line.
//                                      Mono lists /dev/ttyS*, /dev/ttyUSB*, /dev/ttyACM* as serial ports, so a
//                                      link named /dev/ttyUSB... shows in the desktop's port list. mono needs
//                                      LD_PRELOAD=<output folder>/libmonopty.so to open it (see monopty.c).
//   Prints "ready" once all are up; ends on Ctrl+C or SIGTERM (the link is removed).
// mDNS runs on the loopback interface only; run.sh routes 224.0.0.0/4 to lo (ip route add 224.0.0.0/4 dev lo),
// so that the group join Makaretu makes on the default interface stays on loopback too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using Makaretu.Dns;

namespace BravebexDevice
{
    static class Program
    {
        static int Main(string[] args)
        {
            var options = new Dictionary<string, string>
            {
                { "--id", "BRAVEBEX-0001" }, { "--fw", "1.0" }, { "--front", null }, { "--back", null }, { "--uv", null },
                { "--http-host", "127.0.0.1" }, { "--http-port", "80" }, { "--pty", null }
            };
            for (int i = 0; i < args.Length; i += 2)
            {
                if (!options.ContainsKey(args[i]) || i + 1 >= args.Length)
                {
                    Console.Error.WriteLine("unknown option or missing value: " + args[i]);
                    return 2;
                }
                options[args[i]] = args[i + 1];
            }
            string[] fw = options["--fw"].Split('.');
            if (options["--front"] == null || options["--back"] == null || options["--uv"] == null
                || fw.Length != 2 || !int.TryParse(fw[0], out int fwMaj) || !int.TryParse(fw[1], out int fwMin))
            {
                Console.Error.WriteLine("usage: BravebexDevice --front <file> --back <file> --uv <file> [--id BRAVEBEX-0001] "
                    + "[--fw 1.0] [--http-host 127.0.0.1] [--http-port 80] [--pty /dev/ttyUSB-BRAVEBEX]");
                return 2;
            }

            string id = options["--id"];
            string host = options["--http-host"];
            int port = int.Parse(options["--http-port"]);
            var device = new Device(id, fwMaj, fwMin, options["--front"], options["--back"], options["--uv"], host);

            new HttpServer(device, host, port).Start();
            Console.WriteLine(id + ": HTTP on http://" + host + ":" + port + "/");

            SerialLine serial = null;
            if (options["--pty"] != null)
            {
                serial = new SerialLine(device, options["--pty"]);
                serial.Start();
                Console.WriteLine(id + ": serial line " + options["--pty"] + " -> " + serial.SlaveName);
            }

            ServiceDiscovery announcer = Announce(id, IPAddress.Parse(host), (ushort)port);
            Console.WriteLine(id + ": mDNS " + id + "._http._tcp.local on the loopback interface");
            Console.WriteLine("ready");

            var stop = new ManualResetEventSlim();
            Action<PosixSignalContext> onSignal = context =>
            {
                context.Cancel = true;
                stop.Set();
            };
            using (PosixSignalRegistration.Create(PosixSignal.SIGINT, onSignal))
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, onSignal))
                stop.Wait();
            announcer.Dispose();
            serial?.RemoveLink();
            return 0;
        }

        /// <summary>
        /// Answers mDNS queries for the service instance "id._http._tcp.local" (PTR, SRV, TXT, A) and for the list
        /// of service types. Makaretu leaves loopback out when another interface is up; the filter puts it back
        /// and keeps the other interfaces out.
        /// </summary>
        static ServiceDiscovery Announce(string id, IPAddress address, ushort port)
        {
            var mdns = new MulticastService(nics => NetworkInterface.GetAllNetworkInterfaces()
                .Where(nic => nic.NetworkInterfaceType == NetworkInterfaceType.Loopback));
            mdns.UseIpv6 = false;
            var discovery = new ServiceDiscovery(mdns);
            var profile = new ServiceProfile(id, "_http._tcp", port, new[] { address });
            discovery.Advertise(profile);
            mdns.Start();
            discovery.Announce(profile);
            return discovery;
        }
    }
}
