// The Skype for Business agent's response-group workflows (see Program.cs and SkypeAgent.cs): each
// workflow is kept in memory by name with its line URI, status, federation and anonymity, greeting,
// music on hold, managers and IVR settings, so what is set can be read back.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Skype;

namespace Agents
{
    public partial class SkypeAgent
    {
        readonly Dictionary<string, SkypeWorkflowDetailsPDto> _workflows = Names.Map<SkypeWorkflowDetailsPDto>();

        public StatusPDto CreateWorkflow(SkypeCreateWorkflowPDto workflow)
        {
            if (string.IsNullOrEmpty(workflow.Name) || _workflows.ContainsKey(workflow.Name))
                return Program.Failed("Workflow " + workflow.Name + " already exists or has no name");
            _workflows[workflow.Name] = new SkypeWorkflowDetailsPDto
            {
                Name = workflow.Name, LineUri = workflow.LineUri, Active = workflow.Active, Managers = new List<string>(),
                IvrSettings = new SkypeWorkflowIvrSettingsPDto { Name = workflow.Name, Enabled = workflow.Ivr, UseMusicOnHoldSettings = true, MenuOptions = new List<string>() }
            };
            return Program.Succeeded();
        }

        SkypeWorkflowDetailsPDto Workflow(string name) =>
            _workflows.TryGetValue(name ?? "", out var workflow) ? workflow : throw new ArgumentException("Workflow " + name + " does not exist");

        /// <summary>Changes the workflow of that name; an unknown name answers a failed status.</summary>
        StatusPDto Change(string name, Action<SkypeWorkflowDetailsPDto> change)
        {
            if (!_workflows.TryGetValue(name ?? "", out var workflow))
                return Program.Failed("Workflow " + name + " does not exist");
            change(workflow);
            return Program.Succeeded();
        }

        public SkypeWorkflowDetailsPDto GetWorkflowDetails(SkypeWorkflowDetailsPDto workflow) => Workflow(workflow.Name);

        public SkypeWorkflowIvrSettingsPDto GetWorkflowIvrSettings(SkypeWorkflowIvrSettingsPDto workflow) => Workflow(workflow.Name).IvrSettings;

        public WelcomeMessageSettingsPDto GetWorkflowWelcomeMessageSettings(WelcomeMessageSettingsPDto workflow) =>
            new WelcomeMessageSettingsPDto { Name = workflow.Name, Message = Workflow(workflow.Name).IvrSettings.WelcomeMessage };

        public StatusPDto UpdateWorkflowStatus(SkypeWorkflowStatusPDto workflow) => Change(workflow.Name, w => w.Active = workflow.Enabled);

        public StatusPDto UpdateWorkflowAnonymityStatus(SkypeWorkflowStatusPDto workflow) => Change(workflow.Name, w => w.Anonymity = workflow.Enabled);

        public StatusPDto UpdateWorkflowFederationStatus(SkypeWorkflowStatusPDto workflow) => Change(workflow.Name, w => w.Federation = workflow.Enabled);

        /// <summary>The settings given (a null leaves one as it is); a new name renames the workflow.</summary>
        public StatusPDto UpdateWorkflowGeneralSettings(SkypeWorkflowGeneralSettingsPDto workflow)
        {
            var rename = !string.IsNullOrEmpty(workflow.NewName) && !string.Equals(workflow.NewName, workflow.Name, StringComparison.OrdinalIgnoreCase);
            if (rename && _workflows.ContainsKey(workflow.NewName))
                return Program.Failed("Workflow " + workflow.NewName + " already exists");
            return Change(workflow.Name, w =>
            {
                w.Federation = workflow.Federation ?? w.Federation;
                w.Anonymity = workflow.Anonymity ?? w.Anonymity;
                w.GreetingMessage = workflow.GreetingMessage ?? w.GreetingMessage;
                w.MusicOnHold = workflow.MusicOnHold ?? w.MusicOnHold;
                if (rename)
                {
                    _workflows.Remove(w.Name);
                    w.Name = w.IvrSettings.Name = workflow.NewName;
                    _workflows[w.Name] = w;
                }
            });
        }

        public StatusPDto UpdateWorkflowIvrSettings(SkypeWorkflowIvrSettingsPDto workflow) => Change(workflow.Name, w =>
        {
            w.IvrSettings.Enabled = workflow.Enabled ?? w.IvrSettings.Enabled;
            w.IvrSettings.UseMusicOnHoldSettings = workflow.UseMusicOnHoldSettings;
        });

        public StatusPDto UpdateWorkflowManager(SkypeWorkflowManagersSettingsPDto workflow) =>
            Change(workflow.Name, w => w.Managers = workflow.Managers ?? new List<string>());

        public StatusPDto UpdateWorkflowMusicOnHoldSettings(SkypeWorkflowMusicOnHoldSettingsPDto workflow) =>
            Change(workflow.Name, w => w.IvrSettings.MOHPlayType = workflow.MOHPlayType);

        public StatusPDto UpdateWorkflowWelcomeMessageSettings(WelcomeMessageSettingsPDto workflow) =>
            Change(workflow.Name, w => w.IvrSettings.WelcomeMessage = workflow.Message);

        public StatusPDto DeleteWorkflow(SkypeWorkflowDeletePDto workflow) =>
            _workflows.Remove(workflow.Name ?? "") ? Program.Succeeded() : Program.Failed("Workflow " + workflow.Name + " does not exist");
    }
}
