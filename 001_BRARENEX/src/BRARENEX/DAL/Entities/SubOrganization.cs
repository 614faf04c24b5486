using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A sub-organisation; SyncKey is its key in the directory it is synchronised with (empty or
    /// "0": none).
    /// </summary>
    public class SubOrganization : BusinessBaseObject
    {
        public int Id { get; set; }
        public string SyncKey { get; set; }
    }
}
