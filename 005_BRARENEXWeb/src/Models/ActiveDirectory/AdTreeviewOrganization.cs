/*
 * Holds an organization's id, server role id, name and OU path on top of TemplateModel's members.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.ActiveDirectory
{
    public class AdTreeviewOrganization : TemplateModel
    {
        public int OrganizationId { get; set; }
        public int ServerRoleId { get; set; }

        public string OrganizationName { get; set; }
        public string OuPath { get; set; }
    }
}
