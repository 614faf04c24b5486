// The Exchange agent's stand-in, part two (see Program.cs and Agents.cs): the server-wide configuration
// that the Exchange configuration jobs command (mailbox databases, ActiveSync and OWA mailbox
// policies, Outlook Anywhere) and the mailboxes of the organizations (user, room and equipment
// mailboxes with their addresses, permissions, forwarding, holds, booking policies and archives), kept in
// memory by name like the rest of the agent.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;

namespace Agents
{
    public partial class ExchangeAgent
    {
        /// <summary>
        /// Mailboxes are keyed by Identity, or by EmailAddress when Identity is null, and
        /// Addresses[0] is always the primary address, so SetPrimaryEmailAddress moves the chosen
        /// address to the front and mirrors it into General. Changes go through Change, whose
        /// lambda returns an error string or null; Find throws for an unknown identity. The
        /// password is taken out of the stored Settings and kept only in Mailbox.Password. A PST
        /// import of an existing file adds one item and the file's length, so 1,572,864 bytes shows
        /// as "1.5 MB (1,572,864 bytes)".
        /// </summary>
        readonly Dictionary<string, ExchangeDatabasePDto> _databases = Names.Map<ExchangeDatabasePDto>();
        readonly Dictionary<string, ActiveSyncPolicyPDto> _activeSyncPolicies = Names.Map<ActiveSyncPolicyPDto>();
        readonly Dictionary<string, OWAMailboxPolicyPDto> _owaPolicies = Names.Map<OWAMailboxPolicyPDto>();

        #region Mailbox databases

        public ExchangeDatabaseListPDto GetMailboxDatabases(ExchangeSettingsPDto exchangeSettingsPDto) =>
            new ExchangeDatabaseListPDto { Databases = _databases.Values.ToList() };

        public StatusPDto CreateExchangeDatabaseEx(ExchangeDatabasePDto mbxDatbasePDto)
        {
            if (string.IsNullOrEmpty(mbxDatbasePDto.Name) || _databases.ContainsKey(mbxDatbasePDto.Name))
                return Program.Failed("Mailbox database " + mbxDatbasePDto.Name + " already exists or has no name");
            mbxDatbasePDto.IsMounted = true;
            _databases[mbxDatbasePDto.Name] = mbxDatbasePDto;
            return Program.Succeeded();
        }

        public StatusPDto MountExchangeDatabase(ExchangeDatabasePDto mbxDatbasePDto) => Mount(mbxDatbasePDto, true);
        public StatusPDto DismountExchangeDatabase(ExchangeDatabasePDto mbxDatbasePDto) => Mount(mbxDatbasePDto, false);

        StatusPDto Mount(ExchangeDatabasePDto database, bool mounted)
        {
            if (!_databases.TryGetValue(database.Name ?? "", out var stored))
                return Program.Failed("Mailbox database " + database.Name + " does not exist");
            stored.IsMounted = mounted;
            return Program.Succeeded();
        }

        public StatusPDto DeleteExchangeDatabase(ExchangeDatabasePDto mbxDatbasePDto) =>
            _databases.Remove(mbxDatbasePDto.Name ?? "") ? Program.Succeeded() : Program.Failed("Mailbox database " + mbxDatbasePDto.Name + " does not exist");

        #endregion

        #region Outlook Anywhere of the client access servers

        readonly Dictionary<string, OutlookAnywhrPDto> _outlookAnywhere = Names.Map<OutlookAnywhrPDto>();

        public OutlookAnywhrListPDto GetOutlookAnywhereServers(OutlookAnywhrPDto outlookAnywhrPDto) => new OutlookAnywhrListPDto
        {
            Servers = _outlookAnywhere.Values.Where(x => string.IsNullOrEmpty(outlookAnywhrPDto.CasServer) || string.Equals(x.CasServer, outlookAnywhrPDto.CasServer, StringComparison.OrdinalIgnoreCase)).ToList()
        };

        public StatusPDto UpdateOutlookAnywhere(OutlookAnywhrPDto outLookPDto)
        {
            if (string.IsNullOrEmpty(outLookPDto.CasServer))
                return Program.Failed("No client access server named");
            _outlookAnywhere[outLookPDto.CasServer] = outLookPDto;
            return Program.Succeeded();
        }

