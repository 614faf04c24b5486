/*
 * Keeps a database row for each public folder (organization, name, alias, mail-enabled flag) and
 * does the folder's work on the Exchange server of its organization. Public methods resolve the
 * folder id to its row with Row. Read or Run then build a fresh ExchangePFSettingPDto from that
 * row and its organization and hand it to the server endpoint through OrganizationExchange.
 * Changes that also touch the row call the server first and write the row only on success, with
 * one exception: adding saves the row first and removes it again on failure. A second group of
 * methods serves plain row lookups and saves for the public-folder routes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Http;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.DAL.Models.Exchange;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.ExchangeLists;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The public folders of the Exchange organizations: an ExchangePublicFolder row each
    /// (organization, name), the folder itself with its client permissions, addresses, senders,
    /// forwarding and settings kept on the organization's Exchange server.
    /// </summary>
    public class ExchangePublicFolderTransaction : TransactionBase, IExchangePublicFolderTransaction
    {
        /// <summary>The access rights a client permission names, most first (the flags of UpdatePFClientPermission).</summary>
        private static readonly string[] AccessRights = { "Owner", "PublishingEditor", "Editor", "PublishingAuthor", "Author", "Reviewer", "None" };

        /// <summary>The user that stands for the folder's own organization in its client permissions.</summary>
        private const string DefaultUser = "Default";

        public IEndpointsTransaction Endpoints { get; set; }
        /// <summary>
        /// Only the user filters call this. A folder counts as visible to an API user when
        /// GetOrganizationDetails returns non-null for that user and the folder's organization.
        /// </summary>
        public IOrganizationTransaction Organizations { get; set; }

        public ExchangePublicFolderTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Rows and the Exchange server

        /// <summary>The folder's row; 404 when there is none.</summary>
        private static ExchangePublicFolder Row(int publicFolderId) =>
            new UnitOfWork().Repository<ExchangePublicFolder>().FirstOrDefault(x => x.Id == publicFolderId)
            ?? throw new HttpResponseException(HttpStatusCode.NotFound);

        /// <summary>
        /// Every save stamps LastModified in UTC, then adds the row when its Id is still 0 and
        /// updates it otherwise. Complete runs only after the repository call returns, so a
        /// throwing Add or Update leaves the scope uncompleted.
        /// </summary>
        private static ExchangePublicFolder Save(ExchangePublicFolder row)
        {
            row.LastModified = DateTime.UtcNow;
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<ExchangePublicFolder>();
                if (row.Id == 0) rows.Add(row); else rows.Update(row);
                scope.Complete();
            }
            return row;
        }

        /// <summary>
        /// Looks the row up again by id inside the scope and deletes it. It is used after a refused
        /// create and after a successful server delete.
        /// </summary>
        private static void Remove(int publicFolderId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<ExchangePublicFolder>();
                rows.Delete(rows.FirstOrDefault(x => x.Id == publicFolderId));
                scope.Complete();
            }
        }

        /// <summary>
        /// Identity is the stored folder name, so a folder is addressed on the server by name. When
        /// no organization is found, the organization name is null.
        /// </summary>
        private static ExchangePFSettingPDto Folder(ExchangePublicFolder row, Organization org) =>
            new ExchangePFSettingPDto { OrganizationName = org?.SystemName, Identity = row.Name, Alias = row.Alias };

        /// <summary>
        /// Finds the row's organization and lets OrganizationExchange.Read pick its server. The
        /// folder DTO is built inside the callback, so each read gets its own.
        /// </summary>
        private T Read<T>(ExchangePublicFolder row, Func<IExchangeServerEndpoint, ExchangePFSettingPDto, T> read) where T : class
        {
            var org = Find(row.OrganizationId);
            return OrganizationExchange.Read(Endpoints, org, exchange => read(exchange, Folder(row, org)));
        }

        /// <summary>
        /// Row throws 404 for an unknown id before any server call. The callback builds a new
        /// folder DTO each time, so callers may set User, AccessRights or EmailAddress on it
        /// without touching other calls.
        /// </summary>
        private StatusDto Run(int publicFolderId, Func<IExchangeServerEndpoint, ExchangePFSettingPDto, StatusPDto> change)
        {
            var row = Row(publicFolderId);
            return OrganizationExchange.Run(Endpoints, row.OrganizationId, new StatusDto(), (exchange, org) => change(exchange, Folder(row, org)));
        }

        /// <summary>
        /// Addresses are asked of the server only for mail-enabled folders. Otherwise
        /// MailEntityAddress stays null, as OrganizationName does when no organization is found.
        /// </summary>
        private ExchangePublicFolderDto ToDto(ExchangePublicFolder row)
        {
            var org = Find(row.OrganizationId);
            var addresses = row.IsMailEnabled ? OrganizationExchange.Read(Endpoints, org, exchange => exchange.GetPublicFolderEmailAddresses(Folder(row, org))) : null;
            return Ok(new ExchangePublicFolderDto
            {
                Id = row.Id, OrganizationId = row.OrganizationId, OrganizationName = org?.SystemName, PFName = row.Name, PFAlias = row.Alias, IsMailEnabled = row.IsMailEnabled,
                MailEntityAddress = addresses?.PrimaryEmailAddress, ModifiedBy = row.ModifiedBy, LastModified = row.LastModified
            });
        }

        #endregion

        #region The folder

        /// <summary>Records the folder and makes it on its organization's Exchange server; a folder the server refuses is not kept.</summary>
        public ExchangePublicFolderDto AddExchangePublicFolder(ExchangePublicFolderDto publicFolderDto)
        {
            // The duplicate test is per organization, so the same PFName may exist in two
            // organizations.
            if (new UnitOfWork().Repository<ExchangePublicFolder>().Any(x => x.OrganizationId == publicFolderDto.OrganizationId && x.Name == publicFolderDto.PFName))
            {
                return Fail(publicFolderDto, HttpStatusCode.Conflict, publicFolderDto.PFName + " already exists");
            }
            // The row is written before the server call, so it already has an Id that Remove can
            // use if the server refuses.
            var row = Save(new ExchangePublicFolder { OrganizationId = publicFolderDto.OrganizationId, Name = publicFolderDto.PFName, Alias = publicFolderDto.PFAlias, ModifiedBy = publicFolderDto.ApiUserId });
            // This calls OrganizationExchange.Run directly rather than the Run helper, because the
            // row is already in hand.
            var status = OrganizationExchange.Run(Endpoints, row.OrganizationId, new StatusDto(), (exchange, org) => exchange.CreatePublicFolder(Folder(row, org)));
            if (!status.Success)
            {
                // Undoing the row keeps database and server in step. The caller receives the
                // server's own status code and message.
                Remove(row.Id);
                return Fail(publicFolderDto, status.HttpStatus, status.Message);
            }
            return ToDto(row);
        }

        public ExchangePublicFoldersDto GetAllExchangePublicFolders(ExchangePublicFolderSearchDto searchDetails)
        {
            // A null search, or zero ids, means every organization and no user filter.
            var orgId = searchDetails?.OrganizationId ?? 0;
            var term = searchDetails?.SearchTerm;
            var apiUserId = searchDetails?.ApiUserId ?? 0;
            // ToList brings the rows into memory before the user and term filters, since those
            // call Organizations and IndexOf. For example, term "sal" keeps "Sales" and "Presales"
            // but not "Support", and a null Name counts as empty. ToDto then reads addresses from
            // the server for each mail-enabled folder kept.
            var folders = new UnitOfWork().Repository<ExchangePublicFolder>().Where(x => orgId == 0 || x.OrganizationId == orgId).ToList()
                .Where(x => apiUserId == 0 || Organizations.GetOrganizationDetails(apiUserId, x.OrganizationId) != null)
                .Where(x => string.IsNullOrEmpty(term) || (x.Name ?? "").IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0).Select(ToDto).ToList();
            // TotalRecords counts the filtered list, and no paging is done.
            return Ok(new ExchangePublicFoldersDto { PublicFolders = folders, TotalRecords = folders.Count });
        }

        public ExchangePublicFolderDto GetExchangePublicFolderDetails(int publicFolderId) => ToDto(Row(publicFolderId));

        /// <summary>Removes the folder from its Exchange server, then its row.</summary>
        public StatusDto DeletePublicFolder(ExchangePublicFolderDeleteDto deleteDto)
        {
            // A failed server delete returns its status and leaves the row in place for another
            // try.
            var status = Run(deleteDto.PublicFolderId, (exchange, folder) => exchange.DeletePublicFolder(folder));
            if (status.Success)
            {
                Remove(deleteDto.PublicFolderId);
            }
            return status;
        }

        public StatusDto MailEnablePublicFolder(ExchangePublicFolderEnableDisableDto enableDisableDto) => MailEnable(enableDisableDto, true);

        public StatusDto MailDisablePublicFolder(ExchangePublicFolderEnableDisableDto enableDisableDto) => MailEnable(enableDisableDto, false);

        private StatusDto MailEnable(ExchangePublicFolderEnableDisableDto enableDisableDto, bool enable)
        {
            // The server is asked first. The row's IsMailEnabled, ModifiedBy and LastModified
            // change only when it agrees, so the flag follows the server's state.
            var status = Run(enableDisableDto.PublicFolderId, (exchange, folder) => enable ? exchange.MailEnablePublicFolder(folder) : exchange.MailDisablePublicFolder(folder));
            if (status.Success)
            {
                // The row is read afresh after the server call rather than before it.
                var row = Row(enableDisableDto.PublicFolderId);
                row.IsMailEnabled = enable;
                row.ModifiedBy = enableDisableDto.ModifiedBy;
                Save(row);
            }
            return status;
        }

        #endregion

        #region Client permissions

        public ExchangePFUsersListDto GetPublicFolderClientPermission(int publicFolderId)
        {
            var users = Read(Row(publicFolderId), (exchange, folder) => exchange.GetPublicFolderClientPermission(folder));
            // A null from the server read gives null. Each permission pair becomes one entry, with
            // the user as the key and its access rights as the value.
            return users == null ? null : Ok(new ExchangePFUsersListDto
            {
                PublicFolderId = publicFolderId,
                Users = users.Permissions.Select(x => new UpdatePFClientPermission { PublicFolderId = publicFolderId, User = x.Key, AccessRights = x.Value }).ToList()
            });
        }

        /// <summary>Grants the user its access right on the folder (the flags name it when AccessRights is not given), or removes the user's permission.</summary>
        public StatusDto UpdatePublicFolderClientPermission(UpdatePFClientPermission publicFolderDet)
        {
            // The flags line up with AccessRights by index: ReadOnly stands for Reviewer and
            // NoPermission for None.
            var flags = new[] { publicFolderDet.Owner, publicFolderDet.PublishingEditor, publicFolderDet.Editor, publicFolderDet.PublishingAuthor, publicFolderDet.Author, publicFolderDet.ReadOnly, publicFolderDet.NoPermission };
            // An AccessRights value wins outright; otherwise FullAccess gives Owner; otherwise the
            // first true flag in AccessRights order applies. For example, Editor and Author both
            // true gives Editor.
            var right = publicFolderDet.AccessRights ?? (publicFolderDet.FullAccess == true ? AccessRights[0] : AccessRights.Where((x, i) => flags[i] == true).FirstOrDefault());
            // Only a grant needs a right, and it must match one of the names exactly, case
            // included. A removal passes even with no right given.
            if (!publicFolderDet.IsRemove && !AccessRights.Contains(right ?? ""))
            {
                return Fail(new StatusDto(), HttpStatusCode.BadRequest, "No access right named (" + string.Join(", ", AccessRights) + ")");
            }
            return Run(publicFolderDet.PublicFolderId, (exchange, folder) =>
            {
                // The user and right go onto this call's own folder DTO. For a removal the right
                // is sent as worked out above, and it may be null.
                folder.User = publicFolderDet.User;
                folder.AccessRights = right;
                return publicFolderDet.IsRemove ? exchange.RemovePublicFolderClientPermission(folder) : exchange.UpdatePublicFolderClientPermission(folder);
            });
        }

        #endregion

        #region Senders, addresses and forwarding

        /// <summary>
        /// The server's address list is handed to Recipients together with the folder id, and a
        /// null answer passes null on.
        /// </summary>
        public ExchangeRecipientListDto GetPublicFolderAcceptedSenders(int publicFolderId) => Recipients(publicFolderId, Read(Row(publicFolderId), (exchange, folder) => exchange.GetPublicFolderAcceptedSenders(folder))?.EmailAddresses);
        /// <summary>
        /// PublicFolderId picks the folder, and ToPDto turns the incoming list into the form the
        /// server call takes.
        /// </summary>
        public StatusDto AddPublicFolderAcceptedSenders(ExchangeRecipientListDto publicFolderDet) => Run(publicFolderDet.PublicFolderId, (exchange, folder) => exchange.AddPublicFolderAcceptedSenders(folder, ToPDto(publicFolderDet)));
        public StatusDto RemovePublicFolderAcceptedSenders(ExchangeRecipientListDto publicFolderDet) => Run(publicFolderDet.PublicFolderId, (exchange, folder) => exchange.RemovePublicFolderAcceptedSenders(folder, ToPDto(publicFolderDet)));

        public ExchangeRecipientListDto GetPublicFolderRejectedSenders(int publicFolderId) => Recipients(publicFolderId, Read(Row(publicFolderId), (exchange, folder) => exchange.GetPublicFolderRejectedSenders(folder))?.EmailAddresses);
        public StatusDto AddPublicFolderRejectedSenders(ExchangeRecipientListDto publicFolderDet) => Run(publicFolderDet.PublicFolderId, (exchange, folder) => exchange.AddPublicFolderRejectedSenders(folder, ToPDto(publicFolderDet)));
        public StatusDto RemovePublicFolderRejectedSenders(ExchangeRecipientListDto publicFolderDet) => Run(publicFolderDet.PublicFolderId, (exchange, folder) => exchange.RemovePublicFolderRejectedSenders(folder, ToPDto(publicFolderDet)));

        public RecipientEmailAddressesDto GetPublicFolderEmailAddresses(int publicFolderId) => EmailAddresses(Read(Row(publicFolderId), (exchange, folder) => exchange.GetPublicFolderEmailAddresses(folder)));

        public StatusDto AddPublicFolderEmailAddress(AddRecipientEmailAddressDto publicFolderDet)
        {
            // RecipientId is taken as the public folder id. The address is added first; only when
            // that succeeds and the address is marked primary does a second Run set it primary,
            // and that second status is returned.
            var status = Run(publicFolderDet.RecipientId, (exchange, folder) => { folder.EmailAddress = publicFolderDet.email; return exchange.AddPublicFolderEmailAddress(folder); });
            return status.Success && publicFolderDet.isPrimaryEmailAddress
                ? Run(publicFolderDet.RecipientId, (exchange, folder) => { folder.EmailAddress = publicFolderDet.email; return exchange.SetPublicFolderPrimaryEmailAddress(folder); }) : status;
        }

        /// <summary>
        /// RecipientId names the public folder, and the address goes on the folder DTO of this call
        /// only.
        /// </summary>
        public StatusDto DeletePublicFolderEmailAddress(DeleteRecipientEmailAddressDto publicFolderDet) =>
            Run(publicFolderDet.RecipientId, (exchange, folder) => { folder.EmailAddress = publicFolderDet.email; return exchange.DeletePublicFolderEmailAddress(folder); });

        public ExchangePublicFolderForwardingDto GetPublicFolderForwardingAddresses(int publicFolderId)
        {
            var forwarding = Read(Row(publicFolderId), (exchange, folder) => exchange.GetPublicFolderForwardingAddresses(folder));
            // Returns null when the server read gives nothing; otherwise the two forwarding fields
            // are copied.
            return forwarding == null ? null : Ok(new ExchangePublicFolderForwardingDto { PublicFolderId = publicFolderId, ForwardingAddress = forwarding.ForwardingAddress, DeliverToMailboxAndForward = forwarding.DeliverToMailboxAndForward });
        }

        /// <summary>Sets the forwarding address, or clears it when forwarding is not enabled.</summary>
        public StatusDto UpdatePublicFolderForwardingAddresses(ExchangePublicFolderForwardingInputDto publicFolderForwardingDto) =>
            Run(publicFolderForwardingDto.PublicFolderId, (exchange, folder) => exchange.UpdatePublicFolderForwardingAddresses(folder, new ExchangeMailboxForwardingPDto
            {
                OrganizationName = folder.OrganizationName, Identity = folder.Identity,
                ForwardingAddress = publicFolderForwardingDto.EnableForwarding ? publicFolderForwardingDto.MailboxForwardAddress : null,
                DeliverToMailboxAndForward = publicFolderForwardingDto.EnableForwarding && publicFolderForwardingDto.DeliverToMailboxAndForward
            }));

        #endregion

        #region The rows the public-folder routes read

        /// <summary>
        /// This is a plain row lookup that returns null for an unknown id, whereas Row throws 404.
        /// </summary>
        public ExchangePublicFolder GetExchPublicFolders(int publicFolderId) =>
            new UnitOfWork().Repository<ExchangePublicFolder>().FirstOrDefault(x => x.Id == publicFolderId);

        public ExchangePublicFolder GetExchPublicFolders(int publicFolderId, ApiUserContext user)
        {
            var row = GetExchPublicFolders(publicFolderId);
            // Returns null both for a missing row and for an organization the user cannot see, so
            // callers cannot tell the two apart.
            return row != null && Organizations.GetOrganizationDetails(user.UserId, row.OrganizationId) != null ? row : null;
        }

        public ExchangePublicFolder GetExchPublicFolder(int publicFolderId) => GetExchPublicFolders(publicFolderId);

        /// <summary>
        /// Saves the row; the right its own organization holds (the most its flags name, else None)
        /// goes to the folder's Default user on the Exchange server first. Throws the server's refusal.
        /// </summary>
        public StatusDto SaveExchPublicFolders(ExchangePublicFolder publicFolder)
        {
            // Owner and FullAccess both map to Owner. The array has six entries, one fewer than
            // AccessRights, so None is never chosen by index.
            var flags = new[] { publicFolder.HasOwner || publicFolder.HasFullAccess, publicFolder.HasPublishingEditor, publicFolder.HasEditor, publicFolder.HasPublishingAuthor, publicFolder.HasAuthor, publicFolder.HasReadOnly };
            // With no flag true the right falls back to None. For example, HasEditor and
            // HasReadOnly both true gives Editor.
            var right = AccessRights.Where((x, i) => i < flags.Length && flags[i]).FirstOrDefault() ?? "None";
            // Run reads the stored row by publicFolder.Id, so the folder must already have a saved
            // row. The server is addressed by the stored name, not the one passed in.
            var status = Run(publicFolder.Id, (exchange, folder) => { folder.User = DefaultUser; folder.AccessRights = right; return exchange.UpdatePublicFolderClientPermission(folder); });
            if (!status.Success)
            {
                // The row is saved only past this point, so a refusal leaves it unchanged. The
                // response body carries the server's message, or an empty string when there is
                // none.
                throw new HttpResponseException(new System.Net.Http.HttpResponseMessage(status.HttpStatus) { Content = new System.Net.Http.StringContent(status.Message ?? "") });
            }
            // Save stamps LastModified and writes the row only after the server has accepted the
            // permission.
            Save(publicFolder);
            return status;
        }

        public ExchPublicFolderClientPerm[] GetAllExchPublicFolderClientOrgPerms(int publicFolderId) =>
            new UnitOfWork().Repository<ExchPublicFolderClientPerm>().Where(x => x.PublicFolderId == publicFolderId).ToArray();

        public ExchPublicFolderClientPerm GetExchPublicFolderClientOrgPerm(int clientPermId) =>
            new UnitOfWork().Repository<ExchPublicFolderClientPerm>().FirstOrDefault(x => x.Id == clientPermId);

        /// <summary>
        /// This is always an Update, so this path never adds a permission row.
        /// </summary>
        public void SaveExchPublicFolderClientOrgPerm(ExchPublicFolderClientPerm clientPerm)
        {
            using (var scope = new UnitOfWorkScope())
            {
                new UnitOfWork().Repository<ExchPublicFolderClientPerm>().Update(clientPerm);
                scope.Complete();
            }
        }

        /// <summary>
        /// An empty list stands in when no recipient list comes back. An unknown folder id still
        /// throws 404 through Row.
        /// </summary>
        public List<ExchangeRecipientDto> GetAllExchangePublicFolderAcceptedSenders(int publicFolderId) => GetPublicFolderAcceptedSenders(publicFolderId)?.ExchangeRecipients?.ToList() ?? new List<ExchangeRecipientDto>();

        public List<ExchangeRecipientDto> GetAllExchangePublicFolderRejectedSenders(int publicFolderId) => GetPublicFolderRejectedSenders(publicFolderId)?.ExchangeRecipients?.ToList() ?? new List<ExchangeRecipientDto>();

        /// <summary>The folder's addresses on its server (none until it is mail-enabled).</summary>
        public List<ExchangeRecipientEmailAddressDto> GetAllExchRecipientsOfPublicFolder(int publicFolderId)
        {
            // Addresses are requested only when the row says the folder is mail-enabled; otherwise
            // the result is an empty list.
            var row = Row(publicFolderId);
            var addresses = row.IsMailEnabled ? GetPublicFolderEmailAddresses(publicFolderId) : null;
            // The projection runs only over addresses that came back, so addresses is non-null
            // inside it. An address is primary when it matches PrimaryEmailAddress, ignoring case.
            return (addresses?.EmailAddresses ?? new List<string>())
                .Select(x => new ExchangeRecipientEmailAddressDto { EmailAddress = x, IsPrimary = string.Equals(x, addresses.PrimaryEmailAddress, StringComparison.OrdinalIgnoreCase) }).ToList();
        }

        /// <summary>The primary address of the mailbox of that id; null when there is none.</summary>
        public string GetPrimaryExchRecipientEmailAddress(int recipientId) =>
            new UnitOfWork().Repository<ExgMailbox>().FirstOrDefault(x => x.Id == recipientId)?.PrimarySmtpAddress;

        /// <summary>The panel keeps no mailbox plans (nothing in it makes one), so a plan id names none.</summary>
        public ExchangeMailboxPlanDto GetMailboxPlanDetails(int mailboxPlanId) => null;

        /// <summary>
        /// Returns null when no row has that id, and the same holds for GetUnifiedGroup below.
        /// </summary>
        public ExchangeDistributionList GetDistributionGroup(int distributionGroupId) =>
            new UnitOfWork().Repository<ExchangeDistributionList>().FirstOrDefault(x => x.Id == distributionGroupId);

        public O365DistributionList GetUnifiedGroup(int unifiedGroupId) =>
            new UnitOfWork().Repository<O365DistributionList>().FirstOrDefault(x => x.Id == unifiedGroupId);

        #endregion

        #region Settings

        public ExchangePublicFolderGeneralPropertiesDto GetPublicFolderSettings(int publicFolderId)
        {
            var row = Row(publicFolderId);
            // Name and alias come from the row, while the quotas and size come from the server.
            // ProhibitSendQuota is shown as ProhibitPostQuota and MaxSendSize as MaxItemSize.
            var settings = Read(row, (exchange, folder) => exchange.GetPublicFolderSettings(folder));
            return settings == null ? null : Ok(new ExchangePublicFolderGeneralPropertiesDto
            {
                PublicFolderId = publicFolderId, PFName = row.Name, PFAlias = row.Alias, IssueWarningQuota = settings.IssueWarningQuota, ProhibitPostQuota = settings.ProhibitSendQuota, MaxItemSize = settings.MaxSendSize
            });
        }

        /// <summary>Sets the limits on the folder's server; a new alias is kept on its row.</summary>
        public StatusDto UpdatePublicFolderSettings(ExchangePublicFolderGeneralPropertiesDto publicFolderProp)
        {
            // Only the three limits are sent, renamed back to the server's names. The folder is
            // addressed by its stored name and its alias as it stood before this call.
            var status = Run(publicFolderProp.PublicFolderId, (exchange, folder) => exchange.UpdatePublicFolderSettings(folder, new ExchAdvancePropertiesPDto
            {
                IssueWarningQuota = publicFolderProp.IssueWarningQuota, ProhibitSendQuota = publicFolderProp.ProhibitPostQuota, MaxSendSize = publicFolderProp.MaxItemSize
            }));
            // A null PFAlias leaves the stored alias as it is, and nothing is saved when the
            // server refused.
            if (status.Success && publicFolderProp.PFAlias != null)
            {
                var row = Row(publicFolderProp.PublicFolderId);
                row.Alias = publicFolderProp.PFAlias;
                Save(row);
            }
            return status;
        }

        public ExchangePublicFolderAdvancedPropertiesDto GetPublicFolderMailSettings(int publicFolderId)
        {
            var row = Row(publicFolderId);
            // IsMailEnabled comes from the row, while the hidden flag and MaxReceiveSize come from
            // the server.
            var settings = Read(row, (exchange, folder) => exchange.GetPublicFolderMailSettings(folder));
            return settings == null ? null : Ok(new ExchangePublicFolderAdvancedPropertiesDto
            {
                PublicFolderId = publicFolderId, PFName = row.Name, PFAlias = row.Alias, IsMailEnabled = row.IsMailEnabled, IsHidden = settings.HiddenFromAddressLists, MaxReceiveSize = settings.MaxReceiveSize
            });
        }

        /// <summary>
        /// Sends only HiddenFromAddressLists and MaxReceiveSize and leaves the row untouched.
        /// </summary>
        public StatusDto UpdatePublicFolderMailSettings(ExchangePublicFolderAdvancedPropertiesDto publicFolderProp) =>
            Run(publicFolderProp.PublicFolderId, (exchange, folder) => exchange.UpdatePublicFolderMailSettings(folder, new ExchAdvancePropertiesPDto
            {
                HiddenFromAddressLists = publicFolderProp.IsHidden, MaxReceiveSize = publicFolderProp.MaxReceiveSize
            }));

        #endregion
    }
}
