using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class CustomField : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OwnerId { get; set; }
        public string FieldName { get; set; }
        public bool Optional { get; set; }
        public string Tag { get; set; }
        public bool IsBilling { get; set; }
        public bool IsGeneral { get; set; }
        public int CreatedBy { get; set; }
    }
}