        #endregion

        #region ActiveSync and OWA mailbox policies

        public ActiveSyncPolicyListPDto GetAllActiveSyncPoliciesSettings(ExchangeSettingsPDto exchangeSettingsPDto) =>
            new ActiveSyncPolicyListPDto { Policies = _activeSyncPolicies.Values.ToList() };

        public ActiveSyncPolicyPDto GetActiveSyncPolicySettings(ExchangePolicySettingPDto activeSyncPolicySto) =>
            _activeSyncPolicies.TryGetValue(activeSyncPolicySto.PolicyName ?? "", out var policy) ? policy : throw new InvalidOperationException("ActiveSync policy " + activeSyncPolicySto.PolicyName + " does not exist");

        public StatusPDto CreateActiveSyncPolicy(ExchangePolicySettingPDto activeSyncPolicySto, ActiveSyncPolicyPDto asProperties)
        {
            if (string.IsNullOrEmpty(asProperties.Name) || _activeSyncPolicies.ContainsKey(asProperties.Name))
                return Program.Failed("ActiveSync policy " + asProperties.Name + " already exists or has no name");
            asProperties.IsDefault = _activeSyncPolicies.Count == 0;
            _activeSyncPolicies[asProperties.Name] = asProperties;
            return Program.Succeeded();
        }

        public StatusPDto UpdateActiveSyncPolicySettings(ExchangePolicySettingPDto activeSyncPolicySto, ActiveSyncPolicyPDto asProperties)
        {
            if (!_activeSyncPolicies.TryGetValue(activeSyncPolicySto.PolicyName ?? "", out var old))
                return Program.Failed("ActiveSync policy " + activeSyncPolicySto.PolicyName + " does not exist");
            asProperties.Name = old.Name;
            asProperties.IsDefault = old.IsDefault;
            _activeSyncPolicies[old.Name] = asProperties;
            return Program.Succeeded();
        }

        public StatusPDto MakeActiveSyncPolicyAsDefault(ExchangePolicySettingPDto activeSyncPolicySto)
        {
            if (!_activeSyncPolicies.ContainsKey(activeSyncPolicySto.PolicyName ?? ""))
                return Program.Failed("ActiveSync policy " + activeSyncPolicySto.PolicyName + " does not exist");
            foreach (var policy in _activeSyncPolicies.Values)
                policy.IsDefault = string.Equals(policy.Name, activeSyncPolicySto.PolicyName, StringComparison.OrdinalIgnoreCase);
            return Program.Succeeded();
        }

        public StatusPDto DeleteActiveSyncPolicy(ExchangePolicySettingPDto activeSyncPolicySto)
        {
            if (!_activeSyncPolicies.TryGetValue(activeSyncPolicySto.PolicyName ?? "", out var policy))
                return Program.Failed("ActiveSync policy " + activeSyncPolicySto.PolicyName + " does not exist");
            if (policy.IsDefault)
                return Program.Failed("ActiveSync policy " + policy.Name + " is the default policy");
            _activeSyncPolicies.Remove(policy.Name);
            return Program.Succeeded();
        }

        public OWAMailboxPolicyListPDto GetAllOWAMailboxPolicies(ExchangeSettingsPDto exchangeSettingsPDto) =>
            new OWAMailboxPolicyListPDto { Policies = _owaPolicies.Values.ToList() };

        #endregion

        #region Mailboxes of the organizations

        class Mailbox
        {
            public ExchangeMailboxSettingsPDto Settings;
            public ExchGeneralPropertiesPDto General;
            public ExchAdvancePropertiesPDto Advanced = new ExchAdvancePropertiesPDto();
            public readonly List<string> Addresses = new List<string>();
            public readonly Dictionary<string, List<string>> Lists = Names.Map<List<string>>();
            public ExchangeMailboxForwardingPDto Forwarding;
            public LitigationHoldSettingsPDto Hold = new LitigationHoldSettingsPDto();
            public ResourceMailboxPropertiesPDto Resource = new ResourceMailboxPropertiesPDto();
            public bool Enabled = true;
            public readonly Dictionary<string, string> PstRequests = Names.Map<string>();
            public int ItemCount;
            public long ItemBytes;
            public byte[] Photo;
            public string Password;
            public ExchangeUpdateAccountExpiryDatePDto Expiry;
            public ExchangeArchiveMailboxPDto Archive;

