/*
 * Gathers the program's fixed names, messages and codes. The string constants are compared or
 * stored by value, and the enum members get numbers that are either set explicitly or run from 0
 * in declaration order. Const values are copied into every assembly that uses them when it is
 * built, so a change here reaches other assemblies only after they are rebuilt. Most string
 * constants equal their own names, while the message tables hold sentence-case text that is shown
 * or logged exactly as written.
 */
using System;
using System.Collections.Generic;

namespace BRARENEX.Common.Constants
{
    /// <summary>Feature names used by the audit attribute.</summary>
    public static class ApplicationFeature
    {
        /// <summary>
        /// The value equals the name, so it matches a feature name stored as text.
        /// </summary>
        public const string ExgMailbox = "ExgMailbox";
    }

    /// <summary>Audited operation names.</summary>
    public static class AuditOperations
    {
        /// <summary>
        /// Each value is exactly its member name, so an audited operation is recorded and matched
        /// by that text. Renaming a member without changing its value keeps the stored text the
        /// same.
        /// </summary>
        public const string AddArchiveMailbox = "AddArchiveMailbox";
        public const string AddExgBulkMailbox = "AddExgBulkMailbox";
        public const string AddExgMailbox = "AddExgMailbox";
        public const string AddUserAcceptedSenders = "AddUserAcceptedSenders";
        public const string AddUserFullAccessPermission = "AddUserFullAccessPermission";
        public const string AddUserMailboxEmailAddresses = "AddUserMailboxEmailAddresses";
        public const string AddUserMailboxToList = "AddUserMailboxToList";
        public const string AddUserRejectedSenders = "AddUserRejectedSenders";
        public const string AddUserSendAsPermission = "AddUserSendAsPermission";
        public const string AddUserSendOnBehalfUsers = "AddUserSendOnBehalfUsers";
        public const string CancelPSTRequest = "CancelPSTRequest";
        public const string ChangeMailboxType = "ChangeMailboxType";
        public const string ChangeUserMailboxPassword = "ChangeUserMailboxPassword";
        public const string CreateExchangePstExportRequest = "CreateExchangePstExportRequest";
        public const string CreateExchangePstImportRequest = "CreateExchangePstImportRequest";
        public const string DeleteExgMailbox = "DeleteExgMailbox";
        public const string DeleteUserMailboxEmailAddresses = "DeleteUserMailboxEmailAddresses";
        public const string RemoveUserAcceptedSenders = "RemoveUserAcceptedSenders";
        public const string RemoveUserFullAccessPermission = "RemoveUserFullAccessPermission";
        public const string RemoveUserMailboxFromList = "RemoveUserMailboxFromList";
        public const string RemoveUserPhoto = "RemoveUserPhoto";
        public const string RemoveUserRejectedSenders = "RemoveUserRejectedSenders";
        public const string RemoveUserSendAsPermission = "RemoveUserSendAsPermission";
        public const string RemoveUserSendOnBehalfUsers = "RemoveUserSendOnBehalfUsers";
        public const string SetEmailSignature = "SetEmailSignature";
        public const string SetPrimaryEmailAddresses = "SetPrimaryEmailAddresses";
        public const string SetUserAutoReplyConfiguration = "SetUserAutoReplyConfiguration";
        public const string UpdateAccountExpiryDate = "UpdateAccountExpiryDate";
        public const string UpdateArchiveMailboxStatus = "UpdateArchiveMailboxStatus";
        public const string UpdateExgBulkMailbox = "UpdateExgBulkMailbox";
        public const string UpdateExgMailboxASyncPolicy = "UpdateExgMailboxASyncPolicy";
        public const string UpdateExgMailboxGeneralProperties = "UpdateExgMailboxGeneralProperties";
        public const string UpdateExgMailboxStatus = "UpdateExgMailboxStatus";
        public const string UpdateMailboxLitigationHoldSettings = "UpdateMailboxLitigationHoldSettings";
        public const string UpdateMailboxOWAPolicy = "UpdateMailboxOWAPolicy";
        public const string UpdateRetentionPolicySettings = "UpdateRetentionPolicySettings";
        public const string UpdateUserForwardingAddress = "UpdateUserForwardingAddress";
        public const string UpdateUserMailboxAdvancedProperties = "UpdateUserMailboxAdvancedProperties";
    }

