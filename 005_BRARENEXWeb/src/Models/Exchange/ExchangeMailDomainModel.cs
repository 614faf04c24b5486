/*
 * Carries one mail domain between form and view. Validation attributes check the submitted name,
 * organization and owner fields. Computed properties turn the domain type and the disabled flag
 * into localized captions and decide whether the current user is refused access.
 */
using BRARENEX.Model.Domain.Entities.Exchange;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Attributes.Validation.Enums;
using BRARENEX.Web.Models.Shared;
using System.Web;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExchangeMailDomainModel : TemplateModel
    {        
        public ExchangeMailDomainModel()
        {  
            // Binds T to the add-exgdomain caption set, so both captions below are looked up
            // there.
            T = BRARENEX.Web.Common.Localizer.Make("add-exgdomain");
        }

        private BRARENEX.Web.Common.Localizer.CaptionDelegate T { get; set; }

        public int MailDomainId { get; set; }

        [LocalizedRequired("add-exgdomain", "JS1")]
        [LocalizedMaxLength(60, "add-exgdomain", "DomainNameLength")]
        public string MailDomain { set; get; }

        public string MailDomainType { get; set; }

        /// <summary>
        /// Builds the caption key by prefixing the raw type, so the text follows whatever
        /// MailDomainType holds.
        /// </summary>
        public string DomainTypeDisplay { get { return T("DomainType."+MailDomainType); } }

        public int OrganizationId { get; set; }
        
        public int ServerRoleId { get; set; }
        
        /// <summary>
        /// Only needed when no organization is picked: an OrganizationId of 0 makes the name
        /// required, while 5 skips the check.
        /// </summary>
        [RequiredIf("OrganizationId", Operator.LessThan, 1, "add-exgdomain", "JS2")]
        [LocalizedMaxLength(52, "add-exgdomain", "OrgNameLength")]
        public string OrganizationName { get; set; }

        public string MailboxDatabase { get; set; }

        public string MailServerType { get; set; }

        public string Provider { get; set; }
         
        public int OwnerId { get; set; }

        /// <summary>
        /// Required only when AddForMe is false.
        /// </summary>
        [RequiredIf("AddForMe", Operator.EqualTo, false, "add-registereddomain", "JS2")]
        public string OwnerName { get; set; }
        
        public bool AddForMe { get; set; }
     
        public bool IsDisabled { get; set; }

        public string Status { get { return IsDisabled ? T("Status.Disabled") : T("Status.Enabled"); } }

        public bool IsMaildomainGrid { get; set; }

        public int OrganizationSubadminId {get;set;}

        public bool IsAccessDenied
        {
            get
            {
                // True only when every test holds: not shown in the grid, the user is neither
                // owner nor system admin, the organization subadmin is neither the user nor the
                // user's owner, and ServerRoleId is not 1. Any single match grants access.
                return (!IsMaildomainGrid && (OwnerId != CurrentUser.SysUserId) && !IsSysAdmin && (OrganizationSubadminId != CurrentUser.SysUserId) && (OrganizationSubadminId != CurrentUser.OwnerId) && ServerRoleId != 1) ? true : false;
            }
        }
    }    
}
