/*
 * Describes one object found within an organization's directory, with its name, distinguished
 * name, mail address, description, enabled state and type labels.
 */
namespace BRARENEX.Workflow.Apis.Models.ActiveDirectory
{
    public class OrganizationObjectDto
    {
        public string Name { get; set; }
        public string DistinguishedName { get; set; }
        public string EmailAddress { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public string ObjectType { get; set; }
        public string ObjectDetailedType { get; set; }
    }
}
