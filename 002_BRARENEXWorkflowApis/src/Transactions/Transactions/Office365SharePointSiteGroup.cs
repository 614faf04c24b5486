using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Transactions.Transactions
{
    /// <summary>A group of a SharePoint Online site as the group transaction answers it: its name, roles and members.</summary>
    public class Office365SharePointSiteGroup
    {
        public string Group { get; set; }
        public List<string> Roles { get; set; }
        public List<string> Members { get; set; }
    }
}
