/*
 * Validators for the Skype workflow requests, each collecting refusal message keys in a shared
 * Validity rather than throwing. The abstract base supplies the common checks: which user is
 * signed in, whether an organization or workflow is reachable, and whether a workflow name is
 * free. Each subclass's Valid method composes these checks and returns the same Validity. Most
 * checks stop early once the workflow or organization is refused, so later keys are not added.
 * Several request types reuse another validator's checks by inheriting it, changing only the
 * message key where one differs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Validations;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Validator.Skype
{
    /// <summary>
    /// The checks of SkypeWorkflowController's requests: each refusal is a message key (the
    /// controller answers 400 with the keys joined by commas). A workflow is reached when it exists
    /// and its organization is one the signed-in user may reach.
    /// </summary>
    public abstract class SkypeWorkflowValidator
    {
        protected readonly IUserPermissionsTransaction UserPermissions;
        protected readonly ISkypeWorkflowTransaction Workflows;
        /// <summary>
        /// Errors accumulate in this one instance across every Valid call made on the same
        /// validator object.
        /// </summary>
        protected readonly Validity Validity = new Validity();

        protected SkypeWorkflowValidator(IUserPermissionsTransaction userPermissions, ISkypeWorkflowTransaction workflows)
        {
            UserPermissions = userPermissions;
            Workflows = workflows;
        }

        /// <summary>The signed-in user (the request identity's ApiUserId claim).</summary>
        protected static int SignedInUserId => TokenUtil.GetClaim("ApiUserId") as int? ?? -1;

        protected void Refuse(string messageKey) => Validity.Errors.Add(new ValidationError { MessageKey = messageKey });

        /// <summary>
        /// Needs both an existing organization and a permission for the signed-in user; a failure
        /// of either gives the same refusal key.
        /// </summary>
        protected bool OrganizationReached(int organizationId) =>
            OrganizationDirectory.Find(organizationId) != null && UserPermissions.UserOrganizationIsValid(SignedInUserId, organizationId);

        /// <summary>The workflow when the user reaches it, else null with its refusal.</summary>
        protected Api.Model.SkypeWorkflow Reach(int workflowId)
        {
            // When the workflow does not exist, it is refused and the null from the lookup is what
            // gets returned.
            var workflow = Workflows.GetSkypeWorkflowDetails(workflowId);
            if (workflow == null)
            {
                Refuse("SkypeWorkflowNotExists");
            }
            else if (!UserPermissions.UserOrganizationIsValid(SignedInUserId, workflow.OrganizationId))
            {
                Refuse("InvalidOrganization");
                return null;
            }
            return workflow;
        }

        /// <summary>Whether another workflow of the organization has the name.</summary>
        protected bool NameTaken(int organizationId, string name, int exceptWorkflowId) =>
            Workflows.ListSkypeWorkflows(new Api.Model.Search { OrganizationId = organizationId, SearchString = name, PageSize = int.MaxValue })
                .Items.Any(w => w.Id != exceptWorkflowId && string.Equals(w.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// A blank or whitespace name is refused as invalid and the duplicate lookup is skipped.
        /// </summary>
        protected void CheckName(int organizationId, string name, int exceptWorkflowId)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                Refuse("InvalidWorkflowName");
            }
            else if (NameTaken(organizationId, name, exceptWorkflowId))
            {
                Refuse("WorkflowNameExists");
            }
        }
    }

    /// <summary>A new workflow: an organization the user reaches, a free name, a free line URI of the panel, known servers.</summary>
    public class CreateSkypeWorkflow : SkypeWorkflowValidator
    {
        private readonly ILineUriTransaction _lineUris;
        private readonly IServersTransaction _servers;

        public CreateSkypeWorkflow(IUserPermissionsTransaction userPermissions, ISkypeWorkflowTransaction workflows, ILineUriTransaction lineUris,
            IServersTransaction servers, IServerInfoTransaction serverInfo) : base(userPermissions, workflows)
        {
            _lineUris = lineUris;
            _servers = servers;
        }

        public Validity Valid(SkypeWorkflowDto input)
        {
            // Nothing else is checked when the input is null or the organization is unreachable.
            if (input == null || !OrganizationReached(input.OrganizationId))
            {
                Refuse("InvalidOrganization");
                return Validity;
            }
            // Id 0 excludes no existing workflow, so any workflow with the same name counts as a
            // clash.
            CheckName(input.OrganizationId, input.WorkflowName, 0);
            if (input.LineUriId.HasValue)
            {
                var lineUri = _lineUris.GetLineUriDetails(input.LineUriId.Value);
                // The line URI must exist, report Success and belong to the same organization.
                if (lineUri == null || !lineUri.Success || lineUri.OrganizationId != input.OrganizationId)
                {
                    Refuse("InvalidLineUri");
                }
                else if (lineUri.AssignedTo != 0 || Workflows.ListSkypeWorkflows(new Api.Model.Search { OrganizationId = input.OrganizationId, PageSize = int.MaxValue })
                    .Items.Any(w => Workflows.GetSkypeWorkflowDetails(w.Id)?.LineUriId == input.LineUriId))
                {
                    Refuse("LineUriAlreadyAssigned");
                }
            }
            // A null server list counts as empty. The loop stops at the first unknown server, so
            // at most one InvalidServer is added.
            foreach (var serverId in input.ServerIds ?? new List<int>())
            {
                if (_servers.GetServerById(serverId) == null)
                {
                    Refuse("InvalidServer");
                    break;
                }
            }
            return Validity;
        }
    }

    public class ListSkypeWorkflows : SkypeWorkflowValidator
    {
        private static readonly string[] Orders = { "Id", "Name" };

        /// <summary>
        /// Passes no workflow transaction, so only the organization checks of the base class can be
        /// used here.
        /// </summary>
        public ListSkypeWorkflows(IUserPermissionsTransaction userPermissions) : base(userPermissions, null)
        {
        }

        public Validity Valid(SkypeWorkflowSearchDto search)
        {
            if (search == null || !OrganizationReached(search.OrganizationId))
            {
                Refuse("InvalidOrganization");
                return Validity;
            }
            // An empty OrderBy is accepted; otherwise it must be "Id" or "Name" in any case.
            if (!string.IsNullOrEmpty(search.OrderBy) && !Orders.Contains(search.OrderBy, StringComparer.OrdinalIgnoreCase))
            {
                Refuse("InvalidOrder");
            }
            // Page numbering starts at 1, and page and page size are checked independently, so
            // both can be refused together.
            if (search.Page < 1)
            {
                Refuse("InvalidPageNumber");
            }
            if (search.PageSize < 1)
            {
                Refuse("InvalidPageSize");
            }
            return Validity;
        }
    }

    public class DeleteSkypeWorkflow : SkypeWorkflowValidator
    {
        public DeleteSkypeWorkflow(IUserPermissionsTransaction userPermissions, ISkypeWorkflowTransaction workflows) : base(userPermissions, workflows)
        {
        }

        /// <summary>
        /// Requires only that the workflow exists and that its organization is reachable.
        /// </summary>
        public Validity Valid(int workflowId)
        {
            Reach(workflowId);
            return Validity;
        }
    }

    /// <summary>
    /// Reuses the existence and organization check of DeleteSkypeWorkflow unchanged.
    /// </summary>
    public class GetWorkflowIvrSettings : DeleteSkypeWorkflow
    {
        public GetWorkflowIvrSettings(IUserPermissionsTransaction userPermissions, ISkypeWorkflowTransaction workflows) : base(userPermissions, workflows)
        {
        }
    }

    public class GetWorkflowWelcomeMessage : DeleteSkypeWorkflow
    {
        public GetWorkflowWelcomeMessage(IUserPermissionsTransaction userPermissions, ISkypeWorkflowTransaction workflows) : base(userPermissions, workflows)
        {
        }
    }

    /// <summary>A status change names its new value.</summary>
    public class UpdateWorkflowActivationStatus : SkypeWorkflowValidator
    {
        /// <summary>
        /// Message key added when the new value is missing; each subclass passes its own key.
        /// </summary>
        private readonly string _missing;

        public UpdateWorkflowActivationStatus(IUserPermissionsTransaction userPermissions, ISkypeWorkflowTransaction workflows) : this(userPermissions, workflows, "InvalidWorkflowActive")
        {
        }

        protected UpdateWorkflowActivationStatus(IUserPermissionsTransaction userPermissions, ISkypeWorkflowTransaction workflows, string missing) : base(userPermissions, workflows)
        {
            _missing = missing;
        }

        public Validity Valid(int workflowId, bool? value)
        {
            // A missing value is reported only for a reachable workflow, so a refused workflow
            // carries a single key.
            if (Reach(workflowId) != null && value == null)
            {
                Refuse(_missing);
            }
            return Validity;
        }
    }

    public class UpdateWorkflowFederationStatus : UpdateWorkflowActivationStatus
    {
        public UpdateWorkflowFederationStatus(IUserPermissionsTransaction userPermissions, ISkypeWorkflowTransaction workflows) : base(userPermissions, workflows, "InvalidFederation")
        {
        }
    }

    public class UpdateWorkflowAnonymityStatus : UpdateWorkflowActivationStatus
    {
        public UpdateWorkflowAnonymityStatus(IUserPermissionsTransaction userPermissions, ISkypeWorkflowTransaction workflows) : base(userPermissions, workflows, "InvalidAnonymity")
        {
        }
    }

    public class UpdateWorkflowSettings : SkypeWorkflowValidator
    {
        public UpdateWorkflowSettings(IUserPermissionsTransaction userPermissions, ISkypeWorkflowTransaction workflows) : base(userPermissions, workflows)
        {
        }

        /// <summary>
        /// A null settings object gives a null name and so InvalidWorkflowName. The workflow's own
        /// id is excluded, so keeping the current name passes.
        /// </summary>
        public Validity Valid(int workflowId, SkypeWorkflowGeneralSettingsDto settings)
        {
            var workflow = Reach(workflowId);
            if (workflow != null)
            {
                CheckName(workflow.OrganizationId, settings?.WorkflowName, workflowId);
            }
            return Validity;
        }
    }

    public class UpdateWorkflowIvrSettings : SkypeWorkflowValidator
    {
        public UpdateWorkflowIvrSettings(IUserPermissionsTransaction userPermissions, ISkypeWorkflowTransaction workflows) : base(userPermissions, workflows)
        {
        }

        public Validity Valid(int workflowId, SkypeWorkflowIvrSettingsDto settings)
        {
            if (Reach(workflowId) == null)
            {
                return Validity;
            }
            // Enabled is required and its absence ends the check. The welcome message and music on
            // hold sections are optional, but each present one must be filled in.
            if (settings?.Enabled == null)
            {
                Refuse("InvalidIvrEnabled");
                return Validity;
            }
            if (settings.WelcomeMessage != null && string.IsNullOrWhiteSpace(settings.WelcomeMessage.Message))
            {
                Refuse("InvalidWelcomeMessage");
            }
            if (settings.MusicOnHold != null && string.IsNullOrWhiteSpace(settings.MusicOnHold.MOHPlayType))
            {
                Refuse("InvalidMusicOnHold");
            }
            return Validity;
        }
    }

    public class UpdateWorkflowMusicOnHold : SkypeWorkflowValidator
    {
        public UpdateWorkflowMusicOnHold(IUserPermissionsTransaction userPermissions, ISkypeWorkflowTransaction workflows) : base(userPermissions, workflows)
        {
        }

        /// <summary>Whether the workflow uses its music on hold settings (unless the request says not).</summary>
        public bool UserMomSettings { get; private set; } = true;

        public Validity Valid(int workflowId, SkypeWorkflowMusicOnHoldSettingsDto settings)
        {
            if (Reach(workflowId) != null && string.IsNullOrWhiteSpace(settings?.MOHPlayType))
            {
                Refuse("InvalidMusicOnHold");
            }
            UserMomSettings = settings?.UseMusicOnHoldSettings != false;
            return Validity;
        }
    }

    public class UpdateWorkflowWelcomeMessage : SkypeWorkflowValidator
    {
        public UpdateWorkflowWelcomeMessage(IUserPermissionsTransaction userPermissions, ISkypeWorkflowTransaction workflows) : base(userPermissions, workflows)
        {
        }

        public Validity Valid(int workflowId, WorkflowWelcomeMessageDto welcomeMessage)
        {
            if (Reach(workflowId) != null && string.IsNullOrWhiteSpace(welcomeMessage?.Message))
            {
                Refuse("InvalidWelcomeMessage");
            }
            return Validity;
        }
    }
}

namespace BRARENEX.Workflow.Apis.Validators.Skype
{
    /// <summary>The managers of a workflow: at least one, each a Skype user of the workflow's organization.</summary>
    public class UpdateWorkflowManagerSettings : Validator.Skype.SkypeWorkflowValidator
    {
        public UpdateWorkflowManagerSettings(IUserPermissionsTransaction userPermissions, ISkypeWorkflowTransaction workflows, ILineUriTransaction lineUris) : base(userPermissions, workflows)
        {
        }

        public Validity Valid(int workflowId, SkypeWorkflowManagersSettingsDto settings)
        {
            var workflow = Reach(workflowId);
            if (workflow == null)
            {
                return Validity;
            }
            var ids = settings?.Managers?.Select(m => m.Id).ToList() ?? new List<int>();
            // Keeps only the requested ids that are Skype users of the workflow's own
            // organization.
            var users = new UnitOfWork().Repository<SkypeUser>().Where(u => u.OrganizationId == workflow.OrganizationId && ids.Contains(u.Id)).Select(u => u.Id).ToList();
            // Refused when no manager is given or when any id was not found in that organization.
            // For example, [3, 5] is refused when only user 3 belongs to it, while a repeated id
            // that is found passes.
            if (ids.Count == 0 || ids.Any(id => !users.Contains(id)))
            {
                Refuse("InvalidManagers");
            }
            return Validity;
        }
    }
}
