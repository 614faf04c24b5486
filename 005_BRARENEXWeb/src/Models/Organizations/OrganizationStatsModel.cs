/*
 * Reports the user, group, contact and sub-OU counts for one organization, named by its
 * distinguished name, on top of StatusModel.
 */
using System.Web;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class OrganizationStatsModel : StatusModel
    {
        public OrganizationStatsModel() { }

        
        public string OrganizationDn { get; set; }
        public int TotalUsers { get; set; }
        public int TotalGroups { get; set; }
        public int TotalContacts { get; set; }
        public int TotalSubOus { get; set; }

    }
}
