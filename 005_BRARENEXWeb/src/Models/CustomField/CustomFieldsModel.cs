/*
 * A list of CustomFieldModel rows with a separate total record count, alongside the paging state
 * inherited from PaginationModel.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.CustomField
{
    public class CustomFieldsModel : PaginationModel
    {
        public CustomFieldsModel()
        {
        }

        #region Properties

        public IList<CustomFieldModel> CustomFields { get; set; }

        public int TotalRecords { get; set; }

        #endregion
    }
}
