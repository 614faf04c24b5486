/*
 * Manages meeting configurations on a Skype server role by sending named PowerShell commands
 * through a Skype client. Each core method looks up the server by role id, gets a client from that
 * server's FQDN and VersionBase, resets the server's PowerShell parameters, runs a command named
 * after the method itself, and throws a GeneralException if the client reports errors. The methods
 * that take an apiUserId wrap those core methods in SkypeServerCommunication.Shell and pass the
 * result to Check or Items. Every path that does not throw reports the single SUCCESS status.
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

    public class SkypeMeetingConfigurationTransaction : TransactionBase, ISkypeMeetingConfigurationTransaction
    {


        public IEndpointsTransaction Endpoints { get; set; }

        /// <summary>The status codes of the shell's answers.</summary>
        private static class Status
        {
            /// <summary>
            /// The only status these methods return; failures surface as thrown exceptions, never
            /// as another code.
            /// </summary>
            public const string SUCCESS = "SUCCESS";
        }

        /// <summary>
        /// Passes the logger and transaction name to TransactionBase; nothing else is set here, so
        /// Endpoints stays null unless assigned afterwards.
        /// </summary>
        public SkypeMeetingConfigurationTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Methods

        public StatusDto AddMeetingConfiguration(MeetingConfigurationDto dto)
        {
            // The FQDN and VersionBase read from this lookup decide which server and which client
            // version the command goes to.
            var serverConfiguration = EndpointsHelper.GetServerDetails(EndpointTypes.SkypeServerRole, dto.ServerRoleId);

            var client = LyncPowershellHelper.GetSkypeClient(serverConfiguration.ServerFQDN, serverConfiguration.VersionBase);

            // Runs after the client is created, so the FQDN and VersionBase handed to
            // GetSkypeClient were read before the reset.
            serverConfiguration.ResetPowerShellParameters();

            // The command name comes from nameof, so renaming this method changes what is sent.
            // Each value is quoted as a Key:"value" pair; a null property interpolates as an empty
            // string, e.g. Description:"".
            var output = client.ExecutePowershell(nameof(AddMeetingConfiguration), $"Name:\"{dto.Name}\" Description:\"{dto.Description}\" JoinLauncherUrl:\"{dto.JoinLauncherUrl}\" LogoUrl:\"{dto.LogoUrl}\" HelpUrl:\"{dto.HelpUrl}\" LegalUrl:\"{dto.LegalUrl}\"");

            // The client, not the output, decides failure; the output's errors are joined into the
            // exception text with the PowershellException code.
            if (client.HasErrors())
            { throw new GeneralException(output.ListErrorsToString(), ErrorCodes.PowershellException); }

            return new StatusDto(Status.SUCCESS);
        }

        public StatusDto UpdateMeetingConfiguration(MeetingConfigurationDto dto)
        {
            var serverConfiguration = EndpointsHelper.GetServerDetails(EndpointTypes.SkypeServerRole, dto.ServerRoleId);

            var client = LyncPowershellHelper.GetSkypeClient(serverConfiguration.ServerFQDN, serverConfiguration.VersionBase);

            serverConfiguration.ResetPowerShellParameters();

            // Same arguments as add, except the configuration is addressed by Identity instead of
            // Name.
            var output = client.ExecutePowershell(nameof(UpdateMeetingConfiguration), $"Identity:\"{dto.Name}\" Description:\"{dto.Description}\" JoinLauncherUrl:\"{dto.JoinLauncherUrl}\" LogoUrl:\"{dto.LogoUrl}\" HelpUrl:\"{dto.HelpUrl}\" LegalUrl:\"{dto.LegalUrl}\"");

            if (client.HasErrors())
            { throw new GeneralException(output.ListErrorsToString(), ErrorCodes.PowershellException); }

            return new StatusDto(Status.SUCCESS);
        }

        public MeetingConfigurationListDto ListMeetingConfiguration(int serverRoleId)
        {          

            var serverConfiguration = EndpointsHelper.GetServerDetails(EndpointTypes.SkypeServerRole, serverRoleId);

            var client = LyncPowershellHelper.GetSkypeClient(serverConfiguration.ServerFQDN, serverConfiguration.VersionBase);

            serverConfiguration.ResetPowerShellParameters();

            // No arguments are sent; the command name alone selects the listing.
            var output = client.ExecutePowershell(nameof(ListMeetingConfiguration));

            if (client.HasErrors())
            { throw new GeneralException(output.ListErrorsToString(), ErrorCodes.PowershellException); }

            // Reached only when HasErrors is false; only the first result set, output[0], is
            // converted to MeetingConfiguration items.
            return new MeetingConfigurationListDto(output[0].CastToListOf<MeetingConfiguration>(), Status.SUCCESS);
        }

        public StatusDto RemoveMeetingConfiguration(int serverRoleId, string Name)
        {
            var serverConfiguration = EndpointsHelper.GetServerDetails(EndpointTypes.SkypeServerRole, serverRoleId);

            var client = LyncPowershellHelper.GetSkypeClient(serverConfiguration.ServerFQDN, serverConfiguration.VersionBase);

            serverConfiguration.ResetPowerShellParameters();

            // Only the Identity is sent, carrying the name of the configuration to delete.
            var output = client.ExecutePowershell(nameof(RemoveMeetingConfiguration), $"Identity:\"{Name}\"");

            if (client.HasErrors())
            { throw new GeneralException(output.ListErrorsToString(), ErrorCodes.PowershellException); }

            return new StatusDto(Status.SUCCESS);
        }

        /// <summary>
        /// Builds server settings from a role: a null PowerShellPort becomes 0, so null gives 0
        /// while 5986 stays 5986; PopulateBaseData is then applied with the same role.
        /// </summary>
        public static SkypeServerSettingsPDto SkypeServerSettingsPDto(SkypeServerRole serverDetails)
        {
            return (new SkypeServerSettingsPDto { PowerShellPort = serverDetails.PowerShellPort ?? 0, PowerShellUsername = serverDetails.PowerShellUsername, PowerShellPassword = serverDetails.PowerShellPassword, VersionMajor = serverDetails.VersionMajor }).PopulateBaseData<SkypeServerSettingsPDto>(serverDetails);
        }
            

        /// <summary>
        /// Runs ListMeetingConfiguration inside Shell and gives Items a selector that keeps only
        /// each configuration's Name.
        /// </summary>
        public ItemListDto<SkypeServerItemDto> ListSkypeMeetingConfiguration(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(SkypeServerCommunication.Shell(() => ListMeetingConfiguration(serverRoleId)), list => list.MeetingConfiguration.Select(p => p.Name));

        public int IsSkypeMeetingConfigurationExist(string name, int apiUserId) => 0;

        public int IsSkypeMeetingConfigurationExist(int serverId, string name, int apiUserId) => 0;

        /// <summary>
        /// Add and update run the core method inside Shell and pass its StatusDto to Check;
        /// apiUserId is not read.
        /// </summary>
        public StatusDto AddSkypeMeetingConfiguration(MeetingConfigurationDto dto, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Shell(() => AddMeetingConfiguration(dto)));

        public StatusDto UpdateSkypeMeetingConfiguration(MeetingConfigurationDto dto, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Shell(() => UpdateMeetingConfiguration(dto)));

        /// <summary>
        /// This removes a meeting configuration: policyName is sent as the Identity to
        /// RemoveMeetingConfiguration.
        /// </summary>
        public StatusDto DeleteSkypeConferencingPolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(SkypeServerCommunication.Shell(() => RemoveMeetingConfiguration(serverRoleId, policyName)));

        #endregion
    }
}
