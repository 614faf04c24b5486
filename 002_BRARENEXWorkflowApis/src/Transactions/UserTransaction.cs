using System;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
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

        public ApiUserContext GetOwnerByUsername(string userName)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<User>();
                var user = string.IsNullOrEmpty(userName)
                    ? users.Where(u => u.IsHost == true).OrderBy(u => u.Id).FirstOrDefault()
                    : users.Where(u => u.UserName == userName).FirstOrDefault();
                scope.Complete();
                return user == null ? new ApiUserContext { UserId = -1, OwnerId = -1 }
                    : new ApiUserContext { UserId = user.Id, UserName = user.UserName, OwnerId = user.OwnerId, IsHost = user.IsHost == true };
            }
        }

        public int GetConditionalRequestApiUserId(int apiUserId)
        {
            return apiUserId;
        }

        public bool IsUserUnderParent(int parentId, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<User>();
                var user = users.Get(userId);
                // The host owns itself: the chain ends where a user is its own owner.
                for (var depth = 0; user != null && user.OwnerId != user.Id && depth < 32; depth++)
                {
                    if (user.OwnerId == parentId)
                    {
                        return true;
                    }
                    user = users.Get(user.OwnerId);
                }
                scope.Complete();
                return false;
            }
        }

        public bool IsSubUser(int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var users = new UnitOfWork().Repository<User>();
                var user = users.Get(userId);
                var owner = user == null ? null : users.Get(user.OwnerId);
                scope.Complete();
                return owner != null && owner.IsHost != true;
            }
        }

        /// <summary>No approval store is kept: nothing waits for an approval here.</summary>
        public bool AddApproval(object approval)
        {
            return false;
        }

        private static StatusDto Refusal(HttpStatusCode code, string message)
        {
            return new StatusDto { Code = ((int)code).ToString(), Success = false, Message = message };
        }

        /// <summary>The subject and body of the panel's mail template of that name for the user (empty when there is none).</summary>
        public BRARENEX.Workflow.Apis.Models.User.UserDto ProcessEmailTemplate(string firstName, string surname, string templateName)
        {
            var template = new UnitOfWork().Repository<BRARENEX.DAL.Entities.EmailTemplate>().Where(t => t.TemplateName == templateName).OrderBy(t => t.OwnerId).FirstOrDefault();
            return new BRARENEX.Workflow.Apis.Models.User.UserDto { FirstName = firstName, Surname = surname, Subject = template?.Subject ?? string.Empty, Message = template?.TemplateBody ?? string.Empty };
        }
    }
}
