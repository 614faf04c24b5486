using System.Collections.Generic;

namespace BRARENEX.Web.Models.Logging
{
    /// <summary>A server's log levels (by logger rule) and log files, as the API's debug-logs routes hold them.</summary>
    public class LoggingValuesModel
    {
        public string ServerIp { get; set; }
        public Dictionary<string, string> LogLevels { get; set; } = new Dictionary<string, string>();
        public List<string> LogFiles { get; set; } = new List<string>();
        public string ErrorMessage { get; set; }
    }
}
