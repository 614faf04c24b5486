using BRARENEX.Web.Models.Common;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The users pages' calls of this client.</summary>
    public partial class QueuedOperationServiceClient : ServiceClientBase
    {
        public const string NoAutoLoginRoute = "The API has no route that signs the host in as another user";

        /// <summary>Signing in as the user: the API issues tokens only for a user's own password, so this is refused.</summary>
        public UserCreatedDirectoryModel AutoLogin(PagedDataModel model)
        {
            return new UserCreatedDirectoryModel { ErrorCode = -1, Value = NoAutoLoginRoute };
        }
    }
}
