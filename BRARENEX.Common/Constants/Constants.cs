/*
 * Holds shared constants, message builders and small helpers: keys for settings and page data,
 * role and owner ids, result codes with their response texts, enums for job and payment states,
 * and templates for user and log messages. Most members are compile-time constants, so other
 * assemblies copy the value into their own code when they build and must be rebuilt if one
 * changes. The helpers read claims of the current principal, the appSettings section, and enum
 * text through reflection. EnumValueExtensions passes string lookups to StringEnum.
 * GetAttributeValues trims string properties of objects in place. No helper keeps state between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading;
using System.Web;

namespace BRARENEX.Common.Constants
{
    /// <summary>Values sent as "success" in API response bodies.</summary>
    public static class StatusCodes
    {
        /// <summary>
        /// The body flag is a plain bool, so comparing a response's success field to Success or
        /// Error is the same as testing it directly.
        /// </summary>
        public const bool Success = true;
        public const bool Error = false;
    }

    /// <summary>API result codes and their (success, message, data text) rows.</summary>
    public static class ApiResponseCodes
    {
        public const int ItemNotFound = 1;
        public const int ModuleNotFound = 2;
        public const int ItemUpdatedSuccessfully = 3;
        public const int ItemDeletedSuccessfully = 4;

        /// <summary>
        /// Keyed by the codes above: Item1 is the success flag, Item2 the message, Item3 the data
        /// text, so Codes[ModuleNotFound] gives (false, "Module not found.", ...). The indexer
        /// throws KeyNotFoundException for a code not listed, so codes from outside need
        /// TryGetValue.
        /// </summary>
        public static readonly Dictionary<int, Tuple<bool, string, string>> Codes = new Dictionary<int, Tuple<bool, string, string>>
        {
            { ItemNotFound, Tuple.Create(false, "Item not found.", "The requested item does not exist.") },
            { ModuleNotFound, Tuple.Create(false, "Module not found.", "This module is not available for this user.") },
            { ItemUpdatedSuccessfully, Tuple.Create(true, "Item updated successfully.", "The item was updated.") },
            { ItemDeletedSuccessfully, Tuple.Create(true, "Item deleted successfully.", "The item was deleted.") }
        };
    }

    public static class ApplicationConstants
    {
        public const string HyperCloud = "HyperCloud";
        public const string HeightOfDiv = "HeightOfDiv";
        public const string WidthOfDiv = "WidthOfDiv";
        public const string ActiveDirectoryApiGroup = "ActiveDirectoryApiGroup";
        public const string GroupPolicyApiGroup = "GroupPolicyApiGroup";
        public const string O365Notifications = "O365Notifications";
        /// <summary>
        /// RootOwnerId and BillMeLaterOwner share the value 1, so comparing an owner id against
        /// them cannot tell the two apart.
        /// </summary>
        public const int RootOwnerId = 1;
        public const int BillMeLaterOwner = 1;
        public const string OnboardingGpoAppType = "OnboardingGpoAppType";
        public const string SchemaSubnetContainer = "CN=Subnets";
        public const string CN = "CN=";
        /// <summary>
        /// Splitting a distinguished name on this separator gives one part per component:
        /// "OU=A,OU=B,DC=x" gives three parts, and CN above is the prefix of a common-name part.
        /// </summary>
        public const string SubOUSplitPattern = ",";
        public const string TokenTimeOut = "TokenTimeOut";
        public const string SendTokenEmail = "SendTokenEmail";
        public const string SelectedOsName = "SelectedOsName";
        public const string NotificationTitle = "NotificationTitle";
        public const string AlertTitle = "AlertTitle";
        /// <summary>
        /// An application-relative path in tilde form, so it must be mapped to a physical path
        /// before any file access.
        /// </summary>
        public const string Downloads = "~/Downloads";
        public const string DownloadFileName = "DownloadFileName";
        public const string AdminPasswordMask = "********";
        public const string WindowAdminName = "Administrator";
        public const string UbuntuAdminName = "ubuntu";
        public const string VmRamUsage = "VmRamUsage";
        public const string VmHDDUsage = "VmHDDUsage";
        public const string VmCPUUsage = "VmCPUUsage";
        public const string VmBandwidthUsage = "VmBandwidthUsage";
        public const string UserPicPath = "UserPicPath";
        public const string SharePointSiteUrlTemplate = "https://{0}.sharepoint.com";
        public const string MimetypeImageJpg = "image/jpeg";
        public const string MimeConentTypeOctetStream = "application/octet-stream";
        public const string MimeConentTypeCsv = "text/csv";
        public const string EnvironmentStagingKeyName = "EnvironmentStaging";
        /// <summary>
        /// 62 characters: 26 upper-case letters, 26 lower-case letters and 10 digits, in that
        /// order, so indexes 0 to 61 cover all of them.
        /// </summary>
        public const string Alphabets = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>Directory object type names by AD object type.</summary>
        public static readonly Dictionary<AdObjectType, string> ObjectTypes = Enum.GetValues(typeof(AdObjectType))
            .Cast<AdObjectType>().ToDictionary(t => t, t => t.ToString());

        /// <summary>
        /// The attribute values of the directory objects found, as text: the agents answer every
        /// attribute as text already, so a value is only trimmed of the blanks around it.
        /// </summary>
        public static void GetAttributeValues<T>(System.Collections.Generic.IEnumerable<T> objects)
        {
            // A null sequence is treated as empty, so the call does nothing. Changes are made in
            // place on each element and nothing is returned. Elements must not be null, because
            // reading a property of a null element throws.
            foreach (var item in objects ?? new T[0])
            {
                // Properties come from the static type T, not from each item's runtime type, so
                // string properties declared only on a derived class are left as they are.
                foreach (var property in typeof(T).GetProperties())
                {
                    // Only settable, non-indexed string properties are touched; SetValue on a
                    // read-only property, or GetValue without index arguments on an indexer, would
                    // throw.
                    if (property.PropertyType == typeof(string) && property.CanWrite && property.GetIndexParameters().Length == 0)
                    {
                        // A null value stays null through ?.Trim(), and "  abc " becomes "abc".
                        property.SetValue(item, ((string)property.GetValue(item))?.Trim());
                    }
                }
            }
        }
    }

    public static class CommonConstants
    {
        public const string UserHasNotPermissionMsg = "User has not permission to perform this action.";
        public const string ActiveProviderKey = "ActiveProvider";
        public const string ProductServices = "ProductServices";
        /// <summary>
        /// Splitting with these accepts either separator: "a,b;c".Split(Delimiters) gives "a", "b",
        /// "c". Empty parts from "a,,b" are kept unless the caller removes them.
        /// </summary>
        public static readonly char[] Delimiters = { ',', ';' };
    }

    public static class DefaultOwnerIdConstants
    {
        public const int Callanex = 1;
    }

    /// <summary>Names of appSettings keys.</summary>
    public static class ConfigurationKeys
    {
        public const string DataPath = "DataPath";
        public const string NlAppServer = "NlAppServer";
        public const string ExchangeCsvPath = "ExchangeCsvPath";
        public const string WebsitePath = "WebsitePath";
        public const string ExportFilePath = "ExportFilePath";
        public const string ServerDefaultOutgoing = "ServerDefaultOutgoing";
        public const string ServerDefaultIncoming = "ServerDefaultIncoming";
        public const string ServerDefaultOutgoingPort = "ServerDefaultOutgoingPort";
        public const string BackgroundAgentActive = "BackgroundAgentActive";
        public const string IsServiceStarted = "IsServiceStarted";
        public const string VmWebIps = "VmWebIps";
        public const string Group = "Group";
        public const string User = "User";
        public const string SwitchingDataFilePath = "SwitchingDataFilePath";

        /// <summary>The appSettings value of the key (null when absent).</summary>
        public static string Get(string key)
        {
            // The configuration is read on every call, and the text is returned as stored, with no
            // trimming or parsing.
            return System.Configuration.ConfigurationManager.AppSettings[key];
        }
    }

    public static class CConstants
    {
        public const int SuperAdmin = 1;
        public const int Admin = 2;
        public const int ClientAdmin = 3;
        public const int TeacherRoleId = 4;
        public const int StudentRoleId = 5;
        public const char KeySplit = ',';
    }

    /// <summary>The group policy an Active Directory object path is managed under.</summary>
    public enum GpoType
    {
        /// <summary>
        /// With no explicit values, DefaultGpo is 0 and TrustGpo is 1, so reordering the members
        /// changes any int that is stored or compared.
        /// </summary>
        DefaultGpo,
        TrustGpo
    }

    public static class Constants
    {
        public const int GridPageSize = 10;
        public const string DataTableSchemaSelection = "DataTableSchemaSelection";
        public const string NullPermissions = "NullPermissions";
        public const string CurrentWalletAddress = "CurrentWalletAddress";
        /// <summary>
        /// ASCENDING and ORDERBYASCENDING are the same "ASC" text, so callers may use either one.
        /// </summary>
        public const string ASCENDING = "ASC";
        public const string ORDERBYASCENDING = "ASC";
        public const string ORDERBYDESCENDING = "DESC";
        public const string INVALID_INPUT = "Invalid input.";
        public const string INVALID_OTP = "Invalid OTP.";
        public const string INVALID_LINEURI_MESSAGE = "Invalid line URI.";
        public const string INVALID_EMAIL_OR_PASSWORD = "Invalid email or password.";
        public const string EXCEPTION_LOCKED_ACCOUNT = "The account is locked.";
        public const string EXCEPTION_DEACTIVATED_ACCOUNT = "The account is deactivated.";
        public const string EXCEPTION_INTERNAL_SERVER_ERROR = "Internal server error.";
        public const string ADD_PUBLIC_FOLDER_EMAIL_ADDRESS = "ADD_PUBLIC_FOLDER_EMAIL_ADDRESS";
        public const string DELETE_PUBLIC_FOLDER_EMAIL_ADDRESS = "DELETE_PUBLIC_FOLDER_EMAIL_ADDRESS";
        public const string ADD_PUBLIC_FOLDER_ACCEPTED_SENDER = "ADD_PUBLIC_FOLDER_ACCEPTED_SENDER";
        public const string REMOVE_PUBLIC_FOLDER_ACCEPTED_SENDER = "REMOVE_PUBLIC_FOLDER_ACCEPTED_SENDER";
        public const string ADD_PUBLIC_FOLDER_REJECTED_SENDER = "ADD_PUBLIC_FOLDER_REJECTED_SENDER";
        public const string REMOVE_PUBLIC_FOLDER_REJECTED_SENDER = "REMOVE_PUBLIC_FOLDER_REJECTED_SENDER";
        public const string UPDATE_PUBLIC_FOLDER_CLIENT_PERMISSION = "UPDATE_PUBLIC_FOLDER_CLIENT_PERMISSION";

        /// <summary>
        /// Inside class Constants, the names Common and ApplicationConstants refer to these nested
        /// classes, not to the namespace-level classes of the same names; code in here must use a
        /// qualified name to reach those.
        /// </summary>
        public static class Common
        {
            public const string StringResponse = "StringResponse";
            public const string MicrosoftSSO = "MicrosoftSSO";
            public const string Success = "Success";
        }

        public static class ApplicationConstants
        {
            public const string CommaSeparator = ",";
        }

        public static class Regex
        {
            /// <summary>Group 1: the domain of a controller path (what follows the host name, up to a port or path).</summary>
            public const string ExtractDomainRegex = @"^(?:LDAP://)?[^./]+\.([^/:]+)";
        }

        public static class EmailAddressConstants
        {
            /// <summary>
            /// Lower-case attribute name "cn", distinct from the "CN=" distinguished-name prefix in
            /// ApplicationConstants.CN.
            /// </summary>
            public const string CN = "cn";
        }

        public static class ActiveDirectoryConstants
        {
            public const string AD_ObjectClass_User = "user";
        }
    }

    /// <summary>Holder of the feature permission enums.</summary>
    public static class Common
    {
        public enum FeaturePermissionType
        {
            SharePointSites
        }

        /// <summary>
        /// By declaration order View is 0 and Edit is 1.
        /// </summary>
        public enum FeaturePermissionAccesLevel
        {
            View,
            Edit
        }
    }

    public static class Constant
    {
        public static class Api
        {
            public static class DomainTld
            {
                public const string TldRegistrationExist = "A registration already exists for this TLD.";
                public const string RegistrantDoesNotExist = "The registrant does not exist.";
                public const string RegistrantHasNoRegistrations = "The registrant has no registrations.";
            }

            public static class DomainRegistrations
            {
                public const string UnableToRegisterDomain = "Unable to register domain.";
            }
        }
    }

    public static class ApiMessages
    {
        public static string ExceptionOccuredCreateExgMailboxMessage(string displayName)
        {
            return $"Exception occured while creating exchange mailbox '{displayName}'.";
        }

        /// <summary>
        /// Ids are inserted unquoted, while the create message quotes the display name: 7 gives
        /// "Exception occured while updating exchange mailbox 7."
        /// </summary>
        public static string ExceptionOccuredUpdateExgMailboxMessage(int exgMailboxId)
        {
            return $"Exception occured while updating exchange mailbox {exgMailboxId}.";
        }

        public static string ExceptionOccuredGetExchMailboxDetailsMessage(int exgMailboxId)
        {
            return $"Exception occured while getting details of exchange mailbox {exgMailboxId}.";
        }

        public static string ExceptionOccuredDeleteExgMailboxMessage(int exgMailboxId)
        {
            return $"Exception occured while deleting exchange mailbox {exgMailboxId}.";
        }
    }

    public static class CommonMessages
    {
        public static string AddingMessage(string resource)
        {
            // With Users.User, AddingMessage gives "Adding user." and BulkAddingMessage gives
            // "Adding user in bulk."; a null resource leaves a blank, as in "Adding .".
            return $"Adding {resource}.";
        }

        public static string BulkAddingMessage(string resource)
        {
            return $"Adding {resource} in bulk.";
        }

        public static string AlreadyCompleted(string resource)
        {
            // The resource comes first and is not capitalised, so AlreadyCompleted("user") gives
            // "user is already completed."
            return $"{resource} is already completed.";
        }
    }

    /// <summary>Reads claims of the current request's identity.</summary>
    public static class TokenUtil
    {
        /// <summary>The value of the claim (an int when it is numeric), or null.</summary>
        public static object GetClaim(string claimType)
        {
            // The web request's user is used first; outside a request HttpContext.Current is null
            // and the thread principal is used instead. A principal that is not a ClaimsPrincipal
            // yields null.
            var principal = (HttpContext.Current?.User ?? Thread.CurrentPrincipal) as ClaimsPrincipal;
            // Only the first claim of that type is read, and any later claims of the same type are
            // ignored.
            var value = principal?.FindFirst(claimType)?.Value;
            if (value == null) return null;
            // Numeric text comes back as a boxed int and anything else as the string: "42" gives
            // 42 and "42a" gives "42a", so callers must check the type before casting.
            return int.TryParse(value, out var number) ? (object)number : value;
        }
    }

    public enum Status
    {
        /// <summary>
        /// Values follow declaration order from New = 0 to Disabled = 10, so
        /// Status.Completed.GetIntValue() is 3; inserting a member shifts the int of every later
        /// one.
        /// </summary>
        New,
        Queued,
        InProgress,
        Completed,
        Failed,
        Reverted,
        Cancelled,
        NotStarted,
        SUCCESS,
        Enabled,
        Disabled
    }

    public enum TransactionStatus
    {
        /// <summary>
        /// Pending is 0 through Refund 6; Success (1) and Successful (2) are separate members with
        /// different values.
        /// </summary>
        Pending,
        Success,
        Successful,
        Failed,
        Cancel,
        Redirected,
        Refund
    }

    /// <summary>Reads enum values as their int or string form.</summary>
    public static class EnumValueExtensions
    {
        public static int GetIntValue(this Enum value)
        {
            // Converts through the enum's underlying value, so TransactionStatus.Failed gives 3;
            // an underlying value outside the int range makes Convert.ToInt32 throw
            // OverflowException.
            return Convert.ToInt32(value);
        }

        /// <summary>The Value of a [StringValue] attribute on the member, else the member name.</summary>
        public static string GetStringValue(this Enum value)
        {
            return StringEnum.GetStringValue(value);
        }
    }

    /// <summary>
    /// Reads the text of an enum member from an attribute named StringValueAttribute that has a
    /// Value property (the one 002 declares, BRARENEX.Workflow.Apis.Helper.Enums), else the name.
    /// </summary>
    public static class StringEnum
    {
        public static string GetStringValue(Enum value)
        {
            // A null argument gives null rather than an exception.
            if (value == null) return null;
            // For a value with no named member, such as (Status)42, ToString gives "42"; no field
            // is found, and that text is returned.
            var field = value.GetType().GetField(value.ToString());
            // The attribute is matched by type name only, so any class named StringValueAttribute
            // matches whatever its namespace; the first one found is used.
            var attribute = field?.GetCustomAttributes(false).FirstOrDefault(a => a.GetType().Name == "StringValueAttribute");
            // A missing Value property, or one whose value is not a string, also falls back to the
            // member name.
            var text = attribute?.GetType().GetProperty("Value")?.GetValue(attribute) as string;
            return text ?? value.ToString();
        }
    }
}

namespace BRARENEX.Common.Constants.Enums
{
    public enum CommonType
    {
        Office365,
        Offers,
        Skus
    }
}

namespace BRARENEX.Common.Constants
{
    /// <summary>A message shown to the user after an action (kept in TempData).</summary>
    public class CustomMessage
    {
        public string Message { get; set; }

        /// <summary>
        /// IsError defaults to false, so a message created without setting it is treated as a
        /// success.
        /// </summary>
        public bool IsError { get; set; }
    }
}

namespace BRARENEX.Common.Constants
{
    /// <summary>Error body carrying a numeric error code.</summary>
    public class ErrorInfo
    {
        /// <summary>
        /// The code is fixed at construction, since ErrorCode has no setter.
        /// </summary>
        public ErrorInfo(int errorCode)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }

    /// <summary>Role type of an organization's directory: on-premises Active Directory or Azure AD.</summary>
    public class RoleType
    {
        /// <summary>Server role id of Active Directory.</summary>
        public const int ActiveDirectory = 1;

        /// <summary>
        /// False by default, so a new RoleType means on-premises Active Directory until the flag is
        /// set; the ActiveDirectory constant stays 1 whatever the flag holds.
        /// </summary>
        public bool IsAzureAD { get; set; }
    }

    /// <summary>Resource names used in messages.</summary>
    public static class Users
    {
        /// <summary>
        /// Lower-case so it reads naturally inside the CommonMessages texts.
        /// </summary>
        public const string User = "user";
    }
}
