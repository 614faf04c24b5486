/*
 * Carries data for assigning SQL instances to users: InstancesToUsersModel holds the user, server
 * role, instance-to-user rows and a record total for a templated page, while
 * InstanceToUserSearchModel adds filter values for instance, user, role, address and provider to
 * paging inherited from PaginationModel.
 */
#region Using Directives

using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;

#endregion Using Directives

namespace BRARENEX.Web.Models.Databases {

    public class InstancesToUsersModel : TemplateModel
    {
        public int InstancesToUsersId { get; set; }

        public IList<SqlInstanceToUserModel> SqlInstancesToUsers { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }

        public int TotalRecords { get; set; }
        public int ServerRoleId { get; set; }

        /// <summary>
        /// Starts true, so the message shows unless code or binding sets it to false.
        /// </summary>
        public bool ShowSelectionModeMessage { get; set; } = true;
    }

    public class InstanceToUserSearchModel : PaginationModel {

        public int InstanceToUserId { get; set; }
        public string InstanceToUserName { get; set; }
        public string InstanceName { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public int ServerRoleId { get; set; }
        public string Flag { get; set; }
        public string InstanceIpAddress { get; set; }
        public string Provider { get; set; }
    }
}
