using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class RalmefenExchangeDistributionListDto : StatusDto
    {
        public int ExchangeDistributionListId { get; set; }

        public int OrganizationId { get; set; }

        public string OrganizationName { get; set; }

        public int OwnerId { get; set; }

        /// <summary>
        /// 显示名
        /// </summary>
        [Required]
        public string DisplayName { get; set; }

        public int CResourceId { get; set; }

        /// <summary>
        /// 邮件地址
        /// </summary>
        [Required]
        public string EmailAddress { get; set; }

        /// <summary>
        /// Both flags start as true when the object is created with new, unless a caller or
        /// deserializer sets them.
        /// </summary>
        public bool IsDistribution { get; set; } = true;

        public bool IsAllSenderAuthenticated { get; set; } = true;

        public int ServerRoleId { get; set; }

        public int InComingMessageSizeLimit { get; set; }

        public string ListAdmin { get; set; }

        public string ListType { get; set; }

        public string SubOU { get; set; }

        /// <summary>
        /// IgnoreDataMember keeps ApiUserId out of data-contract serialization.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }

        public string OrganizationMSOLId { get; set; }

        /// <summary>
        /// XmlElement fixes the element names XmlSerializer uses for both recipient collections.
        /// </summary>
        [XmlElement(ElementName = "ExchangeRecipients")]
        public ExchangeRecipients ExchangeRecipients { get; set; }

        [XmlElement(ElementName = "ListAdministrators")]
        public ExchangeRecipients ListAdministrators { get; set; }

        /// <summary>
        /// 资源超限报表
        /// </summary>
        [IgnoreDataMember]
        public ResourceQtyViolationReportDto ViolationResourcesReport { get; set; }

        /// <summary>The list as the panel's list routes take it: its recipients as members, its administrators as the list's.</summary>
        public ExchangeDistributionListDto ToExchangeDistributionListDto() => new ExchangeDistributionListDto
        {
            DisplayName = DisplayName,
            Email = EmailAddress,
            Organization = new Organization.OrganizationDto { OrganizationId = OrganizationId, SystemName = OrganizationName },
            Members = string.Join(";", (ExchangeRecipients ?? new ExchangeRecipients()).Select(x => x.EmailAddress)),
            DistributionListAdmin = string.Join(";", new[] { ListAdmin }.Concat((ListAdministrators ?? new ExchangeRecipients()).Select(x => x.EmailAddress)).Where(x => !string.IsNullOrEmpty(x)))
        };
    }
}
