// Provisioning DTOs of BRARENEX.Provisioning.Endpoints.Dtos.Virtualization that the virtualization helper
// interface (002's IVirtualization) names: the bandwidth records of a host's machines and the settings they
// are read with. Nothing reads or sets their members yet, so they are empty contracts.
using System.Runtime.Serialization;

namespace BRARENEX.Provisioning.Endpoints.Dtos.Virtualization
{
    [DataContract]
    public class VpsBandwidthUsageReocordsListPDto
    {
    }

    [DataContract]
    public class VirtualizationServerBandwidthSettingsPDto
    {
    }
}
