using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class FormMandatoryField : BusinessBaseObject
    {
        public int Id { get; set; }
        public string FieldName { get; set; }
        public string FormName { get; set; }
        public string ResourceHead { get; set; }
        public string ResourceKey { get; set; }
    }
}
