using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A tenant of one service (OrganizationType: Exchange, SharePoint, Skype, ActiveDirectory or
    /// Office365) on the server role that hosts it. SystemName is its name on that server (unique per
    /// type); OrganizationData, CustomerAgreement and ProfileTemplate hold XML of their DTOs.
    /// </summary>
    public class Organization : BusinessBaseObject
    {
        public int Id { get; set; }
        public string SystemName { get; set; }
        public string Name => SystemName;
        /// <summary>The organization's id under the name the Exchange calls of the Office 365 public folders give it.</summary>
        public int CrmId => Id;
        public string DisplayName { get; set; }
        public string OrganizationType { get; set; }
        public int OwnerId { get; set; }
        public int AddedBy { get; set; }
        public int ServerRoleId { get; set; }
        public int ParentId { get; set; }
        public string OuPath { get; set; }
        public string DefaultDomain { get; set; }
        public string Provider { get; set; }
        public string OrganizationMSOLId { get; set; }
        public string OrganizationData { get; set; }
        public string BillingCycleType { get; set; }
        public bool AgreementAccepted { get; set; }
        public string CustomerAgreement { get; set; }
        public string ProfileTemplate { get; set; }
        public bool IsListObjectEnabled { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime? UTCLastSyncedDate { get; set; }
        /// <summary>Exchange settings of the organization (ExgConfTransaction): the mailbox database its mailboxes go to, and whether its AD objects and resources are synchronised.</summary>
        public string MailboxDatabaseName { get; set; }
        public bool IsADSync { get; set; }
        public bool IsResourceSync { get; set; }
    }
}
