namespace BRARENEX.Web.Models.Common
{
    /// <summary>A mail or mail-confirmed action of a user (the organizations it is given, the action a mail confirms).</summary>
    public class EmailModel
    {
        public long Id { get; set; }
        public int UserId { get; set; }
        public int CustomerId { get; set; }
        public string Email { get; set; }
        public string FromEmail { get; set; }
        public bool ApplyProfileTemplate { get; set; }
        public bool IsTransferData { get; set; }
        public int EmailWorkflowStatusId { get; set; }
        public bool IsContinueFromConfirmAction { get; set; }
    }

    public class MailModel : EmailModel
    {
    }

    /// <summary>What a user was refused for lack of quota.</summary>
    public class ResourceQuotaExceptionModel
    {
        public int ErrorType { get; set; }
        public string ErrorText { get; set; }
    }

    /// <summary>The user's outcome of an add, change or look-up (UserCreatedDirectoryModel of the older clients).</summary>
    public class UserCreatedDirectoryModel : BRARENEX.Servers.ServiceContracts.Core.EntityDirectoryModel
    {
    }

    /// <summary>A text the users pages show for an outcome or error code.</summary>
    public class ErrorsModel
    {
        public int ExceptionErrorCode { get; set; }
        public string ErrorMessages { get; set; }
        public string ConfirmSuccessForSendEmail { get; set; }
        public string CancelSuccessForSendEmail { get; set; }
    }
}
