// Stands in for the Zeroconf library (not served): the members the desktop's and the phone's Wi-Fi scans
// call. The mDNS work is handed on to Makaretu.Dns.Multicast. Queries go out on the loopback interface
// only, where the device stand-in announces itself; no other network is reachable from these machines.
// (Makaretu also joins the mDNS group on the default interface; run.sh routes 224.0.0.0/4 to lo, so that
// join stays on loopback too.)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Makaretu.Dns;

namespace Zeroconf
{
    public interface IZeroconfHost
    {
        string DisplayName { get; }
        string IPAddress { get; }
    }

    class ZeroconfHost : IZeroconfHost
    {
        public string DisplayName { get; set; }
        public string IPAddress { get; set; }
        public string Service { get; set; }
        public int Port { get; set; }

        public override string ToString()
        {
            return DisplayName + " (" + IPAddress + ") " + Service + " port " + Port;
        }
    }

    public static class ZeroconfResolver
    {
        static readonly DomainName ServicesName = new DomainName("_services._dns-sd._udp.local");

        /// <summary>
        /// Asks for every service type announced (PTR of _services._dns-sd._udp.local). The keys are the
        /// service types ("_http._tcp.local."), the elements the addresses of the hosts that announced them.
        /// An attempt that finds nothing is repeated up to retries times after retryDelayMilliseconds.
        /// </summary>
        public static async Task<ILookup<string, string>> BrowseDomainsAsync(TimeSpan? scanTime = null, int retries = 2,
            int retryDelayMilliseconds = 2000)
        {
            using (var query = new RecordCollector())
            {
                for (int attempt = 0; attempt <= retries && !query.Has<PTRRecord>(ServicesName); attempt++)
                {
                    if (attempt > 0)
                        await Task.Delay(retryDelayMilliseconds);
                    await query.AskAsync(new[] { ServicesName }, DnsType.PTR, scanTime);
                }

                return query.Records
                    .Where(r => r.Record is PTRRecord && r.Record.Name == ServicesName)
                    .Select(r => new KeyValuePair<string, string>(((PTRRecord)r.Record).DomainName + ".", r.From.ToString()))
                    .Distinct()
                    .ToLookup(p => p.Key, p => p.Value);
            }
        }

        /// <summary>
        /// Finds the service instances of the given types (PTR), their host and port (SRV) and the host's
        /// IPv4 address (A). Missing SRV and A records are asked for separately.
        /// </summary>
        public static async Task<IReadOnlyList<IZeroconfHost>> ResolveAsync(IEnumerable<string> protocols,
            TimeSpan? scanTime = null, int retries = 2, int retryDelayMilliseconds = 2000)
        {
            var types = protocols.Select(p => new DomainName(p.TrimEnd('.'))).Distinct().ToList();
            var hosts = new List<IZeroconfHost>();
            if (types.Count == 0)
                return hosts;

            using (var query = new RecordCollector())
            {
                for (int attempt = 0; attempt <= retries && !types.Any(t => query.Has<PTRRecord>(t)); attempt++)
                {
                    if (attempt > 0)
                        await Task.Delay(retryDelayMilliseconds);
                    await query.AskAsync(types, DnsType.PTR, scanTime);
                }

                var instances = query.Records
                    .Where(r => r.Record is PTRRecord && types.Contains(r.Record.Name))
                    .GroupBy(r => ((PTRRecord)r.Record).DomainName)
                    .Select(g => g.First())
                    .ToList();

                var noSrv = instances.Select(i => ((PTRRecord)i.Record).DomainName).Where(n => !query.Has<SRVRecord>(n)).ToList();
                if (noSrv.Count > 0)
                    await query.AskAsync(noSrv, DnsType.SRV, scanTime);
                var noAddress = query.Records.Select(r => r.Record).OfType<SRVRecord>()
                    .Select(s => s.Target).Distinct().Where(t => !query.Has<ARecord>(t)).ToList();
                if (noAddress.Count > 0)
                    await query.AskAsync(noAddress, DnsType.A, scanTime);

                foreach (var instance in instances)
                {
                    var ptr = (PTRRecord)instance.Record;
                    var srv = query.Records.Select(r => r.Record).OfType<SRVRecord>().FirstOrDefault(s => s.Name == ptr.DomainName);
                    var a = srv == null ? null
                        : query.Records.Select(r => r.Record).OfType<ARecord>().FirstOrDefault(r => r.Name == srv.Target);
                    hosts.Add(new ZeroconfHost
                    {
                        // The instance name's first label, e.g. "BRAVEBEX-0001" of "BRAVEBEX-0001._http._tcp.local".
                        DisplayName = ptr.DomainName.Labels[0],
                        IPAddress = (a != null ? a.Address : instance.From).ToString(),
                        Service = ptr.Name + ".",
                        Port = srv != null ? srv.Port : 0
                    });
                }
            }
            return hosts;
        }

        /// <summary>
        /// One mDNS client on the loopback interface that keeps every record it hears (answers and additional
        /// records) with the address of the responder.
        /// </summary>
        class RecordCollector : IDisposable
        {
            readonly MulticastService mdns;
            readonly List<HeardRecord> records = new List<HeardRecord>();

            public RecordCollector()
            {
                // Makaretu leaves loopback out when another interface is up; the filter gets the loopback back.
                mdns = new MulticastService(nics => NetworkInterface.GetAllNetworkInterfaces()
                    .Where(nic => nic.NetworkInterfaceType == NetworkInterfaceType.Loopback));
                mdns.UseIpv6 = false;
                mdns.AnswerReceived += (sender, e) =>
                {
                    lock (records)
                    {
                        foreach (var rr in e.Message.Answers.Concat(e.Message.AdditionalRecords))
                            records.Add(new HeardRecord { Record = rr, From = e.RemoteEndPoint.Address });
                    }
                };
                mdns.Start();
            }

            public List<HeardRecord> Records
            {
                get { lock (records) return records.ToList(); }
            }

            public bool Has<T>(DomainName name) where T : ResourceRecord
            {
                return Records.Any(r => r.Record is T && r.Record.Name == name);
            }

            /// <summary>Sends one query with a question per name and listens for scanTime (2 s by default).</summary>
            public async Task AskAsync(IEnumerable<DomainName> names, DnsType type, TimeSpan? scanTime)
            {
                var msg = new Message();
                foreach (var name in names)
                    msg.Questions.Add(new Question { Name = name, Type = type, Class = DnsClass.IN });
                mdns.SendQuery(msg);
                await Task.Delay(scanTime ?? TimeSpan.FromSeconds(2));
            }

            public void Dispose()
            {
                mdns.Stop();
                mdns.Dispose();
            }
        }

        class HeardRecord
        {
            public ResourceRecord Record;
            public IPAddress From;
        }
    }
}
