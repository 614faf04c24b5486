/*
 * Declares helpers for virtual machine disks, VHD files, endpoints and bandwidth usage, keyed
 * either by a numeric server id or by a server IP with VM paths.
 */
using BRARENEX.Common.Provisioning.Dtos.IO.VirtualizationIO;
using BRARENEX.Common.Provisioning.Dtos.VirtualizationServer;
using BRARENEX.Provisioning.Endpoints.Dtos.Virtualization;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.ServerRoles;

namespace BRARENEX.Workflow.Apis.Transactions.Helper.Virtualization
{
    public interface IVirtualization
    {
        /// <summary>
        /// Takes the same server IP, root path and VM name as GetVhdPath, plus a VHD path. The role
        /// settings may be omitted and then arrive as null.
        /// </summary>
        double GetVirtualMachineDiskUsage(string vmName, string vmRootPath, string vhdPath, string serverIp,
            VirtualizationServerRole virServerRoleSettings = null);

        IVirtualizationEndpoint GetVirtualizationEndpoint(int serverId);

        string CopyVhd(VirtualMachinePDto virtualMachinePDto);

        string GetVhdPath(string serverIp, string vmRootPath, string vmName);

        VpsBandwidthUsageReocordsListPDto GetVirtualizationBandwidthUsage(int serverId,
            VirtualizationServerBandwidthSettingsPDto bandwidthSettingsPDto);

        VHDDetails GetVhdDetails(VirtualMachinePDto virtualMachinePDto);
    }
}
