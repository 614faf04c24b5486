using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// An action of a trigger entity: ActionMethod names the method (in the class ActionName)
    /// whose run fires the entity's triggers.
    /// </summary>
    public class TriggerActions : BusinessBaseObject
    {
        public int Id { get; set; }
        public int TriggerEntityId { get; set; }
        public string ActionMethod { get; set; }
        public string ActionName { get; set; }
        public string DisplayName { get; set; }
    }
}
