using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A provider of resources (a data centre, a cloud) for a role type; public ones are offered
    /// to customers.
    /// </summary>
    public class Providers : BusinessBaseObject
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int RoleTypeId { get; set; }
        public bool IsPublic { get; set; }
    }
}
