using BRARENEX.Common.Hooks.v1;
using BRARENEX.Workflow.Apis.Hooks.v1.Api.Models;
using BRARENEX.Workflow.Apis.Models.Authentication;

namespace BRARENEX.Workflow.Apis.Core
{
    /// <summary>
    /// The token service TokenTransaction works through: each call is one unit of work on the data
    /// layer, and the request it serves is stored in RequestRepository before the call.
    /// </summary>
    public interface IUnitOfWorkScope
    {
        RequestRepository RequestRepository { get; }
        ServiceResponse GetToken(AuthenticationDto input);
        ServiceResponse GetTokenDetails(string token, bool isLastLogin);
        ServiceResponse ValidateToken(string token, string ipAddress);
        /// <summary>Revokes the token of the stored RevokeTokenRequest, else every token of the user.</summary>
        ServiceResponse RevokeToken(int userId);
        ServiceResponse UpdateLastUseOfToken(string token, int timeOut, string ipAddress);
        /// <summary>Null when no such property is set.</summary>
        ServiceResponse GetPropertyValue(GetPropertyRequest request);
        ServiceResponse GetUser(int userId);
        ServiceResponse GetIpAddressStatus(string ipAddress);
        ServiceResponse SendTwoFaOtp(string otp, string authType, int userId);
        ServiceResponse ResendtwoFAOTP(string token);
        ServiceResponse UpdateTwoFAOTP(TokenDto input, string ipAddress);
        ServiceResponse UpdateFailedLoginAttempts(string userName, string ip);
        ServiceResponse UpdateValidLoginAttempt(string userName, string ip);
    }

    /// <summary>Holds the request the current scope call serves.</summary>
    public class RequestRepository
    {
        private object _request;

        public void Set(object request)
        {
            _request = request;
        }

        /// <summary>The stored request when it is a T, else null.</summary>
        public T Get<T>() where T : class
        {
            return _request as T;
        }
    }
}
