using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web.Http.ModelBinding;
using Newtonsoft.Json;

// Types of the namespaces that the API's (and the data layer's) files import, written from their callers.

namespace BRARENEX.Common.Base
{
    /// <summary>The databases the stored-procedure repositories open.</summary>
    public enum DbInstanceName
    {
        Athena
    }
}

namespace BRARENEX.Common.Compression
{
    public static class CompressedContent
    {
        /// <summary>
        /// For a client that accepts gzip, the JSON of the content gzipped and base64-encoded;
        /// for any other client the content as it is.
        /// </summary>
        public static object Compress(HttpRequestMessage request, object content)
        {
            if (content == null || !request.Headers.AcceptEncoding.Any(e => e.Value.Equals("gzip", StringComparison.OrdinalIgnoreCase)))
                return content;
            var json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(content));
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                    gzip.Write(json, 0, json.Length);
                return Convert.ToBase64String(output.ToArray());
            }
        }
    }
}

namespace BRARENEX.Common.Validation.Exceptions
{
    /// <summary>The caller's role may not do this request (403).</summary>
    public class ForbiddenRequestException : Exception
    {
        public ForbiddenRequestException(int roleTypeId, string message) : base(message)
        {
            RoleTypeId = roleTypeId;
        }

        public int RoleTypeId { get; }
    }

    /// <summary>The request's input is not valid (400); Errors maps each field to its messages.</summary>
    public class InvalidModelException : Exception
    {
        public InvalidModelException(string key, string message, int roleTypeId) : base(message)
        {
            RoleTypeId = roleTypeId;
            Errors = new Dictionary<string, List<string>> { { key, new List<string> { message } } };
        }

        public InvalidModelException(ModelStateDictionary modelState, string message, int roleTypeId) : base(message)
        {
            RoleTypeId = roleTypeId;
            Errors = modelState.Where(entry => entry.Value.Errors.Count > 0).ToDictionary(
                entry => entry.Key,
                entry => entry.Value.Errors.Select(e => e.ErrorMessage ?? e.Exception?.Message).ToList());
        }

        public int RoleTypeId { get; }

        public Dictionary<string, List<string>> Errors { get; }
    }
}

namespace BRARENEX.Common.WebApi.Models
{
    /// <summary>The answer of a done request: successful unless it says otherwise.</summary>
    public class CResponseDto
    {
        public bool Success { get; set; } = true;
    }

    public class UpdateSoldAddOnRequestDto
    {
        public int SoldAddOnId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public decimal Price { get; set; }

        public bool IsPriceRequired { get; set; }

        public int NumberOfTickets { get; set; }

        public string CustomSku { get; set; }

        public int? UpdatingApiUserId { get; set; }

        public int? DistributorApiUserId { get; set; }

        public int? SiteId { get; set; }
    }

    /// <summary>Keys of the API's texts (no resource file holds them: a text is its key).</summary>
    public static class ResourceConstants
    {
        public static class Keys
        {
            public const string CATEGORY_Addons__RESOURCE_NAME = "CATEGORY_Addons__RESOURCE_NAME";
            public const string CATEGORY_SoldPlan__RESOURCE_NAME = "CATEGORY_SoldPlan__RESOURCE_NAME";
            public const string BUSINESS_SITE_ID = "BUSINESS_SITE_ID";
        }

        public static class ModelState
        {
            public const string BUSINESS_SITE_ID__REQUIRED = "BUSINESS_SITE_ID__REQUIRED";
        }
    }

    public static class HttpResources
    {
        public const string FORBIDDEN_ACCESS_DO_NOT_HAVE_RIGHTS = "FORBIDDEN_ACCESS_DO_NOT_HAVE_RIGHTS";
        public const string INVALID_MODEL = "INVALID_MODEL";
    }

    /// <summary>The system mails an administrator gets, by area (the name of each is its template's).</summary>
    public static class SystemEmailFlags
    {
        public static class AddOnFlags
        {
            public const string AddOnSaleNotification = "AddOnSaleNotification";
        }
    }
}

namespace BRARENEX.Common.Mapper.Configuration
{
    public static class DtoToDbMapper
    {
        /// <summary>Serializer settings of DTO-to-row copies: null members are left out.</summary>
        public static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore
        };
    }
}

namespace BRARENEX.Common.Constants.Messages.Exceptions
{
    /// <summary>Error codes (negative) of the API's error responses, by area.</summary>
    public static class ExceptionCodes
    {
        public enum Skype
        {
            LineUriAdditionError = -1,
            IncorrectLineUriAdditionError = -2
        }
    }
}

namespace BRARENEX.Common.Constants.Enums.Skype
{
    public enum SkypeVoiceType
    {
        VoicePolicy,
        RoutePolicy
    }

    public enum SkypeUserForwardingType
    {
        Forwarded
    }
}

