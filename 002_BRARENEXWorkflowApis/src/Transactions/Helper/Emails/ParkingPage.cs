/*
 * Holds a website's name and IP address as strings, each bound to one placeholder through
 * SimpleEmailTag.
 */
using System.Web;
using BRARENEX.Workflow.Apis.Attributes;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Emails
{
    public class ParkingPage
    {
        [SimpleEmailTag(Name = "{{website_name}}")]
        public string WebsiteName { get; set; }
        [SimpleEmailTag(Name = "{{website_ip}}")]
        public string WebsiteIp { get; set; }
    }
}
