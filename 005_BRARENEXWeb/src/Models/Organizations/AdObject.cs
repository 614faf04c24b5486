/*
 * Holds the fields that identify a directory object within an organization and OU path;
 * AdObjectModel and AdUserModel both build on it.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class AdObject : TemplateModel
    {
        public string UserName { get; set; }
        public int OrganizationId { get; set; }
        public string OuPath { get; set; }
        public string ObjectType { get; set; }
        public bool Protection { get; set; }
        public string ObjectName { get; set; }
        public string EmailAddress { get; set; }
        public string PropertiesToLoad { get; set; }
    }
}
