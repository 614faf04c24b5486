/*
 * Handles room and equipment mailboxes: it serves the resource-mailbox HTTP calls and works on the
 * shared mailbox store and Exchange endpoints through ExgMailboxTransaction. Each HTTP method
 * wraps its work in Answer, which turns the result or refusal into the response and records the
 * outcome in ApiStatus. Almost every path first goes through ResourceRow, which refuses
 * non-resource mailboxes and records the mailbox's OrganizationId. The list-based operations
 * (delegates and the policy user lists) go through OnList or Users, which do the same check before
 * handing the endpoint call to ExgMailboxTransaction. Endpoints must be set before any call,
 * because every ExgMailboxTransaction built here copies it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.Error;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Core.DBIContext;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Room and equipment mailboxes: mailboxes of ExgMailboxTransaction whose type is RoomMailbox or
    /// EquipmentMailbox, with their delegates, booking policy settings and the users whose bookings are
    /// in policy, out of policy or requests. Each call answers its HTTP response and leaves its outcome
    /// in ApiStatus (and, for an add, the new record in restResult).
    /// </summary>
    public class ExchangeResourceMailboxTransaction : TransactionBase, IExchangeResourceMailboxTransaction
    {
        /// <summary>
        /// Endpoint access passed to each ExgMailboxTransaction that Mailboxes builds. It is read
        /// on every access, so it must be assigned before the first call.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        /// <summary>
        /// Hands the logger and transaction name to TransactionBase. Endpoints is set separately
        /// through its property.
        /// </summary>
        public ExchangeResourceMailboxTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Outcome of the most recent Answer call. It starts as OK and is replaced on each success
        /// or caught refusal.
        /// </summary>
        public ApiStatusDto ApiStatus { get; private set; } = new ApiStatusDto { StatusCode = HttpStatusCode.OK };
        /// <summary>
        /// Holds result values for the caller. Only the HTTP add fills it, under the "ID" key.
        /// </summary>
        public RestResult restResult { get; } = new RestResult();
        /// <summary>
        /// Organization of the last mailbox checked by ResourceRow or returned by the HTTP add or
        /// get. A later call overwrites it.
        /// </summary>
        public int OrganizationId { get; private set; }

        /// <summary>
        /// Builds a new ExgMailboxTransaction on every access, using this instance's logger and
        /// Endpoints. Nothing held by one instance carries over to the next use.
        /// </summary>
        private ExgMailboxTransaction Mailboxes => new ExgMailboxTransaction(_logger, nameof(ExgMailboxTransaction)) { Endpoints = Endpoints };

        #region The first-commit members

        /// <summary>
        /// Creates the mailbox through ExgMailboxTransaction, applies any capacity through the
        /// booking policy, and returns the mailbox as re-read from the store and endpoint.
        /// </summary>
        public ExchangeResourceMailboxDto AddExchangeResourceMailbox(ExchangeResourceMailboxDto exgMailboxDetails)
        {
            // A null or empty type defaults to RoomMailbox. Any other value must name one of the
            // two resource types.
            var type = string.IsNullOrEmpty(exgMailboxDetails.MailboxType) ? "RoomMailbox" : exgMailboxDetails.MailboxType;
            if (type != "RoomMailbox" && type != "EquipmentMailbox")
                throw ExgConfTransaction.Refusal(HttpStatusCode.BadRequest, "A resource mailbox is a RoomMailbox or an EquipmentMailbox");
            // Only the listed fields are carried over, and the forced type replaces whatever the
            // caller sent. The second argument is passed as null.
            var added = Mailboxes.AddExgMailbox(new ExgAddMailboxDto
            {
                OrganizationId = exgMailboxDetails.OrganizationId, DisplayName = exgMailboxDetails.DisplayName, UserName = exgMailboxDetails.UserName,
                DomainName = exgMailboxDetails.DomainName, Password = exgMailboxDetails.Password, MailboxType = type, MailboxSize = exgMailboxDetails.MailboxSize,
                ApiUserId = exgMailboxDetails.ApiUserId
            }, null);
            // Capacity is part of the booking policy, not the mailbox record, so it needs a
            // separate endpoint round trip. A capacity of 0 or less skips that trip.
            if (exgMailboxDetails.ResourceCapacity > 0)
            {
                // The current settings are read first and only the capacity is changed. The update
                // sends every policy field as given, so starting from an empty DTO would overwrite
                // the other settings with defaults.
                var policy = GetResourceMaiboxPolicySettings(added.Id);
                policy.ResourceCapacity = exgMailboxDetails.ResourceCapacity;
                UpdateResourceMaiboxPolicySettings(policy);
            }
            // Re-reading gives the caller the stored record together with the capacity the
            // endpoint now reports.
            return GetResourceMailboxDetails(added.Id);
        }

        /// <summary>
        /// Combines the stored mailbox row with the ResourceCapacity read from the endpoint. A
        /// non-resource id is refused by ResourceRow before anything is copied.
        /// </summary>
        public ExchangeResourceMailboxDto GetResourceMailboxDetails(int exgMailboxId)
        {
            var row = ResourceRow(exgMailboxId);
            // Reuses ExgMailboxTransaction's row-to-DTO mapping, then narrows the result to the
            // resource DTO.
            var dto = Copy(ExgMailboxTransaction.ToDto(row, null));
            // This makes a second ResourceRow lookup, followed by an endpoint call for the policy
            // settings.
            dto.ResourceCapacity = GetResourceMaiboxPolicySettings(row.Id).ResourceCapacity;
            return dto;
        }

        /// <summary>
        /// Runs the general mailbox search, keeps only room and equipment mailboxes, and pages the
        /// filtered list in memory.
        /// </summary>
        public ExchangeResourceMailboxesDto GetAllExchangeResourceMailboxes(ExchangeResourceMailboxSearchDto searchDetails)
        {
            var all = Mailboxes.GetAllExgMailboxes(new ExgMailboxSearchDto { OrganizationId = searchDetails.OrganizationId, MailboxType = searchDetails.MailboxType, SearchTerm = searchDetails.SearchTerm });
            // The filter is applied after the search. If the search names a non-resource
            // MailboxType, the result is empty.
            var list = all.Mailboxes.Where(x => x.MailboxType == "RoomMailbox" || x.MailboxType == "EquipmentMailbox").Select(Copy).ToList();
            // Page is 1-based, and a value of 0 or less is treated as page 1. For example, Page=3
            // and PageSize=10 skips 20 and takes 10. A PageSize of 0 or less returns every match.
            var page = searchDetails.PageSize > 0 ? list.Skip(Math.Max(searchDetails.Page - 1, 0) * searchDetails.PageSize).Take(searchDetails.PageSize) : list;
            // TotalRecords counts all filtered matches, not just the returned page.
            return ExgMailboxTransaction.Ok(new ExchangeResourceMailboxesDto { ResourceMailboxes = page.ToList(), TotalRecords = list.Count }, null);
        }

        /// <summary>
        /// The delegate list is added as given. OnList checks the mailbox first.
        /// </summary>
        public StatusDto AddDelegatesForResourceMailbox(ExchangeRecipientListDto mbxDet) => OnList(mbxDet, (e, s, r) => e.AddDelegatesForResourceMailbox(s, r));
        /// <summary>
        /// Makes the delegate set equal the requested list. It removes current delegates that are
        /// not in the list, then adds the whole list, including entries that are already delegates.
        /// </summary>
        public StatusDto UpdateDelegatesForResourceMailbox(ExchangeRecipientListDto mbxDet)
        {
            // The current delegates are read from the endpoint through
            // GetDelegatesForResourceMailbox, which also checks the mailbox type.
            var current = GetDelegatesForResourceMailbox(mbxDet.MailboxId).ExchangeRecipients.Select(x => x.EmailAddress).ToList();
            // A null recipient list counts as empty, so every current delegate becomes stale and
            // is removed.
            var wanted = (mbxDet.ExchangeRecipients ?? new List<ExchangeRecipientDto>()).Select(x => x.EmailAddress).ToList();
            // Addresses are compared case-insensitively. For example, current {a@x, b@x} and
            // wanted {B@x, c@x} give stale {a@x}. Then a@x is removed and B@x and c@x are added.
            var stale = current.Where(x => !wanted.Contains(x, StringComparer.OrdinalIgnoreCase)).ToList();
            // The remove call is made only when something is stale.
            if (stale.Count > 0)
                RemoveDelegatesForResourceMailbox(new ExchangeRecipientListDto { MailboxId = mbxDet.MailboxId, ExchangeRecipients = stale.Select(x => new ExchangeRecipientDto { EmailAddress = x }).ToList() });
            return AddDelegatesForResourceMailbox(mbxDet);
        }

        /// <summary>
        /// Reads the delegate addresses from the endpoint and maps them to delegate DTOs.
        /// RecordCount is the number of addresses returned.
        /// </summary>
        public ResourceDelegateListDto GetDelegatesForResourceMailbox(int mailboxId)
        {
            var list = Mailboxes.Recipients(ResourceRow(mailboxId).Id, (e, s) => e.GetDelegatesForResourceMailbox(s).EmailAddresses);
            return ExgMailboxTransaction.Ok(new ResourceDelegateListDto { ExchangeRecipients = list.ExchangeRecipients.Select(x => new ResourceDelegateDto { EmailAddress = x.EmailAddress }).ToList(), RecordCount = list.ExchangeRecipients.Count }, null);
        }

        /// <summary>
        /// The three booking lists (book-in-policy, request-in-policy, out-of-policy) each have
        /// add, get and remove methods of the same shape. Adds and removes go through OnList and
        /// reads through Users, so each one checks the mailbox type before calling the endpoint.
        /// </summary>
        public StatusDto RemoveDelegatesForResourceMailbox(ExchangeRecipientListDto mbxDet) => OnList(mbxDet, (e, s, r) => e.RemoveDelegatesForResourceMailbox(s, r));
        public StatusDto AddResourceMailboxBookInPolicyRequest(ExchangeRecipientListDto mbxDet) => OnList(mbxDet, (e, s, r) => e.AddResourceMailboxBookInPolicyRequest(s, r));
        public PolicyUserListDto GetResourceMailboxBookInPolicyUsers(int mailboxId) => Users(mailboxId, (e, s) => e.GetResourceMailboxBookInPolicyUsers(s).EmailAddresses);
        public StatusDto RemoveResourceMailboxBookInPolicyUsers(ExchangeRecipientListDto mbxDet) => OnList(mbxDet, (e, s, r) => e.RemoveResourceMailboxBookInPolicyUsers(s, r));
        public StatusDto AddResourceMailboxRequestInPolicyUsers(ExchangeRecipientListDto mbxDet) => OnList(mbxDet, (e, s, r) => e.AddResourceMailboxRequestInPolicyUsers(s, r));
        public PolicyUserListDto GetResourceMailboxRequestInPolicyUsers(int mailboxId) => Users(mailboxId, (e, s) => e.GetResourceMailboxRequestInPolicyUsers(s).EmailAddresses);
        public StatusDto RemoveResourceMailboxRequestInPolicyUsers(ExchangeRecipientListDto mbxDet) => OnList(mbxDet, (e, s, r) => e.RemoveResourceMailboxRequestInPolicyUsers(s, r));
        public StatusDto AddResourceMailboxOutPolicyUsers(ExchangeRecipientListDto mbxDet) => OnList(mbxDet, (e, s, r) => e.AddResourceMailboxOutPolicyUsers(s, r));
        public PolicyUserListDto GetResourceMailboxOutPolicyUsers(int mailboxId) => Users(mailboxId, (e, s) => e.GetResourceMailboxOutPolicyUsers(s).EmailAddresses);
        public StatusDto RemoveResourceMailboxOutPolicyUsers(ExchangeRecipientListDto mbxDet) => OnList(mbxDet, (e, s, r) => e.RemoveResourceMailboxOutPolicyUsers(s, r));

        /// <summary>
        /// Sends all nine booking-policy fields exactly as given. Callers that change one field
        /// must start from GetResourceMaiboxPolicySettings.
        /// </summary>
        public StatusDto UpdateResourceMaiboxPolicySettings(ResourceMailboxPropertiesDto mbxProperties)
        {
            var row = ResourceRow(mbxProperties.MailboxId);
            // The endpoint's status goes through ExgConfTransaction.Check together with
            // BadRequest. The success result below is built only after that call returns.
            ExgConfTransaction.Check(Mailboxes.Exchange(row.ServerRoleId).UpdateResourceMaiboxPolicySettings(Mailboxes.Settings(row), new ResourceMailboxPropertiesPDto
            {
                AutomateProcessing = mbxProperties.AutomateProcessing, AllowConflicts = mbxProperties.AllowConflicts, BookingWindowInDays = mbxProperties.BookingWindowInDays,
                MaximumDurationInMinutes = mbxProperties.MaximumDurationInMinutes, AllowRecurringMeetings = mbxProperties.AllowRecurringMeetings,
                ResourceCapacity = mbxProperties.ResourceCapacity, AllBookInPolicy = mbxProperties.AllBookInPolicy, AllRequestInPolicy = mbxProperties.AllRequestInPolicy,
                AllRequestOutOfPolicy = mbxProperties.AllRequestOutOfPolicy
            }), HttpStatusCode.BadRequest);
            return ExgMailboxTransaction.Ok(new StatusDto(), "booking policy updated");
        }

        /// <summary>
        /// Reads the booking policy from the endpoint for the mailbox's server role and copies it
        /// field by field.
        /// </summary>
        public ResourceMailboxPropertiesDto GetResourceMaiboxPolicySettings(int mailboxId)
        {
            var row = ResourceRow(mailboxId);
            var x = Mailboxes.Exchange(row.ServerRoleId).GetResourceMaiboxPolicySettings(Mailboxes.Settings(row));
            // MailboxId comes from the checked row, not from the endpoint's reply.
            return ExgMailboxTransaction.Ok(new ResourceMailboxPropertiesDto
            {
                MailboxId = row.Id, AutomateProcessing = x.AutomateProcessing, AllowConflicts = x.AllowConflicts, BookingWindowInDays = x.BookingWindowInDays,
                MaximumDurationInMinutes = x.MaximumDurationInMinutes, AllowRecurringMeetings = x.AllowRecurringMeetings, ResourceCapacity = x.ResourceCapacity,
                AllBookInPolicy = x.AllBookInPolicy, AllRequestInPolicy = x.AllRequestInPolicy, AllRequestOutOfPolicy = x.AllRequestOutOfPolicy
            }, null);
        }

        /// <summary>
        /// The ResourceRow call only checks the type and records OrganizationId. Its result is not
        /// used. The update itself is the general user-mailbox one.
        /// </summary>
        public UserMailboxAdvancedPropertiesDto UpdateResourceMailboxAdvancedProperties(UserMailboxAdvancedPropertiesDto mailboxAdvancedProperties)
        {
            ResourceRow(mailboxAdvancedProperties.MailboxId);
            return Mailboxes.UpdateUserMailboxAdvancedProperties(mailboxAdvancedProperties);
        }

        #endregion

        #region As ExchangeResourceMailboxController calls them

        /// <summary>
        /// Returns 201 Created on success. The caller's apiUserId replaces any ApiUserId in the
        /// body.
        /// </summary>
        public HttpResponseMessage AddExchangeResourceMailbox(ExchangeResourceMailboxDto input, int apiUserId, ApiUserContext userPermissions) => Answer(() =>
        {
            input.ApiUserId = apiUserId;
            var added = AddExchangeResourceMailbox(input);
            OrganizationId = added.OrganizationId;
            // The new id is exposed to the caller under the "ID" key.
            restResult["ID"] = added.Id;
            return added;
        }, HttpStatusCode.Created);

        /// <summary>
        /// An organizationId of 0 or less skips the organization match. A mailbox from another
        /// organization gets the same NotFound as a missing or non-resource one.
        /// </summary>
        public HttpResponseMessage GetExchangeResourceMailboxByExgMailboxId(int exgMailboxId, int apiUserId, int organizationId, ApiUserContext userPermissions) => Answer(() =>
        {
            var mailbox = GetResourceMailboxDetails(exgMailboxId);
            if (organizationId > 0 && mailbox.OrganizationId != organizationId)
                throw ExgConfTransaction.Refusal(HttpStatusCode.NotFound, "resource mailbox not found");
            OrganizationId = mailbox.OrganizationId;
            return mailbox;
        });

        /// <summary>
        /// A null search becomes a default search DTO, so with PageSize 0 every resource mailbox of
        /// the default organization filter is returned.
        /// </summary>
        public HttpResponseMessage GetAllExchangeResourceMailboxes(ExchangeResourceMailboxSearchDto searchDto, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => GetAllExchangeResourceMailboxes(searchDto ?? new ExchangeResourceMailboxSearchDto()));

        /// <summary>
        /// Checks the type, sets the account status through ExgMailboxTransaction, and narrows the
        /// returned DTO to the resource form.
        /// </summary>
        public HttpResponseMessage UpdateExchangeResourceMailbox(int exgMailboxId, ExgMailboxEnableDisableDto input, int apiUserId, ApiUserContext userPermissions, string reason) =>
            Answer(() => { ResourceRow(exgMailboxId); return Copy(Mailboxes.SetMailboxStatus(exgMailboxId, input.MailboxAccountStatus)); });

        /// <summary>
        /// The delete runs only after the type check passes. It passes apiUserId along to
        /// ExgMailboxTransaction.
        /// </summary>
        public HttpResponseMessage DeleteExchangeResourceMailbox(int exgMailboxId, int apiUserId, int organizationId, ApiUserContext userPermissions) =>
            Answer(() => { ResourceRow(exgMailboxId); return Mailboxes.DeleteExgMailbox(exgMailboxId, apiUserId); });

        /// <summary>
        /// The archive and general-property calls overwrite the body's MailboxId with the checked
        /// row's id. Whatever id the body carried is ignored.
        /// </summary>
        public HttpResponseMessage AddArchiveMailbox(int mailboxId, CreateArchiveMailboxDto input, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => { input.MailboxId = ResourceRow(mailboxId).Id; return Mailboxes.AddArchiveMailbox(input); });

        public HttpResponseMessage GetArchiveMailboxSettings(int mailboxId, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => Mailboxes.GetArchiveMailboxSettings(new GetArchiveMailboxSettingsDto { MailboxId = ResourceRow(mailboxId).Id }));

        public HttpResponseMessage UpdateArchiveMailbox(int mailboxId, UpdateArchiveMailboxDto input, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => { input.MailboxId = ResourceRow(mailboxId).Id; return Mailboxes.UpdateArchiveMailboxQuota(input); });

        public HttpResponseMessage UpdateArchiveMailboxStatus(int mailboxId, bool isDisabledArchiveMailbox, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => Mailboxes.UpdateArchiveMailboxStatus(new UpdateArchiveMailboxStatusDto { MailboxId = ResourceRow(mailboxId).Id, IsDisabledArchiveMailbox = isDisabledArchiveMailbox }));

        public HttpResponseMessage UpdateExchangeResourceMailboxGeneralProperties(int mailboxId, UpdateUserGeneralPropertiesDto input, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => { input.MailboxId = ResourceRow(mailboxId).Id; return Mailboxes.UpdateUserMailboxGeneralProperties(input); });

        public HttpResponseMessage GetExchangeResourceMailboxGeneralProperties(int mailboxId, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => Mailboxes.GetUserMailboxGeneralProperties(ResourceRow(mailboxId).Id));

        /// <summary>
        /// Reads the advanced properties through the user-mailbox path once the mailbox is
        /// confirmed as a resource.
        /// </summary>
        public HttpResponseMessage GetResourceMailboxAdvancedProperties(int mailboxId, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => Mailboxes.GetUserMailboxAdvancedProperties(ResourceRow(mailboxId).Id));

        /// <summary>
        /// Only the route id is set here. The type check happens inside
        /// UpdateResourceMailboxAdvancedProperties.
        /// </summary>
        public HttpResponseMessage UpdateExchangeResourceMailboxAdvancedProperties(int mailboxId, UserMailboxAdvancedPropertiesDto input, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => { input.MailboxId = mailboxId; return UpdateResourceMailboxAdvancedProperties(input); });

        /// <summary>
        /// The email address calls below check the mailbox type and then delegate to the
        /// user-mailbox operations with the checked id.
        /// </summary>
        public HttpResponseMessage GetExchangeResourceMailEmailAddresses(int mailboxId, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => Mailboxes.GetUserEmailAddresses(ResourceRow(mailboxId).Id));

        public HttpResponseMessage AddResourceMailboxEmailAddresses(int mailboxId, string emailAddress, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => Mailboxes.AddUserEmailAddresses(new AddUserMailboxEmailAddressDto { MailboxId = ResourceRow(mailboxId).Id, EmailAddress = emailAddress }));

        public HttpResponseMessage DeleteResourceMailboxEmailAddresses(int mailboxId, string emailAddress, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => Mailboxes.DeleteUserEmailAddresses(new DeleteUserMailboxEmailAddressDto { MailboxId = ResourceRow(mailboxId).Id, EmailAddress = emailAddress }));

        public HttpResponseMessage SetPrimaryEmailAddresses(int mailboxId, string emailAddress, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => Mailboxes.SetPrimaryEmailAddress(new SetPrimaryEmailAddressDto { MailboxId = ResourceRow(mailboxId).Id, EmailAddress = emailAddress }));

        /// <summary>
        /// The send-on-behalf, sender, permission and list calls all use On, which checks the type
        /// and writes the route id into the caller's DTO.
        /// </summary>
        public HttpResponseMessage GetSendOnBehalfUsers(int mailboxId, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.GetUserSendOnBehalfUsers(ResourceRow(mailboxId).Id));
        public HttpResponseMessage AddSendOnBehalfUsers(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.AddUserSendOnBehalfUsers(On(mailboxId, input)));
        public HttpResponseMessage RemoveSendOnBehalfUsers(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.RemoveUserSendOnBehalfUsers(On(mailboxId, input)));

        /// <summary>
        /// accepted=true reads the accepted-senders list, and false reads the rejected-senders
        /// list. The type check runs in either branch.
        /// </summary>
        public HttpResponseMessage GetAcceptedSenders(int mailboxId, int apiUserId, ApiUserContext userPermissions, bool accepted) =>
            Answer(() => accepted ? Mailboxes.GetUserAcceptedSenders(ResourceRow(mailboxId).Id) : Mailboxes.GetUserRejectedSenders(ResourceRow(mailboxId).Id));

        public HttpResponseMessage AddAcceptedSenders(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.AddUserAcceptedSenders(On(mailboxId, input)));
        public HttpResponseMessage RemoveAcceptedSenders(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.RemoveUserAcceptedSenders(On(mailboxId, input)));
        public HttpResponseMessage AddRejectedSenders(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.AddUserRejectedSenders(On(mailboxId, input)));
        public HttpResponseMessage RemoveRejectedSenders(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.RemoveUserRejectedSenders(On(mailboxId, input)));
        public HttpResponseMessage GetUserFullAccessPermission(int mailboxId, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.GetUserFullAccessPermission(ResourceRow(mailboxId).Id));
        public HttpResponseMessage AddUserFullAccessPermission(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.AddUserFullAccessPermission(On(mailboxId, input)));
        public HttpResponseMessage RemoveUserFullAccessPermission(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.RemoveUserFullAccessPermission(On(mailboxId, input)));
        public HttpResponseMessage GetUserSendAsPermission(int mailboxId, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.GetUserSendAsPermission(ResourceRow(mailboxId).Id));
        public HttpResponseMessage AddUserSendAsPermission(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.AddUserSendAsPermission(On(mailboxId, input)));
        public HttpResponseMessage RemoveUserSendAsPermission(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.RemoveUserSendAsPermission(On(mailboxId, input)));
        public HttpResponseMessage GetUserForwardingAddress(int mailboxId, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.GetUserForwardingAddress(ResourceRow(mailboxId).Id));

        /// <summary>
        /// The forwarding target comes from the body, and its MailboxId is replaced by the checked
        /// row's id.
        /// </summary>
        public HttpResponseMessage UpdateUserForwardingAddress(int mailboxId, ExchangeMailboxForwardingDto input, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => { input.MailboxId = ResourceRow(mailboxId).Id; return Mailboxes.UpdateUserForwardingAddress(input); });

        /// <summary>
        /// Statistics and list membership are read through the user-mailbox operations after the
        /// type check.
        /// </summary>
        public HttpResponseMessage GetResourceMailboxStatistics(int mailboxId, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.GetUserStatistics(ResourceRow(mailboxId).Id));
        public HttpResponseMessage GetAllListsOfUserMailbox(int mailboxId, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.GetAllListsOfUserMailbox(ResourceRow(mailboxId).Id));
        public HttpResponseMessage AddUserMailboxToList(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions) => Answer(() => Mailboxes.AddUserMailboxToList(On(mailboxId, input)));
        /// <summary>
        /// This overload takes no ApiUserContext. It checks the type through On like the rest.
        /// </summary>
        public HttpResponseMessage RemoveUserMailboxFromList(int mailboxId, ExchangeRecipientListDto input, int apiUserId) => Answer(() => Mailboxes.RemoveUserMailboxFromList(On(mailboxId, input)));

        /// <summary>Adds the delegates, or (an update) makes them the mailbox's delegates in place of those it had.</summary>
        public HttpResponseMessage AddDelegatesForResourceMailbox(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions, bool isAdd = false, bool isUpdate = true) =>
            Answer(() => isAdd && !isUpdate ? AddDelegatesForResourceMailbox(On(mailboxId, input)) : UpdateDelegatesForResourceMailbox(On(mailboxId, input)));

        /// <summary>
        /// Always returns the delegate list, whatever withBookingSettings is.
        /// </summary>
        public HttpResponseMessage GetDelegatesForResourceMailbox(int mailboxId, int apiUserId, ApiUserContext userPermissions, bool withBookingSettings) =>
            Answer(() => GetDelegatesForResourceMailbox(mailboxId));

        /// <summary>
        /// Removes only the listed delegates. Use the update path to replace the whole set.
        /// </summary>
        public HttpResponseMessage RemoveDelegatesForResourceMailbox(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => RemoveDelegatesForResourceMailbox(On(mailboxId, input)));

        /// <summary>bookIn adds users whose bookings are in policy, requestIn users whose in-policy bookings are requests.</summary>
        public HttpResponseMessage AddResourceMailboxRequestInPolicyUsers(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions, bool bookIn, bool requestIn) =>
            Answer(() => bookIn ? AddResourceMailboxBookInPolicyRequest(On(mailboxId, input)) : AddResourceMailboxRequestInPolicyUsers(On(mailboxId, input)));

        /// <summary>
        /// requestIn=true reads the request-in-policy list, and false reads the book-in-policy
        /// list.
        /// </summary>
        public HttpResponseMessage GetResourceMailboxRequestInPolicyUsers(int mailboxId, int apiUserId, ApiUserContext userPermissions, bool requestIn) =>
            Answer(() => requestIn ? GetResourceMailboxRequestInPolicyUsers(mailboxId) : GetResourceMailboxBookInPolicyUsers(mailboxId));

        /// <summary>bookIn removes the users from the book-in-policy list, requestIn from the request-in-policy list.</summary>
        public HttpResponseMessage RemoveResourceMailboxRequestInPolicyUsers(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions, bool bookIn, bool requestIn) =>
            Answer(() => bookIn ? RemoveResourceMailboxBookInPolicyUsers(On(mailboxId, input)) : RemoveResourceMailboxRequestInPolicyUsers(On(mailboxId, input)));

        /// <summary>
        /// The "anyone request" calls map onto the out-of-policy lists on the endpoint.
        /// </summary>
        public HttpResponseMessage AddResourceMailboxAnyoneRequestInPolicyUsers(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => AddResourceMailboxOutPolicyUsers(On(mailboxId, input)));

        /// <summary>
        /// Returns the out-of-policy users as PolicyUserDto entries.
        /// </summary>
        public HttpResponseMessage GetResourceMailboxAnyoneRequestInPolicyUsers(int mailboxId, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => GetResourceMailboxOutPolicyUsers(mailboxId));

        /// <summary>
        /// Removes the listed users from the out-of-policy list through OnList.
        /// </summary>
        public HttpResponseMessage RemoveResourceMailboxAnyoneRequestInPolicyUsers(int mailboxId, ExchangeRecipientListDto input, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => RemoveResourceMailboxOutPolicyUsers(On(mailboxId, input)));

        /// <summary>
        /// The route id replaces the body's MailboxId. The response re-reads the settings, so it
        /// shows what the endpoint now holds rather than echoing the input.
        /// </summary>
        public HttpResponseMessage UpdateResourceMaiboxPolicySettings(int mailboxId, ResourceMailboxPropertiesDto input, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => { input.MailboxId = mailboxId; UpdateResourceMaiboxPolicySettings(input); return GetResourceMaiboxPolicySettings(mailboxId); });

        /// <summary>
        /// The read goes straight to the endpoint every time, with no caching.
        /// </summary>
        public HttpResponseMessage GetResourceMaiboxPolicySettings(int mailboxId, int apiUserId, ApiUserContext userPermissions) =>
            Answer(() => GetResourceMaiboxPolicySettings(mailboxId));

        #endregion

        #region Helpers

        /// <summary>The mailbox row, when it is a room or equipment mailbox.</summary>
        private BRARENEX.DAL.Entities.ExgMailbox ResourceRow(int mailboxId)
        {
            // Mailboxes.Row decides what happens for an id that has no row. This method then
            // refuses any row whose type is not one of the two resource types.
            var row = Mailboxes.Row(mailboxId);
            if (row.MailboxType != "RoomMailbox" && row.MailboxType != "EquipmentMailbox")
                throw ExgConfTransaction.Refusal(HttpStatusCode.NotFound, "resource mailbox not found");
            // Every successful check records the mailbox's organization, so OrganizationId follows
            // the last mailbox touched.
            OrganizationId = row.OrganizationId;
            return row;
        }

        /// <summary>
        /// Changes the caller's DTO in place and returns that same object, with MailboxId set from
        /// the checked row.
        /// </summary>
        private ExchangeRecipientListDto On(int mailboxId, ExchangeRecipientListDto input)
        {
            input.MailboxId = ResourceRow(mailboxId).Id;
            return input;
        }

        /// <summary>
        /// Checks the mailbox type, then lets ExgMailboxTransaction.OnRecipients run the given
        /// endpoint operation on the recipient list.
        /// </summary>
        private StatusDto OnList(ExchangeRecipientListDto input, Func<IExchangeServerEndpoint, ExchangeMailboxSettingsPDto, ExchangeRecipientListPDto, StatusPDto> operation)
        {
            ResourceRow(input.MailboxId);
            return Mailboxes.OnRecipients(input, operation);
        }

        /// <summary>
        /// Checks the mailbox type, reads an address list through the given endpoint function, and
        /// wraps each address in a PolicyUserDto.
        /// </summary>
        private PolicyUserListDto Users(int mailboxId, Func<IExchangeServerEndpoint, ExchangeMailboxSettingsPDto, List<string> > read)
        {
            var list = Mailboxes.Recipients(ResourceRow(mailboxId).Id, read);
            return ExgMailboxTransaction.Ok(new PolicyUserListDto { PolicyUsers = list.ExchangeRecipients.Select(x => new PolicyUserDto { EmailAddress = x.EmailAddress }).ToList() }, null);
        }

        /// <summary>
        /// Copies the shared mailbox DTO into the resource DTO field by field and passes the
        /// source's Message on to ExgMailboxTransaction.Ok. ResourceCapacity is not set here.
        /// </summary>
        private static ExchangeResourceMailboxDto Copy(ExgMailboxDto x) => ExgMailboxTransaction.Ok(new ExchangeResourceMailboxDto
        {
            Id = x.Id, OrganizationId = x.OrganizationId, DisplayName = x.DisplayName, UserName = x.UserName, DomainName = x.DomainName, EmailAddress = x.EmailAddress,
            MailboxType = x.MailboxType, MailboxAccountStatus = x.MailboxAccountStatus, MailboxSize = x.MailboxSize, ServerRoleId = x.ServerRoleId,
            ResourceId = x.ResourceId, MailboxDatabaseName = x.MailboxDatabaseName
        }, x.Message);

        /// <summary>Runs the call; its result (or its refusal) is the response, and ApiStatus keeps the outcome.</summary>
        private HttpResponseMessage Answer<T>(Func<T> call, HttpStatusCode success = HttpStatusCode.OK)
        {
            // Only HttpResponseException is caught. Any other exception reaches the caller with
            // ApiStatus still holding the previous outcome.
            try
            {
                var result = call();
                ApiStatus = new ApiStatusDto { StatusCode = success };
                // The result is serialized as JSON under the given success status, which is 200
                // unless the caller passes another, such as Created for an add.
                return new HttpResponseMessage(success) { Content = new ObjectContent<T>(result, new JsonMediaTypeFormatter()) };
            }
            catch (HttpResponseException e)
            {
                // The error text is the response body, read synchronously. If there is no content,
                // the reason phrase is used. The refusal's own response is returned unchanged.
                ApiStatus = new ApiStatusDto { StatusCode = e.Response.StatusCode, ErrorMessage = e.Response.Content?.ReadAsStringAsync().Result ?? e.Response.ReasonPhrase };
                return e.Response;
            }
        }

        #endregion
    }
}
