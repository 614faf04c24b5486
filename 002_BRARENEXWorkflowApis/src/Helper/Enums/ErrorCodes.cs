/*
 * Defines the string codes placed in the Code field of the status bodies the API returns, for both
 * failed and successful outcomes; HttpRequestMessageExtensions takes AuthenticationFailed and
 * InvalidAccess from here for its 401 and 403 builders.
 */
namespace BRARENEX.Workflow.Apis.Helper.Enums
{
    public static class ErrorCodes
    {
        /// <summary>
        /// Static fields like this one are read at run time, so they cannot serve as switch case
        /// labels or attribute arguments.
        /// </summary>
        public static string AuthenticationFailed = "AUTHENTICATION_FAILED";
        public static string InvalidAccess = "INVALID_ACCESS";
        public static string InvalidData = "INVALID_DATA";
        public static string ServerError = "SERVER_ERROR";
        /// <summary>
        /// The three const members are compile-time constants, copied into calling assemblies at
        /// build time and usable in case labels.
        /// </summary>
        public const string AdvDeleteRequired = "ADV_DELETE_REQUIRED";
        public const string LicenseViolation = "LICENSE_VIOLATION";
        public const string HttpError = "HTTP_ERROR";
        public static string SuccessfullyAdded = "SUCCESSFULLY_ADDED";
        public static string SuccessfullyUpdated = "SUCCESSFULLY_UPDATED";
        public static string UpdatedWithError = "UPDATED_WITH_ERROR";
        public static string AddedWithError = "ADDED_WITH_ERROR";
        public static string SuccessfullyDeleted = "SUCCESSFULLY_DELETED";
        public static string SuccessfullyRetrived = "SUCCESSFULLY_RETRIEVED";
        public static string NotFound = "NOT_FOUND";
        public static string Available = "AVAILABLE";
        public static string NotAvailable = "NOT_AVAILABLE";
        public static string QuotaViolation = "QUOTA_VIOLATION";
        public static string OperationFailed = "OPERATION_FAILED";
        public static string OperationSuccessful = "OPERATION_SUCCESSFUL";
        public static string PaymentVerified = "PAYMENT_VERIFIED";
        public static string PaymentDecline = "PAYMENT_DECLINE";
        public static string PaymentNotValidate = "PAYMENT_NOT_VALIDATE";
        public static string HTMLGateway = "HTML_GATEWAY";
        public static string AlreadyExist = "ALREADY_EXIST";
        public static string NotAllowed = "NOT_ALLOWED";
        public static string BillingProfileNotFound = "BILLING_PROFILE_NOT_FOUND";
        public static string TokenExpired = "TOKEN_EXPIRED";
        public static string PreconditionFailed = "PRECONDITION_FAILED";
    }
}
