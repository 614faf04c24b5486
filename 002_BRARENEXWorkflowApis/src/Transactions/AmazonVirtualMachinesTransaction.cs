/*
 * Keeps the Amazon machines and their snapshots in step between the cloud agent and the
 * CloudVirtualMachine and CloudSnapShots tables. Every cloud call goes through OnCloud, which
 * turns agent faults and failed StatusPDto results into InvalidOperationException. The public
 * methods then catch that exception and answer with a bad request carrying the message. Machines
 * are looked up through Row, which only sees Amazon rows that are not soft-deleted. Cloud calls
 * come before the database write, so a refused operation leaves the stored rows unchanged.
 */
using System;
using System.Linq;
using System.Net;
using System.ServiceModel;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.MicrosoftAzure;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.CloudVirtualization;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.SnapShot;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The Amazon machines (instances) of the customers (CloudVirtualMachine rows of CloudType
    /// Amazon), launched in the Amazon account of their server role through the cloud agent.
    /// </summary>
    public class AmazonVirtualMachinesTransaction : TransactionBase, IAmazonVirtualMachinesTransaction
    {
        /// <summary>
        /// Stored in CloudType and used in every machine and template filter.
        /// </summary>
        private const string Amazon = "Amazon";
        private const string VmNotFound = "Virtual machine not found";

        public IEndpointsTransaction Endpoints { get; set; }

        public AmazonVirtualMachinesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Helpers

        private static CloudVirtualMachineDto ToDto(CloudVirtualMachine row) => new CloudVirtualMachineDto
        {
            VirtualMachineId = row.Id,
            DisplayName = row.DisplayName,
            VirtualMachineGuid = row.VirtualMachineGuid,
            ServerRoleId = row.ServerRoleId,
            OwnerId = row.OwnerId,
            CloudOsTemplateId = row.CloudOsTemplateId,
            InstanceSize = row.InstanceSize,
            IpAddress = row.IpAddress,
            Status = row.Status
        };

        private static CloudSnapShotDetailDto ToDto(CloudSnapShots row) => new CloudSnapShotDetailDto
        {
            SnapShotId = row.Id,
            VirtualMachineId = row.VirtualMachineId,
            SnapShotName = row.SnapShotName,
            SnapShotGuid = row.SnapShotGuid,
            CreatedDate = row.CreatedDate
        };

        /// <summary>
        /// Each call opens its own UnitOfWork. Deleted machines and machines of other cloud types
        /// come back as null, which callers answer as not found.
        /// </summary>
        private static CloudVirtualMachine Row(int virtualMachineId) =>
            new UnitOfWork().Repository<CloudVirtualMachine>().FirstOrDefault(x => x.Id == virtualMachineId && x.CloudType == Amazon && !x.IsDeleted);

        /// <summary>
        /// Builds the account object the agent expects from the access key, secret and region; T
        /// can be any MicrosoftAzurePDto subtype with a parameterless constructor.
        /// </summary>
        private static T Account<T>(string accessKeyId, string secretAccessKey, string region) where T : MicrosoftAzurePDto, new() =>
            new T { ClientId = accessKeyId, ClientSecret = secretAccessKey, Region = region };

        /// <summary>Runs the operation through the cloud agent; a failed status or a fault throws with its message.</summary>
        private T OnCloud<T>(Func<ICloudVirtualizationEndpoint, T> operation)
        {
            using (var cloud = Endpoints.GetCloudVirtualizationEndpoint())
            {
                T result;
                try
                {
                    result = operation(cloud);
                }
                catch (FaultException e)
                {
                    // Only FaultException is translated; other exceptions from the agent propagate
                    // unchanged.
                    throw new InvalidOperationException(e.Message);
                }
                // Any result that is a StatusPDto is checked, and its errors are joined with "; ".
                // For example, errors "a" and "b" give the message "a; b".
                if (result is StatusPDto status && !status.IsSucceed)
                    throw new InvalidOperationException(string.Join("; ", status.Errors));
                return result;
            }
        }

        /// <summary>
        /// Runs the power operation on the machine and keeps the status it leaves; an unknown machine is
        /// not found, a refusal of the cloud a bad request with its message.
        /// </summary>
        private StatusDto Power(int virtualMachineId, string instanceId, Func<ICloudVirtualizationEndpoint, AzureEditVmPDto, string> operation)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var row = Row(virtualMachineId);
                if (row == null)
                    return OrganizationDirectory.Fail(new CloudVirtualMachineStatusDto(), HttpStatusCode.NotFound, VmNotFound);
                try
                {
                    // The instance id sent by the caller wins; when it is null, the stored machine
                    // guid is used. The string the operation returns becomes the new stored
                    // status.
                    row.Status = OnCloud(cloud => operation(cloud, new AzureEditVmPDto { VirtualMachineGuid = instanceId ?? row.VirtualMachineGuid }));
                }
                catch (InvalidOperationException e)
                {
                    // A refused operation returns before Update, so the stored status keeps its
                    // old value.
                    return OrganizationDirectory.Fail(new CloudVirtualMachineStatusDto { VirtualMachineId = row.Id }, HttpStatusCode.BadRequest, e.Message);
                }
                new UnitOfWork().Repository<CloudVirtualMachine>().Update(row);
                scope.Complete();
                return OrganizationDirectory.Ok(new CloudVirtualMachineStatusDto { VirtualMachineId = row.Id, Status = row.Status });
            }
        }

        #endregion

        /// <summary>Launches the machine from an Amazon template in the account of the server role.</summary>
        public CloudVmAddUpdateResultDto AddAmazonVirtualMachine(CloudAddVmDto vmDetails, ServerRoleDto serverRoleSettings)
        {
            // The template must be an Amazon template that is not deleted; any other id is
            // rejected before the cloud is contacted.
            var template = new UnitOfWork().Repository<CloudOsTemplate>().FirstOrDefault(x => x.Id == vmDetails.CloudOsTemplateId && x.CloudType == Amazon && !x.IsDeleted);
            if (template == null)
                return OrganizationDirectory.Fail(new CloudVmAddUpdateResultDto(), HttpStatusCode.BadRequest, "The OS template is not an Amazon template");
            // The account keys and region come from the server role settings through
            // AmazonServerRole.Read.
            var account = AmazonServerRole.Read(serverRoleSettings.Settings);
            AzureMachineIpAddressPDto launched;
            try
            {
                // The launch happens before the scope opens, so a refused launch writes no row.
                launched = OnCloud(cloud => cloud.AddVirtualMachine(Account<AzureSettingsPDto>(account.AccessKeyId, account.SecretAccessKey, account.Region),
                    new AzureAddVmPDto { VirtualMachineName = vmDetails.DisplayName, OsTemplateName = template.OsTemplateName, InstanceSize = vmDetails.InstanceSize, AdminPassword = vmDetails.AdminPassword }));
            }
            catch (InvalidOperationException e)
            {
                return OrganizationDirectory.Fail(new CloudVmAddUpdateResultDto(), HttpStatusCode.BadRequest, e.Message);
            }
            using (var scope = new UnitOfWorkScope())
            {
                // The guid, IP address and status stored here are the ones the agent reported for
                // the launched instance.
                var row = new UnitOfWork().Repository<CloudVirtualMachine>().Add(new CloudVirtualMachine
                {
                    CloudType = Amazon,
                    DisplayName = vmDetails.DisplayName,
                    VirtualMachineGuid = launched.VirtualMachineGuid,
                    ServerRoleId = vmDetails.ServerRoleId,
                    OwnerId = vmDetails.UserId,
                    CloudOsTemplateId = template.Id,
                    InstanceSize = vmDetails.InstanceSize,
                    IpAddress = launched.IpAddress,
                    Status = launched.Status
                });
                scope.Complete();
                return OrganizationDirectory.Ok(new CloudVmAddUpdateResultDto { VirtualMachineId = row.Id, VirtualMachineGuid = row.VirtualMachineGuid, IpAddress = row.IpAddress });
            }
        }

        /// <summary>Renames the machine and gives it the instance size sent.</summary>
        public CloudVmAddUpdateResultDto UpdateAmazonVirtualMachine(string accessKeyId, string secretAccessKey, string region, CloudAddVmDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var row = Row(input.VirtualMachineId);
                if (row == null)
                    return OrganizationDirectory.Fail(new CloudVmAddUpdateResultDto(), HttpStatusCode.NotFound, VmNotFound);
                try
                {
                    // Only the instance size goes to the cloud; the display name is changed in the
                    // database alone.
                    OnCloud(cloud => cloud.EditVirtualMachine(Account<MicrosoftAzurePDto>(accessKeyId, secretAccessKey, region), new AzureEditVmPDto { VirtualMachineGuid = row.VirtualMachineGuid, InstanceSize = input.InstanceSize }));
                }
                catch (InvalidOperationException e)
                {
                    return OrganizationDirectory.Fail(new CloudVmAddUpdateResultDto { VirtualMachineId = row.Id }, HttpStatusCode.BadRequest, e.Message);
                }
                // The row is changed only after the cloud accepted the edit.
                row.DisplayName = input.DisplayName;
                row.InstanceSize = input.InstanceSize;
                new UnitOfWork().Repository<CloudVirtualMachine>().Update(row);
                scope.Complete();
                return OrganizationDirectory.Ok(new CloudVmAddUpdateResultDto { VirtualMachineId = row.Id, VirtualMachineGuid = row.VirtualMachineGuid, IpAddress = row.IpAddress });
            }
        }

        public CloudVirtualMachineDto TransferAmazonVirtualMachine(TransferCloudVmDto input)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var row = Row(input.VirtualMachineId);
                if (row == null)
                    return OrganizationDirectory.Fail(new CloudVirtualMachineDto(), HttpStatusCode.NotFound, VmNotFound);
                // Transfer only changes the owner in the database; no cloud call is made.
                row.OwnerId = input.TargetUserId;
                new UnitOfWork().Repository<CloudVirtualMachine>().Update(row);
                scope.Complete();
                return OrganizationDirectory.Ok(ToDto(row));
            }
        }

        public CloudVirtualMachineDto GetAmazonVmDetails(int virtualMachineId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var row = Row(virtualMachineId);
                scope.Complete();
                // Null for an unknown, deleted or non-Amazon machine.
                return row == null ? null : ToDto(row);
            }
        }

        public StatusDto DeleteAmazonVirtualMachine(string accessKeyId, string secretAccessKey, string region, CloudVirtualMachineDto vmDetails)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var row = Row(vmDetails.VirtualMachineId);
                if (row == null)
                    return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.NotFound, VmNotFound);
                try
                {
                    // The instance is deleted in the cloud first. A refusal returns before the row
                    // is touched.
                    OnCloud(cloud => cloud.DeleteVirtualMachine(Account<MicrosoftAzurePDto>(accessKeyId, secretAccessKey, region), new AzureDeleteVmPDto { VirtualMachineGuid = row.VirtualMachineGuid }));
                }
                catch (InvalidOperationException e)
                {
                    return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.BadRequest, e.Message);
                }
                // A soft delete: Row and the list filter skip rows with IsDeleted, so later calls
                // on this machine answer not found.
                row.IsDeleted = true;
                new UnitOfWork().Repository<CloudVirtualMachine>().Update(row);
                scope.Complete();
                return OrganizationDirectory.Ok(new StatusDto());
            }
        }

        public CloudVirtualMachinesDto GetAllAmazonVirtualMachines(CloudVirtualMachineSearchDto searchDetails)
        {
            searchDetails = searchDetails ?? new CloudVirtualMachineSearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                // An OwnerId or ServerRoleId of 0 means no filter on that field.
                var query = new UnitOfWork().Repository<CloudVirtualMachine>().Where(x => x.CloudType == Amazon && !x.IsDeleted
                    && (searchDetails.OwnerId == 0 || x.OwnerId == searchDetails.OwnerId)
                    && (searchDetails.ServerRoleId == 0 || x.ServerRoleId == searchDetails.ServerRoleId)).OrderBy(x => x.Id);
                // Page is applied to the ordered query before loading. TotalRecords counts the
                // whole filtered query, not just the page.
                var result = new CloudVirtualMachinesDto { VirtualMachines = Page(query, searchDetails).ToList().Select(ToDto).ToList(), TotalRecords = query.Count() };
                scope.Complete();
                return OrganizationDirectory.Ok(result);
            }
        }

        public CloudSnapShotDetailDto GetAmazonSnapShotDetail(int snapshotId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var row = new UnitOfWork().Repository<CloudSnapShots>().FirstOrDefault(x => x.Id == snapshotId && !x.IsDeleted);
                scope.Complete();
                return row == null ? null : ToDto(row);
            }
        }

        /// <summary>Puts the machine back to one of its snapshots; a snapshot of another machine is not found.</summary>
        public StatusDto ApplyAmazonSnapShot(CloudSnapShotDetailDto snapshot, string accessKeyId, string secretAccessKey, string region, string instanceId)
        {
            // The snapshot must belong to the machine named in the request; a snapshot of another
            // machine gives not found.
            var row = new UnitOfWork().Repository<CloudSnapShots>().FirstOrDefault(x => x.Id == snapshot.SnapShotId && x.VirtualMachineId == snapshot.VirtualMachineId && !x.IsDeleted);
            if (row == null)
                return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.NotFound, "Snapshot not found");
            // The cloud is told the instance id passed in, not the guid stored on the machine row.
            // A failed status is thrown by OnStatus and turned into a bad request by
            // OnCloudStatus.
            return OnCloudStatus(new StatusDto(), () => { OnStatus(OnCloud(cloud => cloud.ApplySnapshot(Account<MicrosoftAzurePDto>(accessKeyId, secretAccessKey, region), new AzureEditVmPDto { VirtualMachineGuid = instanceId }, row.SnapShotGuid))); return new StatusDto(); });
        }

        /// <summary>Takes a snapshot of the machine in the cloud and records it under the name it is given.</summary>
        public CloudSnapShotDetailDto TakeAmazonSnapShot(CloudSnapShotDetailDto snapshot, string accessKeyId, string secretAccessKey, string region, string instanceId)
        {
            return OnCloudStatus(new CloudSnapShotDetailDto(), () =>
            {
                // The record is written only after the cloud created the snapshot, using the id
                // and creation time the agent returned.
                var taken = OnCloud(cloud => cloud.CreateSnapshot(Account<MicrosoftAzurePDto>(accessKeyId, secretAccessKey, region), new AzureEditVmPDto { VirtualMachineGuid = instanceId }, snapshot.SnapShotName));
                using (var scope = new UnitOfWorkScope())
                {
                    var row = new UnitOfWork().Repository<CloudSnapShots>().Add(new CloudSnapShots { VirtualMachineId = snapshot.VirtualMachineId, SnapShotName = snapshot.SnapShotName, SnapShotGuid = taken.SnapshotId, CreatedDate = taken.CreatedTime });
                    scope.Complete();
                    return ToDto(row);
                }
            });
        }

        /// <summary>Deletes the snapshot in the cloud, then its record.</summary>
        public StatusDto DeleteAmazonSnapShot(string accessKeyId, string secretAccessKey, string region, int snapShotId, int apiUserId)
        {
            var row = new UnitOfWork().Repository<CloudSnapShots>().FirstOrDefault(x => x.Id == snapShotId && !x.IsDeleted);
            if (row == null)
                return OrganizationDirectory.Fail(new StatusDto(), HttpStatusCode.NotFound, "Snapshot not found");
            return OnCloudStatus(new StatusDto(), () =>
            {
                // The cloud snapshot is deleted first. The record is soft-deleted only when that
                // succeeded, so a refusal keeps it listed.
                OnStatus(OnCloud(cloud => cloud.DeleteSnapshot(Account<MicrosoftAzurePDto>(accessKeyId, secretAccessKey, region), row.SnapShotGuid)));
                using (var scope = new UnitOfWorkScope())
                {
                    row.IsDeleted = true;
                    new UnitOfWork().Repository<CloudSnapShots>().Update(row);
                    scope.Complete();
                }
                return new StatusDto();
            });
        }

        /// <summary>The answer of the work in the cloud; a refusal of the cloud is a bad request with its message.</summary>
        private static T OnCloudStatus<T>(T failed, Func<T> work) where T : StatusDto
        {
            try
            {
                // Anything thrown other than InvalidOperationException is not caught and
                // propagates to the caller.
                return OrganizationDirectory.Ok(work());
            }
            catch (InvalidOperationException e)
            {
                return OrganizationDirectory.Fail(failed, HttpStatusCode.BadRequest, e.Message);
            }
        }

        public CloudSnapShotsDto ListAmazonSnapShots(int virtualMachineId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // Deleted snapshots are skipped; an unknown machine id simply gives an empty list.
                var rows = new UnitOfWork().Repository<CloudSnapShots>().Where(x => x.VirtualMachineId == virtualMachineId && !x.IsDeleted).OrderBy(x => x.Id).ToList();
                scope.Complete();
                return OrganizationDirectory.Ok(new CloudSnapShotsDto { SnapShots = rows.Select(ToDto).ToList() });
            }
        }

        /// <summary>
        /// The stored status is the one the agent reports after starting.
        /// </summary>
        public StatusDto StartAmazonVirtualMachine(int virtualMachineId, string accessKeyId, string secretAccessKey, string regionName, string instanceId, string vmStatus) =>
            Power(virtualMachineId, instanceId, (cloud, vm) => cloud.StartVirtualMachine(Account<AzureOsTemplatePDto>(accessKeyId, secretAccessKey, regionName), vm).Status);

        /// <summary>
        /// The stored status is the fixed text "stopped" once the agent reports success.
        /// </summary>
        public StatusDto ShutDownAmazonVirtualMachine(int virtualMachineId, string accessKeyId, string secretAccessKey, string regionName, string instanceId, string vmStatus) =>
            Power(virtualMachineId, instanceId, (cloud, vm) => { OnStatus(cloud.StopVirtualMachine(Account<MicrosoftAzurePDto>(accessKeyId, secretAccessKey, regionName), vm)); return "stopped"; });

        /// <summary>
        /// After a successful reboot the stored status is the fixed text "running".
        /// </summary>
        public StatusDto RestartAmazonVirtualMachine(int virtualMachineId, string accessKeyId, string secretAccessKey, string regionName, string instanceId, string vmStatus) =>
            Power(virtualMachineId, instanceId, (cloud, vm) => { OnStatus(cloud.RebootVirtualMachine(Account<MicrosoftAzurePDto>(accessKeyId, secretAccessKey, regionName), vm)); return "running"; });

        /// <summary>
        /// Reads the status from the cloud and stores it on the row. The cast relies on Power
        /// building a CloudVirtualMachineStatusDto on every path.
        /// </summary>
        public CloudVirtualMachineStatusDto GetAmazonVmCurrentState(int virtualMachineId, string accessKeyId, string secretAccessKey, string region, string instanceId) =>
            (CloudVirtualMachineStatusDto)Power(virtualMachineId, instanceId, (cloud, vm) => cloud.GetVMStatus(Account<MicrosoftAzurePDto>(accessKeyId, secretAccessKey, region), vm).Status);

        /// <summary>The machine administrator's password, given by the cloud to the holder of the private key of the machine's key pair.</summary>
        public FetchCloudMachinePasswordDto FetchMachinePassword(int vmId, string vmGuid, string accessKeyId, string secretAccessKey, string region, FetchCloudMachinePasswordDto passwordDto) =>
            OnCloudStatus(new FetchCloudMachinePasswordDto(), () => new FetchCloudMachinePasswordDto
            {
                Password = OnCloud(cloud => cloud.GetMachinePassword(Account<MicrosoftAzurePDto>(accessKeyId, secretAccessKey, region), new AzureEditVmPDto { VirtualMachineGuid = vmGuid }, passwordDto?.PrivateKey)).Password
            });

        /// <summary>A failed status of the cloud throws with its errors.</summary>
        private static void OnStatus(StatusPDto status)
        {
            // Used where the agent answers with a bare status; it raises the same exception
            // OnCloud raises, so the same catch blocks handle both.
            if (!status.IsSucceed)
                throw new InvalidOperationException(string.Join("; ", status.Errors));
        }
    }
}
