/*
 * Collects website setup details alongside inherited status fields: owner and server ids, site
 * name and IP address, FTP credentials, mail domain and server, DNS zone and server, virtual
 * directory name, and flags for name-based hosting and FTP site creation.
 */
using BRARENEX.Web.Models.Shared;
using System.Web.Mvc;

namespace BRARENEX.Web.Models.Email
{
    public class MailForWebsiteCreationModel : StatusModel
    {
        public int OwnerId { get; set; }
        public int ServerId { get; set; }
        public int WebsiteOwnerId { get; set; }
        public int MailServerId { get; set; }
        public string WebsiteName { get; set; }
        public string IpAddress { get; set; }
        public string FtpUserName { get; set; }
        public string FtpUserPassword { get; set; }
        public string MailDomainName { get; set; }
        public string MailServerIp { get; set; }
        public string DnsZoneName { get; set; }
        public string DnsServerIp { get; set; }
        public string VirtualDirectoryName { get; set; }
        public bool NameBased { get; set; }
        public bool FtpSiteCreated { get; set; }
        /// <summary>
        /// Name servers occupy four fixed fields rather than a collection.
        /// </summary>
        public string NameServer1 { get; set; }
        public string NameServer2 { get; set; }
        public string NameServer3 { get; set; }
        public string NameServer4 { get; set; }

    }
}