            public List<string> List(string name) => Lists.TryGetValue(name, out var list) ? list : Lists[name] = new List<string>();
        }

        // Keyed by the mailbox identity (its user principal name); a mailbox lives in one organization.
        readonly Dictionary<string, Mailbox> _mailboxes = Names.Map<Mailbox>();

        public MailboxStatusPDto CreateUser(ExchangeMailboxSettingsPDto mailboxInfo) => Create(mailboxInfo, "UserMailbox");

        public MailboxStatusPDto CreateResourceMailbox(ExchangeMailboxSettingsPDto mbxSettingsPDto) => Create(mbxSettingsPDto, mbxSettingsPDto.MailboxType ?? "RoomMailbox");

        MailboxStatusPDto Create(ExchangeMailboxSettingsPDto settings, string type)
        {
            var identity = settings.Identity ?? settings.EmailAddress;
            string error = null;
            if (!_organizations.ContainsKey(settings.OrganizationName ?? ""))
                error = "Organization " + settings.OrganizationName + " does not exist";
            else if (string.IsNullOrEmpty(identity) || string.IsNullOrEmpty(settings.EmailAddress))
                error = "A mailbox needs a name and an e-mail address";
            else if (_mailboxes.ContainsKey(identity))
                error = "Mailbox " + identity + " already exists";
            else if (AddressTaken(settings.EmailAddress))
                error = "The e-mail address " + settings.EmailAddress + " is already in use";
            if (error != null)
                return new MailboxStatusPDto { IsSucceed = false, Errors = new List<string> { error } };
            settings.Identity = identity;
            settings.MailboxType = type;
            var password = settings.Password;
            settings.Password = null;
            var mailbox = new Mailbox
            {
                Password = password,
                Settings = settings,
                General = new ExchGeneralPropertiesPDto { Identity = identity, DisplayName = settings.DisplayName, FirstName = settings.FirstName, LastName = settings.LastName, Alias = settings.Alias, EmailAddress = settings.EmailAddress }
            };
            mailbox.Advanced.MailboxSize = settings.MailboxSize;
            mailbox.Addresses.Add(settings.EmailAddress);
            _mailboxes[identity] = mailbox;
            return new MailboxStatusPDto { IsSucceed = true, Errors = new List<string>(), Identity = identity };
        }

        bool AddressTaken(string address) => _mailboxes.Values.Any(m => m.Addresses.Contains(address, StringComparer.OrdinalIgnoreCase));

        Mailbox Find(ExchangeMailboxSettingsPDto mailboxInfo) =>
            _mailboxes.TryGetValue(mailboxInfo.Identity ?? "", out var mailbox) ? mailbox : throw new InvalidOperationException("Mailbox " + mailboxInfo.Identity + " does not exist");

        StatusPDto Change(ExchangeMailboxSettingsPDto mailboxInfo, Func<Mailbox, string> change)
        {
            if (!_mailboxes.TryGetValue(mailboxInfo.Identity ?? "", out var mailbox))
                return Program.Failed("Mailbox " + mailboxInfo.Identity + " does not exist");
            var error = change(mailbox);
            return error == null ? Program.Succeeded() : Program.Failed(error);
        }

        public ExchangeSyncMailboxesListPDto GetMalboxesForSync(ExchangeOrganizationPDto orgDrtails) =>
            _organizations.ContainsKey(orgDrtails.OrganizationName ?? "")
                ? new ExchangeSyncMailboxesListPDto { Mailboxes = _mailboxes.Values.Where(m => m.Settings.OrganizationName == orgDrtails.OrganizationName).Select(m => m.Settings).ToList() }
                : throw new InvalidOperationException("Organization " + orgDrtails.OrganizationName + " does not exist");

        public StatusPDto DeleteUser(ExchangeMailboxSettingsPDto mailboxInfo) =>
            _mailboxes.Remove(mailboxInfo.Identity ?? "") ? Program.Succeeded() : Program.Failed("Mailbox " + mailboxInfo.Identity + " does not exist");

