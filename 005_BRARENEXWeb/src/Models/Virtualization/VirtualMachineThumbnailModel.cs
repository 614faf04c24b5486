/*
 * Returns a virtual machine thumbnail as a string, plus inherited status fields.
 */
namespace BRARENEX.Web.Models.Virtualization
{
	using BRARENEX.Web.Models.Shared;

	public class VirtualMachineThumbnailModel:StatusModel
	{
		public string Thumbnail
		{
			get;
			set;
		}
	}
}
