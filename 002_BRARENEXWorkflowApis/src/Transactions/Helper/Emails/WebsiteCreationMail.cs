using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    /// <summary>
    /// Fills the mail that tells the owner of a new website how to reach it, its FTP and its mail.
    /// </summary>
    public class WebsiteCreationMail
    {
        [SimpleEmailTag(Name = "{{website_name}}")]
        public string WebsiteName { get; set; }
        [SimpleEmailTag(Name = "{{website_ip}}")]
        public string IpAddress { get; set; }
        [SimpleEmailTag(Name = "{{ftp_user_name}}")]
        public string FtpUserName { get; set; }
        [SimpleEmailTag(Name = "{{ftp_password}}")]
        public string FtpUserPassword { get; set; }
        [SimpleEmailTag(Name = "{{mail_domain_name}}")]
        public string MailDomainName { get; set; }
        [SimpleEmailTag(Name = "{{webmail_url}}")]
        public string WebMailUrl { get; set; }
        [SimpleEmailTag(Name = "{{webadmin_url}}")]
        public string WebAdminUrl { get; set; }
    }
}
