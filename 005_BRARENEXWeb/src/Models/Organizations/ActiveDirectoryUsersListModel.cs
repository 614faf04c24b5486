using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    /// <summary>The existing directory users of an organization (GET organizations/{id}/existing-users).</summary>
    public class ActiveDirectoryUsersListModel : StatusModel
    {
        public IList<AdObjectModel> Users { get; set; }
    }
}
