/*
 * Issues, checks, extends and revokes sign-in tokens, and keeps each user's failed sign-in count,
 * using the Token, User, TwoFASetting and LoginAttempt rows. Each public method opens a
 * UnitOfWorkScope, works through a new UnitOfWork, and calls Complete on the paths that go
 * through. A return made before Complete leaves the scope uncompleted. A sign-in runs GetToken,
 * then UpdateTwoFAOTP when two-factor is on, then ValidateToken on each later request, which
 * slides the expiry forward. Answers are ServiceResponse objects built by Response, with Status
 * supplying a code and a message.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using Autofac;
using BRARENEX.Common.Hooks.v1;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Constants;
using BRARENEX.Workflow.Apis.Core;
using BRARENEX.Workflow.Apis.GlobalSettings.HcConfigurations;
using BRARENEX.Workflow.Apis.Helper;
using BRARENEX.Workflow.Apis.Hooks.v1.Api.Models;
using BRARENEX.Workflow.Apis.Models.Authentication;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.User;
using User = BRARENEX.DAL.Entities.User;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Services
{
    /// <summary>
    /// The token service over the data layer. A token is issued for an active user whose password
    /// matches and lives TokenTimeOut seconds (appSettings) from its last use. For a user with
    /// two-factor authentication on, it is issued unverified (LastUsedOn stays empty) and serves
    /// only once its OTP is validated. Properties are the app's settings (appSettings).
    /// </summary>
    public class UnitOfWorkScopeService : IUnitOfWorkScope
    {
        /// <summary>Seconds a token lives from its last use when appSettings has no TokenTimeOut.</summary>
        private const int DefaultTokenTimeOut = 3600;

        /// <summary>
        /// Checks an authenticator app's code against the user's AuthKey in UpdateTwoFAOTP.
        /// </summary>
        private readonly TwoFactorAuthHelper _twoFactorAuthHelper = new TwoFactorAuthHelper();

        /// <summary>
        /// Gives the current request's payload by type; RevokeToken reads a RevokeTokenRequest from
        /// it.
        /// </summary>
        public RequestRepository RequestRepository { get; } = new RequestRepository();

        /// <summary>
        /// Read from appSettings on every use, so a changed value applies from the next token. A
        /// missing, non-numeric, zero or negative value falls back to DefaultTokenTimeOut.
        /// </summary>
        private static int TokenTimeOut
        {
            get
            {
                int timeOut;
                return int.TryParse(ConfigurationManager.AppSettings[BRARENEX.Common.Constants.ApplicationConstants.TokenTimeOut], out timeOut) && timeOut > 0 ? timeOut : DefaultTokenTimeOut;
            }
        }

        public ServiceResponse GetToken(AuthenticationDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // An unknown, inactive or wrong-password user all get the same 401 answer.
                var user = uow.Repository<User>().FirstOrDefault(u => u.UserName == input.UserName);
                if (user == null || !user.IsActive || user.Password != input.Password)
                {
                    return Response(false, Status(HttpStatusCode.Unauthorized, "Invalid user name or password"));
                }
                // Only an enabled two-factor setting counts; a user whose setting is disabled
                // signs in as if there were none.
                var twoFa = uow.Repository<TwoFASetting>().FirstOrDefault(s => s.UserId == user.Id && s.IsEnabled);
                var now = DateTime.Now;
                // ExpiresOn counts from issue, so an unverified token still lapses after
                // TokenTimeOut seconds if its code is never given.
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
                    // A new code replaces any earlier one, so only the latest code sent can match.
                    twoFa.VerificationOtp = NewOtp();
                    uow.Repository<TwoFASetting>().Update(twoFa);
                    SendOtp(user, twoFa);
                }
                // Complete comes before the answer is built, because the complexity check below
                // only changes the answer and writes nothing.
                scope.Complete();
                var tokenDto = ToTokenDto(token, user, twoFa);
                // Sign-in applies the password complexity: a password that does not meet it is marked as
                // one to change (IsPasswordUpdated false); otherwise the flag stays unset.
                if (!Transactions.UserTransaction.MeetsPasswordComplexity(input.Password))
                {
                    tokenDto.IsPasswordUpdated = false;
                }
                return Response(true, tokenDto);
            }
        }

        /// <summary>
        /// The token's details; with isLastLogin, the sign-in before it (the user's previous token)
        /// fills LastLoginOn and LastLoginIpAddress.
        /// </summary>
        public ServiceResponse GetTokenDetails(string token, bool isLastLogin)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // The token is found whatever its expiry or verification, so an expired token
                // still answers with its details.
                var row = uow.Repository<Token>().FirstOrDefault(t => t.AuthToken == token);
                if (row == null)
                {
                    return Response(false, Status(HttpStatusCode.NotFound, "Token not found"));
                }
                // The user may be missing, in which case UserName in the answer is null.
                var user = uow.Repository<User>().FirstOrDefault(u => u.Id == row.UserId);
                var tokenDto = ToTokenDto(row, user, uow.Repository<TwoFASetting>().FirstOrDefault(s => s.UserId == row.UserId && s.IsEnabled));
                if (isLastLogin)
                {
                    // The previous sign-in is the user's newest token issued strictly before this
                    // one; with no such token, both fields stay null. For tokens issued at t1 and
                    // then t2, asking about the t2 token gives LastLoginOn t1.
                    var previous = uow.Repository<Token>().Where(t => t.UserId == row.UserId && t.IssuedOn < row.IssuedOn)
                        .OrderByDescending(t => t.IssuedOn).FirstOrDefault();
                    tokenDto.LastLoginOn = previous?.IssuedOn;
                    tokenDto.LastLoginIpAddress = previous?.IpAddress;
                }
                scope.Complete();
                return Response(true, tokenDto);
            }
        }

        /// <summary>The user of a live, verified token, with its life extended from now.</summary>
        public ServiceResponse ValidateToken(string token, string ipAddress)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var now = DateTime.Now;
                // The token must be unexpired and verified, with LastUsedOn set. An unknown,
                // expired or unverified token, or one whose user is no longer active, all answer
                // 404.
                var row = uow.Repository<Token>().FirstOrDefault(t => t.AuthToken == token && t.ExpiresOn > now && t.LastUsedOn != null);
                var user = row == null ? null : uow.Repository<User>().FirstOrDefault(u => u.Id == row.UserId && u.IsActive);
                if (user == null)
                {
                    return Response(false, Status(HttpStatusCode.NotFound, "Token not found"));
                }
                // Each valid use slides the expiry to TokenTimeOut seconds from now. With 3600, a
                // token used at 10:00 lapses at 11:00 unless it is used again.
                row.LastUsedOn = now;
                row.ExpiresOn = now.AddSeconds(TokenTimeOut);
                uow.Repository<Token>().Update(row);
                // A user with OwnerId zero or equal to its own id is its own owner. Then no owner
                // is loaded, and OwnerRoleId falls back to the user's own role.
                var owner = user.OwnerId == user.Id || user.OwnerId == 0 ? null : uow.Repository<User>().FirstOrDefault(u => u.Id == user.OwnerId);
                scope.Complete();
                var userDto = ToUserDto(user);
                userDto.OwnerRoleId = owner != null ? owner.RoleId : user.RoleId;
                userDto.OwnerUser = owner == null ? null : ToUserDto(owner);
                return Response(true, userDto);
            }
        }

        public ServiceResponse RevokeToken(int userId)
        {
            // With no RevokeTokenRequest in the request, every token of the user is removed; with
            // one, only the token it names is removed.
            var request = RequestRepository.Get<RevokeTokenRequest>();
            using (var scope = new UnitOfWorkScope())
            {
                var tokens = new UnitOfWork().Repository<Token>();
                // The user's tokens are loaded first, and the request's token filter is applied in
                // memory.
                var rows = tokens.Where(t => t.UserId == userId).ToList().Where(t => request == null || t.AuthToken == request.Token).ToList();
                rows.ForEach(tokens.Delete);
                scope.Complete();
                // Answers Success and 200 when at least one token was removed, otherwise 404. The
                // message gives the count, such as "2 token(s) revoked".
                return Response(rows.Count > 0, Status(rows.Count > 0 ? HttpStatusCode.OK : HttpStatusCode.NotFound, rows.Count + " token(s) revoked"));
            }
        }

        /// <summary>
        /// Unlike ValidateToken, this takes the timeout from the caller, checks neither expiry nor
        /// verification, and records the caller's address.
        /// </summary>
        public ServiceResponse UpdateLastUseOfToken(string token, int timeOut, string ipAddress)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var tokens = new UnitOfWork().Repository<Token>();
                var row = tokens.FirstOrDefault(t => t.AuthToken == token);
                if (row != null)
                {
                    row.LastUsedOn = DateTime.Now;
                    // ExpiresOn becomes the new last use plus timeOut seconds.
                    row.ExpiresOn = row.LastUsedOn.Value.AddSeconds(timeOut);
                    row.IpAddress = ipAddress;
                    tokens.Update(row);
                }
                // Complete is called even when no token matched, in which case nothing was
                // changed.
                scope.Complete();
                return Response(row != null, Status(row != null ? HttpStatusCode.OK : HttpStatusCode.NotFound, row != null ? "Token updated" : "Token not found"));
            }
        }

        public ServiceResponse GetPropertyValue(GetPropertyRequest request)
        {
            // A key absent from appSettings gives a null response rather than a failed one.
            var value = ConfigurationManager.AppSettings[request.PropertyName];
            return value == null ? null : Response(true, new ConfigurationItemDto { SettingName = request.PropertyName, Value = value });
        }

        public ServiceResponse GetUser(int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var user = new UnitOfWork().Repository<User>().FirstOrDefault(u => u.Id == userId);
                scope.Complete();
                // An unknown id likewise gives a null response rather than a failed one.
                return user == null ? null : Response(true, ToUserDto(user));
            }
        }

        /// <summary>Refused while a failed-sign-in block listing the address still runs.</summary>
        public ServiceResponse GetIpAddressStatus(string ipAddress)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var now = DateTime.Now;
                // Only attempts with a block length and recorded addresses are loaded, and the
                // address test runs in memory against the comma-separated list. A block lasts
                // BlockedForMinutes from the first failed attempt: a first failure at 10:00 with
                // 30 minutes blocks until 10:30.
                var blocked = new UnitOfWork().Repository<LoginAttempt>().Where(a => a.BlockedForMinutes > 0 && a.IpAddresses != null).ToList()
                    .Any(a => a.IpAddresses.Split(',').Contains(ipAddress) && a.FirstFailedAttemptAt.AddMinutes(a.BlockedForMinutes) > now);
                scope.Complete();
                // The call itself always succeeds; the blocked state is carried in the status
                // code, 403 or 200.
                return Response(true, blocked ? Status(HttpStatusCode.Forbidden, "The address is blocked") : Status(HttpStatusCode.OK, "The address is not blocked"));
            }
        }

        /// <summary>Sets the code the user's next sign-in must give, for the channel authType names.</summary>
        public ServiceResponse SendTwoFaOtp(string otp, string authType, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var settings = new UnitOfWork().Repository<TwoFASetting>();
                // The user's first setting is taken whether it is enabled or not.
                var setting = settings.FirstOrDefault(s => s.UserId == userId);
                if (setting != null)
                {
                    // The given code is stored as is and replaces whichever code was awaited.
                    setting.VerificationOtp = otp;
                    setting.AuthType = authType;
                    settings.Update(setting);
                }
                scope.Complete();
                return Response(setting != null, Status(setting != null ? HttpStatusCode.OK : HttpStatusCode.NotFound, setting != null ? "OTP set" : "The user has no two-factor settings"));
            }
        }

        /// <summary>A new e-mail/SMS code for an unverified token.</summary>
        public ServiceResponse ResendtwoFAOTP(string token)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var now = DateTime.Now;
                // Only a live, unverified token can get a new code.
                var row = uow.Repository<Token>().FirstOrDefault(t => t.AuthToken == token && t.ExpiresOn > now && t.LastUsedOn == null);
                var setting = row == null ? null : uow.Repository<TwoFASetting>().FirstOrDefault(s => s.UserId == row.UserId && s.IsEnabled);
                // An app-based second factor makes its own codes, so none is sent. That case and a
                // missing setting both answer 400.
                if (setting == null || setting.IsAppEnabled)
                {
                    return Response(false, Status(HttpStatusCode.BadRequest, "No OTP is awaited for this token"));
                }
                setting.VerificationOtp = NewOtp();
                uow.Repository<TwoFASetting>().Update(setting);
                // The new code is stored before it is sent, so the code sent earlier no longer
                // matches.
                SendOtp(uow.Repository<User>().FirstOrDefault(u => u.Id == row.UserId), setting);
                scope.Complete();
                return Response(true, Status(HttpStatusCode.OK, "A new OTP is set"));
            }
        }

        /// <summary>
        /// Checks the OTP of a live token (the authenticator app's code, or the code set for
        /// e-mail/SMS); a right code makes the token serve.
        /// </summary>
        public ServiceResponse UpdateTwoFAOTP(TokenDto input, string ipAddress)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var now = DateTime.Now;
                // The token only needs to be unexpired, so an already verified token can be
                // checked again, which also extends it.
                var row = uow.Repository<Token>().FirstOrDefault(t => t.AuthToken == input.Token && t.ExpiresOn > now);
                var setting = row == null ? null : uow.Repository<TwoFASetting>().FirstOrDefault(s => s.UserId == row.UserId && s.IsEnabled);
                // App users are checked against their AuthKey; everyone else must give exactly the
                // stored code. A missing token or setting counts as invalid.
                var valid = setting != null && (setting.IsAppEnabled
                    ? _twoFactorAuthHelper.ValidateOTP(setting.AuthKey, input.TwoFAOTP)
                    : setting.VerificationOtp == input.TwoFAOTP);
                if (!valid)
                {
                    return Response(false, Status(HttpStatusCode.Unauthorized, "Invalid OTP"));
                }
                row.LastUsedOn = now;
                row.ExpiresOn = now.AddSeconds(TokenTimeOut);
                uow.Repository<Token>().Update(row);
                // The e-mail or SMS code is cleared once it has been used.
                setting.VerificationOtp = null;
                uow.Repository<TwoFASetting>().Update(setting);
                var tokenDto = ToTokenDto(row, uow.Repository<User>().FirstOrDefault(u => u.Id == row.UserId), setting);
                scope.Complete();
                return Response(true, tokenDto);
            }
        }

        /// <summary>
        /// Counts one failed sign-in for the named user, creating the user's LoginAttempt row on
        /// the first failure.
        /// </summary>
        public ServiceResponse UpdateFailedLoginAttempts(string userName, string ip)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var user = uow.Repository<User>().FirstOrDefault(u => u.UserName == userName);
                if (user == null)
                {
                    return Response(false, Status(HttpStatusCode.NotFound, "User not found"));
                }
                var attempts = uow.Repository<LoginAttempt>();
                var attempt = attempts.FirstOrDefault(a => a.UserId == user.Id);
                if (attempt == null)
                {
                    attempts.Add(new LoginAttempt { UserId = user.Id, FailedLoginAttempts = 1, FirstFailedAttemptAt = DateTime.Now, IpAddresses = ip });
                }
                else
                {
                    // A count of zero means a valid sign-in cleared the previous run, so a new run
                    // starts its clock now.
                    if (attempt.FailedLoginAttempts == 0)
                    {
                        attempt.FirstFailedAttemptAt = DateTime.Now;
                    }
                    attempt.FailedLoginAttempts++;
                    // Each address is kept once, comma-separated: failures from A, then B, then A
                    // again leave "A,B".
                    if (!string.IsNullOrEmpty(ip) && !(attempt.IpAddresses ?? "").Split(',').Contains(ip))
                    {
                        attempt.IpAddresses = string.IsNullOrEmpty(attempt.IpAddresses) ? ip : attempt.IpAddresses + "," + ip;
                    }
                    attempts.Update(attempt);
                }
                scope.Complete();
                return Response(true, Status(HttpStatusCode.OK, "Failed attempt counted"));
            }
        }

        public ServiceResponse UpdateValidLoginAttempt(string userName, string ip)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var user = uow.Repository<User>().FirstOrDefault(u => u.UserName == userName);
                var attempt = user == null ? null : uow.Repository<LoginAttempt>().FirstOrDefault(a => a.UserId == user.Id);
                if (attempt != null)
                {
                    // A valid sign-in resets the count and the addresses but keeps
                    // FirstFailedAttemptAt. The next failure then restarts that time, because the
                    // count is zero.
                    attempt.FailedLoginAttempts = 0;
                    attempt.IpAddresses = null;
                    uow.Repository<LoginAttempt>().Update(attempt);
                }
                scope.Complete();
                // An unknown name answers 404. A known name answers 200 even when there were no
                // attempts to clear.
                return Response(user != null, Status(user != null ? HttpStatusCode.OK : HttpStatusCode.NotFound, user != null ? "Failed attempts cleared" : "User not found"));
            }
        }

        /// <summary>
        /// Mails the code set for an e-mail second factor. An SMS code is not sent: the data layer
        /// holds no mobile number.
        /// </summary>
        private static void SendOtp(User user, TwoFASetting setting)
        {
            // ResolveOptional and the null checks skip the mail quietly when no container or no
            // e-mail transaction is registered.
            if (!setting.IsSMSEnabled)
            {
                AutofacWebApiConfig.Container?.ResolveOptional<IEmailHelperTransaction>()?.SendTwoFaOtpEmail("Authentication OTP",
                    string.Concat("<html>Your OTP for Login Authentication is ", setting.VerificationOtp, "</html>"), user?.Email);
            }
        }

        private static TokenDto ToTokenDto(Token token, User user, TwoFASetting twoFa)
        {
            // App takes precedence over SMS, and e-mail is the remaining case, so a setting with
            // both the app and SMS flags reports App.
            var type = twoFa == null ? (AuthenticationType?)null
                : twoFa.IsAppEnabled ? AuthenticationType.App : twoFa.IsSMSEnabled ? AuthenticationType.Sms : AuthenticationType.Email;
            // ExpiresIn is the configured timeout, not the time left. OTPVerified is true once
            // LastUsedOn is set, which holds from issue for users without two-factor.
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
                OTPVerified = token.LastUsedOn != null,
                AuthenticationType = type == null ? null : new AuthenticationTypeDto { AuthenticationTypeId = (int)type }
            };
        }

        private static UserDto ToUserDto(User user)
        {
            return new UserDto
            {
                UserId = user.Id,
                UserName = user.UserName,
                RoleId = user.RoleId,
                OwnerId = user.OwnerId,
                IsHost = user.IsHost,
                UserProfile = new UserProfileDto { EmailPrimary = user.Email }
            };
        }

        private static StatusDto Status(HttpStatusCode code, string message)
        {
            // Success is true only for 200, so a 403 or 404 status reads as unsuccessful even
            // inside a successful response.
            return new StatusDto { Code = ((int)code).ToString(), Success = code == HttpStatusCode.OK, Message = message };
        }

        private static ServiceResponse Response(bool isSuccessful, object model)
        {
            return new ServiceResponse { IsSuccessful = isSuccessful, Model = model };
        }

        /// <summary>
        /// Takes 32 bytes from the system's cryptographic random generator and writes them as 64
        /// lowercase hex characters.
        /// </summary>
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
            // The 32-bit value is reduced to the range 0 to 999999 and zero-padded to six digits,
            // so 4521 becomes "004521".
            return (BitConverter.ToUInt32(bytes, 0) % 1000000).ToString("D6");
        }
    }
}
