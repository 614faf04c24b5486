// The Exchange agent's stand-in, public folders (see Program.cs and Agents.cs): each
// organization's folders by name, with their client permissions, settings, and once mail-enabled
// their addresses, senders and forwarding, kept in memory like the rest of the agent.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;

namespace Agents
{
    public partial class ExchangeAgent
    {
        class PublicFolder
        {
            public ExchangePFSettingPDto Settings;
            public ExchAdvancePropertiesPDto Properties = new ExchAdvancePropertiesPDto();
            public ExchAdvancePropertiesPDto MailProperties = new ExchAdvancePropertiesPDto();
            public readonly Dictionary<string, string> Permissions = Names.Map<string>();
            public bool MailEnabled;
            public string PrimaryAddress;
            public readonly HashSet<string> Addresses = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            public readonly HashSet<string> AcceptedSenders = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            public readonly HashSet<string> RejectedSenders = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            public PfForwardingListPDto Forwarding = new PfForwardingListPDto();
        }

        readonly Dictionary<string, Dictionary<string, PublicFolder>> _publicFolders = Names.Map<Dictionary<string, PublicFolder>>();

        Dictionary<string, PublicFolder> Folders(string organization)
        {
            if (!_organizations.ContainsKey(organization ?? ""))
                throw new InvalidOperationException("Organization " + organization + " does not exist");
            return _publicFolders.TryGetValue(organization, out var folders) ? folders : _publicFolders[organization] = Names.Map<PublicFolder>();
        }

        PublicFolder Folder(ExchangePFSettingPDto pfInfo) =>
            Folders(pfInfo.OrganizationName).TryGetValue(pfInfo.Identity ?? "", out var folder) ? folder : throw new InvalidOperationException("Public folder " + pfInfo.Identity + " does not exist");

        StatusPDto OnFolder(ExchangePFSettingPDto pfInfo, Func<PublicFolder, StatusPDto> change)
        {
            try { return change(Folder(pfInfo)); }
            catch (InvalidOperationException e) { return Program.Failed(e.Message); }
        }

        /// <summary>The change, on a folder that is mail-enabled.</summary>
        StatusPDto OnMailFolder(ExchangePFSettingPDto pfInfo, Func<PublicFolder, StatusPDto> change) =>
            OnFolder(pfInfo, f => f.MailEnabled ? change(f) : Program.Failed("Public folder " + pfInfo.Identity + " is not mail-enabled"));

        public StatusPDto CreatePublicFolder(ExchangePFSettingPDto pfInfo)
        {
            Dictionary<string, PublicFolder> folders;
            try { folders = Folders(pfInfo.OrganizationName); }
            catch (InvalidOperationException e) { return Program.Failed(e.Message); }
            if (string.IsNullOrEmpty(pfInfo.Identity) || folders.ContainsKey(pfInfo.Identity))
                return Program.Failed("Public folder " + pfInfo.Identity + " already exists or has no name");
            folders[pfInfo.Identity] = new PublicFolder { Settings = pfInfo };
            return Program.Succeeded();
        }

        public StatusPDto DeletePublicFolder(ExchangePFSettingPDto pfInfo) =>
            OnFolder(pfInfo, f => { Folders(pfInfo.OrganizationName).Remove(pfInfo.Identity); return Program.Succeeded(); });

        /// <summary>Mail-enables the folder: its address is its alias (else its name) at the organization's first accepted domain.</summary>
        public StatusPDto MailEnablePublicFolder(ExchangePFSettingPDto pfInfo) =>
            OnFolder(pfInfo, f =>
            {
                var domain = _organizations[pfInfo.OrganizationName].Domains.OrderBy(x => x).FirstOrDefault();
                if (domain == null)
                    return Program.Failed("Organization " + pfInfo.OrganizationName + " has no accepted domain");
                f.MailEnabled = true;
                f.PrimaryAddress = (pfInfo.Alias ?? pfInfo.Identity).Replace(" ", "") + "@" + domain;
                f.Addresses.Add(f.PrimaryAddress);
                return Program.Succeeded();
            });

        public StatusPDto MailDisablePublicFolder(ExchangePFSettingPDto pfInfo) =>
            OnMailFolder(pfInfo, f =>
            {
                f.MailEnabled = false;
                f.PrimaryAddress = null;
                f.Addresses.Clear();
                return Program.Succeeded();
            });

        public StatusPDto AddPublicFolderClientPermission(ExchangePFSettingPDto pfInfo) =>
            OnFolder(pfInfo, f => f.Permissions.ContainsKey(pfInfo.User ?? "") ? Program.Failed(pfInfo.User + " already holds a permission") : UpdatePublicFolderClientPermission(pfInfo));

        public StatusPDto UpdatePublicFolderClientPermission(ExchangePFSettingPDto pfInfo) =>
            OnFolder(pfInfo, f =>
            {
                if (string.IsNullOrEmpty(pfInfo.User) || string.IsNullOrEmpty(pfInfo.AccessRights))
                    return Program.Failed("No user or access right named");
                f.Permissions[pfInfo.User] = pfInfo.AccessRights;
                return Program.Succeeded();
            });

