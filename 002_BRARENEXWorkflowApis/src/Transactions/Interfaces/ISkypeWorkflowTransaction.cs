using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeWorkflowTransaction
    {
        /// <summary>
        /// Creates a workflow and returns the stored workflow.
        /// </summary>
        SkypeWorkflowDto AddWorkflow(SkypeWorkflowDto skypeWorkflowDto);

        SkypeWorkflowListDto ListSkypeWorkflows(SkypeWorkflowSearchDto searchDetails);

        SkypeWorkflowDto GetSkypeWorkflowDetails(int skypeWorkflowId);

        StatusDto DeleteSkypeWorkflow(SkypeWorkflowDeleteDto deleteSkypeWorkflow);

        /// <summary>
        /// Reads the workflow's general properties.
        /// </summary>
        SkypeWorkflowDto GetSkypeWorkflowGeneralProperties(int workflowId);

        /// <summary>
        /// Activation, federation and anonymity are each set separately through the same status
        /// type.
        /// </summary>
        StatusDto UpdateWorkflowActivationStatus(SkypeWorkflowStatusDto skypeWorkflowStatusDto);

        StatusDto UpdateWorkflowFederationStatus(SkypeWorkflowStatusDto skypeWorkflowStatusDto);

        StatusDto UpdateWorkflowAnonymityStatus(SkypeWorkflowStatusDto skypeWorkflowStatusDto);

        /// <summary>
        /// Each settings area is updated on its own through a type of its own.
        /// </summary>
        StatusDto UpdateWorkflowGeneralSettings(SkypeWorkflowGeneralSettingsDto skypeWorkflowSettingsDto);

        StatusDto UpdateWorkflowIvrSettings(SkypeWorkflowIvrSettingsDto skypeWorkflowIvrDto);

        /// <summary>
        /// Reads the IVR settings that the update above takes.
        /// </summary>
        SkypeWorkflowIvrSettingsDto GetWorkflowIvrSettings(int workflowId);

        StatusDto UpdateSkypeWorkflowManager(SkypeWorkflowManagersSettingsDto workflowManagersSettingsDto);

        StatusDto UpdateWorkflowMusicOnHoldSettings(SkypeWorkflowMusicOnHoldSettingsDto skypeWorkflowMusicOnHoldSettingsDto);

        StatusDto UpdateWorkflowWelcomeMessageSettings(WelcomeMessageSettingsDto welcomeMessageSettingsDto);

        /// <summary>
        /// Reads the welcome message settings that the update above takes.
        /// </summary>
        WelcomeMessageSettingsDto GetWorkflowWelcomeMessageSettings(int workflowId);
    }
}
