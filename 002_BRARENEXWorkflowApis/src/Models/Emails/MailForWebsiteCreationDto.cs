namespace BRARENEX.Workflow.Apis.Models.Emails
{
    /// <summary>
    /// Mail For Http Website Creation
    /// </summary>
    public class MailForWebsiteCreationDto : Shared.StatusDto
    {
        /// <summary>
        /// Gets or sets the owner identifier.
        /// </summary>
        /// <value>
        /// The owner identifier.
        /// </value>
        public int OwnerId { get; set; }

        /// <summary>
        /// Gets or sets the server identifier.
        /// </summary>
        /// <value>
        /// The server identifier.
        /// </value>
        public int ServerId { get; set; }
        /// <summary>
        /// Gets or sets the website owner identifier.
        /// </summary>
        /// <value>
        /// The website owner identifier.
        /// </value>
        public int WebsiteOwnerId { get; set; }
        /// <summary>
        /// Gets or sets the mail server identifier.
        /// </summary>
        /// <value>
        /// The mail server identifier.
        /// </value>
        public int MailServerId { get; set; }
        /// <summary>
        /// Gets or sets the name of the website.
        /// </summary>
        /// <value>
        /// The name of the website.
        /// </value>
        public string WebsiteName { get; set; } = null;
        /// <summary>
        /// Gets or sets the ip address.
        /// </summary>
        /// <value>
        /// The ip address.
        /// </value>
        public string IpAddress { get; set; } = null;
        /// <summary>
        /// Gets or sets the name of the FTP user.
        /// </summary>
        /// <value>
        /// The name of the ftp user.
        /// </value>
        public string FtpUserName { get; set; } = null;
        /// <summary>
        /// Gets or sets the FTP user password.
        /// </summary>
        /// <value>
        /// The FTP user password.
        /// </value>
        public string FtpUserPassword { get; set; } = null;
        /// <summary>
        /// Gets or sets the name of the mail domain.
        /// </summary>
        /// <value>
        /// The name of the mail domain.
        /// </value>
        public string MailDomainName { get; set; } = null;
        /// <summary>
        /// Gets or sets the mail server ip.
        /// </summary>
        /// <value>
        /// The mail server ip.
        /// </value>
        public string MailServerIp { get; set; } = null;
        /// <summary>
        /// Gets or sets the name of the DNS zone.
        /// </summary>
        /// <value>
        /// The name of the DNS zone.
        /// </value>
        public string DnsZoneName { get; set; } = null;
        /// <summary>
        /// Gets or sets the DNS server ip.
        /// </summary>
        /// <value>
        /// The DNS server ip.
        /// </value>
        public string DnsServerIp { get; set; } = null;
        /// <summary>
        /// Gets or sets the name of the virtual directory.
        /// </summary>
        /// <value>
        /// The name of the virtual directory.
        /// </value>
        public string VirtualDirectoryName { get; set; } = null;
        /// <summary>
        /// Gets or sets a value indicating whether [name based].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [name based]; otherwise, <c>false</c>.
        /// </value>
        public bool NameBased { get; set; } = true;
        /// <summary>
        /// Gets or sets a value indicating whether [FTP site created].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [FTP site created]; otherwise, <c>false</c>.
        /// </value>
        public bool FtpSiteCreated { get; set; } = true;
        /// <summary>
        /// Gets or sets the name server1.
        /// </summary>
        /// <value>
        /// The name server1.
        /// </value>
        public string NameServer1 { get; set; } = null;
        /// <summary>
        /// Gets or sets the name server2.
        /// </summary>
        /// <value>
        /// The name server2.
        /// </value>
        public string NameServer2 { get; set; } = null;
        /// <summary>
        /// Gets or sets the name server3.
        /// </summary>
        /// <value>
        /// The name server3.
        /// </value>
        public string NameServer3 { get; set; } = null;
        /// <summary>
        /// Gets or sets the name server4.
        /// </summary>
        /// <value>
        /// The name server4.
        /// </value>
        public string NameServer4 { get; set; } = null;
    }
}
