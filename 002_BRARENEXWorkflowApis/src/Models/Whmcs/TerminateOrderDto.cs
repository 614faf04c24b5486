/*
 * Carries the details of an order to terminate: plan, module, order date and user name are
 * required, while the other names are optional.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace BRARENEX.Workflow.Apis.Models.Whmcs
{
    public class TerminateOrderDto : StatusDto
    {
        [Required]
        public string PlanName { get; set; }
        [Required]
        public string ModuleName { get; set; }
        [Required]
        public DateTime OrderDate { get; set; }
        [Required]
        public string UserName { get; set; }
        /// <summary>
        /// No field from here down is Required, so validation accepts each of them null or missing.
        /// </summary>
        public string CompanyName { get; set; }
        public string CSPDomain { get; set; }
        public string WebsiteName { get; set; }
        public string VMachineName { get; set; }
        public string OrganizationName { get; set; }
        public string MailDomainName { get; set; }
        public string MailBoxName { get; set; }
    }
}