    /// <summary>Server role names as stored in ServerRole.Name.</summary>
    public static class ServerRoleNames
    {
        /// <summary>
        /// Values must match the stored role names character for character. Each one is the member
        /// name itself, with no spaces.
        /// </summary>
        public const string ActiveDirectory = "ActiveDirectory";
        public const string AzurePack = "AzurePack";
        public const string CloudPortal = "CloudPortal";
        public const string Exchange = "Exchange";
        public const string HyperV = "HyperV";
        public const string Lync = "Lync";
        public const string Office365Exchange = "Office365Exchange";
        public const string Office365SharePoint = "Office365SharePoint";
        public const string Office365Skype = "Office365Skype";
        public const string SharePoint = "SharePoint";
        /// <summary>A web server (IIS, with FTP): the websites are its sites.</summary>
        public const string WebServer = "WebServer";
    }

    /// <summary>Endpoint locations.</summary>
    public static class VpnLocations
    {
        /// <summary>
        /// The value is the member name, written as one word.
        /// </summary>
        public const string LosAngeles = "LosAngeles";
    }

    public static class ModuleConstants
    {
        /// <summary>
        /// Every member here is a string equal to its own name, apart from DomainRegistrants, which
        /// is an int.
        /// </summary>
        public const string AccessSecure = "AccessSecure";
        public const string DeniedIpAddresses = "DeniedIpAddresses";
        /// <summary>Permission module id of domain registrants.</summary>
        public const int DomainRegistrants = 1;
        public const string HostPanelConf = "HostPanelConf";
        public const string HostPanelConfDesc = "HostPanelConfDesc";
        public const string IsDomainWise = "IsDomainWise";
        public const string WhiteListedIpAddress = "WhiteListedIpAddress";
        public const string WlOrBdFlag = "WlOrBdFlag";
    }

    /// <summary>Scrambled text keys; each value is its own name.</summary>
    public static class CommonTexts
    {
        /// <summary>
        /// Used only as string constants. Nothing in this file gives them a meaning beyond their
        /// text.
        /// </summary>
        public const string cehjpwrvbg = "cehjpwrvbg";
        public const string dpgakmwnvk = "dpgakmwnvk";
        public const string ggadstjhpk = "ggadstjhpk";
        public const string hcjhgvflhx = "hcjhgvflhx";
        public const string izvnscbytm = "izvnscbytm";
        public const string lgyfrbkdhn = "lgyfrbkdhn";
        public const string lormpwtxwf = "lormpwtxwf";
        public const string osiugwvldk = "osiugwvldk";
        public const string sfaoifnpwop = "sfaoifnpwop";
        public const string uogtnaeihz = "uogtnaeihz";
        public const string upumfcwbet = "upumfcwbet";
        public const string vmrgrjeaur = "vmrgrjeaur";
        public const string xzcnzbadfe = "xzcnzbadfe";
    }

    /// <summary>Queued operation sub types.</summary>
    public static class HCOQueuedOperationSubType
    {
        /// <summary>
        /// Each value matches its member name, so a queued entry carries the same text as the
        /// constant.
        /// </summary>
        public const string AcceptedSenders = "AcceptedSenders";
        public const string AddPublicFolderAcceptedSenders = "AddPublicFolderAcceptedSenders";
        public const string AddPublicFolderEmailAddresses = "AddPublicFolderEmailAddresses";
        public const string AddPublicFolderRejectedSenders = "AddPublicFolderRejectedSenders";
        public const string CreateO365PublicFolder = "CreateO365PublicFolder";
        public const string DeleteO365PublicFolder = "DeleteO365PublicFolder";
        public const string DeletePublicFolderEmailAddress = "DeletePublicFolderEmailAddress";
        public const string EmailAddresses = "EmailAddresses";
        public const string EnableDisablePublicFolder = "EnableDisablePublicFolder";
        public const string ForwardingAddress = "ForwardingAddress";
        public const string GetO365PublicFolderPermissions = "GetO365PublicFolderPermissions";
        public const string RejectedSenders = "RejectedSenders";
        public const string RemovePublicFolderAcceptedSenders = "RemovePublicFolderAcceptedSenders";
        public const string RemovePublicFolderRejectedSenders = "RemovePublicFolderRejectedSenders";
        public const string UpdateForwardingAddress = "UpdateForwardingAddress";
        public const string UpdateO365PublicFolderAdvancedProperties = "UpdateO365PublicFolderAdvancedProperties";
        public const string UpdateO365PublicFolderGeneralProperties = "UpdateO365PublicFolderGeneralProperties";
        public const string UpdateO365PublicFolderPermissions = "UpdateO365PublicFolderPermissions";
    }

