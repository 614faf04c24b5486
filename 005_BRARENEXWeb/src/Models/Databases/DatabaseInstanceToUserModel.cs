/*
 * Holds one pairing of a user with a SQL instance: user and server ids, the user name, the
 * instance address, name and port, and a role id. It adds no behaviour to TemplateModel.
 */
#region

using BRARENEX.Web.Models.Shared;

#endregion

namespace BRARENEX.Web.Models.Databases
{
    public class DatabaseInstanceToUserModel : TemplateModel
    {
        public DatabaseInstanceToUserModel()
        {
        }

        public int SqlInstanceToUserId { get; set; }
        public int ServerId { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string InstanceIpAddress { get; set; }

        public string InstanceName { get; set; }
        /// <summary>
        /// Port is kept as text, not a number, so it can be shown as entered.
        /// </summary>
        public string Port { get; set; }
        public int ServerRoleId { get; set; }

    }
}
