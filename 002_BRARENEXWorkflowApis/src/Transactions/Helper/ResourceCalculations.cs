using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL.Entities;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>Quantities of the resources a quota covers.</summary>
    public static class ResourceCalculations
    {
        /// <summary>
        /// "componentName:count": the products the quota reports hold (the sum of their
        /// Quantities; one that does not parse counts 0) with componentValue more added.
        /// </summary>
        public static string UpdateComponentCount(List<QuotaReport> quotaReports, string componentName, string componentValue)
        {
            int count = quotaReports.Sum(x => int.TryParse(x.Quantities, out var quantity) ? quantity : 0);
            if (int.TryParse(componentValue, out var added))
            {
                count += added;
            }
            return componentName + ":" + count;
        }
    }
}
