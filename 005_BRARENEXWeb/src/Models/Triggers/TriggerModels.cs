/*
 * Holds the data of the triggers pages: a search with paging and sort, the trigger itself, a page
 * of triggers wrapped for the grid, and lookup rows for entities, actions and tags. GridModel is
 * the only type with logic; it turns a TriggersModel that may be null into rows and a count.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Triggers
{
    public class TriggerSearchModel
    {
        public string Keyword { get; set; }
        /// <summary>
        /// A search that gives no paging values starts at page 1 with 20 rows.
        /// </summary>
        public int PageIndex { get; set; } = 1;
        public int PageSize { get; set; } = 20;
        public string OrderBy { get; set; }
        public string OrderType { get; set; }
    }

    /// <summary>A trigger as the API's exchange/triggers routes carry it (EntityId is its TriggerEntityId).</summary>
    public class TriggerModel : TemplateModel
    {
        public int TriggerId { get; set; }
        [Required]
        public string TriggerName { get; set; }
        public string TriggerAt { get; set; }
        public string Command { get; set; }
        public int TriggerEntityId { get; set; }
        /// <summary>
        /// Reads and writes TriggerEntityId, so posting EntityId = 4 stores 4 in TriggerEntityId
        /// and the two names always agree.
        /// </summary>
        public int EntityId { get { return TriggerEntityId; } set { TriggerEntityId = value; } }
        public string EntityName { get; set; }
        public int ServerRoleId { get; set; }
        public bool IsDisabled { get; set; }
        public List<string> SelectedTags { get; set; }
        /// <summary>
        /// Starts as an empty string rather than null, so string operations on a new model need no
        /// null check.
        /// </summary>
        public string ActionIds { get; set; } = string.Empty;
        /// <summary>The signed-in user's password, asked again before a trigger is saved.</summary>
        public string ValidationCode { get; set; }
    }

    public class TriggersModel
    {
        public List<TriggerModel> Triggers { get; set; } = new List<TriggerModel>();
        public int TotalRecords { get; set; }
    }

    /// <summary>One page of triggers for the list.</summary>
    public class GridModel
    {
        public GridModel(TriggersModel triggers)
        {
            // A null argument, or one whose Triggers is null, yields an empty list and a count of
            // 0. Otherwise Rows is the same list object, not a copy, so changes to one show in the
            // other.
            Rows = triggers?.Triggers ?? new List<TriggerModel>();
            TotalRecords = triggers?.TotalRecords ?? 0;
        }

        public List<TriggerModel> Rows { get; }
        public int TotalRecords { get; }
    }

    public class TriggerEntityModel
    {
        public int TriggerEntityId { get; set; }
        /// <summary>
        /// A read-only view of TriggerEntityId, so a binder cannot set it.
        /// </summary>
        public int EntityId => TriggerEntityId;
        public string EntityName { get; set; }
    }

    public class TriggerActionModel
    {
        public int ActionId { get; set; }
        public string ActionName { get; set; }
    }

    public class TriggerTagModel
    {
        public int TriggerTagId { get; set; }
        public string TriggerTag { get; set; }
        public string SystemName { get; set; }
    }

    public class TriggerResultModel
    {
        public bool HasErrors { get; set; }
        public List<string> ErrorMessages { get; set; } = new List<string>();
    }
}
