/*
 * Cluster virtualization options whose XML form under XmlSerializer holds only the DVD and
 * internal-network flags, since every other property is ignored.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BRARENEX.Workflow.Apis.Models.ClusterConfigurations
{
    public class CloudClusterVirtualization
    {
        [XmlIgnore]
        public List<string> VirtualizationProvidersList { get; set; }
        [XmlIgnore]
        public bool IsActive { get; set; }
        public bool IsDvd { get; set; }
        public bool IsInternalNetwork { get; set; }
        [XmlIgnore]
        public int OwnerId { get; set; }
        [XmlIgnore]
        public bool ServerRoleConfigured { get; set; }
    }
}
