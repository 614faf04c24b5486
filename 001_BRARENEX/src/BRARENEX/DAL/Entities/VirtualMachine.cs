/*
 * Maps one virtual machine row for LinqToDB, with ids for its server, role, owner, template,
 * cluster node and storage, sizing numbers and audit fields. Three extra properties expose Id,
 * VirtualMachineName and Cores under other names. They are marked NotColumn, so no column is read
 * or written for them, and their setters write straight through: setting Name to "web01" sets
 * VirtualMachineName to "web01".
 */
using System;
using System.Linq.Expressions;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Core.Base;
using LinqToDB.Mapping;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class VirtualMachine : BusinessBaseObject
    {
        public int Id { get; set; }
        public string DisplayName { get; set; }
        public string VirtualMachineName { get; set; }
        public string VirtualMachineGuid { get; set; }
        public int ServerRoleId { get; set; }
        public int ServerId { get; set; }
        public int OwnerId { get; set; }
        public int OsTemplateId { get; set; }
        public int Cores { get; set; }
        public int Ram { get; set; }
        public int HardDisk { get; set; }
        public int VLanId { get; set; }
        public int State { get; set; }
        public bool IsDeleted { get; set; }
        public int DeletedBy { get; set; }

        // The failover cluster's side of a machine (FailoverClusterTransaction).
        public int ClusterNodeId { get; set; }
        /// <summary>
        /// The node object for ClusterNodeId; the two are separate members, and nothing here keeps
        /// them in step.
        /// </summary>
        public ClusterNode ClusterNode { get; set; }
        public int VmServerRoleId { get; set; }
        public int GroupId { get; set; }
        public int VmStatusTypeId { get; set; }
        public int HardDiskStatusTypeId { get; set; }
        public int VmOsTypeId { get; set; }
        public string VmDetail { get; set; }
        public int OwnerTypeId { get; set; }
        public int MaximumMemoryForVm { get; set; }
        public int MinimumMemoryForVm { get; set; }
        public int TotalMsmqNode { get; set; }
        public string PrivateQueueName { get; set; }
        public string AdditionalParam { get; set; }
        public int ClusterSharedVolumeId { get; set; }
        public int ApplicatoinVipId { get; set; }
        public int MenuItemId { get; set; }
        public int JobVmActionId { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// CreatedDate and UpdatedDate are nullable, while CreatedBy and UpdatedBy are plain ints
        /// that read 0 when unset.
        /// </summary>
        public DateTime? CreatedDate { get; set; }
        public int UpdatedBy { get; set; }
        public DateTime? UpdatedDate { get; set; }
        public ObjectState ObjectState;

        /// <summary>Id, VirtualMachineName and Cores under the names the failover cluster's code reads.</summary>
        [NotColumn, LinqToDB.ExpressionMethod(nameof(IdExpression))]
        public int VirtualMachineId { get => Id; set => Id = value; }
        /// <summary>
        /// LinqToDB substitutes this expression when a query uses VirtualMachineId, so a filter on
        /// VirtualMachineId becomes a filter on the Id column. Using nameof keeps the attribute
        /// tied to this method if it is renamed.
        /// </summary>
        static Expression<Func<VirtualMachine, int>> IdExpression() => x => x.Id;

        [NotColumn, LinqToDB.ExpressionMethod(nameof(NameExpression))]
        public string Name { get => VirtualMachineName; set => VirtualMachineName = value; }
        /// <summary>
        /// The same substitution for Name, which queries translate to the VirtualMachineName
        /// column.
        /// </summary>
        static Expression<Func<VirtualMachine, string>> NameExpression() => x => x.VirtualMachineName;

        /// <summary>
        /// Unlike the two above, no ExpressionMethod is attached, so LinqToDB has no column or
        /// expression to translate NumberOfCpucores into inside a query.
        /// </summary>
        [NotColumn]
        public int NumberOfCpucores { get => Cores; set => Cores = value; }
    }
}
