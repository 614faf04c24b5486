using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypePolicyProfiles2UserTransaction
    {
        /// <summary>
        /// Links a policy profile to users.
        /// </summary>
        StatusDto AddSkypePolicyProfile2User(SkypePolicyProfile2UsersDto skypePolicyProfileDto);

        /// <summary>
        /// Lists profile to user links that match the search details.
        /// </summary>
        SkypePolicyProfile2UsersListDto ListSkypePolicyProfiles2Usre(SkypePolicyProfile2UsersSearchDto searchDetails);

        SkypePolicyProfile2UsersDto GetSkypePolicyProfile2Users(int policyProfileId);

        /// <summary>
        /// Removes one link, found by the profile id and user id.
        /// </summary>
        StatusDto DeleteSkypePolicyProfiles2User(int policyProfileId, int userId);
    }
}
