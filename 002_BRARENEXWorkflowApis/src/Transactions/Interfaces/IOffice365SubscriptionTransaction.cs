namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// The organization a transaction works on, as TransactionBase.GetNonCSPOrgCredentials reads and
    /// rewrites it.
    /// </summary>
    public interface IOffice365SubscriptionTransaction
    {
        int organizationId { get; set; }
        bool isVanillaNonCsp { get; set; }
        string organizationData { get; set; }
    }
}
