/*
 * Holds a list of SIP domain rows and a record count alongside whatever paging fields
 * PaginationModel supplies.
 */
#region Imports
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Common;
using BRARENEX.Web.Models.Shared;
#endregion Imports

namespace BRARENEX.Web.Models.Skype
{
    public class SkypeSIPDomainsModel : PaginationModel
    {
        #region Constructors
        public SkypeSIPDomainsModel()
        { }
        #endregion Constructors

        #region Properties
        public IList<SkypeSIPDomainModel> SipDomains { get; set; }
        /// <summary>
        /// Stored apart from SipDomains, so nothing here ties it to the length of that list.
        /// </summary>
        public int TotalRecords { get; set; }
        #endregion Properties
    }
}
