/*
 * Declares the Skype workflow operations in two sets. The first works on workflow DTOs: adding,
 * searching, reading, deleting, switching activation, federation and anonymity, and updating
 * general, IVR, manager, music-on-hold and welcome-message settings. The second uses Api.Model
 * types and plain arguments, keyed by workflow id and at times organization id. Its switches
 * return bool, and several of its updates return void, so they give the caller no result.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISkypeWorkflowTransaction
    {
        SkypeWorkflowDto AddWorkflow(SkypeWorkflowDto skypeWorkflowDto);

        SkypeWorkflowListDto ListSkypeWorkflows(SkypeWorkflowSearchDto searchDetails);

        /// <summary>
        /// Returns the API-layer model even though it sits among the DTO members.
        /// </summary>
        Api.Model.SkypeWorkflow GetSkypeWorkflowDetails(int skypeWorkflowId);

        StatusDto DeleteSkypeWorkflow(SkypeWorkflowDeleteDto deleteSkypeWorkflow);

        SkypeWorkflowDto GetSkypeWorkflowGeneralProperties(int workflowId);

        StatusDto UpdateWorkflowActivationStatus(SkypeWorkflowStatusDto skypeWorkflowStatusDto);

        StatusDto UpdateWorkflowFederationStatus(SkypeWorkflowStatusDto skypeWorkflowStatusDto);

        StatusDto UpdateWorkflowAnonymityStatus(SkypeWorkflowStatusDto skypeWorkflowStatusDto);

        StatusDto UpdateWorkflowGeneralSettings(SkypeWorkflowGeneralSettingsDto skypeWorkflowSettingsDto);

        StatusDto UpdateWorkflowIvrSettings(SkypeWorkflowIvrSettingsDto skypeWorkflowIvrDto);

        SkypeWorkflowIvrSettingsDto GetWorkflowIvrSettings(int workflowId);

        StatusDto UpdateSkypeWorkflowManager(SkypeWorkflowManagersSettingsDto workflowManagersSettingsDto);

        StatusDto UpdateWorkflowMusicOnHoldSettings(SkypeWorkflowMusicOnHoldSettingsDto skypeWorkflowMusicOnHoldSettingsDto);

        StatusDto UpdateWorkflowWelcomeMessageSettings(WelcomeMessageSettingsDto welcomeMessageSettingsDto);

        WelcomeMessageSettingsDto GetWorkflowWelcomeMessageSettings(int workflowId);

        // The forms that SkypeWorkflowController calls (with the API layer's models).
        Api.Model.SkypeWorkflow AddSkypeWorkflow(Api.Model.SkypeWorkflow skypeWorkflow);
        /// <summary>
        /// Search comes in as Api.Model.Search and each hit is a NameId, not a full workflow.
        /// </summary>
        Api.Model.SearchResult<Api.Model.NameId> ListSkypeWorkflows(Api.Model.Search search);
        void DeleteSkypeWorkflow(int workflowId);
        Api.Model.SkypeWorkflowSettings GetSkypeWorkflowSettings(int workflowId);
        /// <summary>
        /// active is nullable here, while federation and anonymity below are plain bools.
        /// </summary>
        bool UpdateWorkflowActivationStatus(int workflowId, bool? active);
        bool UpdateWorkflowFederationStatus(int workflowId, bool federation);
        bool UpdateWorkflowAnonymityStatus(int workflowId, bool anonymity);
        /// <summary>
        /// Each setting is passed on its own; federation and anonymity are nullable in this member.
        /// </summary>
        bool UpdateSkypeWorkflowSettings(int organizationId, int workflowId, string workflowName, bool? federation, bool? anonymity, string greetingMessage, string musicOnHold);
        /// <summary>
        /// enabled is nullable, and useMusicOnHoldSettings is a plain bool.
        /// </summary>
        void UpdateSkypeWorkflowIvrSettings(int workflowId, bool? enabled, bool useMusicOnHoldSettings);
        void UpdateSkypeWorkflowWelcomeMessage(int workflowId, Api.Model.WorkflowWelcomeMessage welcomeMessage);
        void UpdateSkypeWorkflowMusicOnHold(int workflowId, Api.Model.WorkflowMusicOnHold musicOnHold);
        Api.Model.WorkflowWelcomeMessage GetWorkflowWelcomeMessage(int workflowId);
        Api.Model.WorkflowMusicOnHold GetWorkflowMusicOnHoldSettings(int workflowId);
        /// <summary>
        /// Returns only a bool; the IVR menu options come from GetWorkflowIvrMenuOptions.
        /// </summary>
        bool GetSkypeWorkflowIvrSettings(int workflowId);
        System.Collections.Generic.List<Api.Model.WorkflowMenuOption> GetWorkflowIvrMenuOptions(int workflowId);
        /// <summary>
        /// Managers are given as an array of ids, with the organization and workflow ids.
        /// </summary>
        void UpdateSkypeWorkflowManagerSettings(int organizationId, int workflowId, int[] managerIds);
    }
}
