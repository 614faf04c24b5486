/*
 * Manages mobility policies on a Skype server role by running PowerShell commands named after the
 * core methods. Each core method looks up the server by role id, gets a client from its FQDN and
 * VersionBase, resets the server's PowerShell parameters, then serializes the needed data,
 * together with the server settings cast to SkypeServerSettingsPDto, into one JSON string passed
 * as the command's only argument. Errors reported by the client become a GeneralException;
 * otherwise SUCCESS is returned. The methods taking an apiUserId wrap the core methods in
 * SkypeServerCommunication.Shell and pass the result to Check or Items.
 */
namespace BRARENEX.Workflow.Apis.Transactions
{
    using BRARENEX.Common.Provisioning.Dtos.Skype;
    using BRARENEX.Workflow.Apis.Models.Shared;
    using BRARENEX.Workflow.Apis.Transactions.Interfaces;
    using BRARENEX.Workflow.Apis.Models.ServerRoles;
    using BRARENEX.Workflow.Apis.Models.Skype;
    using BRARENEX.Workflow.Apis.Transactions.Endpoints.Helpers;
    using BRARENEX.Workflow.Apis.Transactions.Endpoints.Helpers.Interfaces;
    using Exceptions;
    using Models.Logging;
    using BRARENEX.Workflow.Apis.Models.Shared.Helpers;
    using BRARENEX.Workflow.Apis.Models.Skype.Helpers;
    using BRARENEX.Common.Helpers;
    using System.Linq;
    using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
    public class SkypeMobilityPolicyTransaction : TransactionBase, ISkypeMobilityPolicyTransaction
    {

        public IEndpointsTransaction Endpoints { get; set; }

        /// <summary>The status codes of the shell's answers.</summary>
        private static class Status
        {
            /// <summary>
            /// Sole status returned on success; every failure path throws instead.
            /// </summary>
            public const string SUCCESS = "SUCCESS";
        }

        /// <summary>
        /// Only forwards the logger and transaction name to TransactionBase; Endpoints is left
        /// unset.
        /// </summary>
        public SkypeMobilityPolicyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Methods

        public StatusDto AddMobilityPolicy(MobilityPolicyDto dto)
        {
            var serverConfiguration = EndpointsHelper.GetServerDetails(EndpointTypes.SkypeServerRole, dto.ServerRoleId);

            var client = LyncPowershellHelper.GetSkypeClient(serverConfiguration.ServerFQDN, serverConfiguration.VersionBase);

            // Comes before the CastTo below, so the serialized server settings reflect the state
            // after the reset, while the client was built from values read before it.
            serverConfiguration.ResetPowerShellParameters();

            // Name, the audio/video flag and the server settings travel together as one JSON
            // object rather than as separate named parameters.
            string mobilityPolicyInput = JSONHelper.SerializeObject(new SkypeMobilityPolicyDto { Name = dto.Name, EnableIPAudioVideo = dto.EnableIPAudioVideo, ServerSettings = serverConfiguration.CastTo<SkypeServerSettingsPDto>() });

            // The whole JSON string is wrapped in double quotes as a single argument, and nameof
            // ties the command name to this method's name.
            var output = client.ExecutePowershell(nameof(AddMobilityPolicy), $"\"{mobilityPolicyInput}\"");

            // Throws with the output's errors as text and the PowershellException code, so no
            // StatusDto is returned on failure.
            if (client.HasErrors())
            { throw new GeneralException(output.ListErrorsToString(), ErrorCodes.PowershellException); }

            return new StatusDto(Status.SUCCESS);         
        }

        public StatusDto UpdateMobilityPolicy(MobilityPolicyDto dto)
        {
            var serverConfiguration = EndpointsHelper.GetServerDetails(EndpointTypes.SkypeServerRole, dto.ServerRoleId);

            var client = LyncPowershellHelper.GetSkypeClient(serverConfiguration.ServerFQDN, serverConfiguration.VersionBase);

            serverConfiguration.ResetPowerShellParameters();

            // Builds the same JSON shape as add; only the command name differs.
            string curationPolicyInput = JSONHelper.SerializeObject(new SkypeMobilityPolicyDto { Name = dto.Name, EnableIPAudioVideo = dto.EnableIPAudioVideo, ServerSettings = serverConfiguration.CastTo<SkypeServerSettingsPDto>() });

            var output = client.ExecutePowershell(nameof(UpdateMobilityPolicy), $"\"{curationPolicyInput}\"");

            if (client.HasErrors())
            { throw new GeneralException(output.ListErrorsToString(), ErrorCodes.PowershellException); }

            return new StatusDto(Status.SUCCESS);
        }

