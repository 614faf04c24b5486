using BRARENEX.Workflow.Apis.Models.ExchangeServer;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>The member of IUserTransaction that the Exchange configuration routes call.</summary>
    public partial interface IUserTransaction
    {
        UserPolicyListDto AssignExchangePolicies(int apiUserId, int userId, UserPoliciesDto policies);
    }
}
