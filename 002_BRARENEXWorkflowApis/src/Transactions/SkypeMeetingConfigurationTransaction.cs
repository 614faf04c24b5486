namespace BRARENEX.Workflow.Apis.Transactions
{
    using BRARENEX.Common.Provisioning.Dtos.Skype;
    using BRARENEX.Workflow.Apis.Models.Shared;
    using BRARENEX.Workflow.Apis.Provisioning.Dtos.Skype;
    using BRARENEX.Workflow.Apis.Transactions.Interfaces;
    using BRARENEX.Workflow.Apis.Models.ServerRoles;
    using BRARENEX.Workflow.Apis.Models.Skype;
    using BRARENEX.Workflow.Apis.Provisioning.Dtos.General;
    using BRARENEX.Workflow.Apis.Transactions.Endpoints.Helpers;
    using BRARENEX.Workflow.Apis.Transactions.Endpoints.Helpers.Interfaces;
    using Exceptions;
    using Models.Exceptions;
    using Models.Logging;
    using BRARENEX.Workflow.Apis.Transactions.Hooks;
    using BRARENEX.Workflow.Apis.Transactions.Hooks.Interfaces;
    using BRARENEX.Workflow.Apis.Models.Enums;
    using BRARENEX.Workflow.Apis.Models.Shared.Helpers;
    using BRARENEX.Workflow.Apis.Models.Skype.Helpers;
    using BRARENEX.Workflow.Apis.Models.Shared.Helpers.Interfaces;
    using BRARENEX.Common.Helpers;

    public class SkypeMeetingConfigurationTransaction : TransactionBase, ISkypeMeetingConfigurationTransaction
    {


        public IEndpointsTransaction Endpoints { get; set; }

        #region Methods

        public StatusDto AddMeetingConfiguration(MeetingConfigurationDto dto)
        {
            var serverConfiguration = EndpointsHelper.GetServerDetails(EndpointTypes.SkypeServerRole, dto.ServerRoleId);

            var client = LyncPowershellHelper.GetSkypeClient(serverConfiguration.ServerFQDN, serverConfiguration.VersionBase);

            serverConfiguration.ResetPowerShellParameters();

            var output = client.ExecutePowershell(nameof(AddMeetingConfiguration), $"Name:\"{dto.Name}\" Description:\"{dto.Description}\" JoinLauncherUrl:\"{dto.JoinLauncherUrl}\" LogoUrl:\"{dto.LogoUrl}\" HelpUrl:\"{dto.HelpUrl}\" LegalUrl:\"{dto.LegalUrl}\"");

            if (client.HasErrors())
            { throw new GeneralException(output.ListErrorsToString(), ErrorCodes.PowershellException); }

            return new StatusDto(Status.SUCCESS);
        }

        public StatusDto UpdateMeetingConfiguration(MeetingConfigurationDto dto)
        {
            var serverConfiguration = EndpointsHelper.GetServerDetails(EndpointTypes.SkypeServerRole, dto.ServerRoleId);

            var client = LyncPowershellHelper.GetSkypeClient(serverConfiguration.ServerFQDN, serverConfiguration.VersionBase);

            serverConfiguration.ResetPowerShellParameters();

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

            var output = client.ExecutePowershell(nameof(ListMeetingConfiguration));

            if (client.HasErrors())
            { throw new GeneralException(output.ListErrorsToString(), ErrorCodes.PowershellException); }

            return new MeetingConfigurationListDto(output[0].CastToListOf<MeetingConfiguration>(), Status.SUCCESS);
        }

        public StatusDto RemoveMeetingConfiguration(int serverRoleId, string Name)
        {
            var serverConfiguration = EndpointsHelper.GetServerDetails(EndpointTypes.SkypeServerRole, serverRoleId);

            var client = LyncPowershellHelper.GetSkypeClient(serverConfiguration.ServerFQDN, serverConfiguration.VersionBase);

            serverConfiguration.ResetPowerShellParameters();

            var output = client.ExecutePowershell(nameof(RemoveMeetingConfiguration), $"Identity:\"{Name}\"");

            if (client.HasErrors())
            { throw new GeneralException(output.ListErrorsToString(), ErrorCodes.PowershellException); }

            return new StatusDto(Status.SUCCESS);
        }

        public static SkypeServerSettingsPDto SkypeServerSettingsPDto(SkypeServerRole serverDetails)
        {
            return (new SkypeServerSettingsPDto { PowerShellPort = serverDetails.PowerShellPort ?? 0, PowerShellUsername = serverDetails.PowerShellUsername, PowerShellPassword = serverDetails.PowerShellPassword, VersionMajor = serverDetails.VersionMajor }).PopulateBaseData<SkypeServerSettingsPDto>(serverDetails);
        }
            

        #endregion
    }
}
