// The registries' and registrars' stand-in. The .za domain registry is an outside server: here one
// plain console process takes its place on this machine and answers the EPP commands (RFC 5730-5733,
// domain and contact mappings, plain TCP framing as EppLib's Service sends them) that 006's
// ZARegistryClient sends, keeping domains and contacts in memory. It does what each command asks on
// that state and answers with the EPP result codes; it models no fees and no pending actions.
// It also answers the Gandi registrar's XML-RPC calls over HTTP (GandiRegistrar.cs).
// Run: mono stubs/Registrars/bin/Registrars.exe [epp-port] [gandi-port]   (8700 and 8701 by default)
using System;
using System.Threading;

namespace Registrars
{
    public static class Program
    {
        public const int DefaultEppPort = 8700;
        public const int DefaultGandiPort = 8701;

        public static void Main(string[] args)
        {
            var registry = EppRegistry.Start(args.Length > 0 ? int.Parse(args[0]) : DefaultEppPort);
            var gandi = GandiRegistrar.Start(args.Length > 1 ? int.Parse(args[1]) : DefaultGandiPort);
            Console.WriteLine("Registry stand-in: EPP on 127.0.0.1:" + registry.Port + ", Gandi XML-RPC on http://127.0.0.1:" + gandi.Port + "/");
            using (var stop = new ManualResetEvent(false))
            {
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            registry.Stop();
            gandi.Stop();
        }
    }
}
