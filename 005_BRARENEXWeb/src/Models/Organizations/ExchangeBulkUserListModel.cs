/*
 * Holds bulk Exchange user entries and a count of users not created, extending StatusModel.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Organizations
{
    public class ExchangeBulkUserListModel : StatusModel
    {
        public ExchangeBulkUserListModel() { }

        public IList<ExchangeBulkUserModel> ExchangeBulkUsers { get; set; }

        public int UsersNotCreated { get; set; }
    }
}
