/*
 * Holds one page of external access policies for a Skype server role, with a record total and
 * paging inherited from PaginationModel.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;
using System.Web.Mvc;

namespace BRARENEX.Web.Models.Skype
{
    public class ExternalAccessPolicyListModel: PaginationModel
    {
        /// <summary>
        /// A field, not a property, so it is null until assigned.
        /// </summary>
        public List<ExternalAccessPolicyModel> ExternalAccessPolicy;
        public int SkypeServerRoleId { get; set; }
        public int TotalRecords { get; set; }
    }
}
