/*
 * Declares the token contract used around sign-in: a token is issued from an AuthenticationDto,
 * read, checked or revoked by its string, and two-factor codes are sent, resent and verified.
 * Failed login attempts and IP address status are tracked by user name and address.
 */
using BRARENEX.Workflow.Apis.Models.Authentication;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.User;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ITokenTransaction
    {
        TokenDto GetToken(AuthenticationDto input);
        StatusDto UpdateTwoFAOTP(TokenDto input, string ipAddress);
        StatusDto RevokeToken(string token, int userId);
        StatusDto VerifyAuthAppOTP(string key, string otp);
        /// <summary>
        /// isLastLogin is optional and false when left out. GetLastLoginDetails below is a separate
        /// member that takes only the token.
        /// </summary>
        TokenDto GetTokenDetails(string token, bool isLastLogin = false);
        StatusDto DeleteToken(int userId, int deletedBy);
        UserDto ValidateToken(string token, string ipAddress);
        bool UpdateFailedLoginAttempts(string userName, string ip);
        StatusDto ResendtwoFAOTP(string token);
        StatusDto SendTwoFaOtp(string otp, string authType, int userId);
        StatusDto GetIpAddressStatus(string ipAddress);

        // As TokenController calls them
        TokenDto GenerateToken(AuthenticationDto input);
        /// <summary>
        /// This RevokeToken overload takes the token alone, so the compiler picks it when no user
        /// id is passed.
        /// </summary>
        StatusDto RevokeToken(string token);
        TokenDto GetLastLoginDetails(string token);
        TokenDto ValidateOTP(string authToken, string otp);
        /// <summary>"OK" when a new code is set, otherwise the reason.</summary>
        string ResendOTP(string authToken);
    }
}
