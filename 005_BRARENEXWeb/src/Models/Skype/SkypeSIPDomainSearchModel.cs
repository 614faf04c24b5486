/*
 * Carries search filters for SIP domains (id, name, organization and owner) alongside whatever
 * paging fields PaginationModel supplies.
 */
#region Imports
using System.Web.Mvc;
using BRARENEX.Common;
using BRARENEX.Web.Models.Shared;
#endregion Imports

namespace BRARENEX.Web.Models.Skype
{
    public class SkypeSIPDomainSearchModel : PaginationModel
    {
        #region Constructors
        public SkypeSIPDomainSearchModel()
        { }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Integer filters default to 0 and the name to null when they are not set.
        /// </summary>
        public int SIPDomainId { get; set; }

        public string SIPDomainName { get; set; }

        public int OrganizationId { get; set; }

        /// <summary>
        /// NOTE: Owner Id is the admin user.
        /// </summary>
        public int OwnerId { get; set; }
        #endregion Properties
    }
}
