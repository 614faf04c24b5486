/*
 * Pairs a site's identity string with its display name, alongside whatever status fields
 * StatusModel supplies; neither string carries a validation attribute here.
 */
#region Imports
using System.Web;
using BRARENEX.Common;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Attributes.Validation;
#endregion Imports

namespace BRARENEX.Web.Models.Skype
{
    public class SkypeRegistrarPoolSiteModel : StatusModel
    {
        #region Constructors
        public SkypeRegistrarPoolSiteModel()
        { }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Starts null, as does SiteDisplayName, because the empty constructor sets neither.
        /// </summary>
        public string SiteIdentity { get; set; }

        public string SiteDisplayName { get; set; }
        #endregion Properties
    }
}
