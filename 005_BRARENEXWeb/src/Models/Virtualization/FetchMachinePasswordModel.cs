/*
 * Carries a machine id with password and file-content strings, plus status fields inherited from
 * StatusModel.
 */
namespace BRARENEX.Web.Models.Virtualization
{
	using BRARENEX.Web.Models.Shared;

	public class FetchMachinePasswordModel:StatusModel
	{
		public int MachineId
		{
			get;
			set;
		}

		public string Password
		{
			get;
			set;
		}

		public string RetrievedPassword { get; set; }

		public string FileContents
		{
			get;
			set;
		}
	}
}
