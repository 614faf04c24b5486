/*
 * Panel menu entries with an optional parent link, a list of them with a total count, and a paged
 * search by name and parent.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.User
{
    /// <summary>A menu entry of the panel (MenuItem row).</summary>
    public class MenuItemDto
    {
        public int MenuItemId { get; set; }

        public string Name { get; set; }

        public string Url { get; set; }

        /// <summary>
        /// Nullable, so an entry may have no parent at all.
        /// </summary>
        public int? ParentId { get; set; }
    }

    public class MenuItemsDto : StatusDto
    {
        public List<MenuItemDto> MenuItems { get; set; }

        public int TotalRecords { get; set; }
    }

    public class MenuItemSearchDto : PaginationDto
    {
        public string Name { get; set; }

        /// <summary>
        /// Nullable, so a missing parent filter can be told apart from a filter value of 0.
        /// </summary>
        public int? ParentId { get; set; }
    }
}
