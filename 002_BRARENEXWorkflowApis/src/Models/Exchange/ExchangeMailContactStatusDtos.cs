namespace BRARENEX.Workflow.Apis.Models
{
    /// <summary>Whether an organization has a mailbox plan left for a contact turned into a mailbox.</summary>
    public class CheckMailboxPlan
    {
        public int PlanAvailable { get; set; }
    }

    /// <summary>An entry of the dashboard's activity log.</summary>
    public class SignalrActivityDto
    {
        public string PortalName { get; set; }
        public string ActivityCode { get; set; }
        public int? OrganizationId { get; set; }
        public int ItemId { get; set; }
        public string TargetItemValue { get; set; }
    }

    /// <summary>The activities the dashboard's log names.</summary>
    public static class ActivityCode
    {
        public const string UserAddiFail = "UserAddiFail";
    }
}

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>The user a contact is turned on or off for: its address, tier and recipient type.</summary>
    public class MailContactUserDetailsDto
    {
        public int TierTypeId { get; set; }
        public string UserPrincipalName { get; set; }
        public int HC_Exg_ReceipientType_Id { get; set; }
    }
}
