/*
 * Reads and changes an Office 365 user's Skype Online data, which the tenant keeps as properties
 * on the user's object. Every public method starts with User, which resolves the panel's O365User
 * row, its organization and the tenant object. Set then writes one property through UpdateObject,
 * and Assign turns a policy type into its "{type}Policy" property. Reads take their policy keys
 * from Office365SkypeOrganizationTransaction.PolicyTypes. Endpoints has to be set before any call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Office365Skype;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Skype Online of the Office 365 users: the tenant keeps each user's policies ({type}Policy) and
    /// audio/video setting on the user. (Office365SkypeUserTransaction.cs, another product's version
    /// on stored procedures and a PowerShell runner, is not built.)
    /// </summary>
    public partial class Office365SkypeUserTransaction : TransactionBase, IOffice365SkypeUserTransaction
    {
        /// <summary>
        /// Not set by the constructor; User and Set pass it to every tenant call.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public Office365SkypeUserTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>The user of the organization and its tenant object; 404 (thrown) when there is none.</summary>
        private (O365User, Organization, Office365ObjectPDto) User(int organizationId, int o365UserId)
        {
            // The row must belong to the given organization, so the id of another organization's
            // user is not found.
            var user = new UnitOfWork().Repository<O365User>().FirstOrDefault(x => x.Id == o365UserId && x.OrganizationId == organizationId);
            var org = Find(organizationId);
            // item stays null when the row is missing, when the organization fails the Visible
            // check, or when the tenant has no object under the user name.
            var item = user == null || !Office365Tenant.Visible(org, 0) ? null : Office365Tenant.List(Endpoints, org, Office365Kinds.User, user.UserName).FirstOrDefault();
            if (item == null)
            {
                // Every caller uses user and item without a null test, so this branch must not
                // return normally.
                SkypeServerCommunication.Check(Fail(new StatusDto(), HttpStatusCode.NotFound, O365UserTransaction.UserNotFound));
            }
            return (user, org, item);
        }

        private StatusDto Set(int organizationId, int o365UserId, string property, string value)
        {
            var (user, org, _) = User(organizationId, o365UserId);
            // The user name is the tenant object's key, and only the one property is sent.
            return SkypeServerCommunication.Check(Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.UpdateObject(Office365Tenant.Item(org, Office365Kinds.User, user.UserName, new Dictionary<string, string> { [property] = value }))));
        }

        /// <summary>
        /// ExchangeUserId is used as the O365User id. E.g. type "Voice" with PolicyName "Standard"
        /// sets the property "VoicePolicy" to "Standard".
        /// </summary>
        private StatusDto Assign(SkypeOnlineUserPolicyDto userPolicyDto, string type) => Set(userPolicyDto.OrganizationId, userPolicyDto.ExchangeUserId, type + "Policy", userPolicyDto.PolicyName);

        public SkypeOnlineUserDetailsDto GetOffice365SkypeUserDetails(int organizationId, int o365UserId)
        {
            var (user, _, item) = User(organizationId, o365UserId);
            return Ok(new SkypeOnlineUserDetailsDto
            {
                O365UserId = user.Id,
                UserPrincipalName = user.UserName,
                Enabled = item.Values("Licenses").Any(x => x.StartsWith("Skype")),
                Policies = Office365SkypeOrganizationTransaction.PolicyTypes.ToDictionary(x => x, x => item.Property(x + "Policy"))
            });
        }

        /// <summary>Fills the settings given with the user's (whether audio and video are off).</summary>
        public StatusDto GetSkypeUserAudioVideoStatus(SkypeOnlineUserAudioVideoSettingsDto userAudioVideoSettingsDto)
        {
            var (_, _, item) = User(userAudioVideoSettingsDto.OrganizationId, userAudioVideoSettingsDto.ExchangeUserId);
            // Only the exact text "True" reads as disabled; "true", a missing property or any
            // other value reads as false. UpdateSkypeUserAudioVideoSettings writes bool.ToString,
            // which gives "True" or "False", so its values read back correctly.
            userAudioVideoSettingsDto.AudioVideoDisabled = item.Property("AudioVideoDisabled") == bool.TrueString;
            // The DTO given is filled in place and returned.
            return Ok(userAudioVideoSettingsDto);
        }

        public StatusDto UpdateSkypeUserAudioVideoSettings(SkypeOnlineUserAudioVideoSettingsDto userAudioVideoSettingsDto) =>
            Set(userAudioVideoSettingsDto.OrganizationId, userAudioVideoSettingsDto.ExchangeUserId, "AudioVideoDisabled", userAudioVideoSettingsDto.AudioVideoDisabled.ToString());

        /// <summary>
        /// The remaining forms map onto the methods above, and each Assign form fixes its policy
        /// type.
        /// </summary>
        public StatusDto GetUserAudioVideoStatus(SkypeOnlineUserAudioVideoSettingsDto userAudioVideoSettingsDto) => GetSkypeUserAudioVideoStatus(userAudioVideoSettingsDto);
        public StatusDto UpdateUserAudioVideoStatus(SkypeOnlineUserAudioVideoSettingsDto userAudioVideoSettingsDto) => UpdateSkypeUserAudioVideoSettings(userAudioVideoSettingsDto);
        public StatusDto AssignVoicePolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto) => Assign(userPolicyDto, "Voice");
        public StatusDto AssignDialPlanPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto) => Assign(userPolicyDto, "DialPlan");
        public StatusDto AssignConferencingPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto) => Assign(userPolicyDto, "Conferencing");
        public StatusDto AssignExternalAccessPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto) => Assign(userPolicyDto, "ExternalAccess");
        public StatusDto AssignArchivingPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto) => Assign(userPolicyDto, "Archiving");
        public StatusDto AssignLocationPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto) => Assign(userPolicyDto, "Location");
        public StatusDto AssignClientPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto) => Assign(userPolicyDto, "Client");
        public StatusDto AssignMobilityPolicyToUser(SkypeOnlineUserPolicyDto userPolicyDto) => Assign(userPolicyDto, "Mobility");

        public SkypeOnlineUserPoliciesListDto GetSkypeOnlineUserPolicies(SkypeOnlineUserPolicyDto userPolicy)
        {
            // Reuses the details read, so an unknown user fails the same way it does there.
            var details = GetOffice365SkypeUserDetails(userPolicy.OrganizationId, userPolicy.ExchangeUserId);
            return Ok(new SkypeOnlineUserPoliciesListDto { ExchangeUserId = details.O365UserId, Policies = details.Policies });
        }

        public SkypeOnlineUserDetailsDto GetSkypeUserDetials(O365UserDto user) => GetOffice365SkypeUserDetails(user.OrganizationId, user.O365UserId);
    }
}
