/*
 * Holds the same members and StatusDto base as ExchangeDynamicListBaseDto, but without Required or
 * NonZero attributes, so data-annotation validation places no demands on any member.
 */
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeDynamicListInfoDto : StatusDto
    {
        public int Id { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// 邮件地址
        /// </summary>
        public string EmailAddress { get; set; }

        public int OrganizationId { get; set; }

        public int ServerRoleId { get; set; }

        public int OwnerId { get; set; }

        public int CResourceId { get; set; }

        public string SubOU { get; set; }

        public string OrganizationMSOLId { get; set; }

        public string OrganizationName { get; set; }
    }
}
