/*
 * Describes one organization for a user: its names, SubOu and whether it is assigned.
 */
namespace BRARENEX.Web.Models.Organizations
{
    public class UserOrganizationsModel
    {
        public string SystemName { get; set; }
        public int OrganizationId { get; set; }
        public string DisplayName { get; set; }
        public string SubOu { get; set; }
        public bool IsAssigned { get; set; }
    }
}
