using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A tag a trigger's command may carry for its entity: TriggerTag as written in the command,
    /// TriggerTagSource the member of the firing object that gives its value.
    /// </summary>
    public class TriggerEntityTags : BusinessBaseObject
    {
        public int Id { get; set; }
        public int TriggerEntityId { get; set; }
        public string TriggerTag { get; set; }
        public string SystemName { get; set; }
        public string TriggerTagSource { get; set; }
    }
}
