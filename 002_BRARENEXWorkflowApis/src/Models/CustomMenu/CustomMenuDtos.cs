/*
 * Custom menu items, a page of them with its total, and a search by name and parent.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.CustomMenu
{
    /// <summary>A custom menu item (CustomMenu row).</summary>
    public class CustomMenuDto : StatusDto
    {
        public int MenuItemId { get; set; }

        /// <summary>
        /// DisplayName and Url are Required, so an item without either fails validation.
        /// </summary>
        [Required]
        public string DisplayName { get; set; }

        [Required]
        public string Url { get; set; }

        /// <summary>
        /// Nullable, so an item may have no parent; the search's ParentId is nullable too and can
        /// be left out.
        /// </summary>
        public int? ParentId { get; set; }

        /// <summary>
        /// A plain int with no range, so two items can share a value.
        /// </summary>
        public int SortOrder { get; set; }

        public bool OpenInNewWindow { get; set; }

        public int ApiUserId { get; set; }
    }

    public class CustomMenusDto : StatusDto
    {
        public List<CustomMenuDto> CustomMenus { get; set; }

        public int TotalRecords { get; set; }
    }

    public class CustomMenuSearchDto : PaginationDto
    {
        public string DisplayName { get; set; }

        public int? ParentId { get; set; }
    }
}
