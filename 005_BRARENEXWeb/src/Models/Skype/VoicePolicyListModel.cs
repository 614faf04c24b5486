/*
 * Groups voice policy models with a server role id and a record count.
 */
using System.Collections.Generic;
using System.Web;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Skype
{
    public class VoicePolicyListModel : PaginationModel
    {
        public int SkypeServerRoleId { get; set; }
        /// <summary>
        /// A public field rather than a property, so null until assigned.
        /// </summary>
        public List<VoicePolicyModel> VoicePolicy;
        public int TotalRecords { get; set; }
       
    }
}
