/*
 * Collects the data for reinstalling a virtual machine: machine and OS template ids, display
 * names, request and requester details, and admin password fields, with no base class.
 */
namespace BRARENEX.Web.Models.Virtualization
{
	using BRARENEX.Web.Attributes.Validation;
	using System.ComponentModel.DataAnnotations;

	public class ReinstallVmModel
	{
		public int VirtualMachineId
		{
			get;
			set;
		}

		public int OsTemplateId { get; set; }
		public string DisplayName { get; set; }
		public string ServerName { get; set; }
		public string OsTemplate { get; set; }
		public string OperatingSystem { get; set; }
		public string AdminPassword { get; set; }
		public int RequestId { get; set; }
		public int ReinstalledById { get; set; }
		public string ReinstalledByName { get; set; }

		/// <summary>
		/// This is the only property here that carries validation; UIHint names the Password
		/// template for rendering it.
		/// </summary>
		[LocalizedRequired("add-vm", "JS8")]
		[UIHint("Password")]
		public string OsAdminPassword
		{
			get;
			set;
		}
	}
}