        public StatusPDto RemovePublicFolderClientPermission(ExchangePFSettingPDto pfInfo) =>
            OnFolder(pfInfo, f => f.Permissions.Remove(pfInfo.User ?? "") ? Program.Succeeded() : Program.Failed(pfInfo.User + " holds no permission"));

        public ExchangePFUsersListPDto GetPublicFolderClientPermission(ExchangePFSettingPDto pfInfo) =>
            new ExchangePFUsersListPDto { Permissions = new Dictionary<string, string>(Folder(pfInfo).Permissions) };

        public StatusPDto UpdatePublicFolderSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties) =>
            OnFolder(pfInfo, f => { f.Properties = oProperties; return Program.Succeeded(); });

        public ExchAdvancePropertiesPDto GetPublicFolderSettings(ExchangePFSettingPDto pfInfo) => Folder(pfInfo).Properties;

        public StatusPDto UpdatePublicFolderMailSettings(ExchangePFSettingPDto pfInfo, ExchAdvancePropertiesPDto oProperties) =>
            OnMailFolder(pfInfo, f => { f.MailProperties = oProperties; return Program.Succeeded(); });

        public ExchAdvancePropertiesPDto GetPublicFolderMailSettings(ExchangePFSettingPDto pfInfo) => Folder(pfInfo).MailProperties;

        public EmailAddressListPDto GetPublicFolderEmailAddresses(ExchangePFSettingPDto pfInfo)
        {
            var folder = Folder(pfInfo);
            return new EmailAddressListPDto { PrimaryEmailAddress = folder.PrimaryAddress, EmailAddresses = folder.Addresses.OrderBy(x => x).ToList() };
        }

        public StatusPDto AddPublicFolderEmailAddress(ExchangePFSettingPDto pfInfo) =>
            OnMailFolder(pfInfo, f => f.Addresses.Add(pfInfo.EmailAddress ?? "") ? Program.Succeeded() : Program.Failed("Address " + pfInfo.EmailAddress + " already belongs to the folder"));

        public StatusPDto DeletePublicFolderEmailAddress(ExchangePFSettingPDto pfInfo) =>
            OnMailFolder(pfInfo, f => string.Equals(f.PrimaryAddress, pfInfo.EmailAddress, StringComparison.OrdinalIgnoreCase) ? Program.Failed("The primary address cannot be removed")
                : f.Addresses.Remove(pfInfo.EmailAddress ?? "") ? Program.Succeeded() : Program.Failed("Address " + pfInfo.EmailAddress + " does not belong to the folder"));

        public StatusPDto SetPublicFolderPrimaryEmailAddress(ExchangePFSettingPDto pfInfo) =>
            OnMailFolder(pfInfo, f =>
            {
                if (!f.Addresses.Contains(pfInfo.EmailAddress ?? ""))
                    return Program.Failed("Address " + pfInfo.EmailAddress + " does not belong to the folder");
                f.PrimaryAddress = pfInfo.EmailAddress;
                return Program.Succeeded();
            });

        public ExchangeRecipientListPDto GetPublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo) => new ExchangeRecipientListPDto { EmailAddresses = Folder(pfInfo).AcceptedSenders.OrderBy(x => x).ToList() };
        public StatusPDto AddPublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers) => OnMailFolder(pfInfo, f => { f.AcceptedSenders.UnionWith(toUsers.EmailAddresses ?? new List<string>()); return Program.Succeeded(); });
        public StatusPDto RemovePublicFolderAcceptedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers) => OnMailFolder(pfInfo, f => { f.AcceptedSenders.ExceptWith(toUsers.EmailAddresses ?? new List<string>()); return Program.Succeeded(); });

        public ExchangeRecipientListPDto GetPublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo) => new ExchangeRecipientListPDto { EmailAddresses = Folder(pfInfo).RejectedSenders.OrderBy(x => x).ToList() };
        public StatusPDto AddPublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers) => OnMailFolder(pfInfo, f => { f.RejectedSenders.UnionWith(toUsers.EmailAddresses ?? new List<string>()); return Program.Succeeded(); });
        public StatusPDto RemovePublicFolderRejectedSenders(ExchangePFSettingPDto pfInfo, ExchangeRecipientListPDto toUsers) => OnMailFolder(pfInfo, f => { f.RejectedSenders.ExceptWith(toUsers.EmailAddresses ?? new List<string>()); return Program.Succeeded(); });

        public PfForwardingListPDto GetPublicFolderForwardingAddresses(ExchangePFSettingPDto pfInfo) => Folder(pfInfo).Forwarding;

        public StatusPDto UpdatePublicFolderForwardingAddresses(ExchangePFSettingPDto pfInfo, ExchangeMailboxForwardingPDto forwardingInfo) =>
            OnMailFolder(pfInfo, f =>
            {
                f.Forwarding = new PfForwardingListPDto { ForwardingAddress = forwardingInfo.ForwardingAddress, DeliverToMailboxAndForward = forwardingInfo.DeliverToMailboxAndForward };
                return Program.Succeeded();
            });
    }
}
