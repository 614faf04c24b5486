using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Servers
{
    /// <summary>How a server to be made is made: on a pool server, in Azure, or as bare metal.</summary>
    public enum ServerCategoryType
    {
        VirtualMachine = 0,
        BareMetal = 1,
        AzureVirtualMachine = 2
    }

    public enum AzureVmAllocationType
    {
        Dynamic = 0,
        Static = 1
    }

    public enum AzureVmDiskStorage
    {
        StandardHdd = 0,
        StandardSsd = 1,
        PremiumSsd = 2
    }

    /// <summary>What is to be done beside making the machine.</summary>
    public class VmCreationFlagsDto
    {
        public string OsDiskSize { get; set; }
        public bool CreateDataDisk { get; set; }
        public bool BackupIsCreated { get; set; }
        public bool LmIsRequired { get; set; }
        public bool ControlPanelIsRequired { get; set; }
    }

    /// <summary>A virtual machine recorded to be made by the creation job (VirtualizationServicesTransaction).</summary>
    public class VirtualMachineCreationDto : ServerDto
    {
        public ServerCategoryType ServerCategoryType { get; set; }
        public string AdOrganizationalUnit { get; set; }
        public string StorageHost { get; set; }
        public string CidrSubnetRange { get; set; }
        public string VSDirectoryName { get; set; }
        public string IPv4Address { get; set; }
        public int AzureVmAllocationToId { get; set; }
        public int AzureVmStorageTypeId { get; set; }
        public string AzureVmInstanceSize { get; set; }
        public string PublicIdentifier { get; set; }
        public string SolutionCategory { get; set; }
        public int AzureResourceGroupId { get; set; }
        public int ProcessorCount { get; set; }
        public int MemorySize { get; set; }
        public VmCreationFlagsDto OperationFlags { get; set; } = new VmCreationFlagsDto();
    }

    /// <summary>An Azure machine as its creation ended.</summary>
    public class AzureCreationResult
    {
        public string SubnetId { get; set; }
        public string TenantId { get; set; }
        public string IPv4Address { get; set; }
        public string AzureVmName { get; set; }
        public AzureVmAllocationType AzureVmAllocationType { get; set; }
        public AzureVmDiskStorage AzureVmDiskStorage { get; set; }
        public string DataCenter { get; set; }
        public int OsDiskSize { get; set; }
        public string AzureResourceGroup { get; set; }
        public string PublicIdentifier { get; set; }
        public string DefaultHostName { get; set; }
        public string Cluster { get; set; }
    }

    /// <summary>The memory (MB) and processors of a virtual machine (Id), on the server it belongs to (ServerId).</summary>
    public class ServiceResourceUsageDto
    {
        public int Id { get; set; }
        public int ServerId { get; set; }
        public int MemorySize { get; set; }
        public int ProcessorCount { get; set; }
    }

    /// <summary>The log entry of a job's run (its AuditLog row).</summary>
    public class OperationLogDto : StatusDto
    {
        public int OperationDetailId { get; set; }
    }

    /// <summary>The websites a web server holds, as the metadata service is sent them.</summary>
    public class ServerWebsiteStatsDto
    {
        public int ServerId { get; set; }
        public string ServerName { get; set; }
        public int WebsiteCount { get; set; }
    }

    /// <summary>The virtual machine resizes of the creation job.</summary>
    public static class CommonHelper
    {
        /// <summary>Sets the machine's processors and memory (MB) as recorded and on its host (the pool server).</summary>
        public static void ResizeVirtualMachineService(int processorCount, int memorySize, int virtualMachineId, int provisioningServerId, Data.PanelEntities entities)
        {
            DAL.Entities.VirtualMachine row;
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<DAL.Entities.VirtualMachine>();
                row = rows.FirstOrDefault(x => x.Id == virtualMachineId) ?? throw new KeyNotFoundException("Virtual machine " + virtualMachineId + " is not recorded");
                row.Cores = processorCount > 0 ? processorCount : row.Cores;
                row.Ram = memorySize > 0 ? memorySize : row.Ram;
                rows.Update(row);
                scope.Complete();
            }
            var status = new Transactions.EndpointsTransaction().GetVirtualizationEndpoint(row.ServerId, false).UpdateVirtualMachine(Transactions.VirtualizationServerTransaction.ToPDto(row));
            if (status != null && !status.IsSucceed)
                throw new System.InvalidOperationException(string.Join("; ", status.Errors));
        }
    }
}
