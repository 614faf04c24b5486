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

		/// <summary>
		/// Validation fails when empty; the message comes from the add-vm resource set.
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