        public MobilityPolicyListDto ListMobilityPolicies(int serverRoleId)
        {
            var serverConfiguration = EndpointsHelper.GetServerDetails(EndpointTypes.SkypeServerRole, serverRoleId);

            var client = LyncPowershellHelper.GetSkypeClient(serverConfiguration.ServerFQDN, serverConfiguration.VersionBase);

            serverConfiguration.ResetPowerShellParameters();

            // Unlike add, update and remove, only the server settings are serialized, with no
            // policy fields.
            var output = client.ExecutePowershell(nameof(ListMobilityPolicies),$"\"{JSONHelper.SerializeObject(serverConfiguration.CastTo<SkypeServerSettingsPDto>())}\"");

            if (client.HasErrors())
            { throw new GeneralException(output.ListErrorsToString(), ErrorCodes.PowershellException); }

            // Reached only without client errors; the first result set is converted to
            // MobilityPolicy items.
            return new MobilityPolicyListDto(output[0].CastToListOf<MobilityPolicy>(), Status.SUCCESS);
        }

        public StatusDto RemoveMobilityPolicy(int serverRoleId, string policyName)
        {
            var serverConfiguration = EndpointsHelper.GetServerDetails(EndpointTypes.SkypeServerRole, serverRoleId);

            var client = LyncPowershellHelper.GetSkypeClient(serverConfiguration.ServerFQDN, serverConfiguration.VersionBase);

            serverConfiguration.ResetPowerShellParameters();


            // Remove takes no flag input, so EnableIPAudioVideo is always sent as false next to
            // the policy name and server settings.
            string mobilityPolicyInput = JSONHelper.SerializeObject(new SkypeMobilityPolicyDto { Name = policyName, EnableIPAudioVideo = false, ServerSettings = serverConfiguration.CastTo<SkypeServerSettingsPDto>() });

            var output = client.ExecutePowershell(nameof(RemoveMobilityPolicy), $"\"{mobilityPolicyInput}\"");

            if (client.HasErrors())
            { throw new GeneralException(output.ListErrorsToString(), ErrorCodes.PowershellException); }

            return new StatusDto(Status.SUCCESS);
        }

        /// <summary>
        /// A null PowerShellPort becomes 0 and 443 stays 443; username, password and VersionMajor
        /// are copied, then PopulateBaseData is applied with the same role.
        /// </summary>
        public static SkypeServerSettingsPDto SkypeServerSettingsPDto(SkypeServerRole serverDetails)
        {
            return (new SkypeServerSettingsPDto { PowerShellPort = serverDetails.PowerShellPort ?? 0, PowerShellUsername = serverDetails.PowerShellUsername, PowerShellPassword = serverDetails.PowerShellPassword, VersionMajor = serverDetails.VersionMajor }).PopulateBaseData<SkypeServerSettingsPDto>(serverDetails);
        }

        /// <summary>
        /// Items receives a selector returning only each policy's Name from the listed policies.
        /// </summary>
        public ItemListDto<SkypeServerItemDto> ListSkypeMobilityPolicies(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(SkypeServerCommunication.Shell(() => ListMobilityPolicies(serverRoleId)), list => list.MobilityPolicy.Select(p => p.Name));

        public int IsMobilityPolicyExist(string name, int apiUserId) => 0;

        public int IsMobilityPolicyExist(int serverId, string name, int apiUserId) => 0;

        /// <summary>
        /// Add, update and delete run the core method in Shell and pass its StatusDto to Check;
        /// apiUserId is not read.
        /// </summary>
        public StatusDto AddSkypeMobilityPolicy(MobilityPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Shell(() => AddMobilityPolicy(dto)));

        public StatusDto UpdateSkypeMobilityPolicy(MobilityPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Shell(() => UpdateMobilityPolicy(dto)));

        public StatusDto DeleteSkypeMobilityPolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Shell(() => RemoveMobilityPolicy(serverRoleId, policyName)));

        #endregion
    }
}
