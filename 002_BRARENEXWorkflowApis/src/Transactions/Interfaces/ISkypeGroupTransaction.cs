/*
 * Declares the Skype response group operations: adding a group, searching groups, reading details
 * or properties by id, deleting through a delete DTO, and updating properties from a group DTO.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeGroupTransaction
    {
        SkypeGroupDto AddResponseGroup(SkypeGroupDto skypeGroupDto);

        SkypeGroupListDto ListSkypeGroups(SkypeGroupSearchDto searchDetails);

        SkypeGroupDto GetSkypeGroupDetails(int skypeGroupId);

        StatusDto DeleteSkypeGroup(SkypeGroupDeleteDto deleteSkypeGroup);

        SkypeGroupDto GetResponseGroupProperties(int groupId);

        StatusDto UpdateResponseGroupProperties(SkypeGroupDto skypeGroupDto);
    }
}
