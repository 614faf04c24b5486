/*
 * Defines fixed values that other code passes around: string constants for audited actions, and an
 * enum of the actions a permission check can name. The audit names are const strings because C#
 * accepts only compile-time constants as attribute arguments.
 */
namespace BRARENEX.Common.Enums
{
    /// <summary>Audited configuration actions (audit attribute arguments).</summary>
    public static class AuditingAction
    {
        /// <summary>
        /// Each value matches its constant's identifier, so renaming a constant also changes the
        /// text it puts into an audit record.
        /// </summary>
        public const string AssignTemplateToOrganizations = "AssignTemplateToOrganizations";
        public const string DeleteHostPanelAccess = "DeleteHostPanelAccess";
        public const string DeleteUserProfileTemplate = "DeleteUserProfileTemplate";
        public const string PermitHostPanelAccess = "PermitHostPanelAccess";
        public const string Save2FactorAuthSettings = "Save2FactorAuthSettings";
        public const string SaveAdditionalServices = "SaveAdditionalServices";
        public const string SaveAuthSettings = "SaveAuthSettings";
        public const string SaveBandwidthUsageSettings = "SaveBandwidthUsageSettings";
        public const string SaveDeviceNotificationSetting = "SaveDeviceNotificationSetting";
        public const string SaveDiskUsageSettings = "SaveDiskUsageSettings";
        public const string SaveGeneralSettings = "SaveGeneralSettings";
        public const string SaveUser2FASettings = "SaveUser2FASettings";
        public const string SendVerificationCode = "SendVerificationCode";
        public const string UpdatePasswordComplexity = "UpdatePasswordComplexity";
        public const string UpdateUserProfileSettings = "UpdateUserProfileSettings";
        public const string VerifyAuthSettings = "VerifyAuthSettings";
    }

    /// <summary>The action a permission check asks about.</summary>
    public enum ResourceActionEnum
    {
        /// <summary>
        /// List is 0 and Import is 1 by declaration order, so inserting a member above them would
        /// shift any value already stored as an integer.
        /// </summary>
        List,
        Import
    }
}
