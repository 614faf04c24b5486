/*
 * Manages static Exchange distribution lists. Each list has an ExchangeDistributionList row
 * holding its organization, name, address and provisioning status, while members, administrators,
 * sender lists, addresses and settings live only on the organization's Exchange server. Creation
 * takes two steps: AddExchangeDistributionList saves a Pending row, and after
 * BuildDistributionListCommand, NewExchangeDistributionList creates the list on the server and
 * marks the row Ready or Failed. Reads turn rows into DTOs with live server calls. Changes go
 * through ExchangeLists.Run and are keyed by row id. The Endpoints property must be set before
 * use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Web.Http;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Process;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.ExchangeLists;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The distribution lists of the Exchange organizations: an ExchangeDistributionList row each
    /// (organization, address), the list itself with its members, administrators, addresses, sender
    /// lists and settings kept on the organization's Exchange server.
    /// </summary>
    public class ExchangeDistributionListTransaction : TransactionBase, IExchangeDistributionListTransaction
    {
        /// <summary>
        /// The ListType value of rows this class creates and counts as its own lists.
        /// </summary>
        public const string StaticList = "Static";
        /// <summary>
        /// GetRALMEFENDistributionListByMembers selects the lists that have this address among
        /// their members.
        /// </summary>
        public const string SelfManagedAddress = "dl.self@mail.example";

        public IEndpointsTransaction Endpoints { get; set; }

        public ExchangeDistributionListTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Rows and the Exchange server

        private static bool IsAddress(string address)
        {
            try { return new MailAddress(address).Address == address; }
            catch (FormatException) { return false; }
        }

        /// <summary>
        /// A null organization maps to null, so a row whose organization was not found still
        /// converts.
        /// </summary>
        private static OrganizationDto ToDto(Organization org) => org == null ? null : new OrganizationDto
        {
            OrganizationId = org.Id, SystemName = org.SystemName, DisplayName = org.DisplayName, OrganizationType = org.OrganizationType, OwnerId = org.OwnerId, ServerRoleId = org.ServerRoleId, DefaultDomain = org.DefaultDomain
        };

        /// <summary>Reads from the list's Exchange server.</summary>
        private T Read<T>(ExchangeDistributionList row, Func<IExchangeServerEndpoint, ExchangeGroupSettingPDto, T> read) where T : class => ExchangeLists.Read(Endpoints, row, read);

        /// <summary>Runs the change on the list's Exchange server.</summary>
        private StatusDto Run(int listId, Func<IExchangeServerEndpoint, ExchangeGroupSettingPDto, StatusPDto> change) => ExchangeLists.Run(Endpoints, listId, change);

        /// <summary>Runs the change once for each address, stopping at the first refusal.</summary>
        private StatusDto RunEach(int listId, IEnumerable<string> addresses, Func<IExchangeServerEndpoint, ExchangeGroupSettingPDto, StatusPDto> change) =>
            Run(listId, (exchange, group) =>
            {
                foreach (var address in addresses)
                {
                    // The same group object is reused, with its EmailAddress overwritten for each
                    // address before the change runs.
                    group.EmailAddress = address;
                    var status = change(exchange, group);
                    // Stops at the first refusal, so earlier addresses stay applied. Example: for
                    // a, b, c with b refused, a is applied, c is never tried, and b's status is
                    // returned. An empty sequence makes no calls and succeeds.
                    if (!status.IsSucceed) return status;
                }
                return new StatusPDto { IsSucceed = true };
            });

        private ExchangeDistributionListDto ToDto(ExchangeDistributionList row)
        {
            var org = Find(row.OrganizationId);
            // Each converted row costs two server reads, members and administrators. A failed read
            // leaves the matching field null.
            var members = OrganizationExchange.Read(Endpoints, org, exchange => exchange.GetListMembers(Group(row, org)));
            var admins = OrganizationExchange.Read(Endpoints, org, exchange => exchange.GetListAdministrators(Group(row, org)));
            return Ok(new ExchangeDistributionListDto
            {
                Id = row.Id, DisplayName = row.DisplayName, Email = row.Email, Type = row.ListType, Organization = ToDto(org), CreatedByUserId = row.CreatedBy, CreateDateTime = row.CreatedDate,
                Members = members == null ? null : string.Join(";", members.Members),
                DistributionListAdmin = admins == null ? null : string.Join(";", admins.Members),
                RecipientPermission = (admins?.Members ?? new List<string>()).Select(x => new ExchangeListPermissionDto { Trustee = x }).ToList()
            });
        }

        /// <summary>
        /// Opens a new UnitOfWork on each call and sees only static rows.
        /// </summary>
        private static IQueryable<ExchangeDistributionList> StaticLists() =>
            new UnitOfWork().Repository<ExchangeDistributionList>().Where(x => x.ListType == StaticList);

        #endregion

        #region The list

        public int IsExchangeListExist(int organizationId, string email) =>
            StaticLists().Where(x => x.OrganizationId == organizationId && x.Email == email).Select(x => x.Id).FirstOrDefault();

        public ExchangeDistributionListDto AddExchangeDistributionList(ExchangeDistributionListDto listDetails)
        {
            // The row starts Pending. A missing organization becomes id 0, and an unset creation
            // time becomes the current UTC time.
            var row = Save(new ExchangeDistributionList
            {
                OrganizationId = listDetails.Organization?.OrganizationId ?? 0, DisplayName = listDetails.DisplayName, Email = listDetails.Email, ListType = StaticList,
                CreatedBy = listDetails.CreatedByUserId, CreatedDate = listDetails.CreateDateTime == default(DateTime) ? DateTime.UtcNow : listDetails.CreateDateTime, ProvisionStatus = (int)ProvisionStatus.Pending
            });
            // Members, administrators and refused senders are echoed from the request, since the
            // list does not exist on the server yet.
            return Ok(new ExchangeDistributionListDto
            {
                Id = row.Id, DisplayName = row.DisplayName, Email = row.Email, Type = row.ListType, Organization = ToDto(Find(row.OrganizationId)), CreatedByUserId = row.CreatedBy, CreateDateTime = row.CreatedDate,
                Members = listDetails.Members, DistributionListAdmin = listDetails.DistributionListAdmin, RefusedSender = listDetails.RefusedSender, HasFullControl = listDetails.HasFullControl
            });
        }

        /// <summary>
        /// Members and administrators go to the server as lists produced by Split.
        /// </summary>
        public ExchangeDistributionListCommandDto BuildDistributionListCommand(ExchangeDistributionListDto listDetails) => new ExchangeDistributionListCommandDto
        {
            ListId = listDetails.Id, OrganizationId = listDetails.Organization?.OrganizationId ?? 0,
            Group = new ExchangeGroupSettingPDto
            {
                OrganizationName = listDetails.Organization?.SystemName, GroupName = listDetails.Email, DisplayName = listDetails.DisplayName,
                Members = Split(listDetails.Members), Administrators = Split(listDetails.DistributionListAdmin)
            }
        };

        /// <summary>Makes the list on its Exchange server and notes on its row whether it is ready.</summary>
        public ExchangeDistributionListProvisionDto NewExchangeDistributionList(ExchangeDistributionListCommandDto command)
        {
            // The list is created under the organization's Exchange server from the prepared group
            // settings.
            var status = OrganizationExchange.Run(Endpoints, command.OrganizationId, new StatusDto(), (exchange, org) => exchange.CreateList(command.Group));
            var row = Row(command.ListId);
            // The row is reloaded and marked Ready or Failed from the server's answer, so a failed
            // creation keeps its row.
            row.ProvisionStatus = (int)(status.Success ? ProvisionStatus.Ready : ProvisionStatus.Failed);
            Save(row);
            // The Entity comes from ToDto, which reads members and administrators back from the
            // server.
            return new ExchangeDistributionListProvisionDto { ProvisioningStatus = row.ProvisionStatus, Entity = ToDto(row), Success = status.Success, Message = status.Message };
        }

        public ExchangeDistributionListDto GetExchangeList(int listId) => ToDto(Row(listId));

        public ExchangeDistributionListDto GetExchangeDistributionListDetails(int listId) => GetExchangeList(listId);

        public ExchangeDistributionListDto GetExchangeListDetails(string email, string organizationName)
        {
            var uow = new UnitOfWork();
            // An unknown organization name gives id 0, which then only matches rows saved without
            // an organization.
            var orgId = uow.Repository<Organization>().Where(x => x.SystemName == organizationName).Select(x => x.Id).FirstOrDefault();
            var id = IsExchangeListExist(orgId, email);
            // A missing list is raised as an HttpResponseException with NotFound instead of
            // returning a DTO.
            return id == 0 ? throw new HttpResponseException(HttpStatusCode.NotFound) : GetExchangeList(id);
        }

        public ExchangeDistributionListsDto GetExchangeList(ExchangeDistributionListSearchDto searchDetails)
        {
            // A missing search or organization id of 0 means every organization.
            var orgId = searchDetails?.OrganizationId ?? 0;
            var term = searchDetails?.SearchTerm;
            // The organization's lists of both kinds, each with its Type (the dynamic-list page reads its own from here).
            var rows = new UnitOfWork().Repository<ExchangeDistributionList>().Where(x => orgId == 0 || x.OrganizationId == orgId).ToList()
                .Where(x => string.IsNullOrEmpty(term) || (x.DisplayName ?? "").IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0 || (x.Email ?? "").IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0);
            return Ok(new ExchangeDistributionListsDto { List = rows.Select(ToDto).ToList() });
        }

        public ExchangeDistributionListsDto GetAllExchangeDistributionLists(ExchangeDistributionListSearchDto searchDetails) => GetExchangeList(searchDetails);

        public List<ExchangeDistributionListDto> GetExchangeListByAdmin(string administratorEmail) =>
            GetExchangeList(new ExchangeDistributionListSearchDto()).List.Where(x => x.RecipientPermission.Any(p => string.Equals(p.Trustee, administratorEmail, StringComparison.OrdinalIgnoreCase))).ToList();

        public ExchangeDistributionListsDto GetExchangeListsByAdministrator(GetExchangeDistributionListByAdministratorDto administratorDto) =>
            Ok(new ExchangeDistributionListsDto { List = GetExchangeListByAdmin(administratorDto.AdministratorEmail) });

        public List<ExchangeRecipientListDto> GetRALMEFENDistributionListByMembers() =>
            GetExchangeList(new ExchangeDistributionListSearchDto()).List.Where(x => Split(x.Members).Contains(SelfManagedAddress, StringComparer.OrdinalIgnoreCase))
                .Select(x => new ExchangeRecipientListDto { RecipientId = x.Id, SenderList = x.Members + ";" }).ToList();

        /// <summary>Removes the list from its Exchange server, then its row.</summary>
        public StatusDto DeleteExchangeDistributionList(int distributionlistId, int apiUserId)
        {
            var status = Run(distributionlistId, (exchange, group) => exchange.RemoveList(group));
            // The row is deleted only after the server removed the list; a refused removal keeps
            // the row.
            if (status.Success)
            {
                Delete(distributionlistId);
            }
            return status;
        }

        #endregion

        #region Members and administrators

        public ExchangeDistributionListMembersDto GetExchangeListMembers(int listId)
        {
            var members = Read(Row(listId), (exchange, group) => exchange.GetListMembers(group));
            // Members come back joined with ";"; a failed read returns null.
            return members == null ? null : Ok(new ExchangeDistributionListMembersDto { DistributionListId = listId, Members = string.Join(";", members.Members) });
        }

        public StatusDto AddExchangeDLMembers(ExchangeDistributionListMembersDto listMembersDetails) =>
            RunEach(listMembersDetails.DistributionListId, Split(listMembersDetails.Members), (exchange, group) => exchange.AddMemberToList(group));

        public StatusDto RemoveExchangeListMembers(ExchangeRecipientListDto listDet) =>
            RunEach(listDet.RecipientId, Addresses(listDet), (exchange, group) => exchange.RemoveMemberFromList(group));

        public IsUserListMemberOutputDto IsUserDistributionListMember(IsUserListMemberDto memberDto)
        {
            var members = Read(Row(memberDto.DistributionListId), (exchange, group) => exchange.GetListMembers(group));
            // Membership is compared case-insensitively against the server's current member list;
            // a failed read returns null.
            return members == null ? null : Ok(new IsUserListMemberOutputDto { EmailAddress = memberDto.EmailAddress, IsMember = members.Members.Contains(memberDto.EmailAddress, StringComparer.OrdinalIgnoreCase) });
        }

        public ExchangeDistributionLisAdministratorsDto GetExchangeListAdministrators(int listId)
        {
            var admins = Read(Row(listId), (exchange, group) => exchange.GetListAdministrators(group));
            return admins == null ? null : Ok(new ExchangeDistributionLisAdministratorsDto { DistributionListId = listId, DistributionListAdmin = string.Join(";", admins.Members) });
        }

        public StatusDto AddExchangeListAdministrators(ExchangeDistributionLisAdministratorsDto listAdmins) =>
            Run(listAdmins.DistributionListId, (exchange, group) => exchange.AddListAdministrators(group, new ExchangeRecipientListPDto { EmailAddresses = Split(listAdmins.DistributionListAdmin) }));

        public StatusDto RemoveExchangeListAdministrators(ExchangeDistributionLisAdministratorsDto listAdmins) =>
            Run(listAdmins.DistributionListId, (exchange, group) => exchange.RemoveListAdministrators(group, new ExchangeRecipientListPDto { EmailAddresses = Split(listAdmins.DistributionListAdmin) }));

        public StatusDto UpdateExchangeDLAdministrator(UpdateExchangeDLAdminDto listAdminDto) =>
            AddExchangeListAdministrators(new ExchangeDistributionLisAdministratorsDto { DistributionListId = listAdminDto.DistributionListId, DistributionListAdmin = listAdminDto.ListAdmin });

        #endregion

        #region Senders and send-as

        /// <summary>
        /// A failed server read reaches Recipients as null.
        /// </summary>
        public ExchangeRecipientListDto GetListAcceptedSenders(int listId) => Recipients(listId, Read(Row(listId), (exchange, group) => exchange.GetListAcceptedSenders(group))?.EmailAddresses);
        public StatusDto AddListAcceptedSenders(ExchangeRecipientListDto listDet) => Run(listDet.RecipientId, (exchange, group) => exchange.AddListAcceptedSenders(group, ToPDto(listDet)));
        public StatusDto RemoveListAcceptedSenders(ExchangeRecipientListDto listDet) => Run(listDet.RecipientId, (exchange, group) => exchange.RemoveListAcceptedSenders(group, ToPDto(listDet)));

        public ExchangeRecipientListDto GetListRejectedSenders(int listId) => Recipients(listId, Read(Row(listId), (exchange, group) => exchange.GetListRejectedSenders(group))?.EmailAddresses);
        public StatusDto AddListRejectedSenders(ExchangeRecipientListDto listDet) => Run(listDet.RecipientId, (exchange, group) => exchange.AddListRejectedSenders(group, ToPDto(listDet)));
        public StatusDto RemoveListRejectedSenders(ExchangeRecipientListDto listDet) => Run(listDet.RecipientId, (exchange, group) => exchange.RemoveListRejectedSenders(group, ToPDto(listDet)));

        public ExchangeRecipientListDto GetListsSendOnBehalfUsers(int listId) => Recipients(listId, Read(Row(listId), (exchange, group) => exchange.GetListsSendOnBehalfUsers(group))?.EmailAddresses);
        public StatusDto AddListSendOnBehalfUsers(ExchangeRecipientListDto listDet) => Run(listDet.RecipientId, (exchange, group) => exchange.AddListSendOnBehalfUsers(group, ToPDto(listDet)));
        public StatusDto RemoveListSendOnBehalfUsers(ExchangeRecipientListDto listDet) => Run(listDet.RecipientId, (exchange, group) => exchange.RemoveListSendOnBehalfUsers(group, ToPDto(listDet)));

        public ExchangeRecipientListDto GetListSendAsPermission(int listId) => Recipients(listId, Read(Row(listId), (exchange, group) => exchange.GetListSendAsPermission(group))?.EmailAddresses);
        public StatusDto AddListSendAsPermission(ExchangeRecipientListDto listDet) => Run(listDet.RecipientId, (exchange, group) => exchange.AddListSendAsPermission(group, ToPDto(listDet)));
        public StatusDto RemoveListSendAsPermission(ExchangeRecipientListDto listDet) => Run(listDet.RecipientId, (exchange, group) => exchange.RemoveListSendAsPermission(group, ToPDto(listDet)));

        #endregion

        #region Addresses and settings

        public RecipientEmailAddressesDto GetListEmailAddresses(int listId)
        {
            return EmailAddresses(Read(Row(listId), (exchange, group) => exchange.GetListEmailAddresses(group)));
        }

        public StatusDto AddListEmailAddress(AddRecipientEmailAddressDto listDet)
        {
            // The primary address is set only when the add succeeded and isPrimaryEmailAddress is
            // set. The primary call's status then replaces the add's.
            var status = RunOn(Endpoints, listDet.RecipientId, listDet.email, (exchange, group) => exchange.AddListEmailAddress(group));
            return status.Success && listDet.isPrimaryEmailAddress
                ? SetListPrimaryEmailAddress(new SetRecipientPrimaryEmailAddressDto { RecipientId = listDet.RecipientId, email = listDet.email }) : status;
        }

        public StatusDto DeleteListEmailAddress(DeleteRecipientEmailAddressDto listDet) =>
            RunOn(Endpoints, listDet.RecipientId, listDet.email, (exchange, group) => exchange.DeleteListEmailAddress(group));

        public StatusDto SetListPrimaryEmailAddress(SetRecipientPrimaryEmailAddressDto listDet) =>
            RunOn(Endpoints, listDet.RecipientId, listDet.email, (exchange, group) => exchange.SetListPrimaryEmailAddress(group));

        public ExchangeDistributionListAdvancePropertiesDto GetListSettings(int listId)
        {
            var row = Row(listId);
            var settings = Read(row, (exchange, group) => exchange.GetListSettings(group));
            // The name and address come from the row, and the visibility and size limits come from
            // the server.
            return settings == null ? null : Ok(new ExchangeDistributionListAdvancePropertiesDto
            {
                DistributionListId = listId, DisplayName = row.DisplayName, Email = row.Email, HiddenFromAddressLists = settings.HiddenFromAddressLists, MaxSendSize = settings.MaxSendSize, MaxReceiveSize = settings.MaxReceiveSize
            });
        }

        /// <summary>Sets the list's settings on its server; a new display name is kept on its row too.</summary>
        public ExchangeDistributionListAdvancePropertiesDto UpdateListSettings(ExchangeDistributionListAdvancePropertiesDto listSettings)
        {
            var status = Run(listSettings.DistributionListId, (exchange, group) =>
            {
                // The display name goes to the server as given, even when empty.
                group.DisplayName = listSettings.DisplayName;
                return exchange.UpdateListSettings(group, new ExchAdvancePropertiesPDto { HiddenFromAddressLists = listSettings.HiddenFromAddressLists, MaxSendSize = listSettings.MaxSendSize, MaxReceiveSize = listSettings.MaxReceiveSize });
            });
            if (!status.Success)
            {
                // A refused change returns the request DTO marked failed, and the row is left
                // untouched.
                return Fail(listSettings, status.HttpStatus, status.Message);
            }
            // The row's display name changes only after the server accepted and only for a
            // non-empty name.
            if (!string.IsNullOrEmpty(listSettings.DisplayName))
            {
                var row = Row(listSettings.DistributionListId);
                row.DisplayName = listSettings.DisplayName;
                Save(row);
            }
            // The result is read back from the server, not echoed from the request.
            return GetListSettings(listSettings.DistributionListId);
        }

        #endregion

        #region Lists in bulk

        /// <summary>
        /// Checks one list of a bulk request: it needs a name, its address (the name at the
        /// organization's default domain unless the name is an address) must be free, and each
        /// member and refused sender must be an address.
        /// </summary>
        public ExchangeDistributionListDto CheckBulkDistributionListFeasibility(ExchangeDistributionListDto listDetails)
        {
            var name = listDetails.DisplayName ?? "";
            listDetails.Email = name.Contains("@") ? name : name + "@" + listDetails.Organization?.DefaultDomain;
            listDetails.ValidationResults = new List<string>();
            // Only the first failing check is reported: missing name, then malformed address, then
            // existing list. The existence check uses organization id 0 when no organization is
            // given.
            if (string.IsNullOrWhiteSpace(name))
                listDetails.ValidationResults.Add("The list has no name");
            else if (!IsAddress(listDetails.Email))
                listDetails.ValidationResults.Add(listDetails.Email + " is not an e-mail address");
            else if (IsExchangeListExist(listDetails.Organization?.OrganizationId ?? 0, listDetails.Email) > 0)
                listDetails.ValidationResults.Add("The list " + listDetails.Email + " already exists");
            // Member and refused-sender checks run regardless of the name checks and only test the
            // address form; nothing is looked up.
            listDetails.NotFoundMembers = Split(listDetails.Members).Where(x => !IsAddress(x)).ToList();
            listDetails.NotFoundRejectedMembers = Split(listDetails.RefusedSender).Where(x => !IsAddress(x)).ToList();
            // The messages list members first, then refused senders.
            listDetails.MembersValidationResults = listDetails.NotFoundMembers.Concat(listDetails.NotFoundRejectedMembers).Select(x => x + " is not an e-mail address").ToList();
            return listDetails;
        }

        public ExchangeBulkDistributionListDto CheckBulkDistributionListFeasibility(ExchangeBulkDistributionListDto inputDto)
        {
            // The organization is loaded once and shared by every item of the request.
            var org = ToDto(Find(inputDto.OrganizationId));
            foreach (var item in inputDto.BulkList)
            {
                // Each bulk item is checked through a temporary DTO, and its results are copied
                // back onto the item so the request carries them out.
                var check = CheckBulkDistributionListFeasibility(new ExchangeDistributionListDto { DisplayName = item.Name, Members = item.Members, RefusedSender = item.MembersToBeRefused, Organization = org });
                item.Email = check.Email;
                item.ValidationResults = check.ValidationResults;
                item.MembersValidationResults = check.MembersValidationResults;
                item.NotFoundMembers = check.NotFoundMembers;
                item.NotFoundRejectedMembers = check.NotFoundRejectedMembers;
            }
            return Ok(inputDto);
        }

        /// <summary>Checks each list of the request; those that pass are made afterwards, one by one.</summary>
        public ExchangeBulkDistributionListDto AddExchangeBulkDistributionList(ExchangeBulkDistributionListDto inputDto) =>
            CheckBulkDistributionListFeasibility(inputDto);

        #endregion
    }
}
