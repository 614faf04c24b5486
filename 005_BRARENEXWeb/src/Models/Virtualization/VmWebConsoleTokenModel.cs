/*
 * Pairs a virtual machine console token id with its server and port, plus inherited status fields.
 */
namespace BRARENEX.Web.Models.Virtualization
{
	using BRARENEX.Web.Models.Shared;

	public class VmWebConsoleTokenModel:StatusModel
	{
		public string TokenId
		{
			get;
			set;
		}

		public int VirtualMachineId
		{
			get;
			set;
		}

		public string Server
		{
			get;
			set;
		}

		public int Port
		{
			get;
			set;
		}
	}
}
