/*
 * Links a user to a SQL server instance, carrying the instance's IP address, name, server name,
 * port and role id.
 */
using BRARENEX.Workflow.Apis.Attributes.Validation;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Databases
{
    public class SqlInstanceToUserDto : StatusDto
    {        
        public int SqlInstanceToUserId { get; set; }
        public int ServerId { get; set; }       
        public int UserId { get; set; }
        public string UserName { get; set; }

        public string InstanceIpAddress { get; set; }
        public string InstanceName { get; set; }
        public string ServerName { get; set; }
        /// <summary>
        /// Port is a string, so it is not range-checked here.
        /// </summary>
        public string Port { get; set; }
        public int ServerRoleId { get; set; }
        /// <summary>
        /// These nested server details stay null unless set.
        /// </summary>
        public DatabaseServerCustomDto DatabaseServerCustomModel { get; set; }
    }
}
