/*
 * Holds dynamic distribution list form input, mirroring the info model's properties but validated:
 * display name and email address get localized required messages, and organization and server role
 * get Required.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Web;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExchangeDynamicDlModel : TemplateModel
    {   
        public int Id{ get; set; }

        [LocalizedRequired("add-ExchageDistributionList","JS1")]
        public string DisplayName{ get; set; }

        [LocalizedRequired("add-ExchageDistributionList","JS2")]
        public string EmailAddress{ get; set; }

        /// <summary>
        /// ExchangeDynamicListModel hides this with a string OrganizationId, so code typed as
        /// ExchangeDynamicDlModel reads this int instead.
        /// </summary>
        [Required]
        public int OrganizationId{ get; set; }

        [Required]
        public int ServerRoleId{ get; set; }

        public int OwnerId{ get; set; }

        public int CResourceId{ get; set; }

        public string MailDomainName{ get; set; }

        public string SubOU{ get; set; }

        public string OrganizationName{ get; set; }

        public string Type{ get; set; }
        
    }
}
