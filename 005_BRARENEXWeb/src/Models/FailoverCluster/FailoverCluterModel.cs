/*
 * Holds one failover cluster's details beside TemplateModel's members. Display name, failover IP,
 * user and password carry LocalizedRequired. The other ids, the node strings, the VM count and two
 * VM flags have no validation attribute.
 */
using System;

namespace BRARENEX.Web.Models.FailoverCluster
{
    using System.ComponentModel.DataAnnotations;
    using BRARENEX.Web.Attributes.Validation;
    using BRARENEX.Web.Models.Shared;

    public class FailoverCluterModel : TemplateModel
    {
        public FailoverCluterModel()
        {
        }

        public int FailoverClusterId { get; set; }

        public DateTime DateAdded { get; set; }

        /// <summary>
        /// Name below reads this property, so setting DisplayName also changes Name; Name has no
        /// setter of its own.
        /// </summary>
        [LocalizedRequired("virtualization-server", "JS22")]
        public string DisplayName { get; set; }

        /// <summary>The cluster's name as pages show it: its display name.</summary>
        public string Name { get { return DisplayName; } }

        [LocalizedRequired("virtualization-server", "JS18")]
        public string FailoverIp { get; set; }

        [LocalizedRequired("virtualization-server", "JS19")]
        public string FailoverUser { get; set; }

        /// <summary>
        /// UIHint names the Password template, so MVC editor and display helpers look for a
        /// template of that name for this field.
        /// </summary>
        [LocalizedRequired("virtualization-server", "JS20")]
        [UIHint("Password")]
        public string FailoverPassword { get; set; }

        public int ServerRoleId { get; set; }

        public string ServerRoleIds { get; set; }

        public string Nodes { get; set; }

        public string DisplayNodes { get; }

        public int VirtualMachinesCount { get; set; }

        public int RepositoryId { get; set; }

        public bool RemoveVmFromfailover { get; set; }

        public bool AddVmToFailover { get; set; }
    }
}