    public static class AmazonRequestConstants
    {
        /// <summary>
        /// Every value is its own member name, so a tag is looked up by exactly this text.
        /// </summary>
        public const string BindingInfoValueTag = "BindingInfoValueTag";
        public const string CertContentsValueTag = "CertContentsValueTag";
        public const string CsrCityValueTag = "CsrCityValueTag";
        public const string CsrCommonNameValueTag = "CsrCommonNameValueTag";
        public const string CsrCompanyValueTag = "CsrCompanyValueTag";
        public const string CsrCountryValueTag = "CsrCountryValueTag";
        public const string CsrDepartmentValueTag = "CsrDepartmentValueTag";
        public const string CsrIpAddressValueTag = "CsrIpAddressValueTag";
        public const string CsrStateValueTag = "CsrStateValueTag";
        public const string CsrWebsiteValueTag = "CsrWebsiteValueTag";
        public const string DedicatedSslTypeValueTag = "DedicatedSslTypeValueTag";
        public const string DomainNameValueTag = "DomainNameValueTag";
        public const string GenerateCsrFormat = "GenerateCsrFormat";
        public const string InstallSsl = "InstallSsl";
        public const string IpAddressValueTag = "IpAddressValueTag";
        public const string OldThumbprintValueTag = "OldThumbprintValueTag";
        public const string PkeyContentsValueTag = "PkeyContentsValueTag";
        public const string SiteNameValueTag = "SiteNameValueTag";
        public const string StoreNameTag = "StoreNameTag";
        public const string WebServerHelperTag = "WebServerHelperTag";
    }

    public static class AuditLogConstants
    {
        /// <summary>
        /// Each value equals its member name.
        /// </summary>
        public const string AddActiveDirectoryContact = "AddActiveDirectoryContact";
        public const string AddActiveDirectoryGroup = "AddActiveDirectoryGroup";
        public const string AddActiveDirectoryUser = "AddActiveDirectoryUser";
    }

    public static class EntityTypeConstants
    {
        /// <summary>Entity type ids (tax assignments, mail entities).</summary>
        public const int Project = 1;
        /// <summary>
        /// APP_ADD_ONS is 2, next to Project's 1. As ids, they must keep these numbers once stored.
        /// </summary>
        public const int APP_ADD_ONS = 2;
    }

    public static class AliasProvConstant
    {
        /// <summary>
        /// AliasProvConstant and AllConstants both hold "Nop" and "Ok". Strings compare by value,
        /// so a result built from either class matches the other's constant.
        /// </summary>
        public const string Error = "Error";
        public const string Nop = "Nop";
        public const string Ok = "Ok";
    }

    public static class AllConstants
    {
        public const string Nop = "Nop";
        public const string Ok = "Ok";
    }

    public static class Products
    {
        /// <summary>
        /// Same text as ServerRoleNames.Exchange, so the two compare equal.
        /// </summary>
        public const string Exchange = "Exchange";
    }

    public static class DataAuditFlowSourceConstants
    {
        public const string WPF = "WPF";
    }

    public static class ProvisioningConstants
    {
        /// <summary>
        /// A custom .NET date-time pattern: four-digit year, month, day, 24-hour hour, minutes and
        /// seconds, with no fraction and no time zone. Text in this format sorts in time order.
        /// </summary>
        public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
    }

    public static class ExchangeGroupRoleConstants
    {
        /// <summary>
        /// Both values equal their member names.
        /// </summary>
        public const string MultiValued = "MultiValued";
        public const string Rule = "Rule";
    }

    public static class ServiceConstants
    {
        public const string DOMAINTLDS = "DOMAINTLDS";
    }

    /// <summary>The registrant names (registrars) the domain registration factory knows.</summary>
    public static class RegistrantConstants
    {
        /// <summary>
        /// Each value equals its member name and must stay as written, because callers match
        /// registrars by this text.
        /// </summary>
        public const string Reflex = "Reflex";
        public const string Gandi = "Gandi";
        public const string NbsOperatorName = "NbsOperatorName";
    }

    /// <summary>What a registrar operation reports.</summary>
    public static class DomainRegistrationStatus
    {
        /// <summary>
        /// Unlike most tables here, these values are readable sentences. NotAvalaible holds "Not
        /// available", so a comparison must use the value, not the member's spelling.
        /// </summary>
        public const string Success = "Success";
        public const string Available = "Available";
        public const string NotAvalaible = "Not available";
        public const string FailedToLogin = "Failed to log in";
        public const string InvalidDomainContactId = "Invalid domain contact id";
    }

