/*
 * Stores failover clusters in the database, along with the nodes, shared volumes and virtual
 * machines planned on them, and serves the virtualization server's failover cluster routes.
 * AddFailoverCluster first signs into the cluster through an endpoint taken from Endpoints. It
 * then calls AddFailoverClsuter, which writes the cluster row, its nodes, its shared volumes, a
 * machine group, MSMQ settings on already stored machines and one new machine for each qualifying
 * node, all inside one UnitOfWorkScope that is committed at the end. Listing, reading, soft
 * deletion and manual node moves read and write through the same _unitOfWork field, so tracked
 * rows and pending changes are shared by all calls on one instance. Answer and Status turn each
 * outcome into an HTTP status code with an optional message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Models.FailoverCluster;
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Net;
using BRARENEX.Workflow.Apis.Models.Virtualization;
using BRARENEX.DAL.Core.Interfaces;
using System.Transactions;
using BRARENEX.DAL.Core;
using BRARENEX.Workflow.Apis.Models.VmServerRoles;
using BRARENEX.Workflow.Apis.Models.VmOsTemplates;
using Newtonsoft.Json;
using BRARENEX.Workflow.Apis.Models.VmOsRoles;
using BRARENEX.Workflow.Apis.Models.VirtualMachines;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.Services.Interfaces;
using BRARENEX.Common.Helpers;
using FailoverCluter = BRARENEX.DAL.Entities.FailoverCluster;
using Roles = BRARENEX.Workflow.Apis.Models.VmServerRoles.Roles;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Derives from TransactionBase, which receives the error logger and the transaction name. The
    /// unqualified Status(...) calls in the route methods resolve to a member that this class does
    /// not declare, so they come from that base.
    /// </summary>
    public class FailoverClusterTransaction : TransactionBase, IFailoverClusterTransaction
    {
        private readonly IVirtualizationServerTransaction _virtualizationServerTransaction;
        /// <summary>
        /// Backing field for Endpoints. It stays null until Endpoints is first read or set.
        /// </summary>
        private IEndpointsTransaction _endpointsTransaction;
        /// <summary>One unit of work for the request: the rows it attaches are written by its SaveChanges.</summary>
        private new readonly UnitOfWork _unitOfWork = new UnitOfWork();

        /// <summary>
        /// Only forwards the logger and name to the base class. The unit of work comes from the
        /// field initializer, so each instance gets its own UnitOfWork.
        /// </summary>
        public FailoverClusterTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Hands out the factory that CheckFailoverConnection uses to open a cluster endpoint. The
        /// setter lets a caller put in a different factory before the first connection check.
        /// </summary>
        public IEndpointsTransaction Endpoints
        {
            get
            {
                // The EndpointsTransaction is created on first read, and a value assigned through
                // the setter beforehand is kept.
                if (_endpointsTransaction == null)
                {
                    _endpointsTransaction = new EndpointsTransaction();
                }

                return _endpointsTransaction;
            }
            set
            {
                _endpointsTransaction = value;
            }
        }

        /// <summary>
        /// Builds a whole cluster from the request and returns a DTO holding only the new cluster
        /// id, the machine group id and an OK status, or null when any step throws. The order
        /// matters: the cluster is saved first so its id exists for the nodes and volumes. Nodes
        /// are saved so addedNodes holds their ids for the machines. Volumes are saved before they
        /// are queried back for the MSMQ master. Stored MSMQ machines are updated before the new
        /// machines are added. AddClusterNode and AddOsTemplateCsvPath must not be null; a null in
        /// either makes its foreach throw, and the call then returns null.
        /// </summary>
        public FailoverCluterDto AddFailoverClsuter(FailoverCluterDto failoverCluter, int ownerId)
        {
            // Decided again for every node in the last loop before it is read, so the false set
            // here only matters before the first node is handled.
            bool isAddVm = false;
            int virtualMachineGroupId = 0;
            int failoverClusterId = 0;

            // Every save below happens inside this scope. Commit is called only after the final
            // SaveChanges, and the catch block disposes the scope without committing it.
            UnitOfWorkScope unitOfWorkScope = new UnitOfWorkScope(true);
            try
            {
                //Add Failovercluster
                var fc = new FailoverCluter();
                fc.Name = failoverCluter.Name;
                fc.IpAddress = failoverCluter.IpAddress;
                fc.VmHardDiskPath = failoverCluter.VmHardDiskPath;
                fc.OsTemplateHardDiskPath = failoverCluter.OsTemplateHardDiskPath;
                fc.MinimumMemoryForVm = failoverCluter.MinimumMemoryForVm;
                fc.MaximumMemoryForVm = failoverCluter.MaximumMemoryForVm;
                fc.VmSubnet = failoverCluter.VmSubnet;
                fc.HostSubnet = failoverCluter.HostSubnet;
                // A freshly added cluster is recorded as not yet set up for failover.
                fc.IsFailoverSetup = false;
                fc.CreatedBy = ownerId;
                _unitOfWork.GetRepository<FailoverCluter>().Add(fc);
                // Saved on its own so FailoverClusterId is generated before nodes and volumes use
                // it as their foreign key.
                _unitOfWork.SaveChanges();
                // Kept outside the try block's objects so the DTO returned after the try can
                // report it.
                failoverClusterId = (int)fc.FailoverClusterId;

                // Maps each request node object to the entity created for it. After the save
                // below, the last loop uses this to look up the generated ClusterNodeId of the
                // same node.
                var addedNodes = new Dictionary<ClusterNodeDto, ClusterNode>();
                //Add Cluster nodes
                foreach (var node in failoverCluter.AddClusterNode)
                {
                    var clusternode = new ClusterNode();
                    clusternode.ServerId = node.ServerId;
                    clusternode.RolestartupRam = (int)node.RolestartupRam;
                    clusternode.RoleCores = node.RoleCores;
                    // Nodes start active. The last loop sets a node inactive when it plans a
                    // machine on it, so nodes that get no machine stay active.
                    clusternode.IsActive = true;
                    clusternode.FailoverClusterId = fc.FailoverClusterId;
                    clusternode.MacIp = node.MacIp;
                    _unitOfWork.GetRepository<ClusterNode>().Add(clusternode);
                    addedNodes[node] = clusternode;
                }
                // One save for all nodes; after it each entity in addedNodes carries its generated
                // ClusterNodeId.
                _unitOfWork.SaveChanges();

                //Add CSV for domain
                foreach (var item in failoverCluter.AddOsTemplateCsvPath)
                {
                    // Defaults for each volume: download type 1 unless a path segment matches a
                    // rule below, and status 0 unless a matching download row is found.
                    int DownloadTypeId = 1;    //Instalation HardDisk
                    int DownloadStatus = 0;
                    var csv = new ClusterSharedVolume();
                    csv.Name = item.OsTemplateName;
                    csv.Path = item.OsTemplateHardDiskPath;
                    csv.OsTemplateId = item.OsTemplateId;
                    csv.VmServerRoleId = item.ServerRoleId;
                    csv.FailoverClusterId = fc.FailoverClusterId;
                    csv.CreatedDate = DateTime.UtcNow;

                    //Separate Installation Hard disk path
                    string hardDiskPath = item.OsTemplateHardDiskPath.Replace(@"\\", "!");
                    string[] directoryStructure = hardDiskPath.Split('!');
                    // The type is not reset between segments. Each segment either changes it or
                    // keeps the last one, and a lookup runs with whatever type is current. For
                    // "D:\dir\file.vhdx", "D:" and "dir" are looked up as type 1, then "file.vhdx"
                    // matches the last rule and is looked up as type 2.
                    foreach (var dirPath in directoryStructure[0].Split('\\'))
                    {

                        // These are case-sensitive substring tests, checked in this order, so a
                        // segment containing two of the markers takes the first one that matches.
                        if (dirPath.Contains("xenadp108"))
                        {
                            DownloadTypeId = 3;        //Source hard disk order 1
                        }
                        else if (dirPath.Contains("xenadp109"))
                        {
                            DownloadTypeId = 4;        //Differencing hard disk order 2
                        }
                        else if (dirPath.Contains("xenadp110"))
                        {
                            // For this segment the type depends on the template name. If the name
                            // contains none of the three words, the type keeps its previous value.
                            if (item.OsTemplateName.Contains("MAP"))
                                DownloadTypeId = 6;        //Service Hard disk order 4
                            else if (item.OsTemplateName.Contains("CSV"))
                                DownloadTypeId = 7;        //Service Hard disk order 4
                            else if (item.OsTemplateName.Contains("Charging"))
                                DownloadTypeId = 8;        //Service Hard disk order 4
                        }
                        else if (dirPath.Contains("xenadp600"))
                        {
                            DownloadTypeId = 5;        //Winservice Hard disk order 3
                        }
                        else if (dirPath.Contains("xenamap"))
                        {
                            DownloadTypeId = 105;
                        }
                        else if (dirPath.Contains("xenacsv"))
                        {
                            DownloadTypeId = 106;
                        }
                        else if (dirPath.Contains("xenachg"))
                        {
                            DownloadTypeId = 107;
                        }
                        else if (dirPath.Contains("vhdx"))
                        {
                            DownloadTypeId = 2;        //System Hard disk
                        }
                        // Empty segments, which come from leading or doubled separators, skip the
                        // lookup.
                        if (dirPath != "")
                        {
                            // Looks for a download row with this template, this role and the
                            // current type. The first match, if there is one, supplies the status.
                            var hardDiskDownload = _unitOfWork.GetRepository<HardDiskDownload>().GetQuery().Where(z => z.OsTemplateId == item.OsTemplateId && z.ServerRoleId == item.ServerRoleId && z.HardDiskDownloadTypeId == DownloadTypeId).FirstOrDefault();

                            if (hardDiskDownload != null)
                            {
                                DownloadStatus = hardDiskDownload.HardDiskDownloadStatusId;
                            }
                        }
                    }
                    // The status stored is the one from the last segment whose lookup found a row,
                    // or 0 if none did.
                    csv.DownloadStatusTypeId = DownloadStatus;
                    _unitOfWork.GetRepository<ClusterSharedVolume>().Add(csv);
                }
                _unitOfWork.SaveChanges();

                //Create Cluster VMs

                virtualMachineGroupId = addVmGroup(ownerId, fc.Name);

                // Id of the shared volume that new MSMQ master machines are linked to. It stays 0
                // when none is found, and when several nodes match, the last one wins.
                int csvforMsmq = 0;
                //Getting CSV of server Roles installed in VM
                foreach (var node in failoverCluter.AddClusterNode)
                {
                    // No machine of this call has been added yet, so this query and the ones in
                    // the next two loops see only machines stored earlier. They are matched
                    // through their node's ServerId.
                    var vms = _unitOfWork.GetRepository<VirtualMachine>().GetQuery().Where(x => x.ClusterNode.ServerId == node.ServerId);
                    int serverRoleId = 0;
                    // SupportedRoles holds one role as a numeric string. A node whose value does
                    // not parse is skipped here and in every later loop.
                    if (int.TryParse(node.SupportedRoles, out serverRoleId))
                    {
                        var vmObj = vms.Where(x => x.VmServerRoleId == serverRoleId).FirstOrDefault();
                        if (vmObj != null)
                        {
                            // The volume of this cluster whose template is the template of the
                            // node's stored machine.
                            var csvObj = _unitOfWork.GetRepository<ClusterSharedVolume>().GetQuery().Where(z => z.FailoverClusterId == fc.FailoverClusterId && z.OsTemplateId == vmObj.OsTemplateId).FirstOrDefault();

                            if (csvObj != null)
                            {
                                if (vmObj.VmServerRoleId == (int)Roles.MsmqMaster || vmObj.VmServerRoleId == (int)Roles.CsvMsmqMaster || vmObj.VmServerRoleId == (int)Roles.ChargingMsmqMaster || vmObj.VmServerRoleId == (int)Roles.MapMsmqMaster)
                                {
                                    csvforMsmq = csvObj.ClusterSharedVolumeId;
                                }
                            }
                        }
                    }
                }

                // Shared out-variable for the remaining loops; each TryParse overwrites it with
                // the current node's role.
                int serverRoleId1 = 0;
                foreach (var node in failoverCluter.AddClusterNode)
                {
                    if (int.TryParse(node.SupportedRoles, out serverRoleId1))
                    {
                        if (serverRoleId1 == (int)Roles.MsmqMaster || serverRoleId1 == (int)Roles.MsmqRecieve || serverRoleId1 == (int)Roles.MsmqProduce || serverRoleId1 == (int)Roles.MsmqNlb || serverRoleId1 == (int)Roles.CsvMsmqMaster || serverRoleId1 == (int)Roles.CsvMsmqRecieve || serverRoleId1 == (int)Roles.CsvMsmqProduce || serverRoleId1 == (int)Roles.ChargingMsmqMaster || serverRoleId1 == (int)Roles.ChargingMsmqRecieve || serverRoleId1 == (int)Roles.ChargingMsmqProduce || serverRoleId1 == (int)Roles.MapMsmqMaster || serverRoleId1 == (int)Roles.MapMsmqRecieve || serverRoleId1 == (int)Roles.MapMsmqProduce)
                        {
                            // Counts the nodes of this cluster with exactly the same role string,
                            // including the nodes saved above. For example, three request nodes
                            // with the same role store 3 as TotalMsmqNode.
                            int totalMsmqVmNode = _unitOfWork.GetRepository<ClusterNode>().GetQuery().Where(x => x.FailoverClusterId == fc.FailoverClusterId && x.SupportedRoles == node.SupportedRoles).Count();
                            var vms = _unitOfWork.GetRepository<VirtualMachine>().GetQuery().Where(x => x.ClusterNode.ServerId == node.ServerId);

                            var vmObjMsmq = vms.Where(x => x.VmServerRoleId == serverRoleId1).FirstOrDefault();

                            if (vmObjMsmq != null)
                            {
                                if (vmObjMsmq.VmServerRoleId == (int)Roles.MsmqMaster || vmObjMsmq.VmServerRoleId == (int)Roles.CsvMsmqMaster || vmObjMsmq.VmServerRoleId == (int)Roles.ChargingMsmqMaster || vmObjMsmq.VmServerRoleId == (int)Roles.MapMsmqMaster)
                                {
                                    // Attached before the fields change so the change is tracked.
                                    // Each master is saved right away.
                                    _unitOfWork.GetRepository<VirtualMachine>().AttachOnly(vmObjMsmq);
                                    vmObjMsmq.TotalMsmqNode = totalMsmqVmNode;
                                    vmObjMsmq.UpdatedBy = ownerId;
                                    vmObjMsmq.UpdatedDate = DateTime.UtcNow;
                                    _unitOfWork.SaveChanges();
                                }
                            }
                        }
                    }
                }

                foreach (var node in failoverCluter.AddClusterNode)
                {
                    if (int.TryParse(node.SupportedRoles, out serverRoleId1))
                    {

                        // Only producer roles trigger this. For each producer node, every request
                        // node whose server has a stored MSMQ master gets that master's
                        // PrivateQueueName rewritten.
                        if (serverRoleId1 == (int)Roles.MsmqProduce || serverRoleId1 == (int)Roles.CsvMsmqProduce || serverRoleId1 == (int)Roles.ChargingMsmqProduce || serverRoleId1 == (int)Roles.MapMsmqProduce)
                        {
                            var vms = _unitOfWork.GetRepository<VirtualMachine>().GetQuery().Where(x => x.ClusterNode.ServerId == node.ServerId);
                            var vmProduce = vms.Where(x => x.VmServerRoleId == serverRoleId1).FirstOrDefault();

                            foreach (var nodeM in failoverCluter.AddClusterNode)
                            {
                                var vmsM = _unitOfWork.GetRepository<VirtualMachine>().GetQuery().Where(x => x.ClusterNode.ServerId == nodeM.ServerId);

                                // Takes the first stored machine on that server that has any of
                                // the four master roles.
                                var MsmqMaster = vmsM.Where(x => x.VmServerRoleId == (int)Roles.MsmqMaster || x.VmServerRoleId == (int)Roles.CsvMsmqMaster || x.VmServerRoleId == (int)Roles.ChargingMsmqMaster || x.VmServerRoleId == (int)Roles.MapMsmqMaster).FirstOrDefault();

                                // Request nodes whose server has no master machine are left alone.
                                if (MsmqMaster == null)
                                {
                                    continue;
                                }

                                //DTO used
                                var clsuterSharedVolume = new ClusterSharedVolumeForApplicationDto();
                                // The JSON written to PrivateQueueName carries the master node's
                                // MacIp as machineName. With several producer nodes, the same
                                // value is written once for each of them.
                                clsuterSharedVolume.machineName = nodeM.MacIp;
                                _unitOfWork.GetRepository<VirtualMachine>().AttachOnly(MsmqMaster);
                                MsmqMaster.PrivateQueueName = JsonConvert.SerializeObject(clsuterSharedVolume);
                                MsmqMaster.UpdatedBy = ownerId;
                                MsmqMaster.UpdatedDate = DateTime.UtcNow;
                                _unitOfWork.SaveChanges();
                            }
                        }
                    }
                }

                // Counts nodes that reached the web/database branch; each of them gets its own
                // reachability check below.
                int i = 0;
                foreach (var node in failoverCluter.AddClusterNode)
                {

                    if (int.TryParse(node.SupportedRoles, out serverRoleId1))
                    {

                        // Always true, so the first branch below never applies and every node runs
                        // the check of the next branch.
                        bool ipAvailble = true;
                        // Roles that appear both here and in the next condition are handled by
                        // this branch. So the next branch is reached only by the database roles
                        // whose names end in Mcc.
                        if ((int)Roles.MasterDB == serverRoleId1 || (int)Roles.OracleDb == serverRoleId1 || (int)Roles.WebServer == serverRoleId1 || (int)Roles.WebServerCsv == serverRoleId1 || (int)Roles.WebServerCharging == serverRoleId1 || (int)Roles.WebServerMap == serverRoleId1 || (int)Roles.SlaveDatabase == serverRoleId1 || (int)Roles.SlaveDB == serverRoleId1 || (int)Roles.VASWeb == serverRoleId1 || (int)Roles.Reports == serverRoleId1 || serverRoleId1 == (int)Roles.MasterWeb || serverRoleId1 == (int)Roles.SlaveWeb || serverRoleId1 == (int)Roles.CsvMasterWeb || serverRoleId1 == (int)Roles.CsvSlaveWeb || serverRoleId1 == (int)Roles.ChargingMasterWeb || serverRoleId1 == (int)Roles.ChargingSlaveWeb || serverRoleId1 == (int)Roles.MapMasterWeb || serverRoleId1 == (int)Roles.MapSlaveWeb)
                        {
                            if (!ipAvailble && i > 0)
                            {
                                isAddVm = false;
                            }
                            else
                            {
                                // A separate context is opened just to read the owner's stored
                                // admin keys.
                                using (var ctx = new zenbelix_DEVEntities())
                                {

                                    // Takes the first key row of the owner. If there is none,
                                    // reading its keys on the next line throws, and the whole call
                                    // returns null.
                                    var keys = (from keys_ in ctx.AppAdminUserKeys where keys_.UserId == ownerId select keys_).FirstOrDefault();
                                    string decUserKey1 = keys.UserKey1; string decPassKey1 = keys.UserKey2;
                                  
                                    // Both stored keys are run through DecryptString before they
                                    // are used as login credentials.
                                    string decAdminUserName = EncryptDecryptHelper.DecryptString(decUserKey1);
                                    string decAdminPassword = EncryptDecryptHelper.DecryptString(decPassKey1);

                                    // Pings the node's address with the owner's admin credentials;
                                    // only the exact text "Success" counts as reachable.
                                    var json = WinServices.PingComputer(node.MacIp, decAdminUserName, decAdminPassword);

                                    // A machine is planned when the ping succeeded, or when the
                                    // node reports supportDHCP as exactly "Yes" even if the ping
                                    // failed.
                                    if (json != "Success" && node.supportDHCP != "Yes")
                                    {

                                        isAddVm = false;
                                    }
                                    else
                                    {
                                        isAddVm = true;
                                    }
                                }
                            }
                            // Incremented for every node that reaches this branch, whatever the
                            // ping result.
                            i++;
                        }
                        else if ((int)Roles.MasterDB == serverRoleId1 || (int)Roles.OracleDb == serverRoleId1 || (int)Roles.SlaveDatabase == serverRoleId1 || (int)Roles.SlaveDB == serverRoleId1 || (int)Roles.MasterDBMcc == serverRoleId1 || (int)Roles.OracleDbMcc == serverRoleId1 || (int)Roles.SlaveDatabaseMcc == serverRoleId1 || (int)Roles.SlaveDBMcc == serverRoleId1)
                        {
                            // For these database roles the cluster's own address is pinged instead
                            // of the node's.
                            var json = WinServices.PingComputerVip(fc.IpAddress);
                            if (json != "Success")
                            {
                                isAddVm = false;
                            }
                            else
                            {
                                isAddVm = true;
                            }
                        }
                        else
                        {
                            // Every other role that parses gets a machine without any reachability
                            // check.
                            isAddVm = true;
                        }

                        if (isAddVm)
                        {
                            // OwnerTypeId stays 0 unless the role check below matches, and
                            // VmOsTypeId is left at 0.
                            int OwnerTypeId = 0;
                            int HardDiskStatusId = 0;
                            int VirtulaMachineStatusId = 0;
                            int VmOsTypeId = 0;

                            //Installation HD
                            string msg = "";

                            //Download system hard disk
                            var sysHd = _unitOfWork.GetRepository<SystemHardDiskDownload>().GetQuery().Where(z => z.SystemOsTemplateId == node.SystemOsTemplateId).FirstOrDefault();
                            // If a system hard disk download exists for the node's system
                            // template, the machine starts under process and takes that download's
                            // status. Otherwise it starts pending with disk status 0.
                            if (sysHd != null)
                            {
                                // GetHashCode on an enum hashes its underlying value, and for an
                                // int-backed enum that hash equals the numeric value stored here.
                                VirtulaMachineStatusId = MachineStatuses.UnderProcess.GetHashCode();
                                HardDiskStatusId = sysHd.SystemHardDiskDownloadStatusId;
                            }
                            else
                            {
                                VirtulaMachineStatusId = MachineStatuses.Pending.GetHashCode();
                                HardDiskStatusId = 0;
                            }


                            // This test uses node.VmServerRoleId, not the role parsed from
                            // SupportedRoles. Ids 27 through 35 inclusive give the McC owner type.
                            if(node.VmServerRoleId ==27 || node.VmServerRoleId == 28 || node.VmServerRoleId == 29 || node.VmServerRoleId == 30 || node.VmServerRoleId == 31 || node.VmServerRoleId == 32 || node.VmServerRoleId == 33 || node.VmServerRoleId == 34 || node.VmServerRoleId == 35)
                            {
                                OwnerTypeId = OsTemplateOwnerType.McC.GetHashCode();
                            }

                           
                            //Insert vm in database
                            VirtualMachine vm = new VirtualMachine()
                            {
                                ClusterNodeId = addedNodes[node].ClusterNodeId,
                                GroupId = virtualMachineGroupId,
                                Name = vmName(fc.Name, node.SupportedRoles),
                                VmServerRoleId = node.VmServerRoleId,
                                VmStatusTypeId = VirtulaMachineStatusId,
                                CreatedDate = DateTime.UtcNow,
                                CreatedBy = ownerId,
                                MaximumMemoryForVm = (int)failoverCluter.MaximumMemoryForVm,
                                MinimumMemoryForVm = (int)failoverCluter.MinimumMemoryForVm,
                                HardDiskStatusTypeId = HardDiskStatusId,
                                VmOsTypeId = VmOsTypeId,
                                VmDetail = msg,
                                NumberOfCpucores = node.RoleCores,
                                OwnerTypeId = OwnerTypeId
                            };

                            
                            // Master and slave web roles get JSON settings for the public VIP. Its
                            // group name is the product type name, then " Public VIP:", then the
                            // cluster address. Web roles from the first branch that are not listed
                            // here get no AdditionalParam.
                            if ((int)Roles.MasterWeb == serverRoleId1 || (int)Roles.SlaveWeb == serverRoleId1 || (int)Roles.CsvMasterWeb == serverRoleId1 || (int)Roles.CsvSlaveWeb == serverRoleId1 || (int)Roles.ChargingMasterWeb == serverRoleId1 || (int)Roles.ChargingSlaveWeb == serverRoleId1 || (int)Roles.MapMasterWeb == serverRoleId1 || (int)Roles.MapSlaveWeb == serverRoleId1)
                            {
                                vm.AdditionalParam = JsonConvert.SerializeObject(new { publicVip = failoverCluter.IpAddress, vmSubnet = failoverCluter.VmSubnet, backendRealServer = "", publicVipGroupName = string.Concat(failoverCluter.PorductTypeName, " Public VIP:", failoverCluter.IpAddress), isPublic = true, stickyBitNumber = 100 });
                            }
                            // Database roles get their own JSON instead. The two role lists do not
                            // overlap, so a machine gets at most one of these payloads.
                            if ((int)Roles.MasterDB == serverRoleId1 || (int)Roles.OracleDb == serverRoleId1 || (int)Roles.SlaveDatabase == serverRoleId1 || (int)Roles.SlaveDB == serverRoleId1 || (int)Roles.MasterDBMcc == serverRoleId1 || (int)Roles.OracleDbMcc == serverRoleId1 || (int)Roles.SlaveDatabaseMcc == serverRoleId1 || (int)Roles.SlaveDBMcc == serverRoleId1)
                            {
                                List<MccVipInfo> listMccVIp = new List<MccVipInfo>();
                                MccVipInfo mccPublicVipObj = new MccVipInfo();

                              
                                // With product type name P, this gives "P Public VIP:" followed by
                                // the cluster address, then " VIP-Port: 1433". The same text is
                                // reused as publicVipGroupName below.
                                mccPublicVipObj.TrafficGroupName = string.Concat(failoverCluter.PorductTypeName, " Public VIP:", failoverCluter.IpAddress, " VIP-Port: ", "1433");
                                mccPublicVipObj.virtualPort = "1433";
                                mccPublicVipObj.virtualMask = "255.255.255.255";
                                mccPublicVipObj.virtualIp = failoverCluter.IpAddress;
                                mccPublicVipObj.TrafficType = 1;
                                // The IP, pool and listener traffic group names all take the same
                                // fixed path.
                                mccPublicVipObj.TrafficGroupNameIp = "/Common/Depracated_Do_Not_Use_traffic-group-1";
                                mccPublicVipObj.TrafficGroupNamePool = "/Common/Depracated_Do_Not_Use_traffic-group-1";
                                mccPublicVipObj.TrafficGroupNameListner = "/Common/Depracated_Do_Not_Use_traffic-group-1";
                                
                                listMccVIp.Add(mccPublicVipObj);

                                // The single VIP entry is nested as mccVipsInformation, and
                                // vipNameGroupList is built from the cluster address.
                                vm.AdditionalParam = JsonConvert.SerializeObject(
                                    new
                                    {
                                        publicVip = failoverCluter.IpAddress
                                        ,
                                        vmSubnet = failoverCluter.VmSubnet,
                                        backendRealServer = ""
                                        ,
                                        vipStcikyBitNumber = "",
                                        publicVipGroupName = string.Concat(failoverCluter.PorductTypeName, " Public VIP:", failoverCluter.IpAddress, " VIP-Port: ", "1433")
                                        ,
                                        vipNameGroupList = "/Common/depracated-do-not-use-" + failoverCluter.IpAddress,
                                        mccVipsInformation = listMccVIp,
                                        isDbPublicVipActive = true
                                    });
                            }


                            // MSMQ master machines are linked to the volume found in the first
                            // MSMQ loop, or to 0 when none was found.
                            if (node.VmServerRoleId == (int)Roles.MsmqMaster || node.VmServerRoleId == (int)Roles.CsvMsmqMaster || node.VmServerRoleId == (int)Roles.ChargingMsmqMaster || node.VmServerRoleId == (int)Roles.MapMsmqMaster)
                            {
                                vm.ClusterSharedVolumeId = csvforMsmq;
                            }

                            // Only queued here; it is written by the final SaveChanges together
                            // with the node changes below.
                            _unitOfWork.GetRepository<VirtualMachine>().Add(vm);

                            // Reads the node row created above for this request node.
                            var addedNodeId = addedNodes[node].ClusterNodeId;
                            ClusterNode clusterNodeObj = _unitOfWork.GetRepository<ClusterNode>().GetQuery().Where(x => x.ClusterNodeId == addedNodeId).FirstOrDefault();
                            if (clusterNodeObj != null)
                            {
                                _unitOfWork.GetRepository<ClusterNode>().AttachOnly(clusterNodeObj);
                                clusterNodeObj.SupportedRoles = node.SupportedRoles;
                                clusterNodeObj.MacIp = node.MacIp;
                                clusterNodeObj.IsActive = false;
                            }
                        }
                    }
                }

                // Writes the new machines and node updates, then commits the scope that wrapped
                // every earlier save.
                _unitOfWork.SaveChanges();
                unitOfWorkScope.Commit();
            }

            catch (Exception ex)
            {
                // Only the stack trace is logged. The scope is disposed without Commit, and the
                // caller gets null instead of a status.
                QueueLogHelper.AddErrorLog(ex.StackTrace);
                unitOfWorkScope.Dispose();
                return null;
            }

            // The id is that of the cluster row created above.
            return new FailoverCluterDto
            {
                FailoverClusterId = failoverClusterId,
                HasVirtualMachineGroupId = virtualMachineGroupId,
                Status = new StatusDto
                {
                    StatusId = (int)HttpStatusCode.OK,
                }
            };
        }

        private void addRoleInWebVM(string prefix, IUnitOfWork _unitOfWork)
        {
            var Virtualmachines = _unitOfWork.GetRepository<VirtualMachine>().GetQuery().Where(z => z.Name.StartsWith(prefix));
            foreach (var item in Virtualmachines)
            {

            }
        }

        /// <summary>
        /// Returns clusters that have no DeletedDate. A null search, or one with SadData not set to
        /// true, returns all of them. Rows are loaded first and then projected to id, name and
        /// address only, with an OK status.
        /// </summary>
        public FailoverCluterListDto ListFailoverClusters(FailoverCluterSearchDto failoverCluter)
        {
            var query = _unitOfWork.GetRepository<FailoverCluter>().GetAll().Where(x => x.DeletedDate == null);

            if (failoverCluter != null)
            {
                if (failoverCluter.SadData == true)
                {
                    // Both date bounds are inclusive, so a cluster created exactly at SDate or
                    // EDate is listed.
                    query = query.Where(x => x.CreatedDate >= failoverCluter.SDate && x.CreatedDate <= failoverCluter.EDate);

                }
            }

            return new FailoverCluterListDto
            {
                FailoverCluters = query.ToList().Select(x => new FailoverCluterDto
                {
                    FailoverClusterId = x.FailoverClusterId,
                    Name = x.Name,
                    IpAddress = x.IpAddress
                }).ToList(),
                Status = new StatusDto { StatusId = (int)HttpStatusCode.OK }
            };
        }

        /// <summary>
        /// Returns the full cluster with its nodes and volumes, or a NotFound DTO whose id stays 0
        /// when the cluster is missing or soft-deleted. Every node of the cluster is returned
        /// whether active or not. Each node's Virtualmachines is the first of its machines whose
        /// role equals the node's SupportedRoles, or null. Convert.ToInt32 gives 0 for a null role
        /// and throws on a non-numeric one. DownloadingPercentage is set to 0 for every volume.
        /// </summary>
        public FailoverCluterDto GetFailoverCluster(int failoverCluterId)
        {
            var model = _unitOfWork.GetRepository<FailoverCluter>().GetQuery()
                .Where(x => x.FailoverClusterId == failoverCluterId && x.DeletedDate == null).FirstOrDefault();

            // An id of 0 is treated the same as a missing row.
            if (model == null || model.FailoverClusterId == 0)
            {
                return new FailoverCluterDto()
                {
                    Status = new StatusDto { StatusId = (int)HttpStatusCode.NotFound, Message = "Data not exist" }
                };
            }
            else
            {
                return new FailoverCluterDto()
                {
                    FailoverClusterId = model.FailoverClusterId,
                    Name = model.Name,
                    IpAddress = model.IpAddress,
                    VmHardDiskPath = model.VmHardDiskPath,
                    OsTemplateHardDiskPath = model.OsTemplateHardDiskPath,
                    MinimumMemoryForVm = model.MinimumMemoryForVm,
                    MaximumMemoryForVm = model.MaximumMemoryForVm,
                    VmSubnet = model.VmSubnet,
                    HostSubnet = model.HostSubnet,
                    IsFailoverSetup = model.IsFailoverSetup,
                    AddClusterNode = _unitOfWork.GetRepository<ClusterNode>().GetQuery().Where(z => z.FailoverClusterId == failoverCluterId).ToList().Select(x => new ClusterNodeDto
                    {
                        ClusterNodeId = x.ClusterNodeId,
                        ServerId = x.ServerId,
                        SupportedRoles = x.SupportedRoles,
                        RolestartupRam = (int)x.RolestartupRam,
                        RoleCores = x.RoleCores,
                        IsActive = x.IsActive,
                        MacIp = x.MacIp,
                        Virtualmachines = x.VirtualMachineNodes.Where(y => y.VmServerRoleId == Convert.ToInt32(x.SupportedRoles)).ToList().Select(s => new VirtualMachineVmDropdownDto
                        {
                            ApplicatoinVipId = s.ApplicatoinVipId,
                            ClusterNodeId = s.ClusterNodeId,
                            MenuItemId = s.MenuItemId,
                            VirtualMachineId = s.VirtualMachineId,
                            Name = s.Name,
                            VmStatusTypeId = s.VmStatusTypeId,
                            VmOsTypeId = s.VmOsTypeId,
                            GroupId = s.GroupId,
                            HardDiskStatusTypeId = s.HardDiskStatusTypeId,
                            MaximumMemoryForVm = s.MaximumMemoryForVm,
                            MinimumMemoryForVm = s.MinimumMemoryForVm,
                            NumberOfCpucores = s.NumberOfCpucores,
                            VmServerRoleId = s.VmServerRoleId,
                            VmDetail = s.VmDetail,
                            JobVmActionId = s.JobVmActionId,
                            OwnerTypeId = s.OwnerTypeId
                        }).FirstOrDefault()
                    }).ToList(),
                    AddOsTemplateCsvPath = _unitOfWork.GetRepository<ClusterSharedVolume>().GetQuery().Where(z => z.FailoverClusterId == failoverCluterId).ToList().Select(x => new ClusterSharedVolumeDto
                    {
                        ClusterSharedVolumeId = x.ClusterSharedVolumeId,
                        Name = x.Name,
                        Path = x.Path,
                        OsTemplateId = x.OsTemplateId,
                        VmServerRoleId = x.VmServerRoleId,
                        DownloadingPercentage = 0
                    }).ToList(),
                    Status = new StatusDto { StatusId = (int)HttpStatusCode.OK }
                };
            }
        }

        /// <summary>
        /// Soft-deletes a cluster by stamping DeletedDate and DeletedBy; its nodes, volumes and
        /// machines are not touched. The lookup ignores DeletedDate, so an already deleted cluster
        /// is stamped again. A successful result carries no message, which DeleteFailoverCluster
        /// relies on.
        /// </summary>
        public StatusDto DeleteFailoverClsuter(int failoverCluterId, int deletedBy)
        {
            var dbObj = _unitOfWork.GetRepository<FailoverCluter>().GetQuery()
                .Where(x => x.FailoverClusterId == failoverCluterId).FirstOrDefault();

            if (dbObj == null || dbObj.FailoverClusterId == 0)
            {
                return new StatusDto()
                {
                    StatusId = (int)HttpStatusCode.NotFound,
                    Message = "Data not found"
                };
            }
            else
            {
                _unitOfWork.GetRepository<FailoverCluter>().AttachOnly(dbObj);
                dbObj.DeletedDate = DateTime.UtcNow;
                dbObj.DeletedBy = deletedBy;
                // Marked as modified so SaveChanges writes the stamps on the attached row.
                dbObj.ObjectState = ObjectState.Modified;
                _unitOfWork.SaveChanges();
                return new StatusDto() { StatusId = (int)HttpStatusCode.OK };
            }
        }

        /// <summary>
        /// Sets the first node found on vmSearch.ServerId inactive and points the given machine at
        /// vmSearch.ClusterNodeId. A missing node or machine is skipped, and the method still
        /// returns OK.
        /// </summary>
        public StatusDto ChangeVmNodeManually(ChangeVmServerDto vmSearch)
        {
            var cNode = _unitOfWork.GetRepository<ClusterNode>().GetQuery().Where(x => x.ServerId == vmSearch.ServerId).FirstOrDefault();
            if (cNode != null)
            {
                _unitOfWork.GetRepository<ClusterNode>().AttachOnly(cNode);
                cNode.IsActive = false;
                cNode.ObjectState = ObjectState.Modified;
            }

            var vms = _unitOfWork.GetRepository<VirtualMachine>().GetQuery().Where(x => x.VirtualMachineId == vmSearch.VirtualMachineId).FirstOrDefault();

            if (vms != null)
            {
                _unitOfWork.GetRepository<VirtualMachine>().AttachOnly(vms);
                vms.ClusterNodeId = vmSearch.ClusterNodeId;
                vms.ObjectState = ObjectState.Modified;

                // Saves the node and machine changes together, and only when the machine was
                // found.
                _unitOfWork.SaveChanges();
            }

            // Selects the machines already on the target node. Those with the requested role are
            // marked modified and written by the final save.
            var clusterVms = _unitOfWork.GetRepository<VirtualMachine>().GetQuery().Where(x => x.ClusterNode.ClusterNodeId == vmSearch.ClusterNodeId).ToList();

            if (clusterVms.Count > 0)
            {
                foreach (var vm in clusterVms.ToList())
                {
                    if (vm.VmServerRoleId == vmSearch.VmServerRoleId)
                    {
                        _unitOfWork.GetRepository<VirtualMachine>().AttachOnly(vm);
                        vm.ClusterNodeId = vmSearch.ClusterNodeId;
                        vm.ObjectState = ObjectState.Modified;
                    }
                }
            }

            // This save also writes the node change when the machine was not found and the earlier
            // save was skipped.
            _unitOfWork.SaveChanges();

            return new StatusDto()
            {
                StatusId = (int)HttpStatusCode.OK
            };
        }

        /// <summary>The group the cluster's machines are made in, named after the cluster.</summary>
        private int addVmGroup(int ownerId, string name)
        {
            // The cluster name becomes the group name and ownerId its owner. The id returned here
            // is given to every machine of the call as GroupId and reported in the result as
            // HasVirtualMachineGroupId.
            return _unitOfWork.GetRepository<VirtualMachineGroup>().Add(new VirtualMachineGroup { Name = name, OwnerId = ownerId }).Id;
        }

        /// <summary>A cluster machine's name: the cluster's, then the role it plays.</summary>
        private static string vmName(string clusterName, string supportedRoles)
        {
            // A numeric role is written as its Roles name, and an undefined number falls back to
            // its digits. For example, cluster C with role "abc" gives "C-abc".
            return clusterName + "-" + (int.TryParse(supportedRoles, out var role) ? ((Roles)role).ToString() : supportedRoles);
        }

        #region The virtualization server's failover cluster routes

        /// <summary>
        /// Passes the search through unchanged, including a null search.
        /// </summary>
        public FailoverCluterListDto GetAllFailoverCluster(FailoverCluterSearchDto searchDto)
        {
            return ListFailoverClusters(searchDto);
        }

        public FailoverCluterDto GetFailoverServerDeatils(int failoverClusterId)
        {
            var cluster = GetFailoverCluster(failoverClusterId);
            // GetFailoverCluster leaves the id at 0 when nothing is found, so this test picks
            // NotFound and keeps its message. A found cluster is returned as is, without Code,
            // Success or Message set.
            return cluster.FailoverClusterId == 0 ? Answer(cluster, HttpStatusCode.NotFound, cluster.Status.Message) : cluster;
        }

        /// <summary>The cluster is signed into first (CheckFailoverConnection), then recorded with its nodes, volumes and machines.</summary>
        public FailoverCluterDto AddFailoverCluster(FailoverCluterDto input)
        {
            // The connection check uses the Failover address, user and password from the request.
            // A failed sign-in stops here with BadRequest and the check's message, before anything
            // is written.
            var connection = CheckFailoverConnection(new Models.VirtualizationServer.FailoverClusterCredsDto { ClusterIp = input.FailoverIp, AdminUser = input.FailoverUser, Password = input.FailoverPassword });
            if (!connection.Success)
                return Answer(new FailoverCluterDto(), HttpStatusCode.BadRequest, connection.Message);
            // The calling user from ApisContext becomes the cluster's creator and the group's
            // owner.
            var added = AddFailoverClsuter(input, ApisContext.UserId);
            // A null result means AddFailoverClsuter caught an exception; the details were only
            // logged.
            if (added == null)
                return Answer(new FailoverCluterDto(), HttpStatusCode.InternalServerError, "The failover cluster could not be added");
            return Answer(added, HttpStatusCode.OK, null);
        }

        public StatusDto DeleteFailoverCluster(int failoverClusterId)
        {
            var status = DeleteFailoverClsuter(failoverClusterId, ApisContext.UserId);
            // Maps the result by its message: no message means OK, and any message means NotFound.
            return Status(status.Message == null ? HttpStatusCode.OK : HttpStatusCode.NotFound, status.Message);
        }

        /// <summary>Signs into the cluster at its address through its agent.</summary>
        public StatusDto CheckFailoverConnection(Models.VirtualizationServer.FailoverClusterCredsDto input)
        {
            try
            {
                // The endpoint is disposed after the check. Any exception, including one thrown
                // while opening it, becomes BadRequest with the exception's message.
                using (var cluster = Endpoints.GetFailoverClusterEndpoint(input.ClusterIp, input.AdminUser, input.Password))
                {
                    var status = cluster.CheckFailoverConnectivity();
                    // On failure the errors are joined with "; ", so errors a and b give "a; b". A
                    // null error list gives an empty message.
                    return Status(status.IsSucceed ? HttpStatusCode.OK : HttpStatusCode.BadRequest, status.IsSucceed ? null : string.Join("; ", status.Errors ?? new List<string>()));
                }
            }
            catch (Exception ex)
            {
                return Status(HttpStatusCode.BadRequest, ex.Message);
            }
        }

        /// <summary>
        /// Changes the given DTO in place and returns it. Code is the numeric status as text, for
        /// example "404", and Success is true only for OK.
        /// </summary>
        private static FailoverCluterDto Answer(FailoverCluterDto cluster, HttpStatusCode code, string message)
        {
            cluster.Code = ((int)code).ToString();
            cluster.Success = code == HttpStatusCode.OK;
            cluster.Message = message;
            return cluster;
        }

        #endregion
    }
}
