/*
 * Holds one SIP domain row: its id and name, the organization and server role it belongs to, its
 * user count, its owner, a meeting URL, and a flag for removing the row from a grid.
 */
#region Imports
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Common;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Attributes.Validation;
using static BRARENEX.Web.Common.Localizer;
#endregion Imports

namespace BRARENEX.Web.Models.Skype
{
    public class SkypeSIPDomainModel : TemplateModel
    {
        #region Localization
        private CaptionDelegate T { get; set; }
        #endregion Localization

        #region Constructors
        public SkypeSIPDomainModel()
        { }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Zero when the model is built with the empty constructor, as are the other integer ids.
        /// </summary>
        public int SIPDomainId { get; set; }

        /// <summary>
        /// SIPDomainName is the only property here with a required-field attribute; every other
        /// value may be left at its default.
        /// </summary>
        [LocalizedRequired("add-sipdomain", "JS1")]
        public string SIPDomainName { get; set; }

        public int OrganizationId { get; set; }

        public int ServerRoleId { get; set; }

        public int UserCount { get; set; }

        /// <summary>
        /// NOTE: Owner id is the admin user.
        /// </summary>
        public int OwnerId { get; set; }
        public string MeetSimpleURL { get; set; }

        public string OwnerName { get; set; }

        public string OrganizationName { get; set; }

        /// <summary>
        /// Marks the row for removal from the grid's data source.
        /// </summary>
        public bool RemoveThis { get; set; }
        #endregion Properties
    }
}
