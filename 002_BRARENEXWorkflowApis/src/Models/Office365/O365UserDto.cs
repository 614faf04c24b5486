/*
 * Carries the data for provisioning an Office 365 user: account, organization, mail domain and
 * licence choices, on top of the inherited licence data. DataAnnotations [Required] marks the
 * fields that model validation demands. Properties marked [IgnoreDataMember] are left out of
 * data-contract serialization, so their values are set in code rather than read from a request.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365UserDto : O365UserLicencesDto
    {
        [Required]
        public string UserName { get; set; }

        [Required]
        public string DisplayName { get; set; }

        [Required]
        public string Password { get; set; }

        [Required]
        public string FirstName { get; set; }

        [Required]
        public string LastName { get; set; }

        /// <summary>
        /// Surname stores nothing of its own: reads and writes go straight to LastName, so when a
        /// payload gives both, whichever is assigned last wins.
        /// </summary>
        public string Surname { get => LastName; set => LastName = value; }

        public int MailDomainId { get; set; }

        [Required]
        public int OrganizationId { get; set; }

        public string OrganizationName { get; set; }
        public string MSOLId { get; set; }
        public int MailboxId { get; set; }
        public bool IsDeleted { get; set; }

        [IgnoreDataMember]
        public string O365SubscriptionIds { get; set; }

        public int? AddedBy { get; set; }
        public int? ModifiedBy { get; set; }
        public int DeletedBy { get; set; }
        public int ServerRoleId { get; set; }

        [Required]
        public string MailDomainName { get; set; }

        public string EmailAddress { get; set; }

        public List<int> UserSubscriptions { get; set; }

        [IgnoreDataMember]
        public int ApiUserId { get; set; }
        [IgnoreDataMember]
        public int OwnerId { get; set; }
        [IgnoreDataMember]
        public string OrganizationMSOLId { get; set; }
        [IgnoreDataMember]
        public string Region { get; set; }

        /// <summary>
        /// Each entry pairs a subscription id with the service plans chosen for it.
        /// </summary>
        public IList<UserLicenseDto> SelectedSubscriptions { get; set; }

        public List<string> ServicePlansToDisable { get; set; }

        public int O365UserId { get; set; }

        public string UsageLocation { get; set; }
    }

    public class UserLicenseDto
    {
        public int O365SubscriptionId { get; set; }
        public string ResourceName { get; set; }
        public bool UpdateOnlyServicePlans { get; set; }
        /// <summary>
        /// Unlike the other members, ServicePlans is a field, not a property, so binders and
        /// serializers that handle only properties, such as System.Text.Json by default, leave it
        /// unset.
        /// </summary>
        public IList<Office365ServicePlan> ServicePlans;
    }
}
