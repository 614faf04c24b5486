/*
 * Carries out the distribution list actions behind the controller's routes. Nearly every method
 * finds the list's row id with ListId, using the organization's name and the list's address,
 * writes that id into the request object, passes the object to the list transaction, and wraps the
 * result with BuildResponse. Overloads that take an organization id first look up its name with
 * OrganizationName and then follow the same path. With overWrite set, the administrator update
 * removes the current administrators that the new set leaves out before it adds the set. The bulk
 * add saves and provisions each valid list one at a time, and once a list is ready it adds that
 * list's refused senders.
 */
using System.Linq;
using System.Net.Http;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Process;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// The list operations that the routes of ExchangeDistributionListController hand on to: each
    /// names the list by its organization and address (the caller's address rides along), finds its
    /// row and answers what the transaction does with it.
    /// </summary>
    public partial class ExchangeDistributionListController
    {
        /// <summary>
        /// Every operation below depends on this lookup. Note the argument order: the transaction
        /// takes the list's address first and the organization name second.
        /// </summary>
        private int ListId(string organizationName, string groupName) => _dlTransaction.GetExchangeListDetails(groupName, organizationName).Id;

        /// <summary>
        /// Turning an id into a name lets the id-based overloads reuse the name-based ones.
        /// </summary>
        private string OrganizationName(int organizationId) => _orgTransaction.GetOrganizationById(organizationId).Name;

        private HttpResponseMessage UpdateExchangeListAdministrators(int organizationId, string groupName, ExchangeDistributionLisAdministratorsDto adminsDto, bool overWrite)
        {
            // The id is resolved once and then used for both the removal and the add below.
            var listId = ListId(OrganizationName(organizationId), groupName);
            adminsDto.DistributionListId = listId;
            // Without overWrite the given administrators are only added, and all the current ones
            // stay.
            if (overWrite)
            {
                // The current administrators come back as a single string; when the result is
                // null, the ?. operator hands null on to Split.
                var current = _dlTransaction.GetExchangeListAdministrators(listId);
                var keep = Transactions.ExchangeLists.Split(adminsDto.DistributionListAdmin);
                // The entries to drop are the current ones that are absent from the new set,
                // compared without regard to case. For example, with current a, B, c and new b, d,
                // the entries a and c are dropped, while B stays because it matches b.
                var drop = Transactions.ExchangeLists.Split(current?.DistributionListAdmin).Where(x => !keep.Contains(x, System.StringComparer.OrdinalIgnoreCase));
                // The dropped entries are joined with ";" into one string and removed before the
                // add below runs.
                _dlTransaction.RemoveExchangeListAdministrators(new ExchangeDistributionLisAdministratorsDto { DistributionListId = listId, DistributionListAdmin = string.Join(";", drop) });
            }
            // Only the add's result is returned; the outcome of the removal above is not part of
            // the response.
            return BuildResponse(_dlTransaction.AddExchangeListAdministrators(adminsDto));
        }

        private HttpResponseMessage AddExchangeListAdministrators(string organizationName, string groupName, string callerEmail, ExchangeDistributionLisAdministratorsDto adminsDto)
        {
            // No removal happens here, so the given administrators are added on top of the current
            // ones.
            adminsDto.DistributionListId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.AddExchangeListAdministrators(adminsDto));
        }

        private HttpResponseMessage RemoveExchangeListAdministrators(string organizationName, string groupName, string callerEmail, ExchangeDistributionLisAdministratorsDto adminsDto)
        {
            adminsDto.DistributionListId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.RemoveExchangeListAdministrators(adminsDto));
        }

        private HttpResponseMessage GetExchangeListAdministrators(string organizationName, string groupName) =>
            BuildResponse(_dlTransaction.GetExchangeListAdministrators(ListId(organizationName, groupName)));

        /// <summary>
        /// The delete passes ConditionalApiUserId along with the list id.
        /// </summary>
        private HttpResponseMessage DeleteExchangeDistributionList(string organizationName, string groupName, string callerEmail) =>
            BuildResponse(_dlTransaction.DeleteExchangeDistributionList(ListId(organizationName, groupName), ConditionalApiUserId));

        private HttpResponseMessage GetExchangeListMembers(string organizationName, string groupName, string callerEmail) =>
            BuildResponse(_dlTransaction.GetExchangeListMembers(ListId(organizationName, groupName)));

        /// <summary>Adds the members; the ranges of recipient permissions are granted as list administrators.</summary>
        private HttpResponseMessage UpdateExchangeListMembers(string organizationName, string groupName, string callerEmail, ExchangeDistributionListMembersDto membersDto)
        {
            // Only the list id is set here; the members go to the transaction as given.
            membersDto.DistributionListId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.AddExchangeDLMembers(membersDto));
        }

        private HttpResponseMessage RemoveListExchangeListMembers(string organizationName, string groupName, string callerEmail, ExchangeRecipientListDto listDet)
        {
            // Recipient-list requests carry the list id in RecipientId rather than in
            // DistributionListId.
            listDet.RecipientId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.RemoveExchangeListMembers(listDet));
        }

        private HttpResponseMessage IsUserDistributionListMember(string organizationName, string groupName, string callerEmail, IsUserListMemberDto memberDto)
        {
            memberDto.DistributionListId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.IsUserDistributionListMember(memberDto));
        }

        private HttpResponseMessage GetListAcceptedSenders(string organizationName, string groupName, string callerEmail) =>
            BuildResponse(_dlTransaction.GetListAcceptedSenders(ListId(organizationName, groupName)));

        /// <summary>
        /// Turns the organization id into its name and continues in the name-based overload,
        /// passing overWrite and notify along unchanged.
        /// </summary>
        private HttpResponseMessage AddListAcceptedSenders(int organizationId, string groupName, string callerEmail, ExchangeRecipientListDto listDet, bool overWrite, bool notify) =>
            AddListAcceptedSenders(OrganizationName(organizationId), groupName, callerEmail, listDet, overWrite, notify);

        private HttpResponseMessage AddListAcceptedSenders(string organizationName, string groupName, string callerEmail, ExchangeRecipientListDto listDet, bool overWrite, bool notify)
        {
            listDet.RecipientId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.AddListAcceptedSenders(listDet));
        }

        private HttpResponseMessage RemoveListAcceptedSenders(string organizationName, string groupName, string callerEmail, ExchangeRecipientListDto listDet)
        {
            listDet.RecipientId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.RemoveListAcceptedSenders(listDet));
        }

        private HttpResponseMessage GetListRejectedSenders(string organizationName, string groupName, string callerEmail) =>
            BuildResponse(_dlTransaction.GetListRejectedSenders(ListId(organizationName, groupName)));

        /// <summary>
        /// Same as the accepted-senders overload: the organization id becomes its name and the call
        /// continues in the name-based overload.
        /// </summary>
        private HttpResponseMessage AddListRejectedSenders(int organizationId, string groupName, string callerEmail, ExchangeRecipientListDto listDet, bool overWrite, bool notify) =>
            AddListRejectedSenders(OrganizationName(organizationId), groupName, callerEmail, listDet, overWrite, notify);

        private HttpResponseMessage AddListRejectedSenders(string organizationName, string groupName, string callerEmail, ExchangeRecipientListDto listDet, bool overWrite, bool notify)
        {
            listDet.RecipientId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.AddListRejectedSenders(listDet));
        }

        private HttpResponseMessage RemoveListRejectedSenders(string organizationName, string groupName, string callerEmail, ExchangeRecipientListDto listDet)
        {
            listDet.RecipientId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.RemoveListRejectedSenders(listDet));
        }

        private HttpResponseMessage GetListSendOnBehalfUsers(string organizationName, string groupName, string callerEmail) =>
            BuildResponse(_dlTransaction.GetListsSendOnBehalfUsers(ListId(organizationName, groupName)));

        private HttpResponseMessage AddListSendOnBehalfUsers(string organizationName, string groupName, string callerEmail, ExchangeRecipientListDto listDet)
        {
            listDet.RecipientId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.AddListSendOnBehalfUsers(listDet));
        }

        private HttpResponseMessage RemoveListSendOnBehalfUsers(string organizationName, string groupName, string callerEmail, ExchangeRecipientListDto listDet)
        {
            listDet.RecipientId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.RemoveListSendOnBehalfUsers(listDet));
        }

        private HttpResponseMessage AddListSendAsPermission(string organizationName, string groupName, ExchangeRecipientListDto listDet)
        {
            listDet.RecipientId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.AddListSendAsPermission(listDet));
        }

        private HttpResponseMessage RemoveListSendAsPermission(string organizationName, string groupName, ExchangeRecipientListDto listDet)
        {
            listDet.RecipientId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.RemoveListSendAsPermission(listDet));
        }

        private HttpResponseMessage GetListSendAsPermission(string organizationName, string groupName) =>
            BuildResponse(_dlTransaction.GetListSendAsPermission(ListId(organizationName, groupName)));

        private HttpResponseMessage GetListEmailAddresses(string organizationName, string groupName) =>
            BuildResponse(_dlTransaction.GetListEmailAddresses(ListId(organizationName, groupName)));

        private HttpResponseMessage AddListEmailAddress(string organizationName, string groupName, AddRecipientEmailAddressDto listDet)
        {
            listDet.RecipientId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.AddListEmailAddress(listDet));
        }

        private HttpResponseMessage DeleteListEmailAddress(string organizationName, string groupName, DeleteRecipientEmailAddressDto listDet)
        {
            listDet.RecipientId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.DeleteListEmailAddress(listDet));
        }

        private HttpResponseMessage SetListPrimaryEmailAddress(string organizationName, string groupName, SetRecipientPrimaryEmailAddressDto listDet)
        {
            listDet.RecipientId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.SetListPrimaryEmailAddress(listDet));
        }

        private HttpResponseMessage GetListProperties(string organizationName, string groupName) =>
            BuildResponse(_dlTransaction.GetListSettings(ListId(organizationName, groupName)));

        /// <summary>
        /// A null settings object answers null without looking up either the organization or the
        /// list.
        /// </summary>
        private HttpResponseMessage UpdateListSettings(int organizationId, string groupName, string callerEmail, ExchangeDistributionListAdvancePropertiesDto listDet) =>
            listDet == null ? null : UpdateListSettings(OrganizationName(organizationId), groupName, callerEmail, listDet);

        private HttpResponseMessage UpdateListSettings(string organizationName, string groupName, string callerEmail, ExchangeDistributionListAdvancePropertiesDto listDet)
        {
            listDet.DistributionListId = ListId(organizationName, groupName);
            return BuildResponse(_dlTransaction.UpdateListSettings(listDet));
        }

        /// <summary>Makes, one by one, the lists of a bulk request that passed their check.</summary>
        private void AddExchangeBulkDistributionListAsync(ExchangeBulkDistributionListDto input)
        {
            // Looked up once, before the loop, and set as the Organization of every list made.
            var org = _orgTransaction.GetOrganizationById(input.OrganizationId);
            // Only rows with no validation results are made; rows that failed their check are
            // skipped, and the rest go one at a time in input order.
            foreach (var dl in input.BulkList.Where(x => x.ValidationResults.Count == 0))
            {
                // The row is saved first, stamped with the caller and the current UTC time. The
                // saved result, which holds the new Id, is what the provisioning command is built
                // from.
                var list = _dlTransaction.AddExchangeDistributionList(new ExchangeDistributionListDto
                {
                    DisplayName = dl.Name, Email = dl.Email, Members = dl.Members, RefusedSender = dl.MembersToBeRefused, Organization = org, HasFullControl = dl.HasFullControl,
                    CreatedByUserId = ConditionalApiUserId, CreateDateTime = System.DateTime.UtcNow
                });
                // Provisioning runs synchronously inside the loop, so each list is finished before
                // the next row starts.
                var made = _dlTransaction.NewExchangeDistributionList(_dlTransaction.BuildDistributionListCommand(list));
                // Refused senders are added only when the new list reached Ready and the row names
                // some. Otherwise they remain only on the saved row as RefusedSender.
                if ((ProvisionStatus)made.ProvisioningStatus == ProvisionStatus.Ready && !string.IsNullOrEmpty(dl.MembersToBeRefused))
                {
                    // They go in as rejected senders under the new list's Id, through the same
                    // transaction call that AddListRejectedSenders uses.
                    _dlTransaction.AddListRejectedSenders(new ExchangeRecipientListDto { RecipientId = list.Id, SenderList = dl.MembersToBeRefused });
                }
            }
        }
    }
}
