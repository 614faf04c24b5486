/*
 * Data shapes for billing profiles: one carries a user's page of profiles with its total record
 * count, and the other carries search filters and then holds the matching list and total count.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.User
{
    public class BillingProfilesModel : PaginationModel
    {
        public int UserId { get; set; }
        public IList<BillingProfileModel> BillingProfiles { get; set; }
        public int TotalRecords { get; set; }
    }

    public class BillingProfileSearchModel : Common.PagedDataModel
    {
        public string UserName { get; set; }
        public int BillingProfileId { get; set; }
        /// <summary>
        /// Starts true, so searches include it unless a caller sets it false.
        /// </summary>
        public bool IncludeUsersProfile { get; set; } = true;
        public int UserId { get; set; }
        public string defaultOnly { get; set; }
        public int CreditCardTypeId { get; set; }
        public int ReferenceUserId { get; set; }
        public List<BillingProfileModel> EntityList { get; set; }
        public int TotalCount { get; set; }
    }
}
