using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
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

        /// <summary>
        /// The skype-server routes' forms: the users of one profile, the profiles given to users,
        /// and one link checked, added or removed.
        /// </summary>
        ItemListDto<ListSkypePolicyProfile2UserDto> ListPolicyProfiles2Users(int policyProfileId, int pageNumber, int apiUserId);

        bool PolicyProfile2UserExist(int policyProfileId, int userId);

        StatusDto AddPolicyProfiles2User(SkypePolicyProfile2UsersDto skypePolicyProfileDto, int apiUserId);

        ItemListDto<ListSkypePolicyProfile2UserDto> ListAllPolicyProfiles2Users(SkypePolicyProfile2UsersSearchDto searchDetails, int apiUserId);

        StatusDto DeletePolicyProfile2User(int policyProfileId, int userId, int apiUserId);

        /// <summary>A Skype user's policies (SkypeUserController's form).</summary>
        StatusDto UpdateSkypeUserPolicySettings(int userId, SkypeUserPolicySettingsDto userPolicySettingsDto);
    }
}
