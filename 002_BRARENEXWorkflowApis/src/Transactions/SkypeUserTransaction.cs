/*
 * Manages Skype users end to end. A change that reaches the server resolves the user's pool and
 * calls the pool's agent through SkypeServerCommunication before any row is written. Reads rebuild
 * a SkypeUserDto from the SkypeUser row plus its LineUri and SkypeUserDelegate rows. Rows are
 * written through short-lived UnitOfWork instances. Change is the shared path for edits and skips
 * users in state 7, the state UpdateSkypeUserState sets after removing a user from its pool.
 * Password, profile and forwarding edits touch only the row. Bulk work first checks each entry and
 * then adds the feasible ones one by one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Constants.Enums.Skype;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The users enabled for Skype for Business (SkypeUser rows), with their settings, delegates and
    /// team members (SkypeUserDelegate rows); a user's line URI is the LineUri row assigned to it.
    /// Each change is made first on the user's registrar pool (its Skype server role) through the
    /// pool's agent (ISkypeEndpoint); a refusal there is the request's answer and changes no row.
    /// </summary>
    public class SkypeUserTransaction : TransactionBase, ISkypeUserTransaction
    {
        public SkypeUserTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        private static SkypeUserDto ToDto(SkypeUser user) => new SkypeUserDto
        {
            Id = user.Id, AdUserId = user.AdUserId, SipDomainId = user.SipDomainId, SipAddress = user.SipAddress, PoolId = user.PoolId, State = user.State,
            SipDomain = user.SipAddress?.Split('@').Last(),
            LocationReference = new ReferencePointDto { Id = user.LocationId },
            Organization = new ReferencePointDto { Id = user.OrganizationId },
            GeneralProfileDetails = new SkypeUserGeneralProfileDto { DisplayName = user.DisplayName, FirstName = user.FirstName, LastName = user.LastName, Title = user.Title, Department = user.Department, Phone = user.Phone },
            AdvancedProperties = new SkypeUserAdvancedPropertiesDto
            {
                SkypeUserId = user.Id, VoiceType = (SkypeVoiceType?)user.VoiceType,
                LineUri = user.LineUriId == null ? null : new SkypeUserLineUriDto { Id = user.LineUriId.Value, Name = new UnitOfWork().Repository<LineUri>().FirstOrDefault(x => x.Id == user.LineUriId)?.LineURI },
                VoicePolicy = user.VoicePolicyId == null ? null : new ReferencePointDto { Id = user.VoicePolicyId.Value }
            },
            CallManagementSettings = Forwarding(user),
            PinPolicySettings = new SkypeUserPinPolicySettingsDto { SkypeUserId = user.Id, HasCustomPin = user.HasCustomPin }
        };

        /// <summary>
        /// Delegates lists only accepted non-team rows, while TeamMembers lists every team row.
        /// Both lists hold the ids of the assigned users.
        /// </summary>
        private static SkypeUserForwardingSettingsDto Forwarding(SkypeUser user)
        {
            var links = new UnitOfWork().Repository<SkypeUserDelegate>().Where(x => x.SkypeUserId == user.Id).ToList();
            return new SkypeUserForwardingSettingsDto
            {
                ForwardingType = (SkypeUserForwardingType?)user.ForwardingType, ForwardingNumber = user.ForwardingNumber,
                Delegates = links.Where(x => !x.IsTeamMember && x.IsAccepted).Select(x => x.SkypeUserAssignedId).ToList(),
                TeamMembers = links.Where(x => x.IsTeamMember).Select(x => x.SkypeUserAssignedId).ToList()
            };
        }

        /// <summary>Changes the user's row; a deleted user (state 7) is not found.</summary>
        private static StatusDto Change(int skypeUserId, Action<SkypeUser> change)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                // The lambda edits the tracked row, which is then updated and saved in the same
                // unit of work. The answer is Ok whenever SaveChanges returns.
                var user = unitOfWork.Repository<SkypeUser>().GetSingle(x => x.Id == skypeUserId && x.State != 7);
                change(user);
                unitOfWork.Repository<SkypeUser>().Update(user);
                unitOfWork.SaveChanges();
            }
            return OrganizationDirectory.Ok(new StatusDto());
        }

        /// <summary>
        /// Set from outside; every server call hands it to SkypeServerCommunication to reach the
        /// pool's agent.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        /// <summary>The change on the registrar pool's server; its refusal is thrown as the request's answer.</summary>
        private void OnServer(int poolId, Func<ISkypeEndpoint, SkypeServerSettingsPDto, StatusPDto> operation) =>
            SkypeServerCommunication.Check(SkypeServerCommunication.Run(Endpoints, poolId, operation));

        /// <summary>The change on the server of the user (not deleted) for its SIP address.</summary>
        private void OnServer(int skypeUserId, Func<ISkypeEndpoint, SkypeServerSettingsPDto, string, StatusPDto> operation)
        {
            // The two OnServer overloads are told apart by the lambda's arity: two parameters
            // address a pool, three address a user. When the user is missing or in state 7, no
            // server call is made and the caller goes on to its row step.
            var user = new UnitOfWork().Repository<SkypeUser>().FirstOrDefault(x => x.Id == skypeUserId && x.State != 7);
            if (user != null)
            {
                // Fills in the user's pool and SIP address, so the caller's lambda receives the
                // address as its third argument.
                OnServer(user.PoolId, (skype, settings) => operation(skype, settings, user.SipAddress));
            }
        }

        /// <summary>
        /// Has no state filter, so a user in state 7 still yields its address; gives null when the
        /// id is unknown.
        /// </summary>
        private static string SipAddress(int skypeUserId) => new UnitOfWork().Repository<SkypeUser>().FirstOrDefault(x => x.Id == skypeUserId)?.SipAddress;

        /// <summary>
        /// A null id, or an id with no row, gives null, which is sent to the server as no line URI.
        /// </summary>
        private static string LineUriName(int? lineUriId) => lineUriId == null ? null : new UnitOfWork().Repository<LineUri>().FirstOrDefault(x => x.Id == lineUriId)?.LineURI;

        public ReferencePointDto GetAdUserDetails(int adUserId)
        {
            var user = new UnitOfWork().Repository<ActiveDirectoryObject>().FirstOrDefault(x => x.Id == adUserId);
            // Gives null when no directory object has the id; the name is its DisplayName.
            return user == null ? null : new ReferencePointDto { Id = user.Id, Name = user.DisplayName };
        }

        /// <summary>Enables the user on the pool: its SIP address in the SIP domain, at the location.</summary>
        public SkypeUserDto AddSkypeUser(SkypeUserDto skypeUserDto, int poolId, SkypeSipDomainDto sip)
        {
            // A missing profile becomes an empty one, so the name fields are stored as null.
            var profile = skypeUserDto.GeneralProfileDetails ?? new SkypeUserGeneralProfileDto();
            var user = new SkypeUser
            {
                OrganizationId = sip.OrganizationId, SipDomainId = sip.SipDomainId, SipAddress = skypeUserDto.SipAddress, AdUserId = skypeUserDto.AdUserId, PoolId = poolId,
                LocationId = skypeUserDto.LocationReference.Id, DisplayName = profile.DisplayName, FirstName = profile.FirstName, LastName = profile.LastName,
                Title = profile.Title, Department = profile.Department, Phone = profile.Phone
            };
            // The server call comes first, and the row is inserted only after it returns. The
            // registrar pool is the settings' SkypeFqdn with the "Registrar:" prefix.
            OnServer(poolId, (skype, settings) => skype.AddSkypeUser(new SkypeUserAdvancedSettingsPDto { Settings = settings, SipAddress = user.SipAddress, DisplayName = user.DisplayName, RegistrarPool = "Registrar:" + settings.SkypeFqdn }));
            using (var unitOfWork = new UnitOfWork())
            {
                unitOfWork.Repository<SkypeUser>().Insert(user);
                unitOfWork.SaveChanges();
            }
            // The answer is built from the row just inserted, including its line URI and delegate
            // lookups.
            return ToDto(user);
        }

        /// <summary>
        /// The server role's Id serves as the pool id, and the SIP domain is looked up from the
        /// DTO's SipDomainId.
        /// </summary>
        public SkypeUserDto AddSkypeUser(SkypeUserDto skypeUserDto, ServerRoleDto serverRoleDetails) =>
            AddSkypeUser(skypeUserDto, serverRoleDetails.Id, new UnitOfWork().Repository<SipDomain>().Where(x => x.Id == skypeUserDto.SipDomainId).ToList()
                .Select(x => new SkypeSipDomainDto { SipDomainId = x.Id, OrganizationId = x.OrganizationId, SipDomain = x.Name }).FirstOrDefault());

        /// <summary>The organization's users that are not deleted, by page; NoRecords when it has none.</summary>
        public SkypeUserListDto ListSkypeUsers(SkypeUserSearchDto searchDetails)
        {
            // Ordering by Id keeps pages stable between calls.
            var users = new UnitOfWork().Repository<SkypeUser>().Where(x => x.OrganizationId == searchDetails.Organization.Id && x.State != 7).OrderBy(x => x.Id).ToList();
            // TotalCount counts every matching user before paging.
            var output = new SkypeUserListDto { TotalCount = users.Count };
            // Example: PageNumber 3 with PageSize 20 skips 40 and takes 20, giving users 41 to 60.
            // A page past the end is empty while TotalCount stays the same.
            output.SkypeUsers = (searchDetails.IsPaged ? users.Skip((searchDetails.PageNumber - 1) * searchDetails.PageSize).Take(searchDetails.PageSize) : users).Select(ToDto).ToList();
            if (users.Count == 0)
            {
                // The NoRecords status is set only when the organization has no users at all, not
                // when a page is empty.
                output.Status = new ServiceStatusDto { StatusCode = ServiceResponseStatusCodes.NoRecords, Messages = "No Skype users found" };
            }
            return output;
        }

        public SkypeUserDto GetSkypeUserDetails(int skypeUserId)
        {
            // Gives null for an unknown id or a user in state 7, which the Get…Settings wrappers
            // pass on as null.
            var user = new UnitOfWork().Repository<SkypeUser>().FirstOrDefault(x => x.Id == skypeUserId && x.State != 7);
            return user == null ? null : ToDto(user);
        }

        /// <summary>Enables (0) or disables (1) the user on its pool, or removes it from the pool (7: deleted).</summary>
        public StatusDto UpdateSkypeUserState(int skypeUserId, int state)
        {
            // State 7 deletes the user on the server; any other state updates its status with
            // Enabled true only for 0, so every value other than 0 and 7 disables.
            OnServer(skypeUserId, (skype, settings, sip) => state == 7 ? skype.DeleteSkypeUser(new SkypeUserPDto { Settings = settings, SipAddress = sip })
                : skype.UpdateSkypeUserStatus(new SkypeUserStatusPDto { Settings = settings, SipAddress = sip, Enabled = state == 0 }));
            // The row's State is set to the given value only after the server call.
            return Change(skypeUserId, x => x.State = state);
        }

        /// <summary>
        /// A delete is state 7 through the same path, so the row stays and is then hidden by the
        /// state filters.
        /// </summary>
        public StatusDto DeleteSkypeUser(SkypeUserDeleteDto deleteSkypeUser) => UpdateSkypeUserState(deleteSkypeUser.SkypeUserId, 7);

        public StatusDto ChangeSkypeUserPassword(int userId, SkypeUserChangePasswordDto passwordDto) =>
            Change(userId, x => x.Password = passwordDto.IsAutoGenerated ? Guid.NewGuid().ToString("N").Substring(0, 12) : passwordDto.Password);

        /// <summary>
        /// Row only; every profile field is overwritten, null values included.
        /// </summary>
        public StatusDto UpdateSkypeUserProperties(int userId, SkypeUserGeneralProfileDto profile) =>
            Change(userId, x => { x.DisplayName = profile.DisplayName; x.FirstName = profile.FirstName; x.LastName = profile.LastName; x.Title = profile.Title; x.Department = profile.Department; x.Phone = profile.Phone; });

        /// <summary>The user's line URI (assigned to the user, freed from the one it had) or voice policy.</summary>
        public StatusDto UpdateSkypeUserTelephonySettings(int userId, SkypeUserTelephonySettingsDto settings)
        {
            // The server receives the line URI by its name, looked up from the given id, along
            // with the voice policy id.
            OnServer(userId, (skype, server, sip) => skype.UpdateSkypeUserTelephonySettings(new SkypeUserTelephonySettingsPDto
            {
                Settings = server, SipAddress = sip, LineUri = LineUriName(settings.LineUriDetails?.Id), VoicePolicyId = settings.VoicePolicyDetails?.Id
            }));
            // AssignLineUri saves the LineUri rows in its own unit of work before Change saves the
            // user.
            return Change(userId, x =>
            {
                AssignLineUri(x, settings.LineUriDetails?.Id);
                x.VoicePolicyId = settings.VoicePolicyDetails?.Id;
            });
        }

        public StatusDto UpdateSkypeUserAdvancedSettings(int userId, SkypeUserAdvancedPropertiesDto properties)
        {
            // Same order as the telephony update: the server gets the line URI name, voice type
            // and policy, then the row is changed.
            OnServer(userId, (skype, server, sip) => skype.UpdateSkypeUserAdvancedSettings(new SkypeUserAdvancedSettingsPDto
            {
                Settings = server, SipAddress = sip, LineUri = LineUriName(properties.LineUri?.Id), VoiceType = (int?)properties.VoiceType, VoicePolicyId = properties.VoicePolicy?.Id
            }));
            return Change(userId, x =>
            {
                x.VoiceType = (int?)properties.VoiceType;
                AssignLineUri(x, properties.LineUri?.Id);
                x.VoicePolicyId = properties.VoicePolicy?.Id;
            });
        }

        /// <summary>
        /// Loads the user's previous line URI and the new one together, assigns the new one to the
        /// user and frees the old one (AssignedTo 0). Example: old 5 and new 9 frees 5 and assigns
        /// 9; a null new id frees 5 only; an old id equal to the new one stays assigned. LineUriId
        /// is set last, and Change saves it afterwards.
        /// </summary>
        private static void AssignLineUri(SkypeUser user, int? lineUriId)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                foreach (var uri in unitOfWork.Repository<LineUri>().Where(x => x.Id == user.LineUriId || x.Id == lineUriId).ToList())
                {
                    uri.AssignedTo = uri.Id == lineUriId ? user.Id : 0;
                    unitOfWork.Repository<LineUri>().Update(uri);
                }
                unitOfWork.SaveChanges();
            }
            user.LineUriId = lineUriId;
        }

        /// <summary>Enables (0), disables (1) or deletes (2) the user; the answer's OrderId is the user's id.</summary>
        public SkypeUserStatusDto UpdateSkypeUserStatus(int userId, SkypeUserStatusDto userStatusDto)
        {
            // Status 2 maps to state 7; 0 and 1 pass through unchanged.
            UpdateSkypeUserState(userId, userStatusDto.Status == 2 ? 7 : userStatusDto.Status);
            return new SkypeUserStatusDto { Status = userStatusDto.Status, OrderId = userId };
        }

        /// <summary>
        /// Row only, with no server call.
        /// </summary>
        public StatusDto UpdateSkypeUserForwardingSettings(int userId, SkypeUserForwardingSettingsDto forwarding) =>
            Change(userId, x => { x.ForwardingType = (int?)forwarding.ForwardingType; x.ForwardingNumber = forwarding.ForwardingNumber; });

        /// <summary>Each user is checked: its SIP domain is recorded and its SIP address is not taken.</summary>
        public SkypeBulkUsersFeasibilityListDto BulkUsersFeasibility(SkypeBulkUsersFeasibilityDto input)
        {
            var output = new SkypeBulkUsersFeasibilityListDto();
            foreach (var user in input.SkypeUsers)
            {
                // Each entry is checked with two queries against stored rows.
                var known = new UnitOfWork().Repository<SipDomain>().Any(x => x.Id == user.SipDomainId);
                var taken = new UnitOfWork().Repository<SkypeUser>().Any(x => x.SipAddress == user.SipAddress && x.State != 7);
                // ResultCode is 1 for an unknown domain whatever the address, 2 for a known domain
                // whose address is taken, and 0 for a known domain with a free address; only code
                // 0 is Feasible.
                output.List.Add(new SkypeBulkUserFeasibilityDto
                {
                    SamAccountName = user.SamAccountName, Feasible = known && !taken, ResultCode = known ? taken ? 2 : 0 : 1,
                    ResultDescription = known ? taken ? "The SIP address is taken" : "Feasible" : "Unknown SIP domain"
                });
            }
            // Holds one result per input entry in input order, which AddBulkSkypeUsers and
            // CheckBulkSkypeUsersFeasibility rely on when pairing by position.
            return output;
        }

        public SkypeBulkUsersFeasibilityListDto AddBulkSkypeUsers(SkypeBulkUsersFeasibilityDto input)
        {
            var output = BulkUsersFeasibility(input);
            // Zip pairs each entry with its result by position, and only feasible pairs are added.
            foreach (var user in input.SkypeUsers.Zip(output.List, (u, f) => new { u, f }).Where(x => x.f.Feasible))
            {
                var sip = new UnitOfWork().Repository<SipDomain>().FirstOrDefault(x => x.Id == user.u.SipDomainId);
                // The pool is the SIP domain's server role and the display name is the
                // SamAccountName. A server refusal ends the loop, leaving the users added before
                // it in place.
                user.f.SkypeUserId = AddSkypeUser(new SkypeUserDto { SipAddress = user.u.SipAddress, GeneralProfileDetails = new SkypeUserGeneralProfileDto { DisplayName = user.u.SamAccountName } },
                    sip.ServerRoleId, new SkypeSipDomainDto { SipDomainId = sip.Id, OrganizationId = sip.OrganizationId, SipDomain = sip.Name }).Id;
            }
            // SkypeUserId is filled only on the entries that were added.
            return output;
        }

        /// <summary>Sets the user's custom PIN; the answer holds the PIN settings without the PIN.</summary>
        public SkypeUserPinPolicySettingsDto UpdateSkypeUserPinPolicySettings(SkypeUserPinPolicySettingsDto dto)
        {
            OnServer(dto.SkypeUserId, (skype, settings, sip) => skype.UpdateSkypeUserPin(new SkypeUserPinSettingPDto { Settings = settings, SipAddress = sip, Pin = dto.Pin }));
            // An empty or null PIN clears HasCustomPin; the PIN itself is stored on the row as
            // given.
            Change(dto.SkypeUserId, x => { x.HasCustomPin = !string.IsNullOrEmpty(dto.Pin); x.Pin = dto.Pin; });
            // Read back through GetSkypeUserDetails, so the answer is null when the user is
            // missing or in state 7.
            return GetSkypeUserPinPolicySettings(dto.SkypeUserId);
        }

        public SkypeUserPinPolicySettingsDto GetSkypeUserPinPolicySettings(int skypeUserId) => GetSkypeUserDetails(skypeUserId)?.PinPolicySettings;

        public StatusDto UpdateSkypeUserPin(SkypeUserPinPolicySettingsDto pinPolicySettingsDto)
        {
            UpdateSkypeUserPinPolicySettings(pinPolicySettingsDto);
            // The PIN settings answer is dropped, and Ok is returned whenever no exception
            // escapes.
            return OrganizationDirectory.Ok(new StatusDto());
        }

        /// <summary>
        /// Rows are keyed by owner, assigned user and team flag, so one pair can hold a delegate
        /// row and a team row at the same time.
        /// </summary>
        private static SkypeUserDelegate Link(int skypeUserId, int assignedId, bool teamMember) =>
            new UnitOfWork().Repository<SkypeUserDelegate>().FirstOrDefault(x => x.SkypeUserId == skypeUserId && x.SkypeUserAssignedId == assignedId && x.IsTeamMember == teamMember);

        /// <summary>The delegation between the two users; one not recorded yet is pending (not accepted).</summary>
        public SkypeUserDelegateDto GetUserDelegate(int skypeUserId, int assignedId)
        {
            var link = Link(skypeUserId, assignedId, false);
            // Only the non-team row is read; with no row, IsAccepted is false and DeclineMessage
            // null.
            return new SkypeUserDelegateDto { SkypeUserId = skypeUserId, SkypeUserAssignedId = assignedId, IsAccepted = link?.IsAccepted ?? false, DeclineMessage = link?.DeclineMessage };
        }

        private static SkypeUserForwardingSettingsDto Save(int skypeUserId, int assignedId, bool teamMember, Action<SkypeUserDelegate, Repository<SkypeUserDelegate>> save)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                var rows = unitOfWork.Repository<SkypeUserDelegate>();
                // An existing row is edited in place; otherwise a new row with Id 0 is handed to
                // the action, which decides whether to add it.
                save(rows.GetSingle(x => x.SkypeUserId == skypeUserId && x.SkypeUserAssignedId == assignedId && x.IsTeamMember == teamMember)
                    ?? new SkypeUserDelegate { SkypeUserId = skypeUserId, SkypeUserAssignedId = assignedId, IsTeamMember = teamMember }, rows);
                unitOfWork.SaveChanges();
            }
            // Returns the owner's forwarding settings as saved, read in a new unit of work.
            return Forwarding(new UnitOfWork().Repository<SkypeUser>().FirstOrDefault(x => x.Id == skypeUserId));
        }

        private void Delegate(int skypeUserId, int assignedId, Func<ISkypeEndpoint, SkypeServerSettingsPDto, string, string, StatusPDto> operation)
        {
            // The assigned user's address is resolved without a state filter before the call,
            // which goes to the owner's pool with the owner's address.
            var assigned = SipAddress(assignedId);
            OnServer(skypeUserId, (skype, settings, sip) => operation(skype, settings, sip, assigned));
        }

        public SkypeUserForwardingSettingsDto AddSkypeUserDelegate(SkypeUserDelegateDto dto)
        {
            Delegate(dto.SkypeUserId, dto.SkypeUserAssignedId, (skype, settings, sip, assigned) => skype.AddSkypeUserDelegate(new SkypeUserDelegatePDto { Settings = settings, SipAddress = sip, DelegateSipAddress = assigned }));
            return Save(dto.SkypeUserId, dto.SkypeUserAssignedId, false, (link, rows) =>
            {
                // IsAccepted decides whether the link is listed among Delegates in the forwarding
                // settings.
                link.IsAccepted = dto.IsAccepted;
                link.DeclineMessage = dto.DeclineMessage;
                rows.AddOrUpdate(link);
            });
        }

        public SkypeUserForwardingSettingsDto RemoveSkypeUserDelegate(SkypeUserDelegateDto dto)
        {
            Delegate(dto.SkypeUserId, dto.SkypeUserAssignedId, (skype, settings, sip, assigned) => skype.RemoveSkypeUserDelegate(new SkypeUserDelegatePDto { Settings = settings, SipAddress = sip, DelegateSipAddress = assigned }));
            // A row with Id 0 means none was recorded, so nothing is deleted; the server call has
            // already been made.
            return Save(dto.SkypeUserId, dto.SkypeUserAssignedId, false, (link, rows) => { if (link.Id != 0) rows.Delete(link); });
        }

        public SkypeUserDelegateDto GetSkypeUsersTeam(int skypeUserId, int assignedId) =>
            Link(skypeUserId, assignedId, true) == null ? null : new SkypeUserDelegateDto { SkypeUserId = skypeUserId, SkypeUserAssignedId = assignedId, IsAccepted = true };

        public SkypeUserForwardingSettingsDto AddSkypeUserTeam(SkypeUserTeamDto dto)
        {
            Delegate(dto.SkypeUserId, dto.SkypeUserAssignedId, (skype, settings, sip, assigned) => skype.AddSkypeUserTeamMember(new SkypeUserTeamPDto { Settings = settings, SipAddress = sip, TeamMemberSipAddress = assigned }));
            // Nothing sets IsAccepted here; Forwarding lists team rows either way.
            return Save(dto.SkypeUserId, dto.SkypeUserAssignedId, true, (link, rows) => rows.AddOrUpdate(link));
        }

        public SkypeUserForwardingSettingsDto RemoveSkypeUserTeam(SkypeUserTeamDto dto)
        {
            Delegate(dto.SkypeUserId, dto.SkypeUserAssignedId, (skype, settings, sip, assigned) => skype.RemoveSkypeUserTeamMember(new SkypeUserTeamPDto { Settings = settings, SipAddress = sip, TeamMemberSipAddress = assigned }));
            return Save(dto.SkypeUserId, dto.SkypeUserAssignedId, true, (link, rows) => { if (link.Id != 0) rows.Delete(link); });
        }

        public SkypeUserGeneralProfileDto GetSkypeUserProperties(SkypeUserGeneralProfileDto userProfileDto) => GetSkypeUserDetails(userProfileDto.SkypeUserId)?.GeneralProfileDetails;

        public StatusDto UpdateSkypeUserProperties(SkypeUserGeneralProfileDto userProfileDto) => UpdateSkypeUserProperties(userProfileDto.SkypeUserId, userProfileDto);

        public StatusDto ChangeSkypeUserPassword(SkypeUserChangePasswordDto userPassDto) => ChangeSkypeUserPassword(userPassDto.SkypeUserId, userPassDto);

        public StatusDto UpdateSkypeUserAdvancedSettings(SkypeUserAdvancedPropertiesDto advPropertiesDto) => UpdateSkypeUserAdvancedSettings(advPropertiesDto.SkypeUserId, advPropertiesDto);

        public StatusDto UpdateSkypeUserStatus(SkypeUserStatusDto userStatusDto)
        {
            // The status answer is dropped for a plain Ok.
            UpdateSkypeUserStatus(userStatusDto.SkypeUserId, userStatusDto);
            return OrganizationDirectory.Ok(new StatusDto());
        }

        public StatusDto UpdateSkypeUserForwardingSettings(SkypeUserForwardingSettingsDto userForwardingDto) => UpdateSkypeUserForwardingSettings(userForwardingDto.SkypeUserId, userForwardingDto);

        public SkypeUserForwardingSettingsDto GetSkypeUserForwardingSettings(int userId) => GetSkypeUserDetails(userId)?.CallManagementSettings;

        public SkypeUserAdvancedPropertiesDto GetSkypeUserAdvancedSettings(int userId) => GetSkypeUserDetails(userId)?.AdvancedProperties;

        /// <summary>The users of the list that can be made.</summary>
        public SkypeBulkUsersListDto CheckBulkSkypeUsersFeasibility(SkypeBulkUsersFeasibilityDto input)
        {
            var feasible = BulkUsersFeasibility(input).List;
            // The index overload of Where pairs entries with results by position; policy profiles
            // are passed through unfiltered.
            return new SkypeBulkUsersListDto { BulkUsers = new SkypeBulkUsersFeasibilityDto { SkypeUsers = input.SkypeUsers.Where((u, i) => feasible[i].Feasible).ToList(), PolicyProfiles = input.PolicyProfiles, UsersPolicyProfiles = input.UsersPolicyProfiles } };
        }

        public SkypeBulkUsersListDto AddBulkSkypeUsers(SkypeBulkUsersListDto inputDto, ServerRoleDto serverRoleDetails)
        {
            // The answer is the input as given; the per-user results stay inside the inner call.
            AddBulkSkypeUsers(inputDto.BulkUsers);
            return inputDto;
        }

        public StatusDto UpdateSkypeUserTelephonySettings(SkypeUserTelephonySettingsDto telephonySettingsDto) => UpdateSkypeUserTelephonySettings(telephonySettingsDto.SkypeUserId, telephonySettingsDto);

        /// <summary>The user's policies on its registrar pool (the Skype server role).</summary>
        public StatusDto UpdateSkypeUserPolicySettings(SkypeUserPolicySettingsDto userPolicySettingsDto)
        {
            // Null policies become an empty list, so only set properties are sent.
            var given = userPolicySettingsDto.Policies ?? new SkypeUserPoliciesListDto();
            // Every property of the policies DTO with a non-null value goes into the dictionary by
            // name as an int, so each such value must unbox to int. Example: a property set to 3
            // gives its name mapped to 3.
            OnServer(userPolicySettingsDto.SkypeUserId, (skype, settings, sip) => skype.UpdateSkypeUserPolicySettings(new SkypeUserPolicySettingsPDto
            {
                Settings = settings, SipAddress = sip, Policies = typeof(SkypeUserPoliciesListDto).GetProperties().Where(x => x.GetValue(given) != null).ToDictionary(x => x.Name, x => (int)x.GetValue(given))
            }));
            // The user's PoolId is passed as the server role id, and the policies go as given,
            // possibly null. The details are read again here, after the server call.
            return SkypeServers.AssignUserSkypePolicies(userPolicySettingsDto.SkypeUserId, new AssignSkypeUserPolicyListDto { UserId = userPolicySettingsDto.SkypeUserId, ServerRoleId = GetSkypeUserDetails(userPolicySettingsDto.SkypeUserId).PoolId, Policies = userPolicySettingsDto.Policies });
        }

        /// <summary>
        /// Set from outside; UpdateSkypeUserPolicySettings calls through it, so it must be set
        /// first.
        /// </summary>
        public ISkypeServerTransaction SkypeServers { get; set; }

        /// <summary>
        /// Same path as AddSkypeUserTeam: the server call first, then the team row.
        /// </summary>
        public SkypeUserForwardingSettingsDto AddSkypeUserTeamMember(SkypeUserTeamDto dto) => AddSkypeUserTeam(dto);

        public SkypeUserForwardingSettingsDto RemoveSkypeUserTeamMember(SkypeUserTeamDto dto) => RemoveSkypeUserTeam(dto);
    }
}
