using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>A UPN suffix of an organization's OU.</summary>
    public class OrganizationSuffix : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public string OuPath { get; set; }
        public string Suffix { get; set; }
    }
}
