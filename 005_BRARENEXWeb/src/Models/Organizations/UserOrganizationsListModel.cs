/*
 * Lists UserOrganizationsModel entries for one user id, adding StatusModel's members, and the list
 * is null until assigned.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class UserOrganizationsListModel : StatusModel
    {
        public UserOrganizationsListModel() { }
        public int UserId { get; set; }
        public IList<UserOrganizationsModel> UserOrganizations { get; set; }
    }
}
