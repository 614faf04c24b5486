/*
 * Carries an Office 365 organization record through the workflow APIs, extending StatusDto.
 * Contact, address, domain and credential fields are required through RequiredIf only when
 * Provider is not "office365noncsp", so a non-CSP organization can be submitted with Provider
 * alone. Owner ids and names are held as comma-separated strings and exposed as lists that are
 * parsed again on each read. The reseller-sync group and a few other members carry
 * IgnoreDataMember, so serializers that honour that attribute leave them out.
 */
namespace BRARENEX.Workflow.Apis.Models.Organization
{
    using BRARENEX.Workflow.Apis.Models.Shared;
    using System.Collections.Generic;
    using System.Linq;
    using BRARENEX.Workflow.Apis.Attributes.Validation;
    using System.ComponentModel.DataAnnotations;
    using System;
    using BRARENEX.Workflow.Apis.Attributes;
    using Newtonsoft.Json;
    using System.Runtime.Serialization;

    public class O365OrganizationDto : StatusDto
    {
        #region Public Properties
        public int OrganizationId { get; set; }
        public int OwnerId { get; set; }
        public string OwnerName { get; set; }
        public int ServerRoleId { get; set; }
        [Required]
        public string Provider { get; set; }
        /// <summary>
        /// Any Provider value other than the literal "office365noncsp" makes this field required;
        /// every field with this attribute follows the same rule.
        /// </summary>
        [RequiredIf("Provider", Operator.NotEqualTo, "office365noncsp")]
        public string SystemName { get; set; }
        [IgnoreDataMember]
        public int AddedBy { get; set; }
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
        [IgnoreDataMember]
        public ResourceQtyViolationReportDto ViolationResourcesReport { get; set; }
        [RequiredIf("Provider", Operator.NotEqualTo, "office365noncsp")]
        public string Region { get; set; }
        [RequiredIf("Provider", Operator.NotEqualTo, "office365noncsp")]
        public string DefaultDomain { get; set; }
        #region Address Info
        [RequiredIf("Provider", Operator.NotEqualTo, "office365noncsp")]
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        [RequiredIf("Provider", Operator.NotEqualTo, "office365noncsp")]
        public string City { get; set; }
        [RequiredIf("Provider", Operator.NotEqualTo, "office365noncsp")]
        public string FirstName { get; set; }
        [RequiredIf("Provider", Operator.NotEqualTo, "office365noncsp")]
        public string LastName { get; set; }
        [RequiredIf("Provider", Operator.NotEqualTo, "office365noncsp")]
        public string EmailAddress { get; set; }
        [RequiredIf("Provider", Operator.NotEqualTo, "office365noncsp")]
        public string PhoneNumber { get; set; }
        [RequiredIf("Provider", Operator.NotEqualTo, "office365noncsp")]
        public string ZipCode { get; set; }
        [RequiredIf("Provider", Operator.NotEqualTo, "office365noncsp")]
        public string State { get; set; }
        #endregion
        #endregion
        #region Reseller sync
        /// <summary>
        /// Alias over OrganizationId with no storage of its own, so setting either changes both;
        /// for example, Id = 5 makes OrganizationId 5.
        /// </summary>
        [IgnoreDataMember]
        public int Id { get => OrganizationId; set => OrganizationId = value; }
        [IgnoreDataMember]
        public int? ParentOrgId { get; set; }
        [IgnoreDataMember]
        public int SyncPriority { get; set; }
        [IgnoreDataMember]
        public bool MarkedForSubscriptionUpgradeorDowngrade { get; set; }
        /// <summary>The panel user whose permission group is "Onboarding Administrator" (on the root organization).</summary>
        [IgnoreDataMember]
        public PanelUserProfileDto MicrosoftIndirectResellerAccount { get; set; }
        [IgnoreDataMember]
        public DateTime UTCLastSyncedDate { get; set; }
        #endregion
        public int TotalMailDomains { get; set; }        
        public int TotalMailboxes { get; set; }
        public int TotalOffice365Users { get; set; }
        public int TotalSubscriptions { get; set; }        
        public string OrganizationMSOLId { get; set; }
        public string PrimaryDomainPrefix { get; set; }
        public List<SubscriptionDto> Subscriptions { get; set; }
        /// <summary>
        /// When ServerName is null, Json.NET leaves it out of the output instead of writing null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ServerName { get; set; }
        /// <summary>
        /// Defaults to true, so a payload that omits it still turns resource sync on; only an
        /// explicit false turns it off.
        /// </summary>
        public bool IsResourceSync { get; set; } = true;  
        public string BillingCycleType { get; set; } 
        public bool AgreementAccepted { get; set; }
        public Office365.O365SharePointSiteDto Notifications { get; set; }
        public string Flag { get; set; }
        [IgnoreDataMember]
        public string OwnersIds { get; set; }
        /// <summary>
        /// The list is rebuilt from OwnersIds on every read, so adding to the returned list does
        /// not change the object. "3,7" yields [3, 7], and a null or empty string yields an empty
        /// list.
        /// </summary>
        public List<int> OwnerIds
        {
            get
            {
                var ownerIdsList = new List<int>();
                if (!string.IsNullOrEmpty(OwnersIds))
                    ownerIdsList.AddRange(OwnersIds.Split(',').ToList().ConvertAll((id) => Convert.ToInt32(id)));
                return ownerIdsList;
            }
        }
        [IgnoreDataMember]
        public string OwnersNames { get; set; }
        /// <summary>
        /// Uses the same rebuild-on-read pattern as OwnerIds, but segments are not trimmed, so "x,
        /// y" gives "x" and " y".
        /// </summary>
        public List<string> OwnerNames
        {
            get
            {
                var ownerNamesList = new List<string>();
                if (!string.IsNullOrEmpty(OwnersNames))
                    ownerNamesList.AddRange(OwnersNames.Split(',').ToList());
                return ownerNamesList;
            }
        }
        [RequiredIf("Provider", Operator.NotEqualTo, "office365noncsp")]
        public string UserName { get; set; }
        [RequiredIf("Provider", Operator.NotEqualTo, "office365noncsp")]
        [Encrypt]
        public string Password { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        [JsonIgnore]
        public string OrganizationData { get; set; }
        /// <summary>
        /// Has no setter and always returns true, whatever the other fields hold.
        /// </summary>
        public bool IsProvisioningEnabled
        {
            get
            {
                return true;
            }
        }
    }
}
