// The licence service's stand-in. The licence service is an outside server: here one plain console
// process takes its place on this machine and answers the API's licence endpoint (LicenseEndpoint:
// JSON POSTs to /{operation}). It ALWAYS refuses: activation, key generation, validation, details,
// upgrade and deactivation all answer refused/invalid. It makes and accepts no key.
// Run: mono stubs/Licensing/bin/Licensing.exe [port]   (8702 by default)
using StandIns;

namespace Licensing
{
    public class LicenseService : HttpStandIn
    {
        public const int DefaultPort = 8702;

        public static void Main(string[] args) => Start(args.Length > 0 ? int.Parse(args[0]) : DefaultPort).Run("Licence service stand-in (always refuses)");

        /// <summary>Listens on http://127.0.0.1:port/.</summary>
        public static LicenseService Start(int port) => Listen(new LicenseService(), port);

        protected override (int Status, string Json) Answer(string method, string path, string body)
        {
            var operation = path.Trim('/');
            return (200, "{\"StatusCode\":403,\"Status\":0,\"IsActive\":false,\"IsBlocked\":1,\"Message\":\"The licence service refused " +
                (operation.Length == 0 ? "the request" : operation) + ": no valid licence\"}");
        }
    }
}
