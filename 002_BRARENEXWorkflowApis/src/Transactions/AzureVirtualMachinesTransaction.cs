/*
 * Moves virtual machine rows through the creation job's two status values and answers every other
 * operation without doing any work. SetStatus is the one writer: it loads the machines not marked
 * deleted, keeps those the given predicate picks, and stamps each with the new status and the
 * current time in one scope. MarkServersAsStarted has to come before TryCompleteVmCreationJob,
 * because only rows already at CreationStarted and holding a VirtualMachineGuid are completed. A
 * row without a guid stays at CreationStarted for a later call. The remaining members answer 501
 * with NotReached, return false, or throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.CloudVirtualization;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The virtual machine creation job's steps (ServicesController): the machines being made are marked
    /// (VmStatusTypeId 1) and, once their host made them, their job completed (2). Machines in Azure are
    /// made through Azure's own service, which is not reached from here: those members answer so, as do the
    /// Azure operations no controller calls.
    /// </summary>
    public class AzureVirtualMachinesTransaction : TransactionBase, IAzureVirtualMachinesTransaction
    {
        /// <summary>
        /// Values stored in VirtualMachine.VmStatusTypeId.
        /// </summary>
        public const int CreationStarted = 1;
        public const int CreationCompleted = 2;
        private const string NotReached = "Azure is not reached from here";

        public AzureVirtualMachinesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// serverIds must not be null; an empty list changes nothing, and ids of deleted machines
        /// are skipped.
        /// </summary>
        public void MarkServersAsStarted(List<int> serverIds) => SetStatus(x => serverIds.Contains(x.Id), CreationStarted);

        /// <summary>Completes the job of the machines given (or of every machine being made) that their host made.</summary>
        public void TryCompleteVmCreationJob(ServerDto server, List<int> serverIds = null) =>
            SetStatus(x => x.VmStatusTypeId == CreationStarted && !string.IsNullOrEmpty(x.VirtualMachineGuid) && (serverIds == null || serverIds.Contains(x.Id)), CreationCompleted);

        /// <summary>
        /// Answers 501 whatever the result given; no row is changed.
        /// </summary>
        public StatusDto CompleteCreationJob(int serverId, string storageHost, AzureCreationResult result) => Status(HttpStatusCode.NotImplemented, NotReached);

        /// <summary>
        /// Always false: no disk is added.
        /// </summary>
        public bool AddSecondaryDisk(int serverId) => false;

        /// <summary>
        /// Always throws, so a caller has to catch InvalidOperationException; the message carries
        /// the server id.
        /// </summary>
        public void InstallLmUsingSsh(int serverId) => throw new InvalidOperationException(NotReached + ": the agent is not installed on " + serverId);

        private static void SetStatus(Func<VirtualMachine, bool> which, int status)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<VirtualMachine>();
                // The predicate is a Func, which the query cannot translate, so the non-deleted
                // rows are loaded with ToList and filtered in memory. ToList also lets rows be
                // updated while the loop runs.
                foreach (var row in rows.Where(x => !x.IsDeleted).ToList().Where(which))
                {
                    row.VmStatusTypeId = status;
                    // UpdatedDate records when the status last changed, in local time.
                    row.UpdatedDate = DateTime.Now;
                    rows.Update(row);
                }
                // All matched rows commit together; with no match the scope completes with nothing
                // changed.
                scope.Complete();
            }
        }

        /// <summary>
        /// Gives any StatusDto-derived answer type the code 501 and the NotReached message; Success
        /// keeps its default.
        /// </summary>
        private static T Refused<T>() where T : StatusDto, new() => new T { Code = ((int)HttpStatusCode.NotImplemented).ToString(), Message = NotReached };

        /// <summary>
        /// Every member from here on ignores its arguments and answers through Refused.
        /// </summary>
        public CloudVmAddUpdateResultDto AddAzureVirtualMachine(CloudAddVmDto vmDetails, ServerRoleDto serverRoleSettings) => Refused<CloudVmAddUpdateResultDto>();
        public CloudVmAddUpdateResultDto UpdateAzureVirtualMachine(string azureUserName, string azurePassword, string azureSubscriptionId, string tenantId, CloudAddVmDto input) => Refused<CloudVmAddUpdateResultDto>();
        public CloudVirtualMachineDto TransferAzureVirtualMachine(TransferCloudVmDto input) => Refused<CloudVirtualMachineDto>();
        public CloudVirtualMachineDto GetAzureVmDetails(int virtualMachineId) => Refused<CloudVirtualMachineDto>();
        public StatusDto DeleteAzureVirtualMachine(string azureUserName, string azurePassword, string azureSubscriptionId, string tenantId, CloudVirtualMachineDto vmDetails) => Refused<StatusDto>();
        public CloudVirtualMachinesDto GetAllAzureVirtualMachines(CloudVirtualMachineSearchDto searchDetails) => Refused<CloudVirtualMachinesDto>();
        public StatusDto StartAzureVirtualMachine(int virtualMachineId, string azureUserName, string azurePassword, string azureSubscriptionId, string azureLocation, string tenantId, string machineName, string vmStatus) => Refused<StatusDto>();
        public StatusDto RestartAzureVirtualMachine(int virtualMachineId, string azureUserName, string azurePassword, string azureSubscriptionId, string tenantId, string machineName, string vmStatus) => Refused<StatusDto>();
        public StatusDto ShutDownAzureVirtualMachine(int virtualMachineId, string azureUserName, string azurePassword, string azureSubscriptionId, string tenantId, string machineName, string vmStatus) => Refused<StatusDto>();
        public CloudVirtualMachineStatusDto GetAzureVmCurrentState(int virtualMachineId, string azureUserName, string azurePassword, string azureSubscriptionId, string tenantId, string machineName) => Refused<CloudVirtualMachineStatusDto>();
        public AzureConfigurationDto GetMsAzureSettings(int serverId, int organizationId, string subscriptionId, string region) => Refused<AzureConfigurationDto>();
        public StatusDto StartSechduledAzureVirtualMachine() => Refused<StatusDto>();
        public StatusDto ShutDownSechduledAzureVirtualMachine() => Refused<StatusDto>();
        public StatusDto RestartAzureSechduledVirtualMachine() => Refused<StatusDto>();
    }
}
