/*
 * Gathers one user's access on a database server: user and role ids, policy type, names, the role
 * object and a custom server model.
 */
#region

using BRARENEX.Web.Models.ServerRoles;
using BRARENEX.Web.Models.Shared;

#endregion

namespace BRARENEX.Web.Models.Databases
{
    public class UserInstanceModel : TemplateModel
    {
        public UserInstanceModel()
        {
        }

        public int UserId { get; set; }

        public int ServerRoleId { get; set; }

        public string PolicyType { get; set; }

        public string UserName { get; set; }

        public string ServerName { get; set; }

        /// <summary>
        /// ServerRole and ServerRoleId are separate properties, and nothing here keeps them in
        /// agreement.
        /// </summary>
        public DatabaseServerRole ServerRole { get; set; }
        public DatabaseServerCustomModel DatabaseServerCustomModel { get; set; }
    }
}
