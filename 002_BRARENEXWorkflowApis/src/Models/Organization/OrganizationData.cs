/*
 * Groups an organization's account data: its user name and password, country and domain details,
 * plus separate Office 365 credentials and a non-CSP flag.
 */
namespace BRARENEX.Workflow.Apis.Models.Organization
{
    public class OrganizationData   
    {
        public string UserName { set; get; }
        public string Password { get; set; }
        public string CountryCode { get; set; }
        public string Domain { get; set; }
        public string DomainPrefix { get; set; }
        public string O365UserName { get; set; }
        public string O365Password { get; set; }
        public bool IsO365NonCsp { get; set; }
    }
}