    public static class BillingConstants
    {
        /// <summary>
        /// Success has the same text as DomainRegistrationStatus.Success and
        /// GandiConstants.Success, so all three compare equal.
        /// </summary>
        public const string Success = "Success";
        public const string Failed = "Failed";
    }

    public static class HookConstants
    {
        /// <summary>
        /// The upper-case key equals its own member name.
        /// </summary>
        public const string MIGRATERESOURCES = "MIGRATERESOURCES";
    }

    public static class ListTypeConstants
    {
        public const string Dynamic = "Dynamic";
    }

    public static class Roles
    {
        /// <summary>
        /// The role name is the member name itself.
        /// </summary>
        public const string ExchangeReadOnly = "ExchangeReadOnly";
    }

    public static class GandiConstants
    {
        public const string Success = "Success";
    }

    public static class LicensesConstants
    {
        public const string O365_SKYPE_SERVICE_PACKAGE_KEY = "O365_SKYPE_SERVICE_PACKAGE_KEY";
    }

    public static class HttpCacheKey
    {
        /// <summary>
        /// The value is the key text itself, so two keys with the same text would name the same
        /// cache entry.
        /// </summary>
        public const string ClickAppUpdateInfo = "ClickAppUpdateInfo";
    }

    public static class ModelFieldsConstants
    {
        /// <summary>
        /// Each value is the member name, the same text nameof would give for a property of that
        /// name.
        /// </summary>
        public const string EventDisplayName = "EventDisplayName";
        public const string EventName = "EventName";
        public const string IsEnabled = "IsEnabled";
        public const string RoleId = "RoleId";
    }

    public static class LogCategory
    {
        /// <summary>
        /// Category names equal to their member names.
        /// </summary>
        public const string Hook = "Hook";
        public const string Skype = "Skype";
    }

    public static class StringConstants
    {
        public const string AUTOMATIONSYSTEM_NAME = "AUTOMATIONSYSTEM_NAME";
    }

    public static class LogMessagesConstants
    {
        /// <summary>
        /// Log texts written in sentence case from the member names. The value is what reaches the
        /// log, so changing it changes the logged text without affecting code that uses the
        /// constant. PHPConfigurationMessage holds "Phpconfiguration" as one word.
        /// </summary>
        public const string AccessPermissionsMessage = "Access permissions";
        public const string AddCronJobMessage = "Add cron job";
        public const string AddVirtualDirectoryMessage = "Add virtual directory";
        public const string ChangedSysUserPasswordMessage = "Changed sys user password";
        public const string CronJobDelMessage = "Cron job del";
        public const string CronJobModifiedMessage = "Cron job modified";
        public const string CustomErrorMessage = "Custom error";
        public const string DedicatedSslStatus = "Dedicated ssl";
        public const string DeleteDedicatedSslStatus = "Delete dedicated ssl";
        public const string DeleteWebsiteMessage = "Delete website";
        public const string DisableStatsStatus = "Disable stats";
        public const string EnableStatsStatus = "Enable stats";
        public const string FailStatus = "Fail";
        public const string FtpUserAddMessage = "Ftp user add";
        public const string FtpUserDeleteMessage = "Ftp user delete";
        public const string FtpUserPasswordUpdateMessage = "Ftp user password update";
        public const string FtpUserPermissionUpdateMessage = "Ftp user permission update";
        public const string FtpUserStatusUpdateMessage = "Ftp user status update";
        public const string HostHeaderAddMessage = "Host header add";
        public const string HostHeaderDelMessage = "Host header del";
        public const string IpAddressMessage = "Ip address";
        public const string PHPConfigurationMessage = "Phpconfiguration";
        public const string ParkedDomainMessage = "Parked domain";
        public const string RecycleAppPoolMessage = "Recycle app pool";
        public const string ScriptingEnableMessage = "Scripting enable";
        public const string SharedSslStatus = "Shared ssl";
        public const string StartStatus = "Start";
        public const string StopStatus = "Stop";
        public const string SuccessStatus = "Success";
        public const string UrlRedirectionMessage = "Url redirection";
        public const string VirtualDirectoryDelMessage = "Virtual directory del";
        public const string WebsiteAppPoolMessage = "Website app pool";
        public const string WebsiteAppPoolRecycleMessage = "Website app pool recycle";
        public const string WebsiteAutomatedSslMessage = "Website automated ssl";
        public const string WebsiteAutomatedSslRemoveMessage = "Website automated ssl remove";
        public const string WebsiteBackupMessage = "Website backup";
        public const string WebsiteRestoreMessage = "Website restore";
        public const string WebsiteResumedMessage = "Website resumed";
        public const string WebsiteStartImportMessage = "Website start import";
        public const string WebsiteTransferStartMessage = "Website transfer start";
        public const string WebsiteUpdateMessage = "Website update";
    }

