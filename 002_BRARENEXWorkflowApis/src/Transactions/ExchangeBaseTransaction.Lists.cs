/*
 * Carries out the dynamic distribution list operations on the organization's Exchange server,
 * addressed by the list's ExchangeDistributionList row id. Changes go through OnList, which passes
 * the endpoints and list id to ExchangeLists.Run. Reads go through ExchangeLists.Read with the
 * loaded row. Each lambda receives the Exchange endpoint plus a group DTO already naming the
 * organization and group, and adds only the operation-specific payload. A null read passes through
 * as a null result rather than a failure status.
 */
using System;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.ExchangeLists;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The operations on a dynamic distribution list (its ExchangeDistributionList row) that the
    /// dynamic-list transaction hands on to: the list on its organization's Exchange server, its rules
    /// and settings by name.
    /// </summary>
    public partial class ExchangeBaseTransaction
    {
        /// <summary>The agents' endpoints of the list operations.</summary>
        protected virtual IEndpointsTransaction ListEndpoints => new EndpointsTransaction();

        /// <summary>
        /// Every change funnels through here. Overriding ListEndpoints, which yields a new
        /// EndpointsTransaction per read, therefore redirects all of them.
        /// </summary>
        private StatusDto OnList(int listId, Func<BRARENEX.Provisioning.Endpoints.Interfaces.IExchangeServerEndpoint, ExchangeGroupSettingPDto, BRARENEX.Common.Provisioning.Dtos.StatusPDto> change) =>
            Run(ListEndpoints, listId, change);

        /// <summary>
        /// Only the organization and group names are copied; callers then set Rules or Properties
        /// on the returned object.
        /// </summary>
        private ExchangeDynamicGroupUpdateSettingsPDto Update(ExchangeGroupSettingPDto group) =>
            new ExchangeDynamicGroupUpdateSettingsPDto { OrganizationName = group.OrganizationName, GroupName = group.GroupName };

        /// <summary>Removes the list from its Exchange server, then its row.</summary>
        protected StatusDto DeleteExchangeResource(int listId, int apiUserId)
        {
            var status = OnList(listId, (exchange, group) => exchange.RemoveDynamicList(new ExchangeDynamicGroupSettingPDto { OrganizationName = group.OrganizationName, GroupName = group.GroupName }));
            // The row is deleted only after the server removal succeeded. A refused removal leaves
            // the row and returns the server's status.
            if (status.Success)
            {
                Delete(listId);
            }
            return status;
        }

        /// <summary>
        /// The rules sent to the server are whatever Values extracts from the DTO for
        /// ExchangeDynamicListRulesDto.
        /// </summary>
        protected StatusDto UpdateListRules(ExchangeDynamicListRulesDto rulesDto) =>
            OnList(rulesDto.Id, (exchange, group) => { var update = Update(group); update.Rules = Values(rulesDto, typeof(ExchangeDynamicListRulesDto)); return exchange.UpdateDynamicListRules(update); });

        /// <summary>
        /// A single rule is removed by its name.
        /// </summary>
        protected StatusDto RemoveListRule(ExchangeDynamicListRuleRemoveDto ruleDto) =>
            OnList(ruleDto.Id, (exchange, group) => exchange.RemoveDynamicListRule(Update(group), ruleDto.RuleName));

        protected ExchangeDynamicListAdvPropDto GetListAdvData(int listId)
        {
            // The row is loaded first, because its id, display name, email and organization seed
            // the returned DTO.
            var row = Row(listId);
            var settings = Read(ListEndpoints, row, (exchange, group) => exchange.GetDynamicListAdvProp(new ExchangeDynamicListAdvPropPDto { OrganizationName = group.OrganizationName, GroupName = group.GroupName }));
            // When the server read yields nothing the result is null, not a failed DTO. Otherwise
            // the server's Properties are applied over the row-seeded DTO.
            return settings == null ? null : OrganizationDirectory.Ok(Apply(settings.Properties, new ExchangeDynamicListAdvPropDto { Id = row.Id, DisplayName = row.DisplayName, EmailAddress = row.Email, OrganizationId = row.OrganizationId }));
        }

        protected StatusDto UpdateListAdvProp(ExchangeDynamicListAdvPropDto propDto) =>
            OnList(propDto.Id, (exchange, group) => { var update = Update(group); update.Properties = Values(propDto, typeof(ExchangeDynamicListAdvPropDto)); return exchange.UpdateDynamicListSettings(update); });

        /// <summary>
        /// A failed read reaches EmailAddresses as null.
        /// </summary>
        protected RecipientEmailAddressesDto GetListEmailAddress(int listId) =>
            EmailAddresses(Read(ListEndpoints, Row(listId), (exchange, group) => exchange.GetDynamicListEmailAddresses(group)));

        protected StatusDto AddListEmailAddress(AddRecipientEmailAddressDto listDet)
        {
            var status = RunOn(ListEndpoints, listDet.RecipientId, listDet.email, (exchange, group) => exchange.AddDynamicListEmailAddress(group));
            // The primary address is set only after the add succeeded and isPrimaryEmailAddress is
            // set. The primary call's status then replaces the add's.
            return status.Success && listDet.isPrimaryEmailAddress
                ? SetListPrimaryEmailAddress(new SetRecipientPrimaryEmailAddressDto { RecipientId = listDet.RecipientId, email = listDet.email }) : status;
        }

        protected StatusDto DeleteListEmailAddress(DeleteRecipientEmailAddressDto listDet) =>
            RunOn(ListEndpoints, listDet.RecipientId, listDet.email, (exchange, group) => exchange.DeleteDynamicListEmailAddress(group));

        protected StatusDto SetListPrimaryEmailAddress(SetRecipientPrimaryEmailAddressDto listDet) =>
            RunOn(ListEndpoints, listDet.RecipientId, listDet.email, (exchange, group) => exchange.SetDynamicListPrimaryEmailAddress(group));

        /// <summary>
        /// The ?. hands Recipients null when the server read failed.
        /// </summary>
        protected ExchangeRecipientListDto GetListAcceptedUsers(int listId) => Recipients(listId, Read(ListEndpoints, Row(listId), (exchange, group) => exchange.GetDynamicListAcceptedSenders(group))?.EmailAddresses);
        protected StatusDto AddListAcceptedUsers(ExchangeRecipientListDto listDet) => OnList(listDet.RecipientId, (exchange, group) => exchange.AddDynamicListAcceptedSenders(group, ToPDto(listDet)));
        protected StatusDto RemoveListAcceptedUsers(ExchangeRecipientListDto listDet) => OnList(listDet.RecipientId, (exchange, group) => exchange.RemoveDynamicListAcceptedSenders(group, ToPDto(listDet)));

        protected ExchangeRecipientListDto GetListRejectedUsers(int listId) => Recipients(listId, Read(ListEndpoints, Row(listId), (exchange, group) => exchange.GetDynamicListRejectedSenders(group))?.EmailAddresses);
        protected StatusDto AddListRejectedUsers(ExchangeRecipientListDto listDet) => OnList(listDet.RecipientId, (exchange, group) => exchange.AddDynamicListRejectedSenders(group, ToPDto(listDet)));
        protected StatusDto RemoveListRejectedUsers(ExchangeRecipientListDto listDet) => OnList(listDet.RecipientId, (exchange, group) => exchange.RemoveDynamicListRejectedSenders(group, ToPDto(listDet)));

        protected ExchangeRecipientListDto GetListSendOnBehalfUsers(int listId) => Recipients(listId, Read(ListEndpoints, Row(listId), (exchange, group) => exchange.GetDynamicListsSendOnBehalfUsers(group))?.EmailAddresses);
        protected StatusDto AddListSendOnBehalfUsers(ExchangeRecipientListDto listDet) => OnList(listDet.RecipientId, (exchange, group) => exchange.AddDynamicListSendOnBehalfUsers(group, ToPDto(listDet)));
        protected StatusDto RemoveListSendOnBehalfUsers(ExchangeRecipientListDto listDet) => OnList(listDet.RecipientId, (exchange, group) => exchange.RemoveDynamicListSendOnBehalfUsers(group, ToPDto(listDet)));

        protected ExchangeRecipientListDto GetListSendAsPermission(int listId) => Recipients(listId, Read(ListEndpoints, Row(listId), (exchange, group) => exchange.GetDynamicListSendAsPermission(group))?.EmailAddresses);
        protected StatusDto AddListSendAsPermission(ExchangeRecipientListDto listDet) => OnList(listDet.RecipientId, (exchange, group) => exchange.AddDynamicListSendAsPermission(group, ToPDto(listDet)));
        protected StatusDto RemoveListSendAsPermission(ExchangeRecipientListDto listDet) => OnList(listDet.RecipientId, (exchange, group) => exchange.RemoveDynamicListSendAsPermission(group, ToPDto(listDet)));
    }
}
