/*
 * Input shape for a dynamic distribution list: Required marks DisplayName and EmailAddress for
 * data-annotation validation, and the NonZero attribute from the project's validation namespace is
 * applied to OrganizationId and ServerRoleId.
 */
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Attributes.Validation;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeDynamicListBaseDto : StatusDto
    {
        public int Id { get; set; }

        [Required]
        public string DisplayName { get; set; }

        /// <summary>
        /// 邮件地址
        /// </summary>
        [Required]
        public string EmailAddress { get; set; }

        [NonZero]
        public int OrganizationId { get; set; }

        [NonZero]
        public int ServerRoleId { get; set; }

        /// <summary>
        /// OwnerId and CResourceId carry no validation attribute, so zero passes model validation.
        /// </summary>
        public int OwnerId { get; set; }

        public int CResourceId { get; set; }

        public string SubOU { get; set; }

        public string OrganizationMSOLId { get; set; }

        public string OrganizationName { get; set; }
    }
}
