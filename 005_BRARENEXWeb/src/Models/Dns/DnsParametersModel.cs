/*
 * One DNS record as edited. Every field is a string, so Preference, Port and Weight are not
 * checked as numbers here.
 */
namespace BRARENEX.Web.Models.Dns 
{
	public class DnsParametersModel
	{
		public string Name { get; set; }

		public string Value { get; set; }

        public string Preference { get; set; }

        public string Type { get; set; }

        public string Port { get; set; }

        public string Weight { get; set; }
        public string HostName { get; set; }
    }
}
