// The licence service's stand-in. The licence service is an outside server: here one plain console
// process takes its place on this machine and answers the API's licence endpoint (LicenseEndpoint:
// JSON POSTs to /{operation}). It ALWAYS refuses: activation, key generation, validation, details,
// upgrade and deactivation all answer refused/invalid. It makes and accepts no key.
// Run: mono stubs/Licensing/bin/Licensing.exe [port]   (8702 by default)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace Licensing
{
    public class LicenseService
    {
        public const int DefaultPort = 8702;
        private HttpListener _listener;

        public int Port { get; private set; }

        public static void Main(string[] args)
        {
            var service = Start(args.Length > 0 ? int.Parse(args[0]) : DefaultPort);
            Console.WriteLine("Licence service stand-in (always refuses) on http://127.0.0.1:" + service.Port + "/");
            using (var stop = new ManualResetEvent(false))
            {
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            service._listener.Stop();
        }

        /// <summary>Listens on http://127.0.0.1:port/.</summary>
        public static LicenseService Start(int port)
        {
            var service = new LicenseService { Port = port, _listener = new HttpListener() };
            service._listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            service._listener.Start();
            new Thread(service.Accept) { IsBackground = true }.Start();
            return service;
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    var context = _listener.GetContext();
                    using (var reader = new StreamReader(context.Request.InputStream)) reader.ReadToEnd();
                    var operation = context.Request.Url.AbsolutePath.Trim('/');
                    var body = Encoding.UTF8.GetBytes("{\"StatusCode\":403,\"Status\":0,\"IsActive\":false,\"IsBlocked\":1,\"Message\":\"The licence service refused " +
                        (operation.Length == 0 ? "the request" : operation) + ": no valid licence\"}");
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (HttpListenerException)
            {
                // the listener was stopped
            }
        }
    }
}
