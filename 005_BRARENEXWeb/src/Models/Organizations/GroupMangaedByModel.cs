/*
 * Carries an object's ObjectDn, name and ManagedBy value for one organization, alongside
 * StatusModel's members.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class GroupMangaedByModel : StatusModel
    {
        public string ObjectDn { get; set; }
        public string ManagedBy { get; set; }
        public int OrganizationId { get; set; }
        public string ObjectName { get; set; }
    }

}
