/*
 * Holds the form and view data for creating or choosing a distribution list in an organization,
 * and builds on the shared template model. Validation attributes link DisplayName and ExistingName
 * to the NewList flag. EmailAddress is required in either case. The read-only Type property turns
 * the IsDistribution flag into a one-letter code. The collections stay null until a caller assigns
 * them.
 */
using System;
using System.Collections.Generic;
using BRARENEX.Web.Models.Organizations;
namespace BRARENEX.Web.Models.Office365
{
    public class Office365DistributionListModel : BRARENEX.Web.Models.Shared.TemplateModel
    {

        public int DistributionListId { get; set; }
        public int OrganizationId { get; set; }
        public int InComingMessageSizeLimit { get; set; }
        public int CresourceId { get; set; }

        /// <summary>
        /// DisplayName's rule is conditioned on NewList being equal to true, and ExistingName's
        /// rule on NewList not being equal to true. With NewList at its default of true, only the
        /// DisplayName condition matches. Both rules share the same resource key and the JS1
        /// identifier.
        /// </summary>
        [Attributes.Validation.RequiredIf("NewList", Attributes.Validation.Enums.Operator.EqualTo, true, resourceKey: "add-ExchageDistributionList", jsIdentification: "JS1")]
        public string DisplayName { get; set; }
        [Attributes.Validation.RequiredIf("NewList", Attributes.Validation.Enums.Operator.NotEqualTo, true, resourceKey: "add-ExchageDistributionList", jsIdentification: "JS1")]
        public string ExistingName { get; set; }
        /// <summary>
        /// Defaults to true, so a newly constructed model is checked as a new list until a bound
        /// value says otherwise.
        /// </summary>
        public bool NewList { get; set; } = true;
        public string MailDomainName { get; set; }
        [Attributes.Validation.LocalizedRequired(resourceKey: "add-ExchageDistributionList", jsIdentification: "JS2")]
        public string EmailAddress { get; set; }
        public bool IsDistribution { get; set; } = true;
        public bool IsAllSenderAuthenticated { get; set; }

        public string ModeratorAddress { get; set; }
        public string MemberAddress { get; set; }
        public string SearchCritera { get; set; }
        public string CriteriaValue { get; set; }

        public string ManagedBy { get; set; }
        public string RecipientName { get; set; }
        public string Groups { get; set; }
        public string ListAdmin { get; set; }
        public string ListType { get; set; }
        /// <summary>
        /// Derived each time it is read: "Y" when IsDistribution is true (its default) and "N" when
        /// it is false. It has no setter, so change IsDistribution to change it.
        /// </summary>
        public string Type { get { return IsDistribution ? "Y" : "N"; } }

        public IList<string> RecipientsAddresses { get; set; }
        public IList<string> ListMembers { get; set; }
        public IList<ExchangeRecipientModel> ExchangeRecipients { get; set; }
        public IList<ExchangeRecipientModel> ListAdministrators { get; set; }
        public string ExistingRecipients { get; set; }
        public string OrganizationName { get; set; }
        public int ServerRoleId { get; set; }
        public string SubOU { get; set; }
        public string OrganizationMSOLId { get; set; }
    }
}
