/*
 * Remote cluster virtualization options serialized under a root element named Settings, where
 * XmlSerializer writes only the five boolean flags not marked XmlIgnore, each as an element named
 * after its property.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BRARENEX.Workflow.Apis.Models.ClusterConfigurations
{
    [XmlRoot(ElementName = "Settings")]
    public class RemoteClusterVirtualization
    {
        /// <summary>
        /// Because it is XmlIgnore and has no initializer, this list stays null after XML
        /// deserialization.
        /// </summary>
        [XmlIgnore]
        public List<string> VirtualizationProvidersList { get; set; }
        [XmlIgnore]
        public bool IsActive { get; set; }
        public bool IsDvd { get; set; }
        [XmlIgnore]
        public int OwnerId { get; set; }
        public bool IsInternalNetwork { get; set; }
        public bool IsStaticMacEnabled { get; set; }
        [XmlIgnore]
        public bool ServerRoleConfigured { get; set; }
        public bool RepositoryManagement { get; set; }
        public bool ClusterManagement { get; set; }
    }
}
