/*
 * Extends the dynamic-list base with a recipient name, mail domain, filter rules and advanced
 * settings, plus two members kept out of data-contract serialization.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    public class O365DynamicListDto : O365DynamicListBaseDto
    {
        #region Public properties

        [Required(ErrorMessage = "Recipient Name is required.")]
        public String RecipientName { get; set; }
        public string MailDomainName { get; set; }

        /// <summary>
        /// Required only checks that the rules object is not null; it does not look inside it.
        /// </summary>
        [Required(ErrorMessage = "Filter Criteria is required.")]
        public O365DynamicListRulesDto Rules { get; set; }


        [Required(ErrorMessage = "Advanced Settings is required.")]
        public O365DynamicListAdvPropDto AdvProp { get; set; }

        [IgnoreDataMember]
        public int ApiUserId { get;	 set; }
        [IgnoreDataMember]
        public ResourceQtyViolationReportDto ViolationResourcesReport { get; set; }

        #endregion

    }
}
