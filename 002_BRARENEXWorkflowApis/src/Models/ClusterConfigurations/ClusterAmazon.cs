/*
 * Amazon cluster settings: provider names, an active flag, an owner id and whether a server role
 * is configured.
 */
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.ClusterConfigurations
{
    public class ClusterAmazon
    {
        public List<string> AmazonProvidersList { get; set; }
        public bool IsActive { get; set; }
        public int OwnerId { get; set; }
        public bool ServerRoleConfigured { get; set; }
    }
}
