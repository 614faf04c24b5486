using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Contract for VLANs and their assignment to users.
    /// </summary>
    public interface IVLANTransaction
    {
        VLANDto AddVLAN(VLANDto vlan);
        StatusDto UpdateVLAN(VLANDto vlan);
        VLANsDto GetAllVLANs(VLANSearchDto vlan);
        /// <summary>
        /// The acting API user id comes first, followed by the id named userId.
        /// </summary>
        StatusDto DeleteVLAN(int apiUserId, int userId);
        VLANDto GetVLANDetails(int userId);
        StatusDto AssignVLANs2User(VLANSPublicPrivateDto searchDto);
        StatusDto DeleteAssignedVLAN(int vLANId, int userId);
    }
}
