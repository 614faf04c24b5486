namespace BRARENEX.Web.Models.Support
{
    /// <summary>Who made a change, sent with it.</summary>
    public class SystemLogModel
    {
        public int CreatedByUserId { get; set; }
    }

    /// <summary>The answer of a delete action, shown by the page as JSON.</summary>
    public class DeleteModel
    {
        public bool HasAccess { get; set; } = true;

        public string ConfirmationMessage { get; set; }

        public string ErrorMessage { get; set; }

        public bool HasInstallerError { get; set; }

        public object NavigationData { get; set; }

        public int PrimaryKey { get; set; }
    }
}