        public ExchangeMailboxDetailsPDto DisableMailbox(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            var mailbox = Find(mailboxInfo);
            mailbox.Enabled = false;
            return new ExchangeMailboxDetailsPDto { Identity = mailbox.Settings.Identity, IsEnabled = false };
        }

        public StatusPDto EnableMailbox(ExchangeMailboxSettingsPDto mailboxInfo) => Change(mailboxInfo, m => { m.Enabled = true; return null; });

        public ExchGeneralPropertiesPDto GetUserGeneralSettings(ExchangeMailboxSettingsPDto mailboxInfo) => Find(mailboxInfo).General;

        public StatusPDto UpdateUserGeneralSettings(ExchangeMailboxSettingsPDto mailboxInfo, ExchGeneralPropertiesPDto oProperties) => Change(mailboxInfo, m =>
        {
            oProperties.Identity = m.General.Identity;
            oProperties.EmailAddress = m.Addresses[0];
            m.General = oProperties;
            return null;
        });

        public ExchAdvancePropertiesPDto GetUserAdvSettings(ExchangeMailboxSettingsPDto mailboxInfo) => Find(mailboxInfo).Advanced;

        public StatusPDto UpdateUserAdvSettings(ExchangeMailboxSettingsPDto mailboxInfo, ExchAdvancePropertiesPDto oProperties) => Change(mailboxInfo, m => { m.Advanced = oProperties; return null; });

        public EmailAddressListPDto GetUserEmailAddresses(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            var mailbox = Find(mailboxInfo);
            return new EmailAddressListPDto { PrimaryEmailAddress = mailbox.Addresses[0], EmailAddresses = mailbox.Addresses.ToList() };
        }

        /// <summary>EmailAddress names the address to add, delete or make primary.</summary>
        public StatusPDto AddUserEmailAddress(ExchangeMailboxSettingsPDto mailboxInfo) => Change(mailboxInfo, m =>
        {
            if (string.IsNullOrEmpty(mailboxInfo.EmailAddress) || !mailboxInfo.EmailAddress.Contains("@"))
                return "Not an e-mail address: " + mailboxInfo.EmailAddress;
            if (AddressTaken(mailboxInfo.EmailAddress))
                return "The e-mail address " + mailboxInfo.EmailAddress + " is already in use";
            m.Addresses.Add(mailboxInfo.EmailAddress);
            return null;
        });

        public StatusPDto DeleteUserEmailAddress(ExchangeMailboxSettingsPDto mailboxInfo) => Change(mailboxInfo, m =>
        {
            var i = m.Addresses.FindIndex(a => string.Equals(a, mailboxInfo.EmailAddress, StringComparison.OrdinalIgnoreCase));
            if (i < 0)
                return "The mailbox has no address " + mailboxInfo.EmailAddress;
            if (i == 0)
                return "The primary address cannot be deleted";
            m.Addresses.RemoveAt(i);
            return null;
        });

        public StatusPDto SetPrimaryEmailAddress(ExchangeMailboxSettingsPDto mailboxInfo) => Change(mailboxInfo, m =>
        {
            var i = m.Addresses.FindIndex(a => string.Equals(a, mailboxInfo.EmailAddress, StringComparison.OrdinalIgnoreCase));
            if (i < 0)
                return "The mailbox has no address " + mailboxInfo.EmailAddress;
            var address = m.Addresses[i];
            m.Addresses.RemoveAt(i);
            m.Addresses.Insert(0, address);
            m.General.EmailAddress = address;
            return null;
        });

        // Permission lists hold mailboxes of the organization; sender lists hold any address.
        StatusPDto AddTo(ExchangeMailboxSettingsPDto mailboxInfo, string list, List<string> addresses, bool mailboxesOnly) => Change(mailboxInfo, m =>
        {
            foreach (var address in addresses ?? new List<string>())
            {
                var other = _mailboxes.Values.FirstOrDefault(x => x.Addresses.Contains(address, StringComparer.OrdinalIgnoreCase));
                if (mailboxesOnly && (other == null || other.Settings.OrganizationName != m.Settings.OrganizationName))
                    return "No mailbox of the organization has the address " + address;
                if (!m.List(list).Contains(address, StringComparer.OrdinalIgnoreCase))
                    m.List(list).Add(address);
            }
            return null;
        });

