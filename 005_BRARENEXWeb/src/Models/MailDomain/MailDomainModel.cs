/*
 * View model for a mail domain, combining owner, server, website and DNS options with a few values
 * computed from them. Validation attributes tie some fields to others: a user name and a website
 * name are required only under certain CreateForMe and MailOnly values, and a mail server IP only
 * when AddDns is set. The constructor creates a caption localizer that DisplayProviders uses.
 */
namespace BRARENEX.Web.Models.MailDomain
{
    using System;
    using Newtonsoft.Json;
    using Shared;
    using Attributes.Validation;
    using static BRARENEX.Web.Common.Localizer;

    public class MailDomainModel : TemplateModel
    {
        public MailDomainModel()
        {
            // The localizer is built once per instance here, so DisplayProviders can look up
            // captions without further setup.
            T=this.CreateLocalizer();
        }

        private CaptionDelegate T { get; set; }

        public int MailDomainId { set; get; }
        public int OwnerId { set; get; }

        [RequiredIf("CreateForMe", "0", LocalizedDisplayPath = "mail-domain", LocalizedDisplayKey = "JS1")]
        public string UserName { set; get; }
        public int ServerRoleId { set; get; }
        public bool CreateForMe { set; get; }
        public bool MailOnly { set; get; }
        public bool AddDns { set; get; }

        [RequiredIf("MailOnly", "0", LocalizedDisplayPath = "mail-domain", LocalizedDisplayKey = "JS4")]
        public string WebsiteName { set; get; }
        public string ProviderName { set; get; }
        public string DisplayProviders
        {
            get
            {
                // Only an exact, case-sensitive "Plesk" gets the combined label, e.g. "Plesk Or "
                // followed by the localized DA_Panel caption. Any other value, including null,
                // passes through unchanged.
                if (this.ProviderName == "Plesk")
                    return $"{this.ProviderName} Or {T("DA_Panel")}";
                else
                    return ProviderName;
            }
        }

        public string DnsProviderName { set; get; }

        [LocalizedRequired(LocalizedDisplayPath = "mail-domain", LocalizedDisplayKey = "JS6")]
        public string MailDomainName { set; get; }
        public int WebsiteId { set; get; }
        public int DnsServerRoleId { set; get; }

        public int TotalMailboxes { set; get; }

        public bool WebSiteDashBoard { set; get; }

        [RequiredIf("AddDns", "1", LocalizedDisplayPath = "dns-zone", LocalizedDisplayKey = "JS8")]
        public string MailServerIp { set; get; }
        public int MailServerId { set; get; }

        public string OwnerName { set; get; }

        public string MailDomainType
        {
            get
            {
                // Follows CreateForMe: true gives "Owned", false gives "AttachedDomain".
                return this.CreateForMe ? "Owned" : "AttachedDomain";
            }
        }
        public string IpAddress { set; get; }
        public string MailAccessUrl { set; get; }
        public string MailAdminUrl { set; get; }

        public string WebMailAccess
        {
            get
            {
                if (this.MailAccessUrl == null)
                    return null;
                return $"{(this.MailAccessUrl.StartsWith("http") ? this.MailAccessUrl : "https://"+this.MailAccessUrl )}/mail";
            }
        }

        /// <summary>
        /// Newtonsoft leaves ServerName out of the serialized JSON when it is null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ServerName { set; get; }

        public string Platform { set; get; }
        public string ConfiguredIp { set; get; }
    }
}
