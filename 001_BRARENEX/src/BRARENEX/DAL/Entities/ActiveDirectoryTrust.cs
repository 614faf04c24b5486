using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A trusted Active Directory (its domain controller and the account the panel binds with) and
    /// the organizations (OrganizationIds, comma separated) that may use it.
    /// </summary>
    public class ActiveDirectoryTrust : BusinessBaseObject
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string DomainController { get; set; }
        public string ADAdmin { get; set; }
        public string ADAdminPassword { get; set; }
        public string RootOU { get; set; }
        public int ServerRoleId { get; set; }
        public int OrganizationId { get; set; }
        public string OrganizationIds { get; set; }
        public int AddedBy { get; set; }
    }
}
