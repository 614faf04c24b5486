using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class ResourceComponentProp : BusinessBaseObject
    {
        public int Id { get; set; }
        public int ComponentId { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Value { get; set; }
        public bool IsDisabled { get; set; }
    }
}
