using System;
using System.Net;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Users: for now the token check of AuthenticateAttribute and the statuses the filters answer
    /// with (codes as ErrorController reads them: 404 a wrong signature, 401 no permission).
    /// </summary>
    public class UserTransaction : TransactionBase, IUserTransaction
    {
        public UserTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public ITokenTransaction TokenTransaction { get; set; }

        /// <summary>The caller has no right to the resource.</summary>
        public static StatusDto UnAuthorises()
        {
            return Refusal(HttpStatusCode.Unauthorized, "permission denied");
        }

        /// <summary>No live token of that user: the signature is incorrect.</summary>
        public StatusDto NotFound()
        {
            return Refusal(HttpStatusCode.NotFound, "signature is incorrect");
        }

        public StatusDto UserNameNotInRequest()
        {
            return Refusal(HttpStatusCode.BadRequest, "user name is missing from the Authorization header");
        }

        public StatusDto InvalidRequest()
        {
            return Refusal(HttpStatusCode.BadRequest, "the request has no Basic Authorization header");
        }

        /// <summary>
        /// Success when the token is a live, verified token of the named user. The user record holds
        /// no payment status, so allowDefaulter changes nothing here.
        /// </summary>
        public StatusDto IsUnAuthorisedUser(string userName, string token, bool allowDefaulter, string ipAddress)
        {
            var user = TokenTransaction.ValidateToken(token, ipAddress);
            if (user == null || !string.Equals(user.UserName, userName, StringComparison.OrdinalIgnoreCase))
            {
                return NotFound();
            }
            return new StatusDto { Code = ((int)HttpStatusCode.OK).ToString(), Success = true };
        }

        /// <summary>The user's Exchange policies on the server role become those handed in (ExgConfTransaction keeps them).</summary>
        public BRARENEX.Workflow.Apis.Models.ExchangeServer.UserPolicyListDto AssignExchangePolicies(int apiUserId, int userId, BRARENEX.Workflow.Apis.Models.ExchangeServer.UserPoliciesDto policies)
        {
            policies.UserId = userId;
            policies.ApiUserId = apiUserId;
            return new ExgConfTransaction(_logger, nameof(ExgConfTransaction)).AssignUserPolicies(policies);
        }

        private static StatusDto Refusal(HttpStatusCode code, string message)
        {
            return new StatusDto { Code = ((int)code).ToString(), Success = false, Message = message };
        }
    }
}
