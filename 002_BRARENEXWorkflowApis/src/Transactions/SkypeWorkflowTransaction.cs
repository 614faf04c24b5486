/*
 * Turns workflow requests into calls on the Skype endpoint of the organization's server role and
 * keeps the matching SkypeWorkflow row in step. Every change goes to the server first through
 * Change, which throws ProvisioningFailedError when the status is refused. The row is written only
 * after that call returns, so a refusal leaves the database untouched. Settings, IVR, welcome
 * message and music on hold are read from the server using the row's stored Name, while the list
 * and details come from the rows alone. The DTO methods at the end wrap these forms: Status turns
 * an unknown id into 404 and a refusal into 400.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using AutoMapper;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.DAL.Exceptions;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Api.Model;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;
using SkypeWorkflow = BRARENEX.Workflow.Apis.Api.Model.SkypeWorkflow;
using SkypeWorkflowRow = BRARENEX.DAL.Entities.SkypeWorkflow;
using Server = BRARENEX.Workflow.Apis.Api.Model.Server;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The response-group workflows of the organizations: made, changed and removed on the Skype
    /// for Business server of the organization's server role (through SkypeServerCommunication) and
    /// recorded as SkypeWorkflow rows (name, line URI, IVR, status, servers); their settings are read
    /// from the server. A change the server refuses throws ProvisioningFailedError with its errors.
    /// </summary>
    public class SkypeWorkflowTransaction : TransactionBase, ISkypeWorkflowTransaction
    {
        /// <summary>
        /// Not set by the constructor; every server call hands it to SkypeServerCommunication.Call
        /// together with the row's ServerRoleId.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public SkypeWorkflowTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Each lookup opens a fresh UnitOfWork and gives null when no row has the id. The methods
        /// that return bool or a nullable result test for that null before going to the server.
        /// </summary>
        private static SkypeWorkflowRow Row(int workflowId) => new UnitOfWork().Repository<SkypeWorkflowRow>().FirstOrDefault(x => x.Id == workflowId);

        /// <summary>
        /// ServerIds is stored as ids joined by ';', so "3;7" gives servers 3 and 7, and a null or
        /// empty value gives an empty list. LineUri is the text of the LineUri row the id points
        /// to, and null when the id is null or matches no row.
        /// </summary>
        private static SkypeWorkflow ToModel(SkypeWorkflowRow row) => new SkypeWorkflow
        {
            SkypeWorkflowId = row.Id, OrganizationId = row.OrganizationId, WorkflowName = row.Name, LineUriId = row.LineUriId, Ivr = row.Ivr, WorkflowActive = row.Active,
            LineUri = row.LineUriId == null ? null : new UnitOfWork().Repository<LineUri>().FirstOrDefault(x => x.Id == row.LineUriId)?.LineURI,
            WorkFlowServerArrangement = row.ServerArrangement,
            Servers = (row.ServerIds ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(id => new Server { ServerId = int.Parse(id) }).ToList()
        };

        /// <summary>
        /// Writes the whole row back in its own completed UnitOfWorkScope. Callers run it only
        /// after the server has accepted the change.
        /// </summary>
        private static void Save(SkypeWorkflowRow row)
        {
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<SkypeWorkflowRow>().Update(row);
                scope.Complete();
            }
        }

        /// <summary>The operation's answer from the server of the workflow's role.</summary>
        private T Call<T>(SkypeWorkflowRow row, Func<ISkypeEndpoint, SkypeServerSettingsPDto, T> operation) =>
            SkypeServerCommunication.Call(Endpoints, row.ServerRoleId, operation);

        /// <summary>A change on the server of the workflow's role; its refusal throws ProvisioningFailedError.</summary>
        private void Change(SkypeWorkflowRow row, Func<ISkypeEndpoint, SkypeServerSettingsPDto, StatusPDto> operation)
        {
            // Call returns the endpoint's status for the row's server role, whatever that status
            // is.
            var status = Call(row, operation);
            if (!status.IsSucceed)
            {
                // The server's errors are joined with "; " into the message, which the DTO methods
                // pass on as the 400 message; two errors "a" and "b" give "a; b".
                throw new ProvisioningFailedError(string.Join("; ", status.Errors));
            }
        }

        public SkypeWorkflow AddSkypeWorkflow(SkypeWorkflow skypeWorkflow)
        {
            // An unknown organization throws before any server call. The row takes the
            // organization's server role and owner rather than anything in the request.
            var organization = Find(skypeWorkflow.OrganizationId) ?? throw new ProvisioningFailedError("Organization not found");
            // Servers 3 and 7 become "3;7", which ToModel splits back; a null or empty Servers
            // list gives an empty string.
            var row = new SkypeWorkflowRow
            {
                OrganizationId = organization.Id, ServerRoleId = organization.ServerRoleId, OwnerId = organization.OwnerId, Name = skypeWorkflow.WorkflowName, LineUriId = skypeWorkflow.LineUriId,
                Ivr = skypeWorkflow.Ivr, Active = skypeWorkflow.WorkflowActive, ServerArrangement = skypeWorkflow.WorkFlowServerArrangement,
                ServerIds = string.Join(";", (skypeWorkflow.Servers ?? new List<Server>()).Select(s => s.ServerId))
            };
            // The server takes the URI text while the row keeps only its id, so the text is looked
            // up through ToModel before the row exists.
            var lineUri = ToModel(row).LineUri;
            // The server creates the workflow before the row is stored, so a refusal throws and no
            // row is written.
            Change(row, (skype, settings) => skype.CreateWorkflow(new SkypeCreateWorkflowPDto { Settings = settings, Name = row.Name, LineUri = lineUri, Ivr = row.Ivr, Active = row.Active }));
            using (var scope = new UnitOfWorkScope())
            {
                // The row Add returns replaces the local one and is what the returned model is
                // built from.
                row = new UnitOfWork().Repository<SkypeWorkflowRow>().Add(row);
                scope.Complete();
            }
            return ToModel(row);
        }

        /// <summary>The organization's workflows whose name holds the search string, ordered by name or id, one page.</summary>
        public SearchResult<NameId> ListSkypeWorkflows(Search search)
        {
            // All rows of the organization are loaded, and the name filter then runs in memory
            // without regard to case. A null or empty search string keeps every row, and a null
            // name is matched as an empty one.
            var rows = new UnitOfWork().Repository<SkypeWorkflowRow>().Where(x => x.OrganizationId == search.OrganizationId).ToList()
                .Where(x => string.IsNullOrEmpty(search.SearchString) || (x.Name ?? "").IndexOf(search.SearchString, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            var byName = string.Equals(search.OrderBy, "Name", StringComparison.OrdinalIgnoreCase);
            // Any OrderBy other than "Name", in any case, sorts by id; a null OrderBy does the
            // same.
            var ordered = byName ? rows.OrderBy(x => x.Name, StringComparer.OrdinalIgnoreCase).ToList() : rows.OrderBy(x => x.Id).ToList();
            if (!search.OrderByAsc)
            {
                // Descending order is simply the ascending list reversed.
                ordered.Reverse();
            }
            // Page is one-based: page 2 with PageSize 10 skips 10 rows and takes the next 10.
            // TotalItems counts every match, not just the page.
            var page = ordered.Skip((search.Page - 1) * search.PageSize).Take(search.PageSize);
            return new SearchResult<NameId> { Items = page.Select(x => new NameId { Id = x.Id, Name = x.Name }).ToList(), TotalItems = rows.Count };
        }

        public SkypeWorkflow GetSkypeWorkflowDetails(int skypeWorkflowId)
        {
            var row = Row(skypeWorkflowId);
            // Read from the row alone; no server call is made, so it works even when the server is
            // unreachable.
            return row == null ? null : ToModel(row);
        }

        public void DeleteSkypeWorkflow(int workflowId)
        {
            var row = Row(workflowId);
            // The server removes the workflow by its current name first; the row is deleted only
            // after that succeeds.
            Change(row, (skype, settings) => skype.DeleteWorkflow(new SkypeWorkflowDeletePDto { Settings = settings, Name = row.Name }));
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<SkypeWorkflowRow>().Delete(row);
                scope.Complete();
            }
        }

        public SkypeWorkflowSettings GetSkypeWorkflowSettings(int workflowId)
        {
            var row = Row(workflowId);
            if (row == null)
            {
                return null;
            }
            // Only the id comes from the row; name, flags, greeting, music on hold and managers
            // are what the server reports. A null Managers list turns into an empty one.
            var details = Call(row, (skype, settings) => skype.GetWorkflowDetails(new SkypeWorkflowDetailsPDto { Settings = settings, Name = row.Name }));
            return new SkypeWorkflowSettings
            {
                SkypeWorkflowId = row.Id, WorkflowName = details.Name, WorkflowActive = details.Active, Federation = details.Federation, Anonymity = details.Anonymity,
                GreetingMessageText = details.GreetingMessage, MusicOnHold = details.MusicOnHold, Managers = details.Managers ?? new List<string>()
            };
        }

        /// <summary>A status (activation, federation, anonymity) set on the server; false for an unknown workflow.</summary>
        private bool SetStatus(int workflowId, bool enabled, Func<ISkypeEndpoint, SkypeWorkflowStatusPDto, StatusPDto> operation, Action<SkypeWorkflowRow> record = null)
        {
            var row = Row(workflowId);
            if (row == null)
            {
                return false;
            }
            // The row's current Name identifies the workflow on the server, and enabled is the
            // value to set.
            Change(row, (skype, settings) => operation(skype, new SkypeWorkflowStatusPDto { Settings = settings, Name = row.Name, Enabled = enabled }));
            // Only activation passes a record step. Federation and anonymity are kept on the
            // server alone, and their rows are never saved.
            if (record != null)
            {
                record(row);
                Save(row);
            }
            return true;
        }

        /// <summary>
        /// A null active is sent to the server and recorded on the row as false.
        /// </summary>
        public bool UpdateWorkflowActivationStatus(int workflowId, bool? active) =>
            SetStatus(workflowId, active.GetValueOrDefault(), (skype, status) => skype.UpdateWorkflowStatus(status), row => row.Active = active.GetValueOrDefault());

        public bool UpdateWorkflowFederationStatus(int workflowId, bool federation) =>
            SetStatus(workflowId, federation, (skype, status) => skype.UpdateWorkflowFederationStatus(status));

        public bool UpdateWorkflowAnonymityStatus(int workflowId, bool anonymity) =>
            SetStatus(workflowId, anonymity, (skype, status) => skype.UpdateWorkflowAnonymityStatus(status));

        /// <summary>The name (a new one renames the workflow), federation, anonymity, greeting and music on hold; a null leaves a setting as it is.</summary>
        public bool UpdateSkypeWorkflowSettings(int organizationId, int workflowId, string workflowName, bool? federation, bool? anonymity, string greetingMessage, string musicOnHold)
        {
            var row = Row(workflowId);
            if (row == null)
            {
                return false;
            }
            // Name is the name the server knows the workflow by now, and NewName is the one
            // requested.
            Change(row, (skype, settings) => skype.UpdateWorkflowGeneralSettings(new SkypeWorkflowGeneralSettingsPDto
            {
                Settings = settings, Name = row.Name, NewName = workflowName, Federation = federation, Anonymity = anonymity, GreetingMessage = greetingMessage, MusicOnHold = musicOnHold
            }));
            // After the server accepts, the row takes workflowName, so later calls address the
            // workflow by it on the server.
            row.Name = workflowName;
            Save(row);
            return true;
        }

        public void UpdateSkypeWorkflowIvrSettings(int workflowId, bool? enabled, bool useMusicOnHoldSettings)
        {
            var row = Row(workflowId);
            Change(row, (skype, settings) => skype.UpdateWorkflowIvrSettings(new SkypeWorkflowIvrSettingsPDto { Settings = settings, Name = row.Name, Enabled = enabled, UseMusicOnHoldSettings = useMusicOnHoldSettings }));
            // A null enabled changes only the music-on-hold choice on the server and leaves the
            // row's Ivr as it is; UpdateWorkflowMusicOnHoldSettings uses that form.
            if (enabled.HasValue)
            {
                row.Ivr = enabled.Value;
                Save(row);
            }
        }

        public void UpdateSkypeWorkflowWelcomeMessage(int workflowId, WorkflowWelcomeMessage welcomeMessage)
        {
            var row = Row(workflowId);
            // The welcome message lives on the server only; no row field changes.
            Change(row, (skype, settings) => skype.UpdateWorkflowWelcomeMessageSettings(new WelcomeMessageSettingsPDto { Settings = settings, Name = row.Name, Message = welcomeMessage.Message }));
        }

        public void UpdateSkypeWorkflowMusicOnHold(int workflowId, WorkflowMusicOnHold musicOnHold)
        {
            var row = Row(workflowId);
            // Only the play type is sent here; whether music-on-hold settings are used is set
            // through the IVR settings call.
            Change(row, (skype, settings) => skype.UpdateWorkflowMusicOnHoldSettings(new SkypeWorkflowMusicOnHoldSettingsPDto { Settings = settings, Name = row.Name, MOHPlayType = musicOnHold.MOHPlayType }));
        }

        public WorkflowWelcomeMessage GetWorkflowWelcomeMessage(int workflowId)
        {
            var row = Row(workflowId);
            // The message is read from the server under the row's current name.
            var message = Call(row, (skype, settings) => skype.GetWorkflowWelcomeMessageSettings(new WelcomeMessageSettingsPDto { Settings = settings, Name = row.Name }));
            return new WorkflowWelcomeMessage { Message = message.Message };
        }

        /// <summary>
        /// One server read shared by the music-on-hold, IVR flag, menu option and IVR DTO methods.
        /// </summary>
        private SkypeWorkflowIvrSettingsPDto Ivr(int workflowId)
        {
            var row = Row(workflowId);
            return Call(row, (skype, settings) => skype.GetWorkflowIvrSettings(new SkypeWorkflowIvrSettingsPDto { Settings = settings, Name = row.Name }));
        }

        public WorkflowMusicOnHold GetWorkflowMusicOnHoldSettings(int workflowId)
        {
            var ivr = Ivr(workflowId);
            return new WorkflowMusicOnHold { MOHPlayType = ivr.MOHPlayType, UseMusicOnHoldSettings = ivr.UseMusicOnHoldSettings };
        }

        /// <summary>
        /// A null Enabled from the server reads as false.
        /// </summary>
        public bool GetSkypeWorkflowIvrSettings(int workflowId) => Ivr(workflowId).Enabled.GetValueOrDefault();

        /// <summary>
        /// Each option name becomes a WorkflowMenuOption; a null list from the server gives an
        /// empty one.
        /// </summary>
        public List<WorkflowMenuOption> GetWorkflowIvrMenuOptions(int workflowId) =>
            (Ivr(workflowId).MenuOptions ?? new List<string>()).Select(option => new WorkflowMenuOption { Name = option }).ToList();

        /// <summary>The managers, Skype users of the organization by id, set on the server by their SIP addresses.</summary>
        public void UpdateSkypeWorkflowManagerSettings(int organizationId, int workflowId, int[] managerIds)
        {
            var row = Row(workflowId);
            // Only users of the workflow's own organization match, so an id with no such user adds
            // no manager. An empty managerIds sends an empty list, which the server is asked to
            // set.
            var managers = new UnitOfWork().Repository<SkypeUser>().Where(u => u.OrganizationId == row.OrganizationId && managerIds.Contains(u.Id)).Select(u => u.SipAddress).ToList();
            Change(row, (skype, settings) => skype.UpdateWorkflowManager(new SkypeWorkflowManagersSettingsPDto { Settings = settings, Name = row.Name, Managers = managers }));
        }

        // The DTO forms of the interface, on the forms above.

        /// <summary>Runs a change; an unknown workflow answers 404, a refusal of the server 400.</summary>
        private static T Status<T>(T status, int workflowId, Action change) where T : StatusDto
        {
            // The row is looked up first, so change runs only for a known id. Exceptions other
            // than ProvisioningFailedError are not caught here.
            if (Row(workflowId) == null)
            {
                return Fail(status, HttpStatusCode.NotFound, "Skype workflow not found");
            }
            try
            {
                change();
                return Ok(status);
            }
            catch (ProvisioningFailedError e)
            {
                return Fail(status, HttpStatusCode.BadRequest, e.Message);
            }
        }

        public SkypeWorkflowDto AddWorkflow(SkypeWorkflowDto skypeWorkflowDto)
        {
            try
            {
                // The DTO is mapped to the model form, and the added workflow is mapped back,
                // carrying the stored row's values.
                var added = AddSkypeWorkflow(Mapper.Map<SkypeWorkflow>(skypeWorkflowDto));
                return Ok(Mapper.Map<SkypeWorkflowDto>(added));
            }
            catch (ProvisioningFailedError e)
            {
                // An unknown organization or a refusal returns the request DTO itself, marked 400
                // with the message.
                return Fail(skypeWorkflowDto, HttpStatusCode.BadRequest, e.Message);
            }
        }

        public SkypeWorkflowListDto ListSkypeWorkflows(SkypeWorkflowSearchDto searchDetails)
        {
            var page = ListSkypeWorkflows(Mapper.Map<Search>(searchDetails));
            // Each listed id is read again through GetSkypeWorkflowGeneralProperties, so every
            // item is a full DTO with its own status. TotalRecords counts all matches.
            return Ok(new SkypeWorkflowListDto { SkypeWorkflows = page.Items.Select(x => GetSkypeWorkflowGeneralProperties(x.Id)).ToList(), TotalRecords = page.TotalItems });
        }

        public StatusDto DeleteSkypeWorkflow(SkypeWorkflowDeleteDto deleteSkypeWorkflow) =>
            Status(new StatusDto(), deleteSkypeWorkflow.SkypeWorkflowId, () => DeleteSkypeWorkflow(deleteSkypeWorkflow.SkypeWorkflowId));

        public SkypeWorkflowDto GetSkypeWorkflowGeneralProperties(int workflowId)
        {
            var workflow = GetSkypeWorkflowDetails(workflowId);
            // Built from the row only, like GetSkypeWorkflowDetails; an unknown id gives an empty
            // DTO marked 404.
            return workflow == null ? Fail(new SkypeWorkflowDto(), HttpStatusCode.NotFound, "Skype workflow not found") : Ok(Mapper.Map<SkypeWorkflowDto>(workflow));
        }

        public StatusDto UpdateWorkflowActivationStatus(SkypeWorkflowStatusDto skypeWorkflowStatusDto) =>
            Status(new StatusDto(), skypeWorkflowStatusDto.SkypeWorkflowId, () => UpdateWorkflowActivationStatus(skypeWorkflowStatusDto.SkypeWorkflowId, skypeWorkflowStatusDto.WorkflowActive));

        public StatusDto UpdateWorkflowFederationStatus(SkypeWorkflowStatusDto skypeWorkflowStatusDto) =>
            Status(new StatusDto(), skypeWorkflowStatusDto.SkypeWorkflowId, () => UpdateWorkflowFederationStatus(skypeWorkflowStatusDto.SkypeWorkflowId, skypeWorkflowStatusDto.Federation.GetValueOrDefault()));

        public StatusDto UpdateWorkflowAnonymityStatus(SkypeWorkflowStatusDto skypeWorkflowStatusDto) =>
            Status(new StatusDto(), skypeWorkflowStatusDto.SkypeWorkflowId, () => UpdateWorkflowAnonymityStatus(skypeWorkflowStatusDto.SkypeWorkflowId, skypeWorkflowStatusDto.Anonymity.GetValueOrDefault()));

        public StatusDto UpdateWorkflowGeneralSettings(SkypeWorkflowGeneralSettingsDto settings) =>
            Status(new StatusDto(), settings.SkypeWorkflowId, () => UpdateSkypeWorkflowSettings(0, settings.SkypeWorkflowId, settings.WorkflowName, settings.Federation, settings.Anonymity, settings.GreetingMessageText, settings.MusicOnHold));

        /// <summary>
        /// UseMusicOnHoldSettings != false makes a null count as true; only an explicit false turns
        /// it off.
        /// </summary>
        public StatusDto UpdateWorkflowIvrSettings(SkypeWorkflowIvrSettingsDto ivr) =>
            Status(new StatusDto(), ivr.SkypeWorkflowId, () => UpdateSkypeWorkflowIvrSettings(ivr.SkypeWorkflowId, ivr.Enabled, ivr.UseMusicOnHoldSettings != false));

        public SkypeWorkflowIvrSettingsDto GetWorkflowIvrSettings(int workflowId)
        {
            var output = new SkypeWorkflowIvrSettingsDto { SkypeWorkflowId = workflowId };
            // The lambda fills output in place, so on success the returned DTO carries the
            // server's IVR values. On 404 or 400 those fields stay unset.
            return Status(output, workflowId, () =>
            {
                var ivr = Ivr(workflowId);
                output.Enabled = ivr.Enabled;
                output.UseMusicOnHoldSettings = ivr.UseMusicOnHoldSettings;
                output.WelcomeMessage = new WorkflowWelcomeMessageDto { Message = ivr.WelcomeMessage };
                output.MusicOnHold = new WorkflowMusicOnHoldDto { MOHPlayType = ivr.MOHPlayType };
            });
        }

        public StatusDto UpdateSkypeWorkflowManager(SkypeWorkflowManagersSettingsDto managers) =>
            Status(new StatusDto(), managers.SkypeWorkflowId, () => UpdateSkypeWorkflowManagerSettings(0, managers.SkypeWorkflowId, (managers.Managers ?? new List<Models.Base.NameIdDto>()).Select(m => m.Id).ToArray()));

        public StatusDto UpdateWorkflowMusicOnHoldSettings(SkypeWorkflowMusicOnHoldSettingsDto musicOnHold) =>
            Status(new StatusDto(), musicOnHold.SkypeWorkflowId, () =>
            {
                // Two server changes in order: first the music-on-hold choice through the IVR
                // settings with enabled null, then the play type. A refusal of the first throws
                // before the second runs.
                UpdateSkypeWorkflowIvrSettings(musicOnHold.SkypeWorkflowId, null, musicOnHold.UseMusicOnHoldSettings != false);
                UpdateSkypeWorkflowMusicOnHold(musicOnHold.SkypeWorkflowId, new WorkflowMusicOnHold { MOHPlayType = musicOnHold.MOHPlayType });
            });

        public StatusDto UpdateWorkflowWelcomeMessageSettings(WelcomeMessageSettingsDto welcomeMessageSettingsDto) =>
            Status(new StatusDto(), welcomeMessageSettingsDto.WorkflowId, () =>
                UpdateSkypeWorkflowWelcomeMessage(welcomeMessageSettingsDto.WorkflowId, new WorkflowWelcomeMessage { Message = welcomeMessageSettingsDto.WelcomeMessage?.Message }));

        public WelcomeMessageSettingsDto GetWorkflowWelcomeMessageSettings(int workflowId)
        {
            var output = new WelcomeMessageSettingsDto { WorkflowId = workflowId };
            // As with GetWorkflowIvrSettings, the message is set on output only when the server
            // read succeeds.
            return Status(output, workflowId, () => output.WelcomeMessage = new WorkflowWelcomeMessageDto { Message = GetWorkflowWelcomeMessage(workflowId).Message });
        }
    }
}
