/*
 * Holds one page of archiving policies for a Skype server role, with paging from PaginationModel.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Skype
{
    public class ArchivingPolicyListModel: PaginationModel
    {
        /// <summary>
        /// A public field rather than a property, so it stays null until assigned.
        /// </summary>
        public List<ArchivingPolicyModel> ArchivingPolicy;
        public int SkypeServerRoleId { get; set; }
        public int TotalRecords { get; set; }
    }
}
