using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Transactions.ViewModels;

namespace BRARENEX.Workflow.Apis.Transactions.ServiceModels.Results
{
    public class CustomFieldsListResult
    {
        public List<CustomFieldVM> CustomFields { get; set; }
    }

    /// <summary>CustomField is null when there is no such field.</summary>
    public class CustomFieldResult
    {
        public CustomFieldVM CustomField { get; set; }
    }
}
