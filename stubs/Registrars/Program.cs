// The registries' and registrars' stand-in. The .za domain registry is an outside server: here one
// plain console process takes its place on this machine and answers the EPP commands (RFC 5730-5733,
// domain and contact mappings, plain TCP framing as EppLib's Service sends them) that 006's
// ZARegistryClient sends, keeping domains and contacts in memory. It does what each command asks on
// that state and answers with the EPP result codes; it models no fees, no pending actions and no
// other registrar. Run: mono stubs/Registrars/bin/Registrars.exe [epp-port]   (8700 by default)
using System;
using System.Threading;

namespace Registrars
{
    public static class Program
    {
        public const int DefaultEppPort = 8700;

        public static void Main(string[] args)
        {
            var registry = EppRegistry.Start(args.Length > 0 ? int.Parse(args[0]) : DefaultEppPort);
            Console.WriteLine("Registry stand-in: EPP on 127.0.0.1:" + registry.Port);
            using (var stop = new ManualResetEvent(false))
            {
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            registry.Stop();
        }
    }
}
