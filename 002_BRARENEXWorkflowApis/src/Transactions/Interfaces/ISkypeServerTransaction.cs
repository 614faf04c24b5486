/*
 * Declares the Skype server operations. It checks connectivity and reads registrar pools,
 * application services and time zones, from supplied settings or by server role id. It also reads
 * and assigns each user's pools, policies and application services. The later members take the
 * user id apart from the DTO and return ItemListDto results.
 */
using BRARENEX.Workflow.Apis.Models.Base;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeServerTransaction
    {
        StatusDto CheckSkypeConnectivity(SkypeSettingsDto skypeSettingsDto);

        SkypeRegistrarPoolListDto GetRegistrarPools(SkypeSettingsDto skypeSettingsDto);

        SkypeRegistrarPoolListDto GetServerRegistrarPools(int serverRoleId);

        /// <summary>
        /// Reads the pools already given to users, as a search DTO selects them.
        /// </summary>
        SkypeRegistrarPoolListDto GetUserAssignedServerPools(UserServerPoolSearchDto poolSearch);

        StatusDto AssignServerPools2User(AssignSkypeServerPoolListDto assignServerPoolDto);

        /// <summary>
        /// isHost defaults to false, so callers that leave it out get the non-host form.
        /// </summary>
        SkypeUserPoliciesListDto GetSkypeUserPolicies(UsersSkypeUserPolicySearch skypeUserPolicy, bool isHost = false);

        StatusDto AssignSkypeUserPolicies2User(AssignSkypeUserPolicyListDto assignSkypeUserPolicy);

        SkypeApplicationServicesListDto GetServerApplicationServices(int serverRoleId);

        SkypeApplicationServicesListDto GetUserAssignedApplicationServices(UserServerApplicationServiceSearchDto searchDto);

        StatusDto AssignSkypeApplicationServices2User(AssignSkypeApplicationServiceListDto assignApplicationServiceListDto);

        SkypeApplicationServicesListDto GetApplicationServices(SkypeSettingsDto skypeSettingsDto);

        SkypeTimeZoneListDto GetTimeZones(int serverRoleId);

        /// <summary>
        /// Returns one site DTO for the server role, not a list.
        /// </summary>
        SkypeRegistrarPoolSiteDto GetRegistrarPoolSite(int serverRoleId);

        /// <summary>
        /// The skype-server routes' forms: what is given to one user of one server role, listed and
        /// replaced.
        /// </summary>
        ItemListDto<UserServerPoolDto> ListUserRegistrarPool(int userId, int serverRoleId, ListInputDto searchDto);

        /// <summary>
        /// This overload of the DTO-only AssignServerPools2User takes the user id beside the DTO.
        /// </summary>
        StatusDto AssignServerPools2User(int userId, AssignSkypeServerPoolListDto assignServerPoolDto);

        /// <summary>
        /// The server role id comes first here, but in ListUserRegistrarPool the user id comes
        /// first.
        /// </summary>
        ItemListDto<SkypeUserPolicyItemDto> GetUserPolicies(int serverRoleId, int userId);

        StatusDto AssignUserSkypePolicies(int userId, AssignSkypeUserPolicyListDto assignSkypeUserPolicy);

        ItemListDto<UserServerPoolDto> ListUserApplicationServices(int userId, int serverRoleId, ListInputDto searchDto);

        StatusDto AssignApplicationServices2User(int userId, AssignSkypeApplicationServiceListDto assignApplicationServiceListDto);

        /// <summary>The server role id of the panel's Skype server (isRemote: a remote copy's server).</summary>
        int GenerateServerId(bool isRemote);
    }
}
