/*
 * Plain data holder for a DNS server type, its API URL, and a user id and password.
 */
namespace BRARENEX.Web.Models.Dns
{
    public class SimpleDnsAuthenticationSettingsModel
    {
        public string DnsServerType { set; get; }
        public string ApiUrl { set; get; }
        public string UserId { set; get; }
        public string UserPassword { set; get; }
    }
}
