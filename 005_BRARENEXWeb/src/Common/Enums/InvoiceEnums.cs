namespace BRARENEX.Web.Common.Enums
{
    /// <summary>The role an item's work is billed under.</summary>
    public enum RoleTypes
    {
        Developers,
        Sales,
        Management,
        /// <summary>The Exchange server role that holds an organization's distribution lists.</summary>
        DistributionList
    }

    /// <summary>The roles a manual invoice item can be billed for.</summary>
    public enum RoleCodes
    {
        Developers = 1,
        Sales = 2,
        Management = 3
    }

    /// <summary>How an item's resource is engaged: an FTE is billed at the employee's rate.</summary>
    public enum ResourceTypes
    {
        FTE,
        Team,
        Resource
    }

    /// <summary>The kinds of an item that are not billed by the hour.</summary>
    public enum EntryTypes
    {
        Expense = 1,
        JobBonus = 2
    }

    public enum ResultType
    {
        Failure,
        Success
    }

    /// <summary>The states of an invoice, as the API keeps them.</summary>
    public enum InvoiceStatus : byte
    {
        Unpaid = 1,
        Paid = 2,
        Cancelled = 3,
        ChargedBack = 4
    }
}
