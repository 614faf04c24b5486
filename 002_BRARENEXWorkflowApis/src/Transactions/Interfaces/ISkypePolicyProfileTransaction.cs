using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypePolicyProfileTransaction
    {
        /// <summary>
        /// Profiles are stored records with ids, unlike server policies, which are found by name.
        /// </summary>
        StatusDto AddSkypePolicyProfile(SkypePolicyProfileDto skypePolicyProfileDto);

        SkypePolicyProfileListDto ListSkypePolicyProfile(SkypePolicyProfileSearchDto searchDetails);

        SkypePolicyProfileDto GetSkypePolicyProfileDetails(int policyProfileId);

        /// <summary>
        /// The calling user's id is passed with the profile id for the delete.
        /// </summary>
        StatusDto DeleteSkypePolicyProfile(int policyProfileId, int apiUserId);
    }
}
