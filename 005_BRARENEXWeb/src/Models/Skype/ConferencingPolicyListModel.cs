/*
 * Holds one page of conferencing policies for a server role, plus the total record count, on top
 * of the paging data from PaginationModel.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Skype
{
    public class ConferencingPolicyListModel : PaginationModel
    {
        /// <summary>
        /// A public field rather than a property; the empty constructor leaves it null until
        /// assigned.
        /// </summary>
        public List<ConferencingPolicyModel> ConferencingPolicy;

        public int SkypeServerRoleId { get; set; }
        public int TotalRecords { get; set; }

        #region constructors

        public ConferencingPolicyListModel()
        {
        }

        #endregion
    }
}
