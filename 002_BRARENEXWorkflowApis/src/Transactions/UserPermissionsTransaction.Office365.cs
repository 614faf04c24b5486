using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;
using static BRARENEX.Common.Constants.Common;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class UserPermissionsTransaction
    {
        /// <summary>
        /// View and edit for the host, the organization's owner and the one who made its owner;
        /// view for the users assigned to the organization; none for others.
        /// </summary>
        public O365FeaturePermissionsDto GetByPermissionTypeAndOrganizationId(int organizationId, string permissionType, ApiUserContext user)
        {
            var org = OrganizationDirectory.Find(organizationId);
            var rights = new List<FeaturePermissionAccesLevel>();
            if (org != null && user != null)
            {
                if (user.IsHost || Office365Tenant.Visible(org, user.UserId))
                    rights.AddRange(new[] { FeaturePermissionAccesLevel.View, FeaturePermissionAccesLevel.Edit });
                else if (new UnitOfWork().Repository<UserOrganizations>().Any(x => x.UserId == user.UserId && x.OrganizationId == organizationId))
                    rights.Add(FeaturePermissionAccesLevel.View);
            }
            return new O365FeaturePermissionsDto { UserRightsList = rights };
        }
    }
}
