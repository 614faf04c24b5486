/*
 * Carries a dynamic distribution list's identifiers, names and type as plain settable properties
 * on top of TemplateModel, with no validation attributes, so any value that binds is kept
 * unchecked.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExchangeDynamicDistributionListInfoModel : TemplateModel
    {   
        /// <summary>
        /// Int properties that are never set read as 0.
        /// </summary>
        public int Id{ get; set; }
        public string DisplayName{ get; set; }
        public string EmailAddress{ get; set; }
        public int OrganizationId{ get; set; }
        public int ServerRoleId{ get; set; }
        public int OwnerId{ get; set; }
        public int CResourceId{ get; set; }
        public string MailDomainName{ get; set; }
        public string SubOU{ get; set; }
        public string OrganizationName{ get; set; }
        public string Type{ get; set; }
        
    }
}
