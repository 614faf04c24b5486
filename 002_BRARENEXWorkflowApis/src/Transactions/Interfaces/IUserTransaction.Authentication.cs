using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// The statuses AuthenticateAttribute answers with, and its check of a user's token.
    /// </summary>
    public partial interface IUserTransaction
    {
        /// <summary>Success when the token is a live token of that user; otherwise the refusal status.</summary>
        StatusDto IsUnAuthorisedUser(string userName, string token, bool allowDefaulter, string ipAddress);
        StatusDto NotFound();
        StatusDto UserNameNotInRequest();
        StatusDto InvalidRequest();
    }
}
