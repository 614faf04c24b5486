/*
 * Data holder for DNSSEC settings of one domain on a server, shared through TemplateModel.
 * EnableDnsSec is the only boolean; the other settings are carried as plain strings.
 */
namespace BRARENEX.Web.Models.Dns
{
    using Shared;

    public class DnsSecServerModel:TemplateModel
    {
        public int ServerId { set; get; }
        public string DomainName { set; get; }
        public string DenialOfExistence { set; get; }
        /// <summary>
        /// The on or off switch; the rollover option below is a string, not a bool.
        /// </summary>
        public bool EnableDnsSec { set; get; }
        public string EnableRfcKeyRollover { set; get; }
        public string KeySigningKey { set; get; }
        public string ZoneSigningKey { set; get; }
        public string KSKKeyLength { set; get; }
        public string ZSKKeyLength { set; get; }
        public string DSKey { set; get; }
    }
}
