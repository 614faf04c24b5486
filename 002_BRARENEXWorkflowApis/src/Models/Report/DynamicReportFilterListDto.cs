/*
 * Returns a list of dynamic report filters plus a TotalRecords count, on top of StatusDto's
 * inherited fields.
 */
namespace BRARENEX.Workflow.Apis.Models.Report
{
    using System.Collections.Generic;

    public class DynamicReportFilterListDto : Shared.StatusDto
    {
        #region Public Properties
        public IList<DynamicReportFilterDto> Filters { get; set; }
        public int TotalRecords { get; set; }
        #endregion
    }
}
