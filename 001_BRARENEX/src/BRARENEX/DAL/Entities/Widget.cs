using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class Widget : BusinessBaseObject
    {
        public int WidgetID { get; set; }
        public string WidgetName { get; set; }
        public bool WidgetState { get; set; }
    }
}