    public static class LogActionConstants
    {
        /// <summary>
        /// Action texts written as short sentences.
        /// </summary>
        public const string AddWebsite = "Add website";
        public const string ModifyWebsite = "Modify website";
    }

    public static class HCMessages
    {
        /// <summary>
        /// Kept as constants so every caller reports the same wording.
        /// </summary>
        public const string NO_SERVER_SETTING_FOUND = "No server setting found";
        public const string RESOURCE_PROVIDER_MISMATCH = "Resource provider mismatch";
        public const string SERVERS_NO_SERVER_FOUND = "Servers no server found";
    }

    public static class ExceptionMessages
    {
        /// <summary>
        /// Exception texts in sentence case, derived from the member names.
        /// </summary>
        public const string CLICK_AC_KEY_NOT_MATCH_SERIAL = "Click ac key not match serial";
        public const string FileNotFound = "File not found";
        public const string WRONG_SERIAL = "Wrong serial";
    }

    public static class TransactionMessages
    {
        /// <summary>
        /// Result texts for create, read, update and remove.
        /// </summary>
        public const string CreatedSuccessfully = "Created successfully";
        public const string GetOne = "Get one";
        public const string RemovedSuccessfully = "Removed successfully";
        public const string UpdatedSuccessfully = "Updated successfully";
    }

    public static class ErrorMessages
    {
        /// <summary>
        /// The two texts differ only in the leading "Domain".
        /// </summary>
        public const string DOMAIN_TLD_NOT_FOUND = "Domain tld not found";
        public const string TLD_NOT_FOUND = "Tld not found";
    }

    public static class PageMessages
    {
        public const string Unauthorized = "Unauthorized";
    }

    public static class ResponseMessages
    {
        public const string ResponseOkMessage = "Response ok";
    }

    public static class ServiceResponseStatusCodes
    {
        public const string NoRecords = "No records";
    }

    public static class WorkflowExceptionMessages
    {
        /// <summary>
        /// Both the member names and the values keep the spelling "retrival" as written, so
        /// searches must use that spelling.
        /// </summary>
        public const string EXCEPTION_TITLE_WORKFLOW_DELETION_FAILED = "Exception title workflow deletion failed";
        public const string EXCEPTION_TITLE_WORKFLOW_LIST_RETRIVAL_FAILED = "Exception title workflow list retrival failed";
        public const string EXCEPTION_TITLE_WORKFLOW_MODIFICATION_FAILED = "Exception title workflow modification failed";
        public const string EXCEPTION_TITLE_WORKFLOW_PROVISIONING_FAILED = "Exception title workflow provisioning failed";
        public const string EXCEPTION_TITLE_WORKFLOW_RETRIVAL_FAILED = "Exception title workflow retrival failed";
        public const string EXCEPTION_TITLE_WORKFLOW_SETTINGS_MODIFICATION_FAILED = "Exception title workflow settings modification failed";
        public const string EXCEPTION_TITLE_WORKFLOW_SETTINGS_RETRIVAL_FAILED = "Exception title workflow settings retrival failed";
        public const string FEDERATION_PROVISIONING_FAILED = "Federation provisioning failed";
        public const string SKYPE_WORKFLOW_NOT_EXISTS = "Skype workflow not exists";
    }

    public static class ModuleNames
    {
        /// <summary>
        /// Each value equals its member name.
        /// </summary>
        public const string AdditionalServicesSettings = "AdditionalServicesSettings";
        public const string AuthSettings = "AuthSettings";
        public const string BandwidthUsageSettings = "BandwidthUsageSettings";
        public const string Configurations = "Configurations";
        public const string DiskUsageSettings = "DiskUsageSettings";
        public const string DisplaySettings = "DisplaySettings";
        public const string EmailTemplatesManagement = "EmailTemplatesManagement";
        public const string GeneralSettings = "GeneralSettings";
    }

    /// <summary>A request's failure as a number: a failed request, a validation error.</summary>
    public enum HttpStatus
    {
        /// <summary>
        /// Explicit values equal to the HTTP status codes 400 and 422, so a cast to int gives the
        /// code.
        /// </summary>
        FAILED_REQUEST = 400,
        VALLIDATION_ERROR = 422
    }

