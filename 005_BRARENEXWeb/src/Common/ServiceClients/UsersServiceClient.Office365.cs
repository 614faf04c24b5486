using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Models.Office365;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The Office 365 organization page's calls: an organization's owners and domain.</summary>
    public partial class UsersServiceClient
    {
        public UsersServiceClient()
        {
        }

        /// <summary>The client of the named service (all are the API here).</summary>
        public UsersServiceClient(string serviceName)
        {
        }

        /// <summary>The owners of the Office 365 organization (its owner ids with their user names); none when the API does not find it.</summary>
        public List<O365OrganizationOwnerModel> GetO365OrganizationOwners(int organizationId)
        {
            var organization = Organization(organizationId);
            var names = organization?["OwnerNames"]?.Select(x => (string)x).ToList() ?? new List<string>();
            return organization?["OwnerIds"]?.Select((x, i) => new O365OrganizationOwnerModel { UserId = (string)x, Domain = i < names.Count ? names[i] : (string)organization["OwnerName"] ?? "" }).ToList()
                ?? new List<O365OrganizationOwnerModel>();
        }

        /// <summary>The domain the organization's tenant is provisioned under: its default domain.</summary>
        public string GetNewDomainName(int organizationId) => (string)Organization(organizationId)?["DefaultDomain"];

        private Newtonsoft.Json.Linq.JToken Organization(int organizationId)
        {
            var result = CallOperation("GET office365/organizations/{0}", null, organizationId);
            return result.OperationFailed() ? null : result.Data;
        }
    }
}
