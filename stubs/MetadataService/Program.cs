// The panel maker's metadata service's stand-in. The scheduled service services/web-stats (HcInfoSender)
// posts the websites' statistics (a JSON list: each server with its number of websites) to the metadata
// service at the API's setting HcInfoServiceUrl; that service is an outside server: here one plain console
// process takes its place on this machine. It keeps each list posted to /websites-metadata, one JSON list
// a line, in the file websites-metadata.jsonl of its working folder; a post that is not a JSON list is
// refused with 400.
// Run: mono stubs/MetadataService/bin/MetadataService.exe [port]   (8704 by default)
using System;
using System.IO;
using StandIns;

namespace MetadataService
{
    public class WebsitesMetadataService : HttpStandIn
    {
        public const int DefaultPort = 8704;

        public static void Main(string[] args) => Start(args.Length > 0 ? int.Parse(args[0]) : DefaultPort).Run("Metadata service stand-in", "websites-metadata");

        /// <summary>Listens on http://127.0.0.1:port/.</summary>
        public static WebsitesMetadataService Start(int port) => Listen(new WebsitesMetadataService(), port);

        protected override (int Status, string Json) Answer(string method, string path, string body)
        {
            var statistics = body.Trim();
            var taken = method == "POST" && path.TrimEnd('/') == "/websites-metadata" && statistics.StartsWith("[") && statistics.EndsWith("]");
            if (taken)
                File.AppendAllText("websites-metadata.jsonl", statistics.Replace("\n", " ") + Environment.NewLine);
            return taken ? (200, "{\"Success\":true}") : (400, "{\"Success\":false,\"Message\":\"not a list of websites' statistics\"}");
        }
    }
}
