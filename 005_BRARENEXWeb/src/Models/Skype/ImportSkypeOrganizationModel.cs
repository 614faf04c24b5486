#region Imports
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Common;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Attributes.Validation.Enums;
#endregion Imports

namespace BRARENEX.Web.Models.Skype
{
    /// <summary>
    /// NOTE: This class is used for the add organtization. The existing skype
    /// organization joining and the completely new organization/primary sip domain.
    /// </summary>
    public class ImportSkypeOrganizationModel : TemplateModel
    {
        #region Constructors
        public ImportSkypeOrganizationModel()
        { }
        #endregion Constructors

        #region Properties

        /// <summary>
        /// NOTE: This value is hidden from the user and is only used internally
        /// to indicate that the form is attempting to re-integrate and existing
        /// skype organization.
        /// </summary>
        public int OrganizationId { get; set; }

        /// <summary>
        /// Required in both flows, joining an existing organization or creating a new one.
        /// </summary>
        [LocalizedRequired("add-sipdomain", "JS2")]
        public string OrganizationName { get; set; }

        /// <summary>
        /// Needed only when AddForMe is false; when an agent adds for themselves the owner is taken
        /// from the current user instead.
        /// </summary>
        [RequiredIf("AddForMe", Operator.EqualTo, false, "add-registereddomain", "JS2")]
        public string OwnerName { get; set; }

        /// <summary>
        /// This is a value added automatically upon load for agents setting
        /// up customer.Organizations.
        /// </summary>
        public bool AddForMe { get; set; }

        /// <summary>
        /// Becomes the primary SIP domain for the organization.
        /// </summary>
        [LocalizedRequired("add-sipdomain", "JS1")]
        public string SIPDomain { get; set; }

        /// <summary>
        /// NOTE: Important this value will be used by the AD Worker process to authenticate the
        /// user is valid, and also to set the object OU.
        /// </summary>
        public int OwnerId { get; set; }


        /// <summary>
        /// Not validated; 0 is what binding gives when the form omits it.
        /// </summary>
        public int ServerRoleId { get; set; }

        public string DomainName { get; set; } 

        #endregion Properties
    }
}