    public enum ThirdPartyAppType
    {
        /// <summary>
        /// The only member, so its value is 0, the enum's default.
        /// </summary>
        CLICK
    }

    /// <summary>Permission categories that controllers check by name.</summary>
    public static class Sections
    {
        public const string MasterServerSettings = "MasterServerSettings";
    }

    public enum AuthorizationTypes
    {
        /// <summary>
        /// Values are implicit: Create 0, Delete 1, Update 2, View 3. Inserting a member shifts
        /// every number after it.
        /// </summary>
        Create,
        Delete,
        Update,
        View,
    }

    public enum AdObjectType
    {
        /// <summary>
        /// Values run 0 to 4 in this order, so SfB is 2.
        /// </summary>
        ActiveDirectory,
        Exchange,
        SfB,
        SharePoint,
        Subnet,
    }

    /// <summary>Status codes of the licence service's answers (HTTP codes).</summary>
    public enum HttpCodes
    {
        /// <summary>
        /// Values equal the HTTP codes 200, 400, 404 and 409, so a numeric status code casts
        /// straight to the matching member.
        /// </summary>
        Success = 200,
        InvalidPage = 400,
        NotFound = 404,
        FingerPrintNotMatched = 409
    }

    public enum ExceptionTypes
    {
        /// <summary>
        /// The only member, with value 0.
        /// </summary>
        ObjectDoesNotExist,
    }

    public enum FunctionConstants
    {
        /// <summary>
        /// The only member, with value 0.
        /// </summary>
        List,
    }

    public enum O365DistributionListHttpErrorCodes
    {
        /// <summary>
        /// ADDING_EMAIL_FAILED is 0 and ADDING_O365_LIST_FAILED is 1.
        /// </summary>
        ADDING_EMAIL_FAILED,
        ADDING_O365_LIST_FAILED,
    }

    public enum AccessMode
    {
        /// <summary>
        /// StandardUser is 0, User 1 and Administrator 2, so default(AccessMode) is StandardUser.
        /// </summary>
        StandardUser,
        User,
        Administrator,
    }

    public enum AccountType
    {
        /// <summary>
        /// Reseller is 0 and User is 1, so default(AccountType) is Reseller.
        /// </summary>
        Reseller,
        User,
    }

    public enum Office365SubscriptionUpgradeType
    {
        /// <summary>
        /// The only member, with value 0.
        /// </summary>
        O365Upgrade,
    }

    public enum ExchangeMailboxType
    {
        /// <summary>
        /// EquipmentMailbox is 0, LinkedMailbox 1 and RoomMailbox 2.
        /// </summary>
        EquipmentMailbox,
        LinkedMailbox,
        RoomMailbox,
    }

    // Office 365 tenants (O365OrganizationsController)
    public enum OrganizationSearchType
    {
        /// <summary>
        /// All is 0, so default(OrganizationSearchType) is All.
        /// </summary>
        All,
        WithOnlyCredentialsSettings,
    }

    public enum IntegrationIdentifier
    {
        /// <summary>
        /// The only member, with value 0.
        /// </summary>
        O365SharePoint,
    }

    public enum GeneralStatus
    {
        /// <summary>
        /// Inactive is 0 and Active is 1, so a zero-initialised field or default(GeneralStatus)
        /// reads as Inactive.
        /// </summary>
        Inactive,
        Active,
    }

    public enum TypeBillingUnit
    {
        /// <summary>
        /// Starts at 1, so default(TypeBillingUnit), which is 0, matches no named member.
        /// </summary>
        Month = 1,
    }

    public enum TypeBillingPeriod
    {
        /// <summary>
        /// Month is 1 and Year is 12. The default of 0 names no member.
        /// </summary>
        Month = 1,
        Year = 12,
    }

    public enum ServerRoleType
    {
        /// <summary>
        /// The only member, with value 0.
        /// </summary>
        O365,
    }

    public enum GetOrganizationIntegrationUrlRequiredFor
    {
        /// <summary>
        /// The only member, with value 0.
        /// </summary>
        O365PowerShell,
    }

    /// <summary>The settings of the Office 365 customer notifications (their section and the licence alert's default).</summary>
    public static class O365EditableSettings
    {
        /// <summary>
        /// Each value equals its member name, so the section and the alert's default are read by
        /// exactly this text.
        /// </summary>
        public const string O365Notifications = "O365Notifications";
        public const string AlertLicenseDefaultDuration = "AlertLicenseDefaultDuration";
    }
}
