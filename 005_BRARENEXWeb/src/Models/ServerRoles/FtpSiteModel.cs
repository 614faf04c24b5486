namespace BRARENEX.Web.Models.ServerRoles
{
    /// <summary>An FTP site of an FTP server: its name and port.</summary>
    public class FtpSiteModel
    {
        public string SiteName { get; set; }
        public int Port { get; set; }
    }
}
