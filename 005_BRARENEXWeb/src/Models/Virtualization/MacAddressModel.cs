/*
 * View model for one MAC address and its server and virtual machine. MACAddress is required by
 * validation. The Map* id and name properties are other names for MacAddressId and MACAddress, so
 * binding under either name writes the same value.
 */
namespace BRARENEX.Web.Models.Virtualization
{
	#region

	using static BRARENEX.Web.Common.Localizer;
	using BRARENEX.Web.Models.Shared;
	using BRARENEX.Web.Attributes.Validation;

	#endregion

	public class MacAddressModel : TemplateModel
	{
		#region Constructors and Destructors

		public MacAddressModel()
		{
		}

		#endregion

		#region Properties

		private CaptionDelegate T { get; set; }

		#endregion
		#region Public Properties

		public int MacAddressId { get; set; }

		/// <summary>MacAddressId and MACAddress under the names the MAC address page binds.</summary>
		public int MapAddressId { get => MacAddressId; set => MacAddressId = value; }

		/// <summary>
		/// This reads and writes MACAddress, so the required check on MACAddress also covers values
		/// posted as MapAddressName.
		/// </summary>
		public string MapAddressName { get => MACAddress; set => MACAddress = value; }

		/// <summary>
		/// These are six separate octet fields, and nothing in this class joins them into
		/// MACAddress or splits MACAddress into them.
		/// </summary>
		public string MapAddressHex1 { get; set; }
		public string MapAddressHex2 { get; set; }
		public string MapAddressHex3 { get; set; }
		public string MapAddressHex4 { get; set; }
		public string MapAddressHex5 { get; set; }
		public string MapAddressHex6 { get; set; }

		public string VirtualMachineName { get; set; }

		public string ServerName { get; set; }

		public string ServerIP { get; set; } // Define Server IP Address Property
		[LocalizedRequired("mac-address","JS1")]
		public string MACAddress { get; set; } // Define MAC Address Property

		public int ServerRoleId { get; set; }

		public int ServerId { get; set; }

		public int VirtualMachineId { get; set; }

		public bool IsDeleted { get; set; }

		public int DeletedBy { get; set; }

		public string Status { get; }

		public string StatusWithVmName { get; }

		/// <summary>
		/// Limit is text here, unlike the integer Limit on UserIpAddressModel.
		/// </summary>
		public string Limit { get; set; }

		public string SeverDisplayName { get; }
		#endregion
	}
}
