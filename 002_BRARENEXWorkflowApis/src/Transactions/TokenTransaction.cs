/*
 * Issues and checks sign-in tokens and one-time codes: it gets a token from a user name and
 * password, validates, looks up and revokes tokens, records failed and valid sign-ins, and sets,
 * resends and checks two-factor codes. Most public methods follow one sequence: they build a fresh
 * unit-of-work scope, store a request object in its RequestRepository, then call the matching
 * scope operation. Most of them return null when that call is unsuccessful. GenerateToken wraps
 * GetToken, and ValidateOTP runs CheckIsEmpty, UpdateTwoFAOTP and GetTokenDetails in that order.
 * Email and SMS go through the helper resolved in the constructor, and UpdateTwoFAOTP also writes
 * the user picture path into GlobalConfig, which the whole process shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Hooks.v1;
using BRARENEX.DAL.Core;
using BRARENEX.Workflow.Apis.Constants;
using BRARENEX.Workflow.Apis.Core;
using BRARENEX.Workflow.Apis.GlobalSettings;
using BRARENEX.Workflow.Apis.GlobalSettings.HcConfigurations;
using BRARENEX.Workflow.Apis.Models.Authentication;
using BRARENEX.Workflow.Apis.Models.ClusterConfigurations;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.User;
using BRARENEX.Workflow.Apis.Services;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Google.Authenticator;
using BRARENEX.Workflow.Apis.Hooks.v1.Api.Models;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Implements ITokenTransaction on top of TransactionBase, which gets the logger and
    /// transaction name. The methods share no scope between calls: each one creates its own.
    /// </summary>
    public class TokenTransaction : TransactionBase, ITokenTransaction
    {
        private readonly IHcConfigurationsTransaction _hcConfigurationTransaction;
        private readonly IEmailHelperTransaction _emailHelperTransaction;
        private readonly IUserTransaction _userTransaction;
        private IHcConfigurationsTransaction _hcConfigurationsTransaction;

        public IHcConfigurationsTransaction HcConfigurationsTransaction { get; set; }

        /// <summary>
        /// ResolveOptional returns null when the service isn't registered. The email and SMS paths
        /// below dereference the helper, so they rely on it being resolved.
        /// </summary>
        public TokenTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
            // EmailHelperTransaction, registered with the other transactions (null before the container is built).
            _emailHelperTransaction = AutofacWebApiConfig.Container?.ResolveOptional<IEmailHelperTransaction>();
        }

        private IUnitOfWorkScope GetUnitOfWorkScope()
        {
            // A new scope for every call, so a request set on one RequestRepository never carries
            // over to another method or call.
            return new UnitOfWorkScopeService();
        }

        /// <summary>
        /// GetToken, with the failed or valid attempt counted; a refused sign-in answers 401.
        /// </summary>
        public TokenDto GenerateToken(AuthenticationDto input)
        {
            // GetToken returns null only when the response fails or its model isn't a TokenDto.
            // Any other result, even one without a token, is recorded here as a valid attempt.
            var tokenDto = GetToken(input);
            if (tokenDto == null)
            {
                // The failure is recorded by user name and IP before answering, and the 401 is
                // returned whether or not that update succeeds.
                UpdateFailedLoginAttempts(input.UserName, input.ipAddress);
                return new TokenDto { Code = "401", Success = false, Message = "Invalid user name or password" };
            }
            UpdateValidLoginAttempt(input.UserName, input.ipAddress);
            return tokenDto;
        }

        /// <summary>
        /// Gets a token from the scope and stamps the caller's IP on it. When the password is
        /// marked updated, it also refreshes the token's last-use timeout and may email the token.
        /// Returns null on an unsuccessful response.
        /// </summary>
        public TokenDto GetToken(AuthenticationDto input)
        {
            TokenDto tokenDto = null;

            IUnitOfWorkScope unitOfWorkScope = GetUnitOfWorkScope();
            unitOfWorkScope.RequestRepository.Set(new TokenRequest
            {
                UserName = input.UserName,
                ApplicationId = input.ApplicationId,
                BrowserId = input.BrowserId,
                Password = input.Password
            });
            var response = unitOfWorkScope.GetToken(input);

            if (response.IsSuccessful)
            {
                tokenDto = response.Model as TokenDto;
                if (tokenDto != null)
                {
                    tokenDto.IpAddress = input.ipAddress;
                    // IsPasswordUpdated null or false with a non-empty token returns here and
                    // skips the last-use update and the email. For example, IsPasswordUpdated =
                    // null with Token = "abc" returns at once.
                    if ( (tokenDto.IsPasswordUpdated==null || tokenDto.IsPasswordUpdated==false) && !string.IsNullOrEmpty(tokenDto.Token))
                    {

                        return tokenDto;
                    }
                    // Reached when the password is marked updated or the token is empty. An empty
                    // but non-null token still goes through the updates below, while a null token
                    // goes straight to the return.
                    if (tokenDto.Token != null)
                    {


                        var expiryData = unitOfWorkScope.GetPropertyValue(new GetPropertyRequest { PropertyName = ApplicationConstants.TokenTimeOut });
                        if (expiryData != null)
                        {

                            var tk = expiryData.ModelAs<ConfigurationItemDto>();
                            // TokenTimeOut is read as seconds (it is divided by 60 for the email
                            // below), and a value that doesn't convert to an int throws here.
                            int timeOutInSec = Convert.ToInt32(tk.Value);
                            // The last-use timeout is 100 less than the configured value, so 1800
                            // becomes 1700. The same values go into both the request object and
                            // the call.
                            unitOfWorkScope.RequestRepository.Set(new UpdateLastUseOfTokenRequest
                            {
                                Token = tokenDto.Token,
                                IpAddress = input.ipAddress,
                                TimeOut = timeOutInSec - 100
                            });
                            var response1 = unitOfWorkScope.UpdateLastUseOfToken(tokenDto.Token, timeOutInSec - 100,
                                input.ipAddress);
                        }
                        var getPropertyRequestEmail = new GetPropertyRequest { PropertyName = ApplicationConstants.SendTokenEmail };
                        var sendTokenEmail = unitOfWorkScope.GetPropertyValue(getPropertyRequestEmail);

                        if (sendTokenEmail != null)
                        {
                            var sendTokenEmailItem = sendTokenEmail.ModelAs<ConfigurationItemDto>();
                            var sendTokenEmailValue = Convert.ToInt32(sendTokenEmailItem.Value);
                            // Only a SendTokenEmail value of exactly 1 sends the email. Any other
                            // number, or a missing property, skips it.
                            if (sendTokenEmailValue == 1)
                            {
                                
                        // TokenTimeOut is read a second time here, to work out the minutes shown
                        // in the email.
                        var getPropertyRequest = new GetPropertyRequest {PropertyName = ApplicationConstants.TokenTimeOut};
                        var tokenExpiryData = unitOfWorkScope.GetPropertyValue(getPropertyRequest);

                        if (tokenExpiryData != null)
                        {
                            var item = tokenExpiryData.ModelAs<ConfigurationItemDto>();
                            int timeOutInSec = Convert.ToInt32(item.Value);
                            // Drops whole 365-day years and whole days, then keeps the remaining
                            // seconds as whole minutes. So 1800 gives 30, 90000 gives (90000 %
                            // 86400) / 60 = 60, and 59 gives 0.
                            int minutes = ((timeOutInSec%31536000)%86400)/60;
                            _emailHelperTransaction.SendAuthenticationEmail(input.UserName, tokenDto.Token, minutes,
                                input.ipAddress);
                        }
                    }
                            }
                    }
                }
            }

            return tokenDto;
        }



        /// <summary>
        /// Revokes through the scope by user id; the token travels only in the request object.
        /// Returns null unless the response succeeds and carries a StatusDto.
        /// </summary>
        public Models.Shared.StatusDto RevokeToken(string token, int userId)
        {
            Models.Shared.StatusDto status = null;

            IUnitOfWorkScope unitOfWorkScope = GetUnitOfWorkScope();
            unitOfWorkScope.RequestRepository.Set(new RevokeTokenRequest
            {
                Token = token,
                UserId = userId
            });
            var response = unitOfWorkScope.RevokeToken(userId);

            if (response.IsSuccessful)
            {
                status = response.Model as Models.Shared.StatusDto;
            }

            return status;
        }

        public Models.Shared.StatusDto RevokeToken(string token)
        {
            // Looks up the token's owner first, so an unknown token (null details) returns null
            // without any attempt to revoke.
            var tokenDto = GetTokenDetails(token);
            return tokenDto == null ? null : RevokeToken(token, tokenDto.UserId);
        }

        /// <summary>
        /// Returns the user the token belongs to, or null when the scope's ValidateToken fails. The
        /// IP goes to the call but not into the request object.
        /// </summary>
        public Models.User.UserDto ValidateToken(string token,string ipAddress)
        {
            Models.User.UserDto obj = null;

            IUnitOfWorkScope unitOfWorkScope = GetUnitOfWorkScope();
            unitOfWorkScope.RequestRepository.Set(new ValidateTokenRequest
            {
                Token = token
            });
            var response = unitOfWorkScope.ValidateToken(token, ipAddress);

            if (response.IsSuccessful)
            {
                obj = response.Model as Models.User.UserDto;
            }

            return obj;
        }

        /// <summary>
        /// isLastLogin is passed straight to the scope; GetLastLoginDetails is the same lookup with
        /// it set to true.
        /// </summary>
        public TokenDto GetTokenDetails(string token, bool isLastLogin = false)
        {
            TokenDto tokenDto = null;
            IUnitOfWorkScope unitOfWorkScope = GetUnitOfWorkScope();
            unitOfWorkScope.RequestRepository.Set(new GetTokenDetailsRequest
            {
                Token = token
            });


            var response = unitOfWorkScope.GetTokenDetails(token, isLastLogin);

            if (response.IsSuccessful)
            {
                tokenDto = response.Model as TokenDto;
            }

            return tokenDto;
        }

        public TokenDto GetLastLoginDetails(string token)
        {
            return GetTokenDetails(token, true);
        }

        /// <summary>
        /// Stores a DeleteTokenRequest for the user, then revokes through the same
        /// RevokeToken(userId) operation that RevokeToken uses. Returns null unless that succeeds.
        /// </summary>
        public Models.Shared.StatusDto DeleteToken(int userId, int deletedBy)
        {
            Models.Shared.StatusDto status = null;

            IUnitOfWorkScope unitOfWorkScope = GetUnitOfWorkScope();
            unitOfWorkScope.RequestRepository.Set(new DeleteTokenRequest
            {
                UserId = userId
            });
            var response = unitOfWorkScope.RevokeToken(userId);

            if (response.IsSuccessful)
            {
                status = response.Model as Models.Shared.StatusDto;
            }

            return status;
        }

        /// <summary>
        /// UpdateUserFailed Login Attempts
        /// </summary>
        public bool UpdateFailedLoginAttempts(string userName,string ip)
        {
            // Both attempt updates send an UpdateUserLockModel with TimeOut 0 and no first-fail
            // flag. The IP goes only to the call, and true means the scope reported success.
            bool isSuccessful = false;
            IUnitOfWorkScope unitOfWorkScope = GetUnitOfWorkScope();
            unitOfWorkScope.RequestRepository.Set(new UpdateUserLockModel
            {
                UserName = userName,
                TimeOut = 0,
                IsFirstTimeFail = null
            });
            var response = unitOfWorkScope.UpdateFailedLoginAttempts(userName, ip);
            if (response.IsSuccessful)
            {
                isSuccessful = true;
            }
            return isSuccessful;
        }

        /// <summary>
        /// Update valid login attempt
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public bool UpdateValidLoginAttempt(string userName,string ip)
        {
            bool isSuccessful = false;
            IUnitOfWorkScope unitOfWorkScope = GetUnitOfWorkScope();
            unitOfWorkScope.RequestRepository.Set(new UpdateUserLockModel
            {
                UserName = userName,
                TimeOut = 0,
                IsFirstTimeFail = null
            });
            var response = unitOfWorkScope.UpdateValidLoginAttempt(userName, ip);
            if (response.IsSuccessful)
            {
                isSuccessful = true;
            }
            return isSuccessful;
        }

        /// <summary>
        /// Adds at most one message: first for null or empty, then for a length other than 6. Only
        /// the length is checked, so "12ab56" passes.
        /// </summary>
        private void CheckIsEmpty(List<string> list, string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                list.Add("Please provide valid value for OTP");
                return;
            }

            if (key.Length != 6)
            {
                list.Add("Total Length Of OTP value should be of 6 digits");
                return;
            }
        }

        /// <summary>
        /// Maps an auth type to an error text. 31 gives "Failed to update OTP to Email Address,
        /// Please try again", 30 gives the mobile text and 32 the secretKey text, and each of these
        /// returns false. Any other type clears the message and returns true.
        /// </summary>
        private bool ValidateTwoFaOtpParams(int authType, ref string errorMessage)
        {
            if (authType == 31)
            {
                errorMessage = "Failed to update OTP to Email Address";
            }

            else if (authType == 30)
            {
                errorMessage = "Failed to update OTP to mobile";
            }

            else
            {
                if (authType != 32)
                {
                    errorMessage = null;
                    return true;
                }

                errorMessage = "Failed to create secretKey";
            }

            errorMessage = errorMessage + ", Please try again";
            return false;
        }

        /// <summary>
        /// authType must be a numeric string: after a successful call it goes through int.Parse,
        /// which throws on non-numeric text. 30 sends a notice about the mobile number and 31 one
        /// about the email address, both taken from the user's profile; other values send nothing.
        /// </summary>
        public Models.Shared.StatusDto SendTwoFaOtp(string otp, string authType, int userId)
        {
            Models.Shared.StatusDto status = null;
            IUnitOfWorkScope unitOfWorkScope = GetUnitOfWorkScope();
            unitOfWorkScope.RequestRepository.Set(new SendTwoFaOtpRequest
            {
                OTP = otp,
                AuthType = authType,
                UserId = userId
            });

            var response = unitOfWorkScope.SendTwoFaOtp(otp, authType, userId);

            if (response.IsSuccessful)
            {
                // The user is read in the same scope after the OTP call, so the notice uses the
                // name and contact details the scope returns.
                var user = unitOfWorkScope.GetUser(userId);

                if (user != null)
                {
                    var model = user.Model as UserDto;
                    var userProfile = model.UserProfile;
                    var userName = model.UserName;

                    switch (int.Parse(authType))
                    {
                        case 30:
                            _emailHelperTransaction.SendMobileNumberUpdateEmail(userName,
                                userProfile.PrimaryMobile);
                            break;
                        case 31:
                            _emailHelperTransaction.SendEmailAddressUpdateEmail(userName,
                                userProfile.EmailPrimary);
                            break;
                    }
                }

                status = response.Model as Models.Shared.StatusDto;
            }

            return status;
        }

        /// <summary>
        /// Sends the code both as an HTML email and as an SMS to the given mobile, and returns true
        /// once both sends have been called.
        /// </summary>
        private bool SendTwoFaOtp(string email, string mobile, string controlValue,
            UserProfileDto userProfile)
        {
            _emailHelperTransaction.SendTwoFaOtpEmail("Authentication OTP",
                string.Concat("<html>Your OTP for Login Authentication is ", controlValue,
                              "<br><br>Orbitline Team"), email);
            _emailHelperTransaction.SendTwoFaOtpSmsEmail("Helix_LoginOTP",
                string.Concat("Your OTP for Login Authentication is ", controlValue),
                mobile);
            return true;
        }

        /// <summary>
        /// Returns null when the scope's ResendtwoFAOTP fails or its model isn't a StatusDto;
        /// ResendOTP turns that null into its message.
        /// </summary>
        public Models.Shared.StatusDto ResendtwoFAOTP(string token)
        {
            Models.Shared.StatusDto status = null;
            IUnitOfWorkScope unitOfWorkScope = GetUnitOfWorkScope();
            unitOfWorkScope.RequestRepository.Set(new ResendTwoFAOTPRequest
            {
                Token = token,
            });

            var response = unitOfWorkScope.ResendtwoFAOTP(token);

            if (response.IsSuccessful)
            {
                status = response.Model as Models.Shared.StatusDto;
            }
            return status;
        }

        /// <summary>"OK" when a new code is set, otherwise the reason.</summary>
        public string ResendOTP(string authToken)
        {
            return ResendtwoFAOTP(authToken) != null ? "OK" : "No OTP is awaited for this token";
        }

        /// <summary>
        /// UpdateTwoFAOTP on the token with the given code; a right code answers the token's
        /// details, now verified.
        /// </summary>
        public TokenDto ValidateOTP(string authToken, string otp)
        {
            var errors = new List<string>();
            CheckIsEmpty(errors, otp);
            // UpdateTwoFAOTP runs only when CheckIsEmpty found nothing. The TokenDto holds just
            // the token and the code, and no IP is passed.
            var status = errors.Count == 0 ? UpdateTwoFAOTP(new TokenDto { Token = authToken, TwoFAOTP = otp }, null) : null;
            // There are three outcomes. A bad format gives 400 with the first message: for
            // example, "12345" gives "Total Length Of OTP value should be of 6 digits". A wrong
            // code gives 401 "Invalid OTP" with an empty Errors list. A right code gives fresh
            // token details, which can still be null if that lookup fails.
            return status != null ? GetTokenDetails(authToken)
                : new TokenDto { Code = errors.Count > 0 ? "400" : "401", Success = false, Message = errors.Count > 0 ? errors[0] : "Invalid OTP", Errors = errors };
        }

        public Models.Shared.StatusDto VerifyAuthAppOTP(string key, string otp)
        {
            // Checks a time-based code against the shared secret key with Google.Authenticator.
            // Nothing is stored, and the result maps to 200 or 401.
            var valid = new TwoFactorAuthenticator().ValidateTwoFactorPIN(key, otp);
            return new Models.Shared.StatusDto { Code = valid ? "200" : "401", Success = valid, Message = valid ? "Successfully verified code" : "Invalid OTP" };
        }

        public Models.Shared.StatusDto UpdateTwoFAOTP(TokenDto input, string ipAddress)
        {
            Models.Shared.StatusDto status = null;
            IUnitOfWorkScope unitOfWorkScope = GetUnitOfWorkScope();
            // The request object takes UserName and ApplicationId from input, while the scope call
            // receives the whole input and the IP.
            unitOfWorkScope.RequestRepository.Set(new UpdateTwoFAOTPRequest
            {
                UserName = input.UserName,
                ApplicationId = input.ApplicationId,
                TwoFAOTP = input.TwoFAOTP
            });
            var response = unitOfWorkScope.UpdateTwoFAOTP(input, ipAddress);
            if (response.IsSuccessful)
            {
                var result = response.Model as TokenDto;
                if (result != null)
                {
                    // The token goes out on the channel of the user's authentication type: email
                    // for Email, SMS to the returned mobile for Sms, and email when no type is
                    // set. Other type ids send nothing but still count as success.
                    if (result.AuthenticationType != null)
                    {
                        switch (result.AuthenticationType.AuthenticationTypeId)
                        {
                            case (int)AuthenticationType.Email:
                                var picData = unitOfWorkScope.GetPropertyValue(
                                       new GetPropertyRequest
                                       {
                                           PropertyName = ApplicationConstants.UserPicPath
                                       });
                                _emailHelperTransaction.SendAuthenticationEmail(result.UserName, result.Token);
                                // Stores the user picture path in GlobalConfig, which the whole
                                // process shares. The UserPicPath property must exist for this
                                // line to read its value.
                                GlobalConfig.UserPicPath = picData.ModelAs<ConfigurationItemDto>().Value;
                                break;
                            case (int)AuthenticationType.Sms:
                                _emailHelperTransaction.SendTokenSmsEmail(result.MobileNumber, result.Token);
                                break;
                        }

                    }
                    else
                    {
                        _emailHelperTransaction.SendAuthenticationEmail(result.UserName, result.Token);
                    }
                    // Code carries the authentication type id as text, or "0" when there is none;
                    // Success is true whatever the channel.
                    status = new Models.Shared.StatusDto
                    {
                        Code = (result.AuthenticationType != null ? result.AuthenticationType.AuthenticationTypeId : 0).ToString(),
                        Success = true,
                        Message = "Successfully verified code",

                    };
                }
            }

            return status;
        }

        public Models.Shared.StatusDto GetIpAddressStatus(string ipAddress)
        {
            Models.Shared.StatusDto status = null;
            IUnitOfWorkScope unitOfWorkScope = GetUnitOfWorkScope();
            unitOfWorkScope.RequestRepository.Set(new GetIpAddressStatus
            {
                IpAddress = ipAddress,
            });
            // Returns null unless the scope's GetIpAddressStatus succeeds with a StatusDto. The
            // meaning of the status it returns is decided by the scope.
            var response = unitOfWorkScope.GetIpAddressStatus(ipAddress);
            if (response.IsSuccessful)
            {
                status = response.Model as Models.Shared.StatusDto;
            }
            return status;
        }
    }
}
