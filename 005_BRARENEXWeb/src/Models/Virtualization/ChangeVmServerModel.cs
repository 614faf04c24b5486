/*
 * Holds a virtual machine id with its new and previous server role ids, plus inherited pagination
 * fields.
 */
namespace BRARENEX.Web.Models.Virtualization
{
	using BRARENEX.Web.Models.Shared;

	public class ChangeVmServerModel:PaginationModel
	{
		public int VirtualMachineId
		{
			get;
			set;
		}

		public int ServerRoleId
		{
			get;
			set;
		}

		public int OldServerRoleId
		{
			get;
			set;
		}
	}
}
