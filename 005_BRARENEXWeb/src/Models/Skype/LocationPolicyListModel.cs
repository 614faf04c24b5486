/*
 * Groups location policy models with a server role id and a record count.
 */
using System.Collections.Generic;
using System.Web;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Skype
{
    public class LocationPolicyListModel : PaginationModel
    {
        public int SkypeServerRoleId { get; set; }
        /// <summary>
        /// A public field, so null until assigned.
        /// </summary>
        public List<LocationPolicyModel> LocationPolicy;
        public int TotalRecords { get; set; }
    }
}
