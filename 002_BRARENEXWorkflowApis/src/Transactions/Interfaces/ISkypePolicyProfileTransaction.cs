using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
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

        /// <summary>
        /// The skype-server routes' forms: a profile's name is unique among its owner's profiles
        /// (Item1 tells it is taken, Item2 names it).
        /// </summary>
        System.Tuple<bool, string> IsRecordExist(string profileName, int apiUserId);

        int AddPolicyProfiles(SkypePolicyProfileDto skypePolicyProfileDto, int apiUserId);

        SkypePolicyProfileDto GetPolicyProfile(int policyProfileId, int apiUserId);

        ItemListDto<SkypePolicyProfileDto> ListSkypePolicyProfiles(SkypePolicyProfileSearchDto searchDetails, int apiUserId);
    }
}
