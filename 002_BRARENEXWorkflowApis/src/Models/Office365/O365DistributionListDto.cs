/*
 * Holds one distribution list's identifiers, name, address, delivery settings and two recipient
 * collections, on top of the fields inherited from StatusDto. Only DisplayName and EmailAddress
 * carry validation attributes, and ApiUserId and ViolationResourcesReport are marked to be left
 * out of data-contract serialization.
 */
using System.Xml.Serialization;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Attributes.Validation;
using System.Runtime.Serialization;
namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365DistributionListDto : StatusDto
    {





        #region Public properties

        public int DistributionListId { get; set; }
        public int OrganizationId { get; set; }
        public string OrganizationName { get; set; }
        public int OwnerId { get; set; }
        [Required(ErrorMessage = "Display Name is required.")]
        public string DisplayName { get; set; }
        public int CResourceId { get; set; }
        [Required(ErrorMessage = "Email Address is required.")]
        public string EmailAddress { get; set; }
        /// <summary>
        /// Instances created with new start with both flags true rather than the bool default
        /// false, so a caller that never sets them sends true.
        /// </summary>
        public bool IsDistribution { get; set; } = true;
        public bool IsAllSenderAuthenticated { get; set; } = true;
        public int ServerRoleId { get; set; }
        public int InComingMessageSizeLimit { get; set; }
        public string ListAdmin { get; set; }
        public string ListType { get; set; }
        public string SubOU { get; set; }

        [IgnoreDataMember]
        public int ApiUserId { get;	 set; }
        public string OrganizationMSOLId { get; set; }

        [XmlElement(ElementName = "ExchangeRecipients")]
        public ExchangeRecipients ExchangeRecipients { get; set; }
        /// <summary>
        /// Reuses the ExchangeRecipients type, so administrators and members share one shape and
        /// are told apart in XML only by their element names.
        /// </summary>
        [XmlElement(ElementName = "ListAdministrators")]
        public ExchangeRecipients ListAdministrators { get; set; }
        [IgnoreDataMember]
        public ResourceQtyViolationReportDto ViolationResourcesReport { get; set; }
        public int MembersCount { get; set; }

        #endregion

    }
}
