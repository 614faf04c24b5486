/*
 * Holds string constants whose values match their own names, so pages can name message texts and
 * caption keys without literals. MessageConstants holds the message texts, and MessagesKeys holds
 * the keys that ResourceHelper.GetMessage looks up. SomethingWentWrong appears in both classes
 * with the same value.
 */
namespace BRARENEX.Web.Constants.Resources.Messages
{
    /// <summary>The pages' message texts; each value is its own name.</summary>
    public static class MessageConstants
    {
        public const string CountryCodeRequired = "CountryCodeRequired";
        public const string DistributionListEmailAlreadyExists = "DistributionListEmailAlreadyExists";
        public const string DuplicateEmailAddressFound = "DuplicateEmailAddressFound";
        public const string DuplicateExchageAddressFound = "DuplicateExchageAddressFound";
        public const string EmailAddressDomainEmpty = "EmailAddressDomainEmpty";
        public const string EmailAddressExist = "EmailAddressExist";
        public const string EmailAddressInValid = "EmailAddressInValid";
        public const string FileEmptyValidation = "FileEmptyValidation";
        public const string FileExtensionTypeValidation = "FileExtensionTypeValidation";
        public const string GotAllErrorCode = "GotAllErrorCode";
        public const string PrimaryEmailAddressChange = "PrimaryEmailAddressChange";
        public const string RecipientEmailLengthExceeded = "RecipientEmailLengthExceeded";
        public const string RepeatedemailAddresses = "RepeatedemailAddresses";
        /// <summary>
        /// Same value as MessagesKeys.SomethingWentWrong.
        /// </summary>
        public const string SomethingWentWrong = "SomethingWentWrong";
        public const string UserLicenseIssue = "UserLicenseIssue";
    }

    /// <summary>Keys of the captions that ResourceHelper.GetMessage reads.</summary>
    public static class MessagesKeys
    {
        public const string DistributionListEditManagedByError = "DistributionListEditManagedByError";
        public const string EntityAddFailed = "EntityAddFailed";
        public const string ExchangeDistributionAlreadyExist = "ExchangeDistributionAlreadyExist";
        public const string SamAccountLengthValidation = "SamAccountLengthValidation";
        public const string SomethingWentWrong = "SomethingWentWrong";
        public const string UpnNotActive = "UpnNotActive";
    }
}
