using System;
using System.Web;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.FailoverCluster
{
    public class FailoverCluterDto : StatusDto
    {
        public int FailoverClusterId { get; set; }
        public DateTime DateAdded { get; set; }
        public string DisplayName { get; set; }
        public string FailoverIp { get; set; }
        public string FailoverUser { get; set; }
        /// <summary>
        /// The Encrypt attribute marks this value for encryption.
        /// </summary>
        [Attributes.Encrypt]
        public string FailoverPassword { get; set; }
        public int AddedBy { get; set; }

        public int ServerRoleId { get; set; }
        public string Nodes { get; set; }
        public string ServerRoleIds { get; set; }
        public int VirtualMachinesCount { get; set; }

        public int RepositoryId { get; set; }

        /// <summary>
        /// Defaults to true, so a request body that leaves this field out still removes the VM from
        /// the failover cluster.
        /// </summary>
        public bool RemoveVmFromfailover { get; set; } = true;
        /// <summary>
        /// Same as above: when the field is omitted, the VM is added to the failover cluster.
        /// </summary>
        public bool AddVmToFailover { get; set; } = true;
    }
}
