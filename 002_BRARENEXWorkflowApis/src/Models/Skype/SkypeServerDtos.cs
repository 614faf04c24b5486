// The inputs and answers of SkypeServerController (skype-server routes) and of the transactions it
// calls, with the members that their callers use.
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Text;
using BRARENEX.Workflow.Apis.Models.Base;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models
{
    /// <summary>The JSON formatter of the answers, in UTF-8.</summary>
    public class UTF8JsonMediaTypeFormatter : JsonMediaTypeFormatter
    {
        /// <summary>
        /// Clearing SupportedEncodings first matters: without it the base formatter's own encodings
        /// stay open to negotiation. Afterwards UTF-8 is the only encoding it reads or writes, and
        /// the false argument makes it write no byte-order mark.
        /// </summary>
        public UTF8JsonMediaTypeFormatter()
        {
            SupportedEncodings.Clear();
            SupportedEncodings.Add(new UTF8Encoding(false));
        }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Meta
{
    public static class OutputDtoExtensions
    {
        /// <summary>The answer carrying the output; a failed StatusDto answers with its own status code.</summary>
        public static HttpResponseMessage CreateHttpResponse(this object output, MediaTypeFormatter formatter, HttpStatusCode code)
        {
            // The status code is replaced only when the output is a StatusDto that failed and
            // names a code of 400 or above. For example, a failed answer with HttpStatus 404,
            // passed with code 200, goes out as 404. A failed one with HttpStatus 200, or a
            // successful one, keeps the code passed in.
            if (output is StatusDto status && !status.Success && status.HttpStatus >= HttpStatusCode.BadRequest)
            {
                code = status.HttpStatus;
            }
            // output must not be null, because the type test fails for null and GetType then
            // throws. Using the runtime type lets the formatter write the members of a derived
            // type.
            return new HttpResponseMessage(code) { Content = new ObjectContent(output.GetType(), output, formatter) };
        }
    }

    public class GenericSuccessDto
    {
        /// <summary>
        /// Success starts true, so an instance made with new reports success without being set.
        /// </summary>
        public bool Success { get; set; } = true;
    }
}

namespace BRARENEX.Workflow.Apis.Models.Base
{
    public class NameIdDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class ListInputDto
    {
        /// <summary>
        /// The initializers make a new input paged, on page 1, with 10 items per page. A JSON body
        /// that omits these fields keeps these values, because the deserializer sets only the
        /// fields it finds.
        /// </summary>
        public bool IsPaged { get; set; } = true;
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = 10;
        public string SearchTerm { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Base.Enterprise
{
    /// <summary>One page of items and the count of all of them.</summary>
    public class ItemListDto<T> : StatusDto
    {
        /// <summary>
        /// Items starts as an empty list, so it is never null on a new instance. TotalItems counts
        /// every item, so with 10 per page one page may hold 10 of 35.
        /// </summary>
        public List<T> Items { get; set; } = new List<T>();
        public int TotalItems { get; set; }
    }

    /// <summary>An item of a Skype server's list as the skype-server routes answer it: its number and name.</summary>
    public class ListWithActionType
    {
        /// <summary>
        /// Pairs a number with a name; the many list answers below return their items in this
        /// shape.
        /// </summary>
        public int Id { get; set; }
        public string ActionType { get; set; }
    }

    /// <summary>An item of a Skype server's list: Type is its number there (from 1), ActionType its name.</summary>
    public class SkypeServerItemDto
    {
        public string Type { get; set; }
        public string ActionType { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    /// <summary>How to reach a Skype for Business server before it is recorded as a server role.</summary>
    public class SkypeSettingsDto
    {
        public string ServerIp { get; set; }
        public string HostName { get; set; }
        /// <summary>
        /// The admin name and password are plain strings held as given, and SkypeServerType is free
        /// text.
        /// </summary>
        public string AdminUserName { get; set; }
        public string AdminUserPassword { get; set; }
        public string SkypeServerType { get; set; }
    }

    public class PostCheckSkypeServerConnectivityOutputDto
    {
        public bool IsConnected { get; set; }
        /// <summary>
        /// Errors has no initializer, so it is null unless whoever fills the answer sets it, even
        /// when IsConnected is false.
        /// </summary>
        public List<string> Errors { get; set; }
    }

    public class SkypeRegistrarPoolDto
    {
        public int RegistrarServerId { get; set; }
        public string Identity { get; set; }
    }

    /// <summary>
    /// Deriving from List makes this type the list itself, so a JSON writer sends it as a plain
    /// array with no wrapping object.
    /// </summary>
    public class SkypeRegistrarPoolListDto : List<SkypeRegistrarPoolDto>
    {
    }

    public class SkypeApplicationServiceDto
    {
        public int ApplicationServerServerId { get; set; }
        public string Identity { get; set; }
    }

    /// <summary>
    /// Has the same shape as the pool list: the type is itself a list of services.
    /// </summary>
    public class SkypeApplicationServicesListDto : List<SkypeApplicationServiceDto>
    {
    }

    public class GetRegistrarPoolsOutputDto
    {
        /// <summary>
        /// Holds number and name pairs; the JSON writer sends each KeyValuePair as an object with
        /// Key and Value members.
        /// </summary>
        public IEnumerable<KeyValuePair<int, string>> RegistrarPools { get; set; }
    }

    public class GetApplicationServicesOutputDto
    {
        public IEnumerable<KeyValuePair<int, string>> ApplicationServices { get; set; }
    }

    public class GetRegistrarPoolSiteOutputDto
    {
        public int SiteId { get; set; }
    }

    public class GetServerTimeZonesOutputDto
    {
        public List<string> TimeZones { get; set; }
    }

    /// <summary>
    /// Inherits paging from ListInputDto, so a search that sets only UserId and ServerRoleId still
    /// asks for page 1 of 10.
    /// </summary>
    public class UserServerPoolSearchDto : ListInputDto
    {
        public int UserId { get; set; }
        public int ServerRoleId { get; set; }
    }

    /// <summary>
    /// Has the same fields and paging defaults as UserServerPoolSearchDto, but for application
    /// services.
    /// </summary>
    public class UserServerApplicationServiceSearchDto : ListInputDto
    {
        public int UserId { get; set; }
        public int ServerRoleId { get; set; }
    }

    public class UsersSkypeUserPolicySearch
    {
        public int UserId { get; set; }
        public int ServerRoleId { get; set; }
    }

    public class SkypeTimeZoneListDto : StatusDto
    {
        public List<string> TimeZones { get; set; }
    }

    public class SkypeRegistrarPoolSiteDto : StatusDto
    {
        public int SiteId { get; set; }
        public string SiteIdentity { get; set; }
        public string SiteDisplayName { get; set; }
    }

    /// <summary>A pool or application service of the server assigned to a user.</summary>
    public class UserServerPoolDto
    {
        public int ServerPoolId { get; set; }
        public string Name { get; set; }
    }

    public class ListUserServerPoolListOutputDto
    {
        /// <summary>
        /// Pools are held as NameIdDto items with an id and a name, not as the KeyValuePair pairs
        /// of GetRegistrarPoolsOutputDto.
        /// </summary>
        public IEnumerable<NameIdDto> RegistrarPools { get; set; }
    }

    public class ListUserServerApplicationServiceListOutputDto
    {
        public IEnumerable<NameIdDto> ApplicationServices { get; set; }
    }

    public class AssignSkypeServerPoolDto
    {
        public int ServerPoolId { get; set; }
    }

    public class AssignSkypeServerPoolListDto
    {
        public int UserId { get; set; }
        public int ServerRoleId { get; set; }
        /// <summary>
        /// ServerPools and OldList share one item type that carries only ServerPoolId, and both are
        /// null until set because neither has an initializer.
        /// </summary>
        public IEnumerable<AssignSkypeServerPoolDto> ServerPools { get; set; }
        public IEnumerable<AssignSkypeServerPoolDto> OldList { get; set; }
    }

    public class AssignSkypeApplicationServiceDto
    {
        public int Id { get; set; }
    }

    public class AssignSkypeApplicationServiceListDto
    {
        public int UserId { get; set; }
        public int ServerRoleId { get; set; }
        /// <summary>
        /// Pairs the lists the same way as the pool assignment does, with each item named only by
        /// Id.
        /// </summary>
        public IEnumerable<AssignSkypeApplicationServiceDto> ApplicationServices { get; set; }
        public IEnumerable<AssignSkypeApplicationServiceDto> OldList { get; set; }
    }

    public class LineUriDto : StatusDto
    {
        public int Id { get; set; }
        public string LineURI { get; set; }
        public string ExtensionNumber { get; set; }
        public int ServerRoleId { get; set; }
        public int OrganizationId { get; set; }
        /// <summary>
        /// The related ids are plain ints, so one left unset reads 0 rather than null.
        /// </summary>
        public int DialPlanId { get; set; }
        public int LocationPolicyId { get; set; }
        public int SkypeLineServerId { get; set; }
        public int VoicePolicyId { get; set; }
        public int PstnUsageId { get; set; }
        public int AssignedTo { get; set; }
        public int OwnerId { get; set; }
        public int BulkLimit { get; set; }
    }

    public class LineUriListDto : StatusDto
    {
        public List<LineUriDto> LineUris { get; set; }
        /// <summary>
        /// TotalRecords is kept apart from LineUris, so it can count more URIs than one page
        /// carries.
        /// </summary>
        public int TotalRecords { get; set; }
    }

    /// <summary>
    /// Adds nothing to ListInputDto, so a line URI search is just paging and a search term, with
    /// the same defaults.
    /// </summary>
    public class LineUriSearchDto : ListInputDto
    {
    }

    public class ListLineUriableDto
    {
        public int Id { get; set; }
        public string ExtensionNumber { get; set; }
        public string LineURI { get; set; }
    }

    public class ListLineUrionOutputDto
    {
        public IEnumerable<ListLineUriableDto> ListOfLineUris { get; set; }
        /// <summary>
        /// TotalCount is the full count, held beside one page of ListOfLineUris.
        /// </summary>
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Carries the fields of LineUriDto minus the organization, owner, assignment, server role and
    /// bulk limit, and it has no status.
    /// </summary>
    public class GetLineUriOutputDto
    {
        public int Id { get; set; }
        public int DialPlanId { get; set; }
        public string ExtensionNumber { get; set; }
        public string LineURI { get; set; }
        public int LocationPolicyId { get; set; }
        public int SkypeLineServerId { get; set; }
        public int VoicePolicyId { get; set; }
        public int PstnUsageId { get; set; }
    }

    public class AssignLineUriDto
    {
        public int LineUriId { get; set; }
    }

    public class AssignLineUriListDto
    {
        /// <summary>
        /// IsClosureAllowed is a single flag for the whole request, not one per URI.
        /// </summary>
        public bool IsClosureAllowed { get; set; }
        public IEnumerable<AssignLineUriDto> LineUrisList { get; set; }
    }

    public class SkypeFederatedDomainDto
    {
        public int ServerRoleId { get; set; }
        public string DomainName { get; set; }
        public string ProxyFqdn { get; set; }
    }

    public class DeleteSkypeFederatedDomainDto
    {
        public int ServerRoleId { get; set; }
        public string DomainName { get; set; }
        /// <summary>
        /// Adds DomainType to the server role and domain name, and holds no ProxyFqdn.
        /// </summary>
        public string DomainType { get; set; }
    }

    public class SkypeFederatedDomainListDto : StatusDto
    {
        public List<SkypeFederatedDomainDto> Domains { get; set; }
    }

    public class SkypeFederatedDomainItemDto
    {
        public int ServerFedDomainId { get; set; }
        public string ActionType { get; set; }
    }

    public class GetListFederatedDomainOutputDto
    {
        public IEnumerable<ListWithActionType> ListOfDomains { get; set; }
    }

    /// <summary>
    /// Values follow declaration order from 0, so AddressCorrectionPolicy is 0 and VoicePolicy is
    /// 10; inserting or reordering members shifts every later number.
    /// </summary>
    public enum SkypeUserPolicyType
    {
        AddressCorrectionPolicy,
        ArchivingPolicy,
        CallingPolicy,
        ConferencingPolicy,
        DialPlanPolicy,
        ExperiencePolicy,
        LocationPolicy,
        MobilityPolicy,
        PersistentChatPolicy,
        PinPolicy,
        VoicePolicy
    }

    /// <summary>A policy assigned to a user: Type is its SkypeUserPolicyType name.</summary>
    public class SkypeUserPolicyItemDto
    {
        public int? Id { get; set; }
        public string Type { get; set; }
    }

    /// <summary>The id of the user's policy of each type (null where none).</summary>
    public class SkypeUserPoliciesListDto
    {
        public int? ACPId { get; set; }
        public int? APId { get; set; }
        public int? CPId { get; set; }
        public int? CFPId { get; set; }
        public int? DPPId { get; set; }
        public int? EPId { get; set; }
        public int? LPId { get; set; }
        public int? MPId { get; set; }
        public int? PCSPId { get; set; }
        public int? PPId { get; set; }
        public int? VPId { get; set; }
    }

    public class GetUserFeatureOutputDto
    {
        public SkypeUserPoliciesListDto Policies { get; set; }
    }

    public class AssignSkypeUserPolicyListDto
    {
        public int UserId { get; set; }
        public int ServerRoleId { get; set; }
        /// <summary>
        /// Policies and PrevList share one type, so each carries a nullable id per policy slot, and
        /// nothing in this type compares them.
        /// </summary>
        public SkypeUserPoliciesListDto Policies { get; set; }
        public SkypeUserPoliciesListDto PrevList { get; set; }
    }

    public class SkypeXmppPartnerActionDto
    {
        public int Id { get; set; }
        public string Action { get; set; }
    }

    public class SkypeXmppFederatedPartnerDto : StatusDto
    {
        public int ServerId { get; set; }
        public string DomainName { get; set; }
        public int Port { get; set; }
        public string Action { get; set; }
        /// <summary>
        /// Partners starts empty, so it is never null on a new instance.
        /// </summary>
        public List<SkypeXmppPartnerActionDto> Partners { get; set; } = new List<SkypeXmppPartnerActionDto>();

        /// <summary>The domain and port under the names the partner store uses; isRemote: a remote copy's server.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string domain { get => DomainName; set => DomainName = value; }
        /// <summary>
        /// JsonIgnore keeps the lowercase aliases out of JSON, so the domain and port appear only
        /// once, as DomainName and Port.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int port { get => Port; set => Port = value; }
        /// <summary>
        /// isRemote has no JsonIgnore and no alias, so it is written under its lowercase name.
        /// </summary>
        public bool isRemote { get; set; }
    }

    public class SkypeXmppFederatedPartnersListDto : StatusDto
    {
        /// <summary>
        /// Partners has no initializer and is null until set. The alias below reads and writes this
        /// same list, so a value set through either is seen through both.
        /// </summary>
        public List<SkypeXmppFederatedPartnerDto> Partners { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public List<SkypeXmppFederatedPartnerDto> skypeXmppFederatedPartnerList { get => Partners; set => Partners = value; }
    }

    public class SkypeXmppFederatedPartnerItemDto
    {
        public int ServerFedPartnerId { get; set; }
        public string DomainName { get; set; }
        public string ActionType { get; set; }
    }

    public class GetListSkypeXmppFederatedPartnerOutputDto
    {
        public IEnumerable<ListWithActionType> Partners { get; set; }
    }

    public class GetListSkypeDialPlanPolicyOutputDto
    {
        /// <summary>
        /// Dial plan policies come as Id and ActionType items, as do the voice, persistent chat and
        /// archiving lists below.
        /// </summary>
        public IEnumerable<ListWithActionType> Policies { get; set; }
    }

    public class GetListSkypeVoicePolicyOutputDto
    {
        public IEnumerable<ListWithActionType> Policies { get; set; }
    }

    public class GetListSkypePersistentChatPolicyOutputDto
    {
        public IEnumerable<ListWithActionType> Policies { get; set; }
    }

    public class GetListSkypeArchivingOutputDto
    {
        public IEnumerable<ListWithActionType> Policies { get; set; }
    }

    public class GetPstnUsageOutputDto
    {
        /// <summary>
        /// PSTN usages are listed in the same Id and ActionType shape as the policy lists.
        /// </summary>
        public IEnumerable<ListWithActionType> PstnUsageList { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Skype.Conferencing
{
    public class GetListSkypeConferencingPolicyOutputDto
    {
        /// <summary>
        /// Conferencing policies come in the shared Id and ActionType shape.
        /// </summary>
        public IEnumerable<ListWithActionType> Policies { get; set; }
    }

    public class GetSkypeMeetingConfigurationOutputDto
    {
        /// <summary>
        /// Meeting configuration entries use the same Id and ActionType shape.
        /// </summary>
        public IEnumerable<ListWithActionType> Configuration { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Skype.ExternalAccess
{
    public class GetListSkypeExternalAccessOutputDto
    {
        /// <summary>
        /// External access policies come as Id and ActionType items.
        /// </summary>
        public IEnumerable<ListWithActionType> Policies { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Skype.Location
{
    public class GetListSkypeLocationOutputDto
    {
        /// <summary>
        /// Location policies come as Id and ActionType items.
        /// </summary>
        public IEnumerable<ListWithActionType> Policies { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Skype.Mobility
{
    public class GetListSkypeMobilityOutputDto
    {
        /// <summary>
        /// Mobility policies come as Id and ActionType items.
        /// </summary>
        public IEnumerable<ListWithActionType> Policies { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Skype.Pin
{
    public class GetListSkypePinPolicyOutputDto
    {
        /// <summary>
        /// PIN policies come as Id and ActionType items.
        /// </summary>
        public IEnumerable<ListWithActionType> Policies { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Skype
{
    /// <summary>A stored set of policy names that can be given to users at once.</summary>
    public class SkypePolicyProfileDto : StatusDto
    {
        public int SkypePolicyProfileId { get; set; }
        public string ProfileName { get; set; }
        public int ServerRoleId { get; set; }
        /// <summary>
        /// The policies here are held by name as strings, whereas SkypeUserPoliciesListDto holds
        /// nullable int ids.
        /// </summary>
        public string VoicePolicy { get; set; }
        public string ConferencingPolicy { get; set; }
        public string DialInPolicy { get; set; }
        public string MobilityPolicy { get; set; }
        public string LocationPolicy { get; set; }
        public string ArchivingPolicy { get; set; }
        public string ExternalAccessPolicy { get; set; }
        public string PinPolicy { get; set; }
        public string PersistentChatPolicy { get; set; }
    }

    public class SkypePolicyProfileSearchDto : ListInputDto
    {
    }

    public class SkypePolicyProfileListDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Holds one entry's id and name beside a page of profiles and its total, so callers read
        /// whichever part they need.
        /// </summary>
        public List<SkypePolicyProfileDto> Profiles { get; set; }
        public int TotalRecords { get; set; }
    }

    public class ListSkypePolicyProfilesOutputDto
    {
        public IEnumerable<SkypePolicyProfileListDto> ListOfSkypePolicyProfiles { get; set; }
        /// <summary>
        /// TotalCount is the full count, held beside the profiles listed.
        /// </summary>
        public int TotalCount { get; set; }
    }

    public class GetSkypePolicyProfileOutputDto
    {
        public SkypePolicyProfileDto Profile { get; set; }
    }

    public class ListSkypePolicyProfile2UserDto
    {
        /// <summary>
        /// Each row carries its own assignment id beside the profile and user ids and the user's
        /// name.
        /// </summary>
        public int SkypePolicyProfileUserId { get; set; }
        public int SkypePolicyProfileId { get; set; }
        public int UserId { get; set; }
        public string Name { get; set; }
    }

    public class ListSkypePolicyProfile2UserOutputDto
    {
        public IEnumerable<ListSkypePolicyProfile2UserDto> ListOfProfileUsersList { get; set; }
    }

    /// <summary>The users to give a profile: each AssignedUsers entry names a user by SkypePolicyProfileUserId.</summary>
    public class SkypePolicyProfile2UsersDto : StatusDto
    {
        public int SkypePolicyProfileId { get; set; }
        public bool IsClosureAllowed { get; set; }
        /// <summary>
        /// AssignedUsers has no initializer and is null until set.
        /// </summary>
        public IEnumerable<ListSkypePolicyProfile2UserDto> AssignedUsers { get; set; }

        /// <summary>One assignment: its record, the profile and the user, and whether the server holds it.</summary>
        public int Id { get; set; }
        public int PolicyProfileId { get; set; }
        public int UserId { get; set; }
        public bool IsInLiveMode { get; set; }
    }

    /// <summary>An assignment of a policy profile to a user as the server answers it.</summary>
    public class SkypePolicyProfiles2UserDto
    {
        public int PolicyProfileId { get; set; }
        public int UserId { get; set; }
    }

    public class SkypePolicyProfile2UsersSearchDto : ListInputDto
    {
        public int PolicyProfileId { get; set; }
        public int UserId { get; set; }
    }

    public class SkypePolicyProfileDto2UsersListDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class ListSkypePolicyProfiles2UsersOutputDto
    {
        public IEnumerable<SkypePolicyProfileDto2UsersListDto> Profiles2UsersList { get; set; }
    }

    public class SkypePolicyProfile2UsersListDto : StatusDto
    {
        /// <summary>
        /// Users and SkypePolicyProfile2UsersItems share one item type, and both are null until
        /// set.
        /// </summary>
        public List<ListSkypePolicyProfile2UserDto> Users { get; set; }
        public List<ListSkypePolicyProfile2UserDto> SkypePolicyProfile2UsersItems { get; set; }
        public SkypeServerSettings.ServerSettingsDto Settings { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Skype.Ars
{
    public class AddSkypePolicyProfileOutputDto
    {
        /// <summary>
        /// Id is a plain int, so it reads 0 if the answer never sets it.
        /// </summary>
        public int Id { get; set; }
    }
}
