/*
 * Declares VLAN management in two groups. The first returns DTOs or StatusDto for adding,
 * updating, listing, reading, deleting and assigning VLANs. The second returns VLANResult and
 * takes the acting user's id alongside each change.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Virtualisation;
using BRARENEX.Workflow.Apis.ViewModels.Apis;
using BRARENEX.Workflow.Apis.ViewModels.Virtualisation;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IVLANTransaction
    {
        VLANDto AddVLAN(VLANDto vlan);
        StatusDto UpdateVLAN(VLANDto vlan);
        OperationResult<List<VLANDto>> GetAllVLANs(VLANSearchDto vlan);
        StatusDto DeleteVLAN(int apiUserId, int userId);
        /// <summary>
        /// The single parameter is named userId, while GetVLAN below reads a VLAN by a parameter
        /// named vLANId.
        /// </summary>
        VLANDto GetVLANDetails(int userId);
        StatusDto AssignVLANs2User(VLANSPublicPrivateDto searchDto);
        StatusDto DeleteAssignedVLAN(int vLANId, int userId);

        /// <summary>
        /// This overload adds a user id, so a call is routed to it only when two arguments are
        /// passed.
        /// </summary>
        VLANResult AddVLAN(VLANDto vlan, int userId);
        VLANResult UpdateVLAN(int vLANId, VLANDto vlan, int userId);
        OperationResult<VLANDto> GetVLAN(int vLANId);
        VLANResult RemoveVLAN(int vLANId, int userId);
        VLANResult AssignVLANs2User(VLANSPublicPrivateDto vlans, int userId, int apiUserId);
        VLANResult DissociateVLANs2User(int vLANId, int ownerId, int userId, int apiUserId);
    }
}
