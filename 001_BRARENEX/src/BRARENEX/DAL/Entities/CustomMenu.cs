using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A menu entry a panel user added (MenuItemsController's custom menus): its caption, the link
    /// it opens, where it sits and who added it.
    /// </summary>
    public class CustomMenu : BusinessBaseObject
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string Url { get; set; }
        public int? ParentId { get; set; }
        public int SortOrder { get; set; }
        public bool OpenInNewWindow { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