        StatusPDto RemoveFrom(ExchangeMailboxSettingsPDto mailboxInfo, string list, List<string> addresses) => Change(mailboxInfo, m =>
        {
            foreach (var address in addresses ?? new List<string>())
                if (m.List(list).RemoveAll(x => string.Equals(x, address, StringComparison.OrdinalIgnoreCase)) == 0)
                    return address + " is not in the list";
            return null;
        });

        List<string> ListOf(ExchangeMailboxSettingsPDto mailboxInfo, string list) => Find(mailboxInfo).List(list).ToList();

        public ExchangeRecipientListPDto GetUserSendOnBehalfUsers(ExchangeMailboxSettingsPDto mailboxInfo) => new ExchangeRecipientListPDto { EmailAddresses = ListOf(mailboxInfo, "SendOnBehalf") };
        public StatusPDto AddUserSendOnBehalfUsers(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers) => AddTo(mailboxInfo, "SendOnBehalf", toUsers.EmailAddresses, true);
        public StatusPDto RemoveUserSendOnBehalfUsers(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers) => RemoveFrom(mailboxInfo, "SendOnBehalf", toUsers.EmailAddresses);
        public ExchangeRecipientListPDto GetUserAcceptedSenders(ExchangeMailboxSettingsPDto mailboxInfo) => new ExchangeRecipientListPDto { EmailAddresses = ListOf(mailboxInfo, "AcceptedSenders") };
        public StatusPDto AddUserAcceptedSenders(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers) => AddTo(mailboxInfo, "AcceptedSenders", toUsers.EmailAddresses, false);
        public StatusPDto RemoveUserAcceptedSenders(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers) => RemoveFrom(mailboxInfo, "AcceptedSenders", toUsers.EmailAddresses);
        public ExchangeRecipientListPDto GetUserRejectedSenders(ExchangeMailboxSettingsPDto mailboxInfo) => new ExchangeRecipientListPDto { EmailAddresses = ListOf(mailboxInfo, "RejectedSenders") };
        public StatusPDto AddUserRejectedSenders(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers) => AddTo(mailboxInfo, "RejectedSenders", toUsers.EmailAddresses, false);
        public StatusPDto RemoveUserRejectedSenders(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto toUsers) => RemoveFrom(mailboxInfo, "RejectedSenders", toUsers.EmailAddresses);
        public ExchangePermissionUserListPDto GetUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo) => new ExchangePermissionUserListPDto { EmailAddresses = ListOf(mailboxInfo, "FullAccess") };
        public StatusPDto AddUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangePermissionUserListPDto permissionUsers) => AddTo(mailboxInfo, "FullAccess", permissionUsers.EmailAddresses, true);
        public StatusPDto RemoveUserFullAccessPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers) => RemoveFrom(mailboxInfo, "FullAccess", permissionUsers.EmailAddresses);
        public ExchangePermissionUserListPDto GetUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo) => new ExchangePermissionUserListPDto { EmailAddresses = ListOf(mailboxInfo, "SendAs") };
        public StatusPDto AddUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers) => AddTo(mailboxInfo, "SendAs", permissionUsers.EmailAddresses, true);
        public StatusPDto RemoveUserSendAsPermission(ExchangeMailboxSettingsPDto mailboxInfo, ExchangeRecipientListPDto permissionUsers) => RemoveFrom(mailboxInfo, "SendAs", permissionUsers.EmailAddresses);
        public ResourceDelegateListPDto GetDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto) => new ResourceDelegateListPDto { EmailAddresses = ListOf(exgMbxMailboxSettingsPDto, "Delegates") };
        public StatusPDto AddDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers) => AddTo(exgMbxMailboxSettingsPDto, "Delegates", toUsers.EmailAddresses, true);
        public StatusPDto RemoveDelegatesForResourceMailbox(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ExchangeRecipientListPDto toUsers) => RemoveFrom(exgMbxMailboxSettingsPDto, "Delegates", toUsers.EmailAddresses);
        public PolicyUserListPDto GetResourceMailboxBookInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto) => new PolicyUserListPDto { EmailAddresses = ListOf(mbxSettingsPDto, "BookInPolicy") };
        public StatusPDto AddResourceMailboxBookInPolicyRequest(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers) => AddTo(mbxSettingsPDto, "BookInPolicy", toUsers.EmailAddresses, true);
        public StatusPDto RemoveResourceMailboxBookInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers) => RemoveFrom(mbxSettingsPDto, "BookInPolicy", toUsers.EmailAddresses);
        public PolicyUserListPDto GetResourceMailboxRequestInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto) => new PolicyUserListPDto { EmailAddresses = ListOf(mbxSettingsPDto, "RequestInPolicy") };
        public StatusPDto AddResourceMailboxRequestInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers) => AddTo(mbxSettingsPDto, "RequestInPolicy", toUsers.EmailAddresses, true);
        public StatusPDto RemoveResourceMailboxRequestInPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers) => RemoveFrom(mbxSettingsPDto, "RequestInPolicy", toUsers.EmailAddresses);
        public PolicyUserListPDto GetResourceMailboxOutPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto) => new PolicyUserListPDto { EmailAddresses = ListOf(mbxSettingsPDto, "RequestOutOfPolicy") };
        public StatusPDto AddResourceMailboxOutPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers) => AddTo(mbxSettingsPDto, "RequestOutOfPolicy", toUsers.EmailAddresses, true);
        public StatusPDto RemoveResourceMailboxOutPolicyUsers(ExchangeMailboxSettingsPDto mbxSettingsPDto, ExchangeRecipientListPDto toUsers) => RemoveFrom(mbxSettingsPDto, "RequestOutOfPolicy", toUsers.EmailAddresses);

        public ExchangeMailboxForwardingPDto GetUserForwardingAddress(ExchangeMailboxSettingsPDto mailboxInfo) =>
            Find(mailboxInfo).Forwarding ?? new ExchangeMailboxForwardingPDto { OrganizationName = mailboxInfo.OrganizationName, Identity = mailboxInfo.Identity };

        /// <summary>An empty forwarding address stops forwarding.</summary>
        public StatusPDto UpdateUserForwardingAddress(ExchangeMailboxForwardingPDto forwardingInfo) =>
            Change(new ExchangeMailboxSettingsPDto { Identity = forwardingInfo.Identity }, m =>
            {
                if (!string.IsNullOrEmpty(forwardingInfo.ForwardingAddress) && !forwardingInfo.ForwardingAddress.Contains("@"))
                    return "Not an e-mail address: " + forwardingInfo.ForwardingAddress;
                m.Forwarding = forwardingInfo;
                return null;
            });

        /// <summary>Nothing delivers mail to the stand-in: the mailbox holds what its PST imports brought in, sized as Exchange writes it.</summary>
        public ExchangeMailboxStatsPDto GetUserStatistics(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            var mailbox = Find(mailboxInfo);
            return new ExchangeMailboxStatsPDto
            {
                ItemCount = mailbox.ItemCount,
                TotalItemSize = mailbox.ItemBytes == 0 ? "0 B" : string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.##} MB ({1:N0} bytes)", mailbox.ItemBytes / 1048576.0, mailbox.ItemBytes)
            };
        }

        public LitigationHoldSettingsPDto GetMailboxLitigationHoldSettings(ExchangeMailboxSettingsPDto mailboxInfo) => Find(mailboxInfo).Hold;

        public StatusPDto UpdateMailboxLitigationHoldSettings(ExchangeMailboxSettingsPDto mailboxInfo, LitigationHoldSettingsPDto settings) => Change(mailboxInfo, m => { m.Hold = settings; return null; });

        public ResourceMailboxPropertiesPDto GetResourceMaiboxPolicySettings(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto) => Find(exgMbxMailboxSettingsPDto).Resource;

        public StatusPDto UpdateResourceMaiboxPolicySettings(ExchangeMailboxSettingsPDto exgMbxMailboxSettingsPDto, ResourceMailboxPropertiesPDto oProperties) => Change(exgMbxMailboxSettingsPDto, m =>
        {
            if (m.Settings.MailboxType == "UserMailbox")
                return "Mailbox " + m.Settings.Identity + " is not a resource mailbox";
            m.Resource = oProperties;
            return null;
        });

        #endregion

        #region PST requests of a mailbox

        // The stand-in's mailboxes hold no items: a PST export or import request has nothing to copy
        // and is complete as soon as it is made. A request is kept by kind (Export, Import) and name.

        public StatusPDto CreateMailboxExportRequest(ExchangeMailboxExportRequestPDto pDto) => PstRequest(pDto.Identity, "Export", pDto.RequestName, pDto.FilePath);

        public StatusPDto CreateMailboxImportRequest(ExchangeMailboxImportRequestPDto pDto) => PstRequest(pDto.Identity, "Import", pDto.RequestName, pDto.FilePath);

        StatusPDto PstRequest(string identity, string kind, string name, string filePath) => Change(new ExchangeMailboxSettingsPDto { Identity = identity }, m =>
        {
            if (string.IsNullOrEmpty(filePath) || !filePath.EndsWith(".pst", StringComparison.OrdinalIgnoreCase))
                return "Not a PST file path: " + filePath;
            if (m.PstRequests.ContainsKey(kind))
                return "The mailbox already has an " + kind.ToLowerInvariant() + " request";
            m.PstRequests[kind] = string.IsNullOrEmpty(name) ? identity + "\\" + kind : name;
            if (kind == "Import" && System.IO.File.Exists(filePath))
            {
                m.ItemCount++;
                m.ItemBytes += new System.IO.FileInfo(filePath).Length;
            }
            return null;
        });

        public ExgMbExportReqStatPDto GetExgMbExportReqStat(ExgMbImportExportReqStatInputPDto pDto)
        {
            var mailbox = Find(new ExchangeMailboxSettingsPDto { Identity = pDto.Identity });
            return mailbox.PstRequests.TryGetValue("Export", out var name)
                ? new ExgMbExportReqStatPDto { Name = name, SourceAlias = mailbox.Settings.Alias, StatusDetail = "Completed", PercentComplete = 100 }
                : throw new InvalidOperationException("The mailbox has no export request");
        }

        public ExgMbImportReqStatPDto GetExgMbImportReqStat(ExgMbImportExportReqStatInputPDto pDto)
        {
            var mailbox = Find(new ExchangeMailboxSettingsPDto { Identity = pDto.Identity });
            return mailbox.PstRequests.TryGetValue("Import", out var name)
                ? new ExgMbImportReqStatPDto { Name = name, TargetAlias = mailbox.Settings.Alias, StatusDetail = "Completed", PercentComplete = 100 }
                : throw new InvalidOperationException("The mailbox has no import request");
        }

        public StatusPDto CancelPSTRequest(ExchangeMailboxPSTCancelRequestPDto pDto) =>
            Change(new ExchangeMailboxSettingsPDto { Identity = pDto.Identity }, m => m.PstRequests.Remove(pDto.RequestType ?? "") ? null : "The mailbox has no " + pDto.RequestType + " request");

        #endregion

        #region The password of a mailbox's user

        public StatusPDto ChangeUserPassword(ExchangeMailboxPasswordPDto pDto) =>
            Change(new ExchangeMailboxSettingsPDto { Identity = pDto.Identity }, m => { if (string.IsNullOrEmpty(pDto.Password)) return "No password given"; m.Password = pDto.Password; return null; });

        #endregion

        #region The account expiry of a mailbox's user

        /// <summary>Sets (IsAccntExpirySet) or clears the date the account expires.</summary>
        public StatusPDto SetAccountExpiryDate(ExchangeUpdateAccountExpiryDatePDto pDto) =>
            Change(new ExchangeMailboxSettingsPDto { Identity = pDto.Identity }, m =>
            {
                if (pDto.IsAccntExpirySet == true && pDto.AccountExpiryDate == null) return "No expiry date given";
                m.Expiry = pDto.IsAccntExpirySet == true ? pDto : null;
                return null;
            });

        /// <summary>The date the account expires; IsAccntExpirySet is false when it never does.</summary>
        public ExchangeUpdateAccountExpiryDatePDto GetAccountExpiryDate(ExchangeUpdateAccountExpiryDatePDto pDto)
        {
            var expiry = Find(new ExchangeMailboxSettingsPDto { Identity = pDto.Identity }).Expiry;
            pDto.AccountExpiryDate = expiry?.AccountExpiryDate;
            pDto.IsAccntExpirySet = expiry != null;
            return pDto;
        }

        #endregion

        #region The user photo of a mailbox

        public ExchangeMailboxUserPhotoPdto SetUserPhoto(ExchangeMailboxUserPhotoPdto pDto)
        {
            if (pDto.Picture == null || pDto.Picture.Length == 0)
                throw new InvalidOperationException("No picture given");
            var status = Change(new ExchangeMailboxSettingsPDto { Identity = pDto.Identity }, m => { m.Photo = pDto.Picture; return null; });
            return status.IsSucceed ? pDto : throw new InvalidOperationException(string.Join("; ", status.Errors));
        }

        /// <summary>The photo of the mailbox; its Picture is null when it has none.</summary>
        public ExchangeMailboxUserPhotoPdto GetUserPhoto(ExchangeMailboxUserPhotoPdto pDto)
        {
            pDto.Picture = Find(new ExchangeMailboxSettingsPDto { Identity = pDto.Identity }).Photo;
            return pDto;
        }

        public StatusPDto RemoveUserPhoto(ExchangeMailboxUserPhotoPdto pDto) =>
            Change(new ExchangeMailboxSettingsPDto { Identity = pDto.Identity }, m => { var had = m.Photo != null; m.Photo = null; return had ? null : "The mailbox has no photo"; });

        #endregion

        #region The archive of a mailbox

        // A mailbox has at most one archive, named as asked (else after the mailbox); disabling it keeps
        // it, with its GUID and quota, so that it can be enabled again.

        public StatusPDto CreateArchiveMailbox(ExchangeMailboxSettingsPDto mailboxInfo) => Change(mailboxInfo, m =>
        {
            if (m.Archive != null && m.Archive.IsEnabled)
                return "Mailbox " + m.Settings.Identity + " already has an archive";
            m.Archive = new ExchangeArchiveMailboxPDto
            {
                OrganizationName = m.Settings.OrganizationName,
                Identity = m.Settings.Identity,
                ArchiveName = string.IsNullOrEmpty(mailboxInfo.ArchiveName) ? "Archive - " + m.General.DisplayName : mailboxInfo.ArchiveName,
                ArchiveQuota = m.Archive?.ArchiveQuota,
                IsEnabled = true,
                ArchiveGuid = m.Archive?.ArchiveGuid ?? Guid.NewGuid().ToString()
            };
            return null;
        });

        public StatusPDto UpdateArchiveMailbox(ExchangeMailboxSettingsPDto mailboxInfo, bool isEnabled) =>
            Change(mailboxInfo, m => { if (m.Archive == null) return "Mailbox " + m.Settings.Identity + " has no archive"; m.Archive.IsEnabled = isEnabled; return null; });

        public ExchangeArchiveMailboxListPDto GetArchiveMailboxSetting(ExchangeMailboxSettingsPDto mailboxInfo)
        {
            var archive = Find(mailboxInfo).Archive;
            return new ExchangeArchiveMailboxListPDto { ArchiveMailboxes = archive == null ? new List<ExchangeArchiveMailboxPDto>() : new List<ExchangeArchiveMailboxPDto> { archive } };
        }

        public StatusPDto UpdateArchiveMailboxQuota(ExchangeArchiveMailboxPDto mailboxInfo) =>
            Change(new ExchangeMailboxSettingsPDto { Identity = mailboxInfo.Identity }, m =>
            {
                if (m.Archive == null) return "Mailbox " + m.Settings.Identity + " has no archive";
                if (string.IsNullOrEmpty(mailboxInfo.ArchiveQuota)) return "No archive quota given";
                m.Archive.ArchiveQuota = mailboxInfo.ArchiveQuota;
                return null;
            });

        #endregion
    }
}
