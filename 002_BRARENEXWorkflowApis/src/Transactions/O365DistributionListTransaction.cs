/*
 * Manages Office 365 distribution lists by pairing a local database row, which holds the id,
 * organization, owner, name and address, with the list object on the organization's tenant, which
 * holds the recipient lists and settings. Each operation first resolves the row through Row, which
 * also hides lists whose organization the caller cannot see, and only then reads or writes the
 * tenant through Office365Tenant with the Endpoints connection. Recipient edits read the tenant's
 * current values, change them in memory and write the whole comma-joined list back. Creation and
 * deletion change the tenant first and touch the database only after that succeeds. The
 * parameterless-user overloads at the end reuse the same paths with an api user id of 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

using AutoMapper;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Exchange;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Provisioning.Endpoints;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public class O365DistributionListTransaction : TransactionBase, IO365DistributionListTransaction
    {
        /// <summary>
        /// Passed to every tenant read and write through Office365Tenant; nothing in this class
        /// assigns it, so the caller supplies it.
        /// </summary>
        private IEndpointsTransaction _EndpointsTransaction;
        public IEndpointsTransaction Endpoints
        {
            get { return _EndpointsTransaction; }
            set { _EndpointsTransaction = value; }
        }

        public O365DistributionListTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Message returned with a 404 status whenever Row yields null, whether the list does not
        /// exist or its organization is hidden from the caller.
        /// </summary>
        public const string ListNotFound = "distribution list not found";
        private const string Kind = Office365Kinds.DistributionList;

        /// <summary>The list's row when the caller sees its organization, else null.</summary>
        private static O365DistributionList Row(int listId, int apiUserId)
        {
            // A fresh unit of work is created per lookup, so repeated calls within one operation
            // query the database again.
            var row = new UnitOfWork().Repository<O365DistributionList>().FirstOrDefault(x => x.Id == listId);
            // Visibility is judged on the list's organization, so a missing list and a list in a
            // hidden organization look the same to callers.
            return row != null && Office365Tenant.Visible(Find(row.OrganizationId), apiUserId) ? row : null;
        }

        /// <summary>
        /// Maps only the database columns; tenant-held values such as ListAdmin are filled in later
        /// by callers like GetOffice365DLDetails.
        /// </summary>
        private static O365DistributionListDto ToDto(O365DistributionList row) => new O365DistributionListDto
        {
            DistributionListId = row.Id, OrganizationId = row.OrganizationId, OwnerId = row.OwnerId, DisplayName = row.DisplayName, EmailAddress = row.EmailAddress
        };

        /// <summary>The list as the tenant holds it, null when it has none.</summary>
        private Office365ObjectPDto Item(O365DistributionList row) =>
            Office365Tenant.List(Endpoints, Find(row.OrganizationId), Kind, row.EmailAddress).FirstOrDefault();

        /// <summary>Sets properties of the list on the tenant.</summary>
        private StatusDto Set(int listId, int apiUserId, Dictionary<string, string> properties)
        {
            // Each Set repeats the visibility check, even when called from Change, which has
            // already done it.
            var row = Row(listId, apiUserId);
            if (row == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, ListNotFound);
            }
            var org = Find(row.OrganizationId);
            // Only the given properties are sent with the update; the tenant item is addressed by
            // kind and the row's stored email address.
            return Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.UpdateObject(Office365Tenant.Item(org, Kind, row.EmailAddress, properties)));
        }

        /// <summary>Adds the addresses to, or removes them from, a recipient list of the list (members, senders, rights, addresses).</summary>
        private StatusDto Change(int listId, int apiUserId, string property, IEnumerable<ExchangeRecipientDto> recipients, bool add)
        {
            // A missing or hidden list fails here, before any tenant read.
            var row = Row(listId, apiUserId);
            if (row == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, ListNotFound);
            }
            // The current values come from the tenant, not the database, so the edit starts from
            // the tenant's live list.
            var values = Item(row).Values(property);
            // A null recipient collection is treated as empty, which still writes the unchanged
            // list back through Set.
            foreach (var address in (recipients ?? new ExchangeRecipientDto[0]).Select(x => x.EmailAddress))
            {
                values.RemoveAll(x => string.Equals(x, address, StringComparison.OrdinalIgnoreCase));
                if (add)
                {
                    values.Add(address);
                }
            }
            // The whole list replaces the property as one comma-joined string, so every remaining
            // value is rewritten, not only the changed ones.
            return Set(listId, apiUserId, new Dictionary<string, string> { [property] = string.Join(",", values) });
        }

        private ExchangeRecipientListDto Recipients(int listId, int apiUserId, string property)
        {
            var row = Row(listId, apiUserId);
            // On failure the result still carries an empty recipient list, so
            // GetOffice365DLMembers gets an empty list instead of null.
            return row == null
                ? Fail(new ExchangeRecipientListDto { ExchangeRecipients = new List<ExchangeRecipientDto>() }, HttpStatusCode.NotFound, ListNotFound)
                : Ok(new ExchangeRecipientListDto { RecipientId = listId, ExchangeRecipients = Item(row).Values(property).Select(x => new ExchangeRecipientDto { EmailAddress = x }).ToList() });
        }

        private StatusDto SetPrimary(int listId, string email, int apiUserId)
        {
            // The address must join EmailAddresses before it is made primary; if that add fails,
            // its status is returned and the primary address is left as it was.
            var added = Change(listId, apiUserId, "EmailAddresses", new[] { new ExchangeRecipientDto { EmailAddress = email } }, true);
            return added.Success ? Set(listId, apiUserId, new Dictionary<string, string> { ["PrimaryEmailAddress"] = email }) : added;
        }

        /// <summary>
        /// Booleans are written with ToString, as "True" or "False", which is the form
        /// GetO365ListAdvancePropertiesDetails compares against when reading them back.
        /// </summary>
        private StatusDto Settings(int listId, O365DistributionListAdvancePropertiesDto settings, int apiUserId) => Set(listId, apiUserId, new Dictionary<string, string>
        {
            ["DisplayName"] = settings.DisplayName, ["IsAllSenderAuthenticated"] = settings.IsAllSenderAuthenticated.ToString(),
            ["HideFromAddressList"] = settings.HideFromAddressList.ToString(), ["InComingMessageSizeLimit"] = settings.InComingMessageSizeLimit.ToString()
        });

        #region Forms the controller calls

        /// <summary>
        /// The caller's id is copied onto the DTO because AddExchangeDistributionList reads
        /// visibility from listDetails.ApiUserId. A failed add returns null, dropping the status
        /// and message.
        /// </summary>
        public O365DistributionListDto AddO365DistributionList(O365DistributionListDto listDetails, int apiUserId)
        {
            listDetails.ApiUserId = apiUserId;
            var added = AddExchangeDistributionList(listDetails);
            return added.Success ? added : null;
        }

        public O365DistributionListsDto GetAllO365DistributionLists(O365DistributionListSearchDto searchDetails, int apiUserId)
        {
            // A null search is replaced with defaults, so an OrganizationId of 0 and no search
            // term return every visible list.
            searchDetails = searchDetails ?? new O365DistributionListSearchDto();
            // The organization filter runs in the query; visibility and the text search run in
            // memory after ToList, looking up each row's organization in turn.
            var lists = new UnitOfWork().Repository<O365DistributionList>().Where(x => searchDetails.OrganizationId == 0 || x.OrganizationId == searchDetails.OrganizationId).ToList()
                .Where(x => Office365Tenant.Visible(Find(x.OrganizationId), apiUserId))
                .Where(x => string.IsNullOrEmpty(searchDetails.SearchTerm) || (x.DisplayName + " " + x.EmailAddress).IndexOf(searchDetails.SearchTerm, StringComparison.OrdinalIgnoreCase) >= 0)
                .Select(ToDto).ToList();
            // The count is taken after all filters, so it equals the number of lists returned.
            return Ok(new O365DistributionListsDto { O365DistributionLists = lists, O365DistributionListsCount = lists.Count });
        }

        /// <summary>
        /// Writes only the ListAdmin property on the tenant; the database row is not changed.
        /// </summary>
        public StatusDto UpdateExchangeDLAdministrator(int listId, UpdateO365DLAdminDto listAdminDto, int apiUserId) =>
            Set(listId, apiUserId, new Dictionary<string, string> { ["ListAdmin"] = listAdminDto.ListAdmin });

        public O365DistributionListDto GetOffice365DLDetails(int listId, int apiUserId)
        {
            var row = Row(listId, apiUserId);
            if (row == null)
            {
                return Fail(new O365DistributionListDto { DistributionListId = listId }, HttpStatusCode.NotFound, ListNotFound);
            }
            var dto = ToDto(row);
            var item = Item(row);
            // ListAdmin exists only on the tenant, so it is taken from there.
            dto.ListAdmin = item.Property("ListAdmin");
            // The tenant's display name wins when present; otherwise the name stored in the
            // database is kept.
            dto.DisplayName = item.Property("DisplayName") ?? dto.DisplayName;
            return Ok(dto);
        }

        public IList<ExchangeRecipientDto> GetOffice365DLMembers(int listId, int apiUserId) => Recipients(listId, apiUserId, "Members").ExchangeRecipients;

        /// <summary>
        /// Deletion goes through the same tenant-first path as DeleteExchangeDistributionList; only
        /// the success flag is returned.
        /// </summary>
        public bool DeleteExchangeDL(int listId, int apiUserId) => DeleteExchangeDistributionList(listId, apiUserId).Success;

        /// <summary>
        /// Members are added with Change, so addresses already present, in any case, are replaced
        /// instead of repeated.
        /// </summary>
        public bool UpdateExchangeDLMembers(int listId, IList<ExchangeRecipientDto> members, int apiUserId) => Change(listId, apiUserId, "Members", members, true).Success;

        public bool RemoveExchangeDLMembers(int listId, IList<ExchangeRecipientDto> members, int apiUserId) => Change(listId, apiUserId, "Members", members, false).Success;

        public ExchangeRecipientListDto GetO365ListAcceptedSenders(int listId, int apiUserId) => Recipients(listId, apiUserId, "AcceptedSenders");

        public bool AddOffice365ListAcceptedSenders(int listId, IList<ExchangeRecipientDto> senders, int apiUserId) => Change(listId, apiUserId, "AcceptedSenders", senders, true).Success;

        public bool RemoveOffice365ListAcceptedSenders(int listId, IList<ExchangeRecipientDto> senders, int apiUserId) => Change(listId, apiUserId, "AcceptedSenders", senders, false).Success;

        public ExchangeRecipientListDto GetO365ListRejectedSenders(int listId, int apiUserId) => Recipients(listId, apiUserId, "RejectedSenders");

        public bool AddO365ListRejectedSenders(int listId, IList<ExchangeRecipientDto> senders, int apiUserId) => Change(listId, apiUserId, "RejectedSenders", senders, true).Success;

        public bool RemoveO365ListRejectedSenders(int listId, IList<ExchangeRecipientDto> senders, int apiUserId) => Change(listId, apiUserId, "RejectedSenders", senders, false).Success;

        public ExchangeRecipientListDto GetO365ListSendOnBehalfUsers(int listId, int apiUserId) => Recipients(listId, apiUserId, "SendOnBehalf");

        public bool AddO365ListSendOnBehalfUsers(int listId, IList<ExchangeRecipientDto> users, int apiUserId) => Change(listId, apiUserId, "SendOnBehalf", users, true).Success;

        public bool RemoveO365ListSendOnBehalfUsers(int listId, IList<ExchangeRecipientDto> users, int apiUserId) => Change(listId, apiUserId, "SendOnBehalf", users, false).Success;

        public ExchangeRecipientListDto GetO365ListSendAsPermissionUsers(int listId, int apiUserId) => Recipients(listId, apiUserId, "SendAs");

        public bool AddO365ListSendAsPermission(int listId, IList<ExchangeRecipientDto> users, int apiUserId) => Change(listId, apiUserId, "SendAs", users, true).Success;

        public bool RemoveO365ListSendAsPermission(int listId, IList<ExchangeRecipientDto> users, int apiUserId) => Change(listId, apiUserId, "SendAs", users, false).Success;

        /// <summary>
        /// Builds the address set from the database address and the tenant's EmailAddresses values.
        /// </summary>
        public RecipientEmailAddressesDto GetO365ListEmailAddresses(int listId, int apiUserId)
        {
            var row = Row(listId, apiUserId);
            if (row == null)
            {
                return Fail(new RecipientEmailAddressesDto(), HttpStatusCode.NotFound, ListNotFound);
            }
            var item = Item(row);
            // When the tenant reports no primary address, the address stored in the database is
            // shown as primary.
            var primary = item.Property("PrimaryEmailAddress") ?? row.EmailAddress;
            return Ok(new RecipientEmailAddressesDto { PrimaryEmailAddress = primary, EmailAddresses = new[] { row.EmailAddress }.Concat(item.Values("EmailAddresses")).Distinct(StringComparer.OrdinalIgnoreCase).ToList() });
        }

        public RecipientEmailAddressesDto AddO365ListEmailAddress(int listId, string email, bool isPrimaryEmailAddress, int apiUserId)
        {
            var row = Row(listId, apiUserId);
            // The new address must belong to an Office 365 mail domain of the list's own
            // organization; a failed check returns null, just like a missing list.
            if (row == null || GetMailDomain(email, row.OrganizationId) == null)
            {
                return null;
            }
            // A primary address goes through SetPrimary, which adds it and then marks it; any
            // other address is only added.
            var added = isPrimaryEmailAddress ? SetPrimary(listId, email, apiUserId) : Change(listId, apiUserId, "EmailAddresses", new[] { new ExchangeRecipientDto { EmailAddress = email } }, true);
            // On success the full address set is read back from the tenant, so the caller sees the
            // resulting state.
            return added.Success ? GetO365ListEmailAddresses(listId, apiUserId) : null;
        }

        public bool DeleteO365ListEmailAddress(int listId, string email, int apiUserId) =>
            Change(listId, apiUserId, "EmailAddresses", new[] { new ExchangeRecipientDto { EmailAddress = email } }, false).Success;

        public bool SetO365ListPrimaryEmailAddress(int listId, string email, int apiUserId) => SetPrimary(listId, email, apiUserId).Success;

        public O365DistributionListAdvancePropertiesDto GetO365ListAdvancePropertiesDetails(int listId, int apiUserId)
        {
            var row = Row(listId, apiUserId);
            if (row == null)
            {
                return Fail(new O365DistributionListAdvancePropertiesDto { DistributionListId = listId }, HttpStatusCode.NotFound, ListNotFound);
            }
            var item = Item(row);
            // A missing or non-numeric limit leaves limit at 0.
            int.TryParse(item.Property("InComingMessageSizeLimit"), out var limit);
            // The flags are true only when the tenant holds exactly "True", the form Settings
            // writes.
            return Ok(new O365DistributionListAdvancePropertiesDto
            {
                DistributionListId = listId, DisplayName = item.Property("DisplayName"), IsAllSenderAuthenticated = item.Property("IsAllSenderAuthenticated") == true.ToString(),
                HideFromAddressList = item.Property("HideFromAddressList") == true.ToString(), InComingMessageSizeLimit = limit
            });
        }

        public bool UpdateO365ListParameters(int listId, O365DistributionListAdvancePropertiesDto listSettings, int apiUserId) => Settings(listId, listSettings, apiUserId).Success;

        #endregion

        private BRARENEX.DAL.Entities.ExchangeMailDomain GetMailDomain(string mailAddress, int entityId)
        {
            // The domain is everything after the first '@'; an address without '@' is compared
            // whole, because IndexOf returns -1 and the substring then starts at 0.
            var domain = (mailAddress ?? "").Substring((mailAddress ?? "").IndexOf('@') + 1);
            // Only domains marked as Office 365 and owned by the given organization match, with
            // DomainName compared for equality.
            return new UnitOfWork().Repository<ExchangeMailDomain>().FirstOrDefault(x => x.OrganizationId == entityId && x.IsOffice365 && x.DomainName == domain);
        }

        #region Exchange Distribution List

        public O365DistributionListDto AddExchangeDistributionList(O365DistributionListDto listDetails)
        {
            // The organization comes from the DTO, not from a database row, since the list does
            // not exist yet.
            var org = Find(listDetails.OrganizationId);
            if (!Office365Tenant.Visible(org, listDetails.ApiUserId))
            {
                return Fail(listDetails, HttpStatusCode.NotFound, Office365Tenant.NotOffice365);
            }
            // The address must be on one of the organization's Office 365 mail domains before the
            // tenant is asked to create anything.
            if (GetMailDomain(listDetails.EmailAddress, org.Id) == null)
            {
                return Fail(listDetails, HttpStatusCode.BadRequest, "The address is not of a mail domain of the organization");
            }
            // The tenant object is created first with the initial settings and admin; the result
            // is written onto listDetails.
            var added = Office365Tenant.Run(Endpoints, org, listDetails, o => o.AddObject(Office365Tenant.Item(org, Kind, listDetails.EmailAddress, new Dictionary<string, string>
            {
                ["DisplayName"] = listDetails.DisplayName, ["IsAllSenderAuthenticated"] = listDetails.IsAllSenderAuthenticated.ToString(),
                ["InComingMessageSizeLimit"] = listDetails.InComingMessageSizeLimit.ToString(), ["ListAdmin"] = listDetails.ListAdmin
            })));
            // A failed tenant create returns before the database insert, so no local row exists
            // for a list the tenant does not hold.
            if (!added.Success)
            {
                return added;
            }
            using (var scope = new UnitOfWorkScope())
            {
                // Owner is taken from the organization. The returned entity is mapped, so its Id
                // becomes DistributionListId.
                var row = new UnitOfWork().Repository<O365DistributionList>().Add(new O365DistributionList { OrganizationId = org.Id, OwnerId = org.OwnerId, DisplayName = listDetails.DisplayName, EmailAddress = listDetails.EmailAddress });
                // The insert is committed only when Complete is reached inside the scope.
                scope.Complete();
                return Ok(ToDto(row));
            }
        }

        public O365DistributionListsDto GetAllExchangeDistributionLists(O365DistributionListSearchDto searchDetails)
        {
            // Uses 0 as the api user id for the visibility check.
            return GetAllO365DistributionLists(searchDetails, 0);
        }

        public O365DistributionListDto GetExchangeDistributionListDetails(int listId)
        {
            return GetOffice365DLDetails(listId, 0);
        }

        public StatusDto DeleteExchangeDistributionList(int distributionlistId, int apiUserId)
        {
            var row = Row(distributionlistId, apiUserId);
            if (row == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, ListNotFound);
            }
            var org = Find(row.OrganizationId);
            // The tenant object is removed first; the item is addressed by the stored email
            // address.
            var removed = Office365Tenant.Run(Endpoints, org, new StatusDto(), o => o.RemoveObject(Office365Tenant.Item(org, Kind, row.EmailAddress)));
            // A failed tenant removal keeps the database row, so the list stays listed and the
            // delete can be tried again.
            if (!removed.Success)
            {
                return removed;
            }
            using (var scope = new UnitOfWorkScope())
            {
                // The entity loaded by Row is passed straight to the delete in a new unit of work.
                new UnitOfWork().Repository<O365DistributionList>().Delete(row);
                scope.Complete();
            }
            return Ok(new StatusDto());
        }

        public StatusDto UpdateExchangeDLAdministrator(UpdateO365DLAdminDto listAdminDto)
        {
            // The list id is read from the DTO itself.
            return UpdateExchangeDLAdministrator(listAdminDto.DistributionListId, listAdminDto, 0);
        }


        #region Exchange Distribution List Members

        public O365DistributionListMembersDto GetExchangeListMembers(int listId)
        {
            // Recipients always returns a list, even for a missing list, so Count is safe here.
            var members = GetOffice365DLMembers(listId, 0);
            return Ok(new O365DistributionListMembersDto { DistributionListId = listId, Members = members, MembersCount = members.Count });
        }

        public StatusDto AddExchangeDLMembers(O365DistributionListMembersDto listMembersDetails)
        {
            // Additions go through Change with the api user id set to 0.
            return Change(listMembersDetails.DistributionListId, 0, "Members", listMembersDetails.Members, true);
        }

        public StatusDto RemoveExchangeListMembers(ExchangeRecipientListDto listDet)
        {
            // RecipientId is the distribution list id.
            return Change(listDet.RecipientId, 0, "Members", listDet.ExchangeRecipients, false);
        }

        #endregion

        #region Accepted Senders

        /// <summary>
        /// The accepted-sender wrappers read and change the tenant's AcceptedSenders values.
        /// </summary>
        public ExchangeRecipientListDto GetListAcceptedSenders(int listId)
        {
            return Recipients(listId, 0, "AcceptedSenders");
        }

        public StatusDto AddListAcceptedSenders(ExchangeRecipientListDto listDet)
        {
            return Change(listDet.RecipientId, 0, "AcceptedSenders", listDet.ExchangeRecipients, true);
        }

        public StatusDto RemoveListAcceptedSenders(ExchangeRecipientListDto listDet)
        {
            return Change(listDet.RecipientId, 0, "AcceptedSenders", listDet.ExchangeRecipients, false);
        }

        #endregion

        #region Rejected Senders

        /// <summary>
        /// The rejected-sender wrappers read and change the tenant's RejectedSenders values.
        /// </summary>
        public ExchangeRecipientListDto GetListRejectedSenders(int listId)
        {
            return Recipients(listId, 0, "RejectedSenders");
        }

        public StatusDto AddListRejectedSenders(ExchangeRecipientListDto listDet)
        {
            return Change(listDet.RecipientId, 0, "RejectedSenders", listDet.ExchangeRecipients, true);
        }

        public StatusDto RemoveListRejectedSenders(ExchangeRecipientListDto listDet)
        {
            return Change(listDet.RecipientId, 0, "RejectedSenders", listDet.ExchangeRecipients, false);
        }

        #endregion

        #region Send On Behalf Users

        /// <summary>
        /// The send-on-behalf wrappers read and change the tenant's SendOnBehalf values.
        /// </summary>
        public ExchangeRecipientListDto GetListsSendOnBehalfUsers(int listId)
        {
            return Recipients(listId, 0, "SendOnBehalf");
        }

        public StatusDto RemoveListSendOnBehalfUsers(ExchangeRecipientListDto listDet)
        {
            return Change(listDet.RecipientId, 0, "SendOnBehalf", listDet.ExchangeRecipients, false);
        }

        public StatusDto AddListSendOnBehalfUsers(ExchangeRecipientListDto listDet)
        {
            return Change(listDet.RecipientId, 0, "SendOnBehalf", listDet.ExchangeRecipients, true);
        }
        #endregion

        #region Send As User

        /// <summary>
        /// The send-as wrappers read and change the tenant's SendAs values.
        /// </summary>
        public StatusDto AddListSendAsPermission(ExchangeRecipientListDto listDet)
        {
            return Change(listDet.RecipientId, 0, "SendAs", listDet.ExchangeRecipients, true);
        }

        public StatusDto RemoveListSendAsPermission(ExchangeRecipientListDto listDet)
        {
            return Change(listDet.RecipientId, 0, "SendAs", listDet.ExchangeRecipients, false);
        }

        public ExchangeRecipientListDto GetListSendAsPermission(int listId)
        {
            return Recipients(listId, 0, "SendAs");
        }

        #endregion
        #region Email Addresses

        public RecipientEmailAddressesDto GetListEmailAddresses(int listId)
        {
            return GetO365ListEmailAddresses(listId, 0);
        }

        public StatusDto AddListEmailAddress(AddRecipientEmailAddressDto listDet)
        {
            // Runs the same domain check as the user-scoped form; a failed check or update yields
            // null.
            return AddO365ListEmailAddress(listDet.RecipientId, listDet.email, listDet.isPrimaryEmailAddress, 0);
        }

        public StatusDto DeleteListEmailAddress(DeleteRecipientEmailAddressDto listDet)
        {
            // Removes the address from EmailAddresses alone; the primary address on the tenant is
            // left unchanged.
            return Change(listDet.RecipientId, 0, "EmailAddresses", new[] { new ExchangeRecipientDto { EmailAddress = listDet.email } }, false);
        }

        public StatusDto SetListPrimaryEmailAddress(SetRecipientPrimaryEmailAddressDto listDet)
        {
            // Adds the address first and then sets it as primary, through SetPrimary.
            return SetPrimary(listDet.RecipientId, listDet.email, 0);
        }

        #endregion

        #region Advance Settings

        public O365DistributionListAdvancePropertiesDto GetListSettings(int listId)
        {
            return GetO365ListAdvancePropertiesDetails(listId, 0);
        }

        public O365DistributionListAdvancePropertiesDto UpdateListSettings(O365DistributionListAdvancePropertiesDto listSettings)
        {
            // On success the settings are read back from the tenant; on failure the given DTO is
            // returned with the failed update's status and message.
            var updated = Settings(listSettings.DistributionListId, listSettings, 0);
            return updated.Success ? GetListSettings(listSettings.DistributionListId) : Fail(listSettings, updated.HttpStatus, updated.Message);
        }
        #endregion
        #endregion
    }
}
