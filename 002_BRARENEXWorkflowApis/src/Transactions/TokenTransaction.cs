using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Helper;
using BRARENEX.Workflow.Apis.Models.Authentication;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.User;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Login tokens: issued for a user whose password matches, kept alive by use for TokenTimeOut
    /// seconds (appSettings). For a user with two-factor authentication on, a token is issued
    /// unverified (LastUsedOn stays empty) and only serves once its OTP is validated.
    /// </summary>
    public class TokenTransaction : TransactionBase, ITokenTransaction
    {
        public TokenTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>Seconds a token lives from its last use when appSettings has no TokenTimeOut.</summary>
        private const int DefaultTokenTimeOut = 3600;

        private readonly TwoFactorAuthHelper _twoFactorAuthHelper = new TwoFactorAuthHelper();

        private static int TokenTimeOut
        {
            get
            {
                int timeOut;
                return int.TryParse(ConfigurationManager.AppSettings["TokenTimeOut"], out timeOut) && timeOut > 0 ? timeOut : DefaultTokenTimeOut;
            }
        }

        public TokenDto GenerateToken(AuthenticationDto input)
        {
            return GetToken(input);
        }

        public TokenDto GetToken(AuthenticationDto input)
        {
            TokenDto tokenDto;
            input = input ?? new AuthenticationDto();
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var user = uow.Repository<User>().FirstOrDefault(u => u.UserName == input.UserName);
                if (user == null || !user.IsActive || user.Password != input.Password)
                {
                    tokenDto = new TokenDto
                    {
                        Code = ((int)HttpStatusCode.Unauthorized).ToString(),
                        Success = false,
                        Message = "Invalid user name or password"
                    };
                }
                else
                {
                    var twoFa = uow.Repository<TwoFASetting>().FirstOrDefault(s => s.UserId == user.Id && s.IsEnabled);
                    var now = DateTime.Now;
                    var token = uow.Repository<Token>().Add(new Token
                    {
                        UserId = user.Id,
                        AuthToken = NewToken(),
                        ApplicationId = input.ApplicationId,
                        BrowserId = input.BrowserId,
                        IpAddress = input.ipAddress,
                        IssuedOn = now,
                        ExpiresOn = now.AddSeconds(TokenTimeOut),
                        LastUsedOn = twoFa == null ? now : (DateTime?)null
                    });
                    // A code sent by e-mail or SMS is kept until it is validated; the app makes its own.
                    if (twoFa != null && !twoFa.IsAppEnabled)
                    {
                        twoFa.VerificationOtp = NewOtp();
                        uow.Repository<TwoFASetting>().Update(twoFa);
                    }
                    tokenDto = ToTokenDto(token, user);
                }
                scope.Complete();
            }
            if (tokenDto.Success)
            {
                UpdateValidLoginAttempt(input.UserName, input.ipAddress);
            }
            else
            {
                UpdateFailedLoginAttempts(input.UserName, input.ipAddress);
            }
            return tokenDto;
        }

        public StatusDto RevokeToken(string token)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var tokens = new UnitOfWork().Repository<Token>();
                var row = tokens.FirstOrDefault(t => t.AuthToken == token);
                if (row != null)
                {
                    tokens.Delete(row);
                }
                scope.Complete();
                return Status(row != null, row != null ? "Token revoked" : "Token not found");
            }
        }

        public StatusDto RevokeToken(string token, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var tokens = new UnitOfWork().Repository<Token>();
                var row = tokens.FirstOrDefault(t => t.AuthToken == token && t.UserId == userId);
                if (row != null)
                {
                    tokens.Delete(row);
                }
                scope.Complete();
                return Status(row != null, row != null ? "Token revoked" : "Token not found");
            }
        }

        /// <summary>
        /// The user of a live, verified token, with its life extended from now; null otherwise.
        /// </summary>
        public UserDto ValidateToken(string token, string ipAddress)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var now = DateTime.Now;
                var row = uow.Repository<Token>().FirstOrDefault(t => t.AuthToken == token && t.ExpiresOn > now && t.LastUsedOn != null);
                var user = row == null ? null : uow.Repository<User>().FirstOrDefault(u => u.Id == row.UserId && u.IsActive);
                if (user == null)
                {
                    return null;
                }
                row.LastUsedOn = now;
                row.ExpiresOn = now.AddSeconds(TokenTimeOut);
                uow.Repository<Token>().Update(row);
                var owner = user.OwnerId == user.Id || user.OwnerId == 0 ? null : uow.Repository<User>().FirstOrDefault(u => u.Id == user.OwnerId);
                scope.Complete();
                return new UserDto
                {
                    UserId = user.Id,
                    UserName = user.UserName,
                    RoleId = user.RoleId,
                    OwnerId = user.OwnerId,
                    OwnerRoleId = owner != null ? owner.RoleId : user.RoleId,
                    IsHost = user.IsHost,
                    OwnerUser = owner == null ? null : new UserDto
                    {
                        UserId = owner.Id,
                        UserName = owner.UserName,
                        RoleId = owner.RoleId,
                        OwnerId = owner.OwnerId,
                        IsHost = owner.IsHost
                    }
                };
            }
        }

        /// <summary>
        /// The token's details; with isLastLogin, the sign-in before it (the user's previous token)
        /// fills LastLoginOn and LastLoginIpAddress.
        /// </summary>
        public TokenDto GetTokenDetails(string token, bool isLastLogin = false)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var row = uow.Repository<Token>().FirstOrDefault(t => t.AuthToken == token);
                if (row == null)
                {
                    return new TokenDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Success = false, Message = "Token not found" };
                }
                var user = uow.Repository<User>().FirstOrDefault(u => u.Id == row.UserId);
                var tokenDto = ToTokenDto(row, user);
                if (isLastLogin)
                {
                    var previous = uow.Repository<Token>().Where(t => t.UserId == row.UserId && t.IssuedOn < row.IssuedOn)
                        .OrderByDescending(t => t.IssuedOn).FirstOrDefault();
                    tokenDto.LastLoginOn = previous?.IssuedOn;
                    tokenDto.LastLoginIpAddress = previous?.IpAddress;
                }
                scope.Complete();
                return tokenDto;
            }
        }

        public TokenDto GetLastLoginDetails(string token)
        {
            return GetTokenDetails(token, true);
        }

        /// <summary>Deletes every token of the user (signs the user out everywhere).</summary>
        public StatusDto DeleteToken(int userId, int deletedBy)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var tokens = new UnitOfWork().Repository<Token>();
                var rows = tokens.Where(t => t.UserId == userId).ToList();
                rows.ForEach(tokens.Delete);
                scope.Complete();
                return Status(rows.Count > 0, rows.Count + " token(s) deleted");
            }
        }

        /// <summary>
        /// UpdateUserFailed Login Attempts
        /// </summary>
        public bool UpdateFailedLoginAttempts(string userName,string ip)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var user = uow.Repository<User>().FirstOrDefault(u => u.UserName == userName);
                if (user == null)
                {
                    return false;
                }
                var attempts = uow.Repository<LoginAttempt>();
                var attempt = attempts.FirstOrDefault(a => a.UserId == user.Id);
                if (attempt == null)
                {
                    attempts.Add(new LoginAttempt { UserId = user.Id, FailedLoginAttempts = 1, FirstFailedAttemptAt = DateTime.Now, IpAddresses = ip });
                }
                else
                {
                    if (attempt.FailedLoginAttempts == 0)
                    {
                        attempt.FirstFailedAttemptAt = DateTime.Now;
                    }
                    attempt.FailedLoginAttempts++;
                    if (!string.IsNullOrEmpty(ip) && !(attempt.IpAddresses ?? "").Split(',').Contains(ip))
                    {
                        attempt.IpAddresses = string.IsNullOrEmpty(attempt.IpAddresses) ? ip : attempt.IpAddresses + "," + ip;
                    }
                    attempts.Update(attempt);
                }
                scope.Complete();
                return true;
            }
        }

        /// <summary>
        /// Update valid login attempt
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public bool UpdateValidLoginAttempt(string userName,string ip)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var user = uow.Repository<User>().FirstOrDefault(u => u.UserName == userName);
                var attempt = user == null ? null : uow.Repository<LoginAttempt>().FirstOrDefault(a => a.UserId == user.Id);
                if (attempt != null)
                {
                    attempt.FailedLoginAttempts = 0;
                    attempt.IpAddresses = null;
                    uow.Repository<LoginAttempt>().Update(attempt);
                }
                scope.Complete();
                return user != null;
            }
        }

        /// <summary>
        /// Adds at most one message to the list: a null or empty key stops at the first check, so
        /// the length check is made only on a non-empty key. Any 6-character key passes, digits or
        /// not.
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
        /// Returns true with a null message for any authType other than 30, 31 or 32. For those
        /// three it returns false, and the message gains the suffix ", Please try again".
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

        /// <summary>Sets the code the user's next sign-in must give, for the channel authType names.</summary>
        public StatusDto SendTwoFaOtp(string otp, string authType, int userId)
        {
            string errorMessage = null;
            int type;
            if (int.TryParse(authType, out type) && !ValidateTwoFaOtpParams(type, ref errorMessage) && string.IsNullOrEmpty(otp))
            {
                return Status(false, errorMessage);
            }
            using (var scope = new UnitOfWorkScope())
            {
                var settings = new UnitOfWork().Repository<TwoFASetting>();
                var setting = settings.FirstOrDefault(s => s.UserId == userId);
                if (setting != null)
                {
                    setting.VerificationOtp = otp;
                    setting.AuthType = authType;
                    settings.Update(setting);
                }
                scope.Complete();
                return Status(setting != null, setting != null ? "OTP set" : "The user has no two-factor settings");
            }
        }

        public string ResendOTP(string authToken)
        {
            var status = ResendtwoFAOTP(authToken);
            return status.Success ? "OK" : status.Message;
        }

        /// <summary>A new e-mail/SMS code for an unverified token.</summary>
        public StatusDto ResendtwoFAOTP(string token)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var now = DateTime.Now;
                var row = uow.Repository<Token>().FirstOrDefault(t => t.AuthToken == token && t.ExpiresOn > now && t.LastUsedOn == null);
                var setting = row == null ? null : uow.Repository<TwoFASetting>().FirstOrDefault(s => s.UserId == row.UserId && s.IsEnabled);
                if (setting == null)
                {
                    return Status(false, "No OTP is awaited for this token");
                }
                if (setting.IsAppEnabled)
                {
                    return Status(false, "The code comes from the authenticator app");
                }
                setting.VerificationOtp = NewOtp();
                uow.Repository<TwoFASetting>().Update(setting);
                scope.Complete();
                return Status(true, "A new OTP is set");
            }
        }

        public StatusDto UpdateTwoFAOTP(TokenDto input, string ipAddress)
        {
            return ValidateOTP(input.Token, input.TwoFAOTP);
        }

        /// <summary>
        /// Checks the OTP of an unverified token (the authenticator app's code, or the code set for
        /// e-mail/SMS); a right code makes the token serve.
        /// </summary>
        public TokenDto ValidateOTP(string authToken, string otp)
        {
            var errors = new List<string>();
            CheckIsEmpty(errors, otp);
            if (errors.Count > 0)
            {
                return new TokenDto { Code = ((int)HttpStatusCode.BadRequest).ToString(), Success = false, Message = errors[0], Errors = errors };
            }
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var now = DateTime.Now;
                var row = uow.Repository<Token>().FirstOrDefault(t => t.AuthToken == authToken && t.ExpiresOn > now);
                var setting = row == null ? null : uow.Repository<TwoFASetting>().FirstOrDefault(s => s.UserId == row.UserId && s.IsEnabled);
                var valid = setting != null && (setting.IsAppEnabled
                    ? VerifyAuthAppOTP(setting.AuthKey, otp).Success
                    : setting.VerificationOtp == otp);
                if (!valid)
                {
                    return new TokenDto { Code = ((int)HttpStatusCode.Unauthorized).ToString(), Success = false, Message = "Invalid OTP" };
                }
                row.LastUsedOn = now;
                row.ExpiresOn = now.AddSeconds(TokenTimeOut);
                uow.Repository<Token>().Update(row);
                setting.VerificationOtp = null;
                uow.Repository<TwoFASetting>().Update(setting);
                var tokenDto = ToTokenDto(row, uow.Repository<User>().FirstOrDefault(u => u.Id == row.UserId));
                scope.Complete();
                return tokenDto;
            }
        }

        public StatusDto VerifyAuthAppOTP(string key, string otp)
        {
            var valid = _twoFactorAuthHelper.ValidateOTP(key, otp);
            return Status(valid, valid ? "Successfully verified code" : "Invalid OTP");
        }

        /// <summary>Refused while a failed-sign-in block listing the address still runs.</summary>
        public StatusDto GetIpAddressStatus(string ipAddress)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var now = DateTime.Now;
                var blocked = new UnitOfWork().Repository<LoginAttempt>().Where(a => a.BlockedForMinutes > 0 && a.IpAddresses != null).ToList()
                    .Any(a => a.IpAddresses.Split(',').Contains(ipAddress) && a.FirstFailedAttemptAt.AddMinutes(a.BlockedForMinutes) > now);
                scope.Complete();
                return blocked
                    ? new StatusDto { Code = ((int)HttpStatusCode.Forbidden).ToString(), Success = false, Message = "The address is blocked" }
                    : Status(true, "The address is not blocked");
            }
        }

        private static TokenDto ToTokenDto(Token token, User user)
        {
            return new TokenDto
            {
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true,
                UserId = token.UserId,
                UserName = user?.UserName,
                Token = token.AuthToken,
                IssuedOn = token.IssuedOn,
                ExpiresOn = token.ExpiresOn,
                ExpiresIn = TokenTimeOut,
                IpAddress = token.IpAddress,
                ApplicationId = token.ApplicationId,
                OTPVerified = token.LastUsedOn != null
            };
        }

        private static StatusDto Status(bool success, string message)
        {
            return new StatusDto
            {
                Code = ((int)(success ? HttpStatusCode.OK : HttpStatusCode.BadRequest)).ToString(),
                Success = success,
                Message = message
            };
        }

        private static string NewToken()
        {
            var bytes = new byte[32];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            return string.Concat(bytes.Select(b => b.ToString("x2")));
        }

        private static string NewOtp()
        {
            var bytes = new byte[4];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            return (BitConverter.ToUInt32(bytes, 0) % 1000000).ToString("D6");
        }
    }
}
