/*
 * Pairs an organization's id and name with an assignment flag and a server name string, with no
 * logic.
 */
using System.Web;

namespace BRARENEX.Web.Models.Shared
{
    public class TemplateOrganizationModel
    {
        public int OrganizationId { get; set; }
        public string OrganizationName { get; set; }
        public bool IsAssigned { get; set; }
        public string ServerName { get; set; }
    }
}
