/*
 * Holds one page of PIN policies for a Skype server role, plus a record total.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Skype
{
    public class PinPolicyListModel: PaginationModel
    {
        public List<PinPolicyModel> PinPolicy;
        public int SkypeServerRoleId { get; set; }
        public int TotalRecords { get; set; }
    }
}
