/*
 * Serves the scheduled virtualization jobs, using the data layer's UnitOfWork and UnitOfWorkScope
 * for rows. It reaches the hosts through VirtualizationManager and a failover cluster endpoint. A
 * job calls VmResourcesOpLog once with a null id to open its log row, then again with the returned
 * OperationDetailId to close that row. CreateVmOperation takes the pending machines that
 * CreateVirtualMachinesForService finds and asks the manager to make each one. SyncVmResources and
 * SyncFailoverNodes read live values back into the VirtualMachine rows. Every batch method keeps
 * going past a failing machine, collects its name and message, and reports 200 when none failed
 * and 502 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Iaas;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The scheduled virtualization work: the log entries of its jobs (AuditLog rows, module "Services"),
    /// the virtual machines recorded to be made (State 0 on a pool server, not made on their host yet), their
    /// memory and processors read back from their hosts. IaaS buckets live in Amazon, which is not reached here.
    /// </summary>
    public class VirtualizationServicesTransaction : TransactionBase, IVirtualizationServicesTransaction
    {
        /// <summary>The State (and VmStatusTypeId) of a machine recorded but not made on its host yet.</summary>
        public const int NotCreated = 0;

        public VirtualizationServicesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public Func<string, bool> LogCallback { get; set; }

        /// <summary>Opens the job's log entry (operationDetailId null) or marks the entry of that id finished.</summary>
        public OperationLogDto VmResourcesOpLog(List<int> serverIds, int jobId, DateTime date, int? operationDetailId)
        {
            // An id that matches no row is handled like null: a new "started" row is added instead
            // of an error being raised.
            using (var scope = new UnitOfWorkScope())
            {
                var logs = new UnitOfWork().Repository<AuditLog>();
                var log = operationDetailId == null ? null : logs.FirstOrDefault(x => x.Id == operationDetailId.Value);
                if (log == null)
                {
                    // serverIds are joined into ActionObjectName, so [3, 7] gives "3,7". A null
                    // list gives an empty string.
                    log = logs.Add(new AuditLog { Module = "Services", ActionName = "Job " + jobId + " started", ActionObjectId = jobId, ActionObjectName = string.Join(",", serverIds ?? new List<int>()), HttpMethod = "PUT", DateAdded = date });
                }
                else
                {
                    // The closing call rewrites ActionName, for example to "Job 5 finished "
                    // followed by the date in the sortable "u" format, and sets the response code
                    // to "200".
                    log.ActionName = "Job " + jobId + " finished " + date.ToString("u");
                    log.HttpResponseCode = ((int)HttpStatusCode.OK).ToString();
                    logs.Update(log);
                }
                scope.Complete();
                // The caller passes OperationDetailId back as operationDetailId to close this same
                // row. The answer itself is fixed: code "200" and Success true.
                return new OperationLogDto { OperationDetailId = log.Id, Code = ((int)HttpStatusCode.OK).ToString(), Success = true };
            }
        }

        /// <summary>The machines recorded to be made and not made yet; null when there are none.</summary>
        public List<VirtualMachineCreationDto> CreateVirtualMachinesForService()
        {
            // A machine is pending when it is not deleted, both State and VmStatusTypeId equal
            // NotCreated, and VirtualMachineGuid is null or empty.
            var machines = new UnitOfWork().Repository<VirtualMachine>().Where(x => !x.IsDeleted && x.State == NotCreated && x.VmStatusTypeId == NotCreated && string.IsNullOrEmpty(x.VirtualMachineGuid)).ToList();
            // Name and ActualName both take VirtualMachineName, while Cores and Ram become
            // ProcessorCount and MemorySize. When nothing is pending the method returns null, not
            // an empty list.
            return machines.Count == 0 ? null : machines.Select(x => new VirtualMachineCreationDto
            {
                Id = x.Id, Name = x.VirtualMachineName, ActualName = x.VirtualMachineName, ServerCategoryType = ServerCategoryType.VirtualMachine,
                ProcessorCount = x.Cores, MemorySize = x.Ram
            }).ToList();
        }

        /// <summary>Makes the recorded machines of the pool server on their hosts.</summary>
        public StatusDto CreateVmOperation(int provisioningserverid)
        {
            var failed = new List<string>();
            // The null for "none pending" becomes an empty list here. No machines therefore gives
            // 200 with "0 of 0 machine(s) made".
            var machines = CreateVirtualMachinesForService() ?? new List<VirtualMachineCreationDto>();
            foreach (var machine in machines)
            {
                try
                {
                    // A new manager is made for each machine, always for the provisioningserverid
                    // argument. Only the machine's Id is handed to it.
                    new Controllers.VirtualizationManager(provisioningserverid).CreateVirtualMachine(machine.Id);
                }
                catch (Exception ex)
                {
                    // A failure is recorded as "name: message" and the loop moves on to the next
                    // machine.
                    failed.Add(machine.Name + ": " + ex.Message);
                }
            }
            // Example: 3 machines with one failure give 502 and "2 of 3 machine(s) made: vm2: "
            // followed by its message.
            return Status(failed.Count == 0 ? HttpStatusCode.OK : HttpStatusCode.BadGateway, (machines.Count - failed.Count) + " of " + machines.Count + " machine(s) made" + (failed.Count == 0 ? "" : ": " + string.Join("; ", failed)));
        }

        /// <summary>
        /// Both bucket methods answer 501 (NotImplemented) without reading iaasBucket and without
        /// calling anything.
        /// </summary>
        public IaasBucketFileDetailFromAmazonDto GetIaaSBucketFileDetailFromAmazon(IaasBucketFileConfigDto iaasBucket) =>
            new IaasBucketFileDetailFromAmazonDto { Code = ((int)HttpStatusCode.NotImplemented).ToString(), Message = "IaaS buckets are kept in Amazon, which is not reached here" };

        public StatusDto FetchIaaSBucketFileFromAmazon(IaasBucketFileConfigDto iaasBucket) =>
            Status(HttpStatusCode.NotImplemented, "IaaS buckets are kept in Amazon, which is not reached here");

        /// <summary>Reads each machine's (or that one's) memory and processors from its host and records them.</summary>
        public StatusDto SyncVmResources(int vmId = 0)
        {
            var failed = new List<string>();
            // vmId 0 selects every machine that is not deleted. Any other value selects at most
            // that one machine.
            var machines = new UnitOfWork().Repository<VirtualMachine>().Where(x => !x.IsDeleted && (vmId == 0 || x.Id == vmId)).ToList();
            using (var scope = new UnitOfWorkScope())
            {
                // Rows are read through the first UnitOfWork, outside the scope, and updated
                // through this second one made inside it.
                var rows = new UnitOfWork().Repository<VirtualMachine>();
                foreach (var machine in machines)
                {
                    try
                    {
                        // Each manager is built from the machine's own ServerId, so each machine
                        // is read from its own host.
                        var manager = new Controllers.VirtualizationManager(machine.ServerId);
                        machine.Ram = manager.GetMemory(machine.Id, false);
                        machine.Cores = manager.GetProcessorCount(machine.Id, false);
                        // Update runs only when both reads returned. If either read throws, this
                        // machine is not updated and is listed as failed.
                        rows.Update(machine);
                    }
                    catch (Exception ex)
                    {
                        failed.Add(machine.VirtualMachineName + ": " + ex.Message);
                    }
                }
                // Every per-machine error is caught, so Complete is reached however many machines
                // failed.
                scope.Complete();
            }
            return Status(failed.Count == 0 ? HttpStatusCode.OK : HttpStatusCode.BadGateway, (machines.Count - failed.Count) + " of " + machines.Count + " machine(s) synchronised" + (failed.Count == 0 ? "" : ": " + string.Join("; ", failed)));
        }

        /// <summary>Reads from its failover cluster the node each clustered machine (or that one) is on, and records it.</summary>
        public StatusDto SyncFailoverNodes(int vmId = 0)
        {
            var failed = new List<string>();
            var uow = new UnitOfWork();
            // Machines with ClusterNodeId 0 are left out, so only machines that already have a
            // node are synchronised.
            var machines = uow.Repository<VirtualMachine>().Where(x => !x.IsDeleted && x.ClusterNodeId != 0 && (vmId == 0 || x.Id == vmId)).ToList();
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<VirtualMachine>();
                foreach (var machine in machines)
                {
                    try
                    {
                        // First throws when the node row or the cluster row is missing. The catch
                        // then records this machine as failed.
                        var clusterId = uow.Repository<ClusterNode>().First(x => x.ClusterNodeId == machine.ClusterNodeId).FailoverClusterId;
                        var cluster = uow.Repository<FailoverCluster>().First(x => x.FailoverClusterId == clusterId);
                        string owner;
                        // The cluster endpoint is opened by the cluster's IpAddress and disposed
                        // right after asking which node owns the machine.
                        using (var endpoint = new EndpointsTransaction().GetFailoverClusterEndpoint(cluster.IpAddress, null, null))
                            owner = endpoint.GetMachineOwner(VirtualizationServerTransaction.ToPDto(machine)).OwnerNode;
                        // Servers are matched by Name against the owner node's name. Every server
                        // with that name is a candidate.
                        var servers = uow.Repository<Server>().Where(x => x.Name == owner).Select(x => x.Id).ToList();
                        // The machine moves to the node in the same cluster whose ServerId is
                        // among those candidates. If there is none, the throw yields a failure
                        // such as "vm1: its node 'X' is not a node of failover cluster C".
                        machine.ClusterNodeId = (uow.Repository<ClusterNode>().FirstOrDefault(x => x.FailoverClusterId == clusterId && servers.Contains(x.ServerId))
                            ?? throw new InvalidOperationException("its node '" + owner + "' is not a node of failover cluster " + cluster.Name)).ClusterNodeId;
                        rows.Update(machine);
                    }
                    catch (Exception ex)
                    {
                        failed.Add(machine.VirtualMachineName + ": " + ex.Message);
                    }
                }
                scope.Complete();
            }
            return Status(failed.Count == 0 ? HttpStatusCode.OK : HttpStatusCode.BadGateway, (machines.Count - failed.Count) + " of " + machines.Count + " clustered machine(s) synchronised" + (failed.Count == 0 ? "" : ": " + string.Join("; ", failed)));
        }
    }
}
