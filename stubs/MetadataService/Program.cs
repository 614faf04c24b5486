// The panel maker's metadata service's stand-in. The scheduled service services/web-stats (HcInfoSender)
// posts the websites' statistics (a JSON list: each server with its number of websites) to the metadata
// service at the API's setting HcInfoServiceUrl; that service is an outside server: here one plain console
// process takes its place on this machine. It keeps each list posted to /websites-metadata, one JSON list
// a line, in the file websites-metadata.jsonl of its working folder; a post that is not a JSON list is
// refused with 400.
// Run: mono stubs/MetadataService/bin/MetadataService.exe [port]   (8704 by default)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace MetadataService
{
    public class WebsitesMetadataService
    {
        public const int DefaultPort = 8704;
        private HttpListener _listener;

        public int Port { get; private set; }

        public static void Main(string[] args)
        {
            var service = Start(args.Length > 0 ? int.Parse(args[0]) : DefaultPort);
            Console.WriteLine("Metadata service stand-in on http://127.0.0.1:" + service.Port + "/websites-metadata");
            using (var stop = new ManualResetEvent(false))
            {
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            service._listener.Stop();
        }

        /// <summary>Listens on http://127.0.0.1:port/.</summary>
        public static WebsitesMetadataService Start(int port)
        {
            var service = new WebsitesMetadataService { Port = port, _listener = new HttpListener() };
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
                    string statistics;
                    using (var reader = new StreamReader(context.Request.InputStream)) statistics = reader.ReadToEnd().Trim();
                    var taken = context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath.TrimEnd('/') == "/websites-metadata"
                        && statistics.StartsWith("[") && statistics.EndsWith("]");
                    if (taken)
                        File.AppendAllText("websites-metadata.jsonl", statistics.Replace("\n", " ") + Environment.NewLine);
                    var body = Encoding.UTF8.GetBytes(taken ? "{\"Success\":true}" : "{\"Success\":false,\"Message\":\"not a list of websites' statistics\"}");
                    context.Response.StatusCode = taken ? 200 : 400;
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
