/*
 * Paging state from PaginationModel plus filters for a custom field search: field id, user id, and
 * billing and general flags.
 */
using System.Web.Mvc;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.CustomField
{
    public class CustomFieldSearchModel : PaginationModel
    {
        #region Properties

        public int CustomFieldId { get; set; }

        public int UserId { get; set; }

        public bool IsBilling { get; set; }

        public bool IsGeneral { get; set; }
        #endregion
    }
}