namespace BRARENEX.Common.ErrorMessages.Workflow
{
    public static class WorkflowErrorMessages
    {
        public const string Default = "The request could not be completed.";
        public const string AccessOrganizationResources = "You do not have access to this organization's resources.";
        public const string ActionRestricted = "This action is restricted.";
        public const string NeedAdminAccess = "This action needs administrator access.";
        public const string IsAdminCantUpdate = "An administrator cannot be updated.";
        public const string IsBlockedCantUpdate = "A blocked user cannot be updated.";
        public const string PasswordChangeNotAllowed = "The password change is not allowed.";
        public const string PasswordChanged = "The password has been changed.";
        public const string TaskOwnerChangeOnPrimary = "The task owner cannot be changed on the primary user.";
        public const string UserAlreadyDisabled = "The user is already disabled.";
        public const string UserAlreadyEnabled = "The user is already enabled.";
        public const string UserNameInvalid = "The user name is not valid.";
        public const string ValueCannotBeUpdated = "This value cannot be updated.";
    }
}

namespace BRARENEX.Common.Constants.Middleware
{
    public static class MiddlewareRegistry
    {
        public const string UserCreationQueued = "The user creation has been queued.";
        public const string UserDeletionQueued = "The user deletion has been queued.";
    }

    /// <summary>The answer to a request that queued (or refused) a job.</summary>
    public class JobStatus
    {
        public JobStatus()
        {
        }

        public JobStatus(string message)
        {
            Message = message;
        }

        public JobStatus(int status, string message)
        {
            Status = status;
            Message = message;
        }

        public string Message { get; set; }

        /// <summary>The status of the object the job concerns (e.g. a UserStatus), when it names one.</summary>
        [Newtonsoft.Json.JsonProperty(NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Status { get; set; }
    }
}

namespace BRARENEX.Common.Constants.App
{
    public enum UserStatus
    {
        Active,
        Disabled,
        Blocked,
        Deleted
    }

    public enum ResourceCapacity
    {
        UserLevel
    }

    public enum UserBillingDetailType
    {
        BillingConfig,
        BillingDetail,
        BillingSettings,
        PurchaseLimit
    }
}

namespace BRARENEX.Common.Hooks.UserTypes.Workflow
{
    /// <summary>The role a token acts in.</summary>
    public enum HooksActingAsTypes
    {
        Administrator,
        User
    }
}

namespace BRARENEX.Common.Constants.ActiveDirectory
{
    /// <summary>LDAP attribute names of users.</summary>
    public static class ADUsersProperties
    {
        public const string AD_USERS_DISABLED = "msDS-UserAccountDisabled";
        public const string AD_USERS_DISPLAY_NAME = "displayName";
        public const string AD_USERS_MEMBER_OF = "memberOf";
    }

    /// <summary>LDAP attribute names of groups.</summary>
    public static class ADGroupsProperties
    {
        public const string ADG_GROUPS_MANAGED_BY = "managedBy";
    }
}

namespace BRARENEX.Common.Models.ActiveDirectory
{
    /// <summary>One attribute value to write on a directory object.</summary>
    public class UserInfoValues
    {
        public string AttributeName { get; set; }

        public string Value { get; set; }

        public bool IsMultivalue { get; set; }

        /// <summary>Adds the value to a multivalued attribute instead of replacing it.</summary>
        public bool WillAdd { get; set; }

        /// <summary>The value being replaced in a multivalued attribute (empty: none).</summary>
        public string OldValue { get; set; }
    }
}

namespace BRARENEX.Common.ErrorLog
{
    /// <summary>A failed user action, as mailed to support.</summary>
    public class HcUserActionLog
    {
        public int FkUserId { get; set; }

        public string ActionName { get; set; }

        public string Browser { get; set; }

        public string FromWhere { get; set; }

        public string Platform { get; set; }

        public string ServiceType { get; set; }

        public string Environment { get; set; }
    }

    public class AppConfigValues
    {
        /// <summary>appSettings "EnvType": the environment (development, test, production...).</summary>
        public string EnvType { get; set; }

        /// <summary>appSettings "GenericPermissionPrefix": the name prefix of the generic permissions.</summary>
        public string GenericPermissionPrefix { get; set; }
    }

    public static class Config
    {
        public static AppConfigValues GetAppConfigValues()
        {
            return new AppConfigValues
            {
                EnvType = ConfigurationManager.AppSettings["EnvType"],
                GenericPermissionPrefix = ConfigurationManager.AppSettings["GenericPermissionPrefix"]
            };
        }
    }
}

namespace BRARENEX.Common.Impersonation
{
    /// <summary>
    /// The scope in which the web servers' shares are reached as the hosting administrator, whose
    /// account is appSettings "ImpersonationUser" and "ImpersonationPassword" (stored encrypted).
    /// Windows impersonation does not exist under Mono: the scope hands out the credentials and
    /// the share access uses them.
    /// </summary>
    public class Impersonation : IDisposable
    {
        public static string AdminUser => ConfigurationManager.AppSettings["ImpersonationUser"];

        public static string AdminPassword => Helpers.SecretProtector.Decrypt(ConfigurationManager.AppSettings["ImpersonationPassword"]);

        public void Dispose()
        {
        }
    }
}
