/*
 * Serves Exchange dynamic distribution lists to the workflow API. List details are read from the
 * resource repository, together with their addresses, sender lists and schedule. A new list is
 * first saved as a row and then created on the organization's Exchange server, and the row is
 * deleted if Exchange refuses it. Rule reads combine the stored row with the rules Exchange
 * reports. The remaining methods hand their input unchanged to same-named list helpers that are
 * not declared in this class.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using BRARENEX.DAL.Core.Base;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.DAL;
using BRARENEX.DAL.Entities;
using BRARENEX.DAL.Core;
using static BRARENEX.Workflow.Apis.Transactions.ExchangeLists;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using DynamicExpresso;
using NLog;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Net.Http;
using BRARENEX.Provisioning.Endpoints;
using System.Net.Mail;
using BRARENEX.Workflow.Apis.Models.Triggers;
using TriggerValueType = BRARENEX.Workflow.Apis.Models.Triggers.TriggerValueType;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Apart from the details, add and rule-read methods, each public method is a one-line
    /// pass-through, so behaviour for those operations lives entirely in the called helpers.
    /// </summary>
    public class ExchangeDynamicDistributionListTransaction : ExchangeBaseTransaction, IExchangeDynamicDistributionListTransaction
    {
        /// <summary>
        /// Passed to OrganizationExchange.Run when adding and to Read when fetching rules; nothing
        /// in this class assigns it, so callers must set it through the property first.
        /// </summary>
        IEndpointsTransaction _endpoints;
        public IEndpointsTransaction Endpoints
        {
            get { return _endpoints; }
            set { _endpoints = value; }
        }

        private ITriggersTransaction _triggers;
        public ITriggersTransaction Triggers
        {
            get { return _triggers; }
            set { _triggers = value; }
        }

        /// <summary>
        /// Return details about a Exchange Distribution List 
        /// </summary>
        /// <param name="listId">List Id to return the details for</param>
        /// <returns>ExchangeDistributionListDto</returns>
        public ExchangeDistributionListDto GetExchangeDistributionListDetails(int listId)
        {
            // Obtained outside the try so the catch block can log any failure, including one
            // raised while resolving the repository.
            var logger = LogManager.GetCurrentClassLogger();
            try
            {
                // Created before the lookup, so an id with no current, undeleted row returns this
                // empty DTO rather than null; null is returned only when an exception is caught.
                ExchangeDistributionListDto listDet = new ExchangeDistributionListDto();

                using (UnitOfWorkScope scope = new UnitOfWorkScope())
                {
                    var repo = scope.Resolve<IResourceRepository<CExchangeDistributionListsResource>>();
                    // Selects the one current, undeleted version of the list and projects only the
                    // needed columns; SingleOrDefault throws if two current rows share the id, and
                    // the catch then turns that into a null result.
                    var distList = repo.GetAll()
                        .Where(s => s.ResourceID == listId && s.IsCurrent == true && s.IsDeleted == false)
                        .Select(s => new
                        {
                            s.ResourceID,
                            s.CreationDate,
                            s.SharedMailBoxName,
                            s.DistributionListEmail,
                            s.ResourceParentID,
                            s.ResourceTypeId,
                            s.DynamicFilterField,
                            s.DynamicFilterString,
                            s.DynamicFilterOperator,
                            s.IsActive,
                            s.ExchangeDistributionListsChild.AccountName,
                            s.ExchangeDistributionListsChild.DisplayName,
                            s.ExchangeDistributionListsChild.AdDistributionGroupReference,
                            s.ScheduleTaskResourceReference,
                            s.ExchangeDistributionListsChild.Email,
                            s.ExchangeDistributionListsChild.ExchangeServer,
                            s.ExchangeDistributionListsChild.SamAccountName
                        }).SingleOrDefault();

                    if (distList != null)
                    {

                        listDet.Id = distList.ResourceID;
                        listDet.Type = ListTypeConstants.Dynamic;
                        // The stored creation date is converted to UTC before formatting, so the
                        // returned string uses the same zone regardless of how it was stored.
                        listDet.DateCreated = distList.CreationDate.ToUniversalTime().ToString(ProvisioningConstants.DateTimeFormat);
                        listDet.DisplayName = distList.DisplayName;
                        listDet.Email = distList.Email;
                        listDet.SamAccountName = distList.SamAccountName;
                        listDet.ExchangeServer = distList.ExchangeServer;
                        listDet.EmailAccountName = distList.AccountName;
                        listDet.SharedMailBoxName = distList.SharedMailBoxName;
                        listDet.DynamicFieldName = distList.DynamicFilterField;
                        listDet.DynamicFieldValue = distList.DynamicFilterString;
                        // The stored operator number is cast to the enum and returned as its name;
                        // a number that matches no member comes back as the digits themselves.
                        listDet.DynamicOperator =
                            ((ExchangeDynamicListRuleOperator) distList.DynamicFilterOperator).ToString();

                        listDet.DistributionListEmail = distList.DistributionListEmail;
                        listDet.ParentId = distList.ResourceParentID;
                        listDet.IsActive = distList.IsActive;
                        listDet.AdGroupId = distList.AdDistributionGroupReference;
                        // Each of these five helpers does its own lookup keyed by the resource id,
                        // so one details request runs several separate reads after the main query.
                        listDet.EmailAddresses = DAL.StaticResourceHelper.GetListAddresses(distList.ResourceID);
                        listDet.AcceptedSenders = DAL.StaticResourceHelper.GetListAcceptedSenders(distList.ResourceID);
                        listDet.RejectedSenders = DAL.StaticResourceHelper.GetListRejectedSenders(distList.ResourceID);
                        listDet.SendOnBehalfUsers = DAL.StaticResourceHelper.GetListSendOnBehalf(distList.ResourceID);
                        listDet.GrantSendAsPermission = DAL.StaticResourceHelper.GetListGrantSendAs(distList.ResourceID);

                        var triggerRepo =
                            scope.Resolve<IResourceRepository<BRARENEX.DAL.Entities.CScheduleResourceResource>>();
                        // Finds the current, undeleted schedule resource named by the list's
                        // ScheduleTaskResourceReference; if none matches, Trigger stays unset, and
                        // more than one match throws into the catch.
                        var trigger = triggerRepo.GetAll()
                            .Where(t => t.ResourceID == distList.ScheduleTaskResourceReference
                                        && t.IsCurrent == true
                                        && t.IsDeleted == false).SingleOrDefault();
                        if (trigger != null)
                        {
                            // The schedule type is always reported as Cron whatever was stored,
                            // and a missing Time stays null instead of being formatted.
                            listDet.Trigger = new WorkflowScheduleTrigger()
                            {
                                Expression = trigger.Expression,
                                ScheduleType = WorkflowScheduleTriggerType.Cron,
                                Time = trigger.Time == null ? null : trigger.Time.Value.ToUniversalTime().ToString(ProvisioningConstants.DateTimeFormat)
                            };
                        }
                    }


                }

                return listDet;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                // Callers must tell null (an error, already logged) apart from an empty DTO (no
                // such list).
                return null;
            }
        }

        /// <summary>
        /// Records the list and makes it on its organization's Exchange server with its rules and
        /// settings; a list whose server refuses it is not kept.
        /// </summary>
        public ExchangeDynamicListDto AddExchangeDynamicDistributionList(ExchangeDynamicListDto input)
        {
            BRARENEX.Common.Logging.Loggers.LogDebug($"Received add DDL request for [{input.DisplayName}]");
            // Rejects the request with Conflict before anything is saved when the organization
            // already has a list with exactly this email; lists in other organizations do not
            // count.
            if (new UnitOfWork().Repository<ExchangeDistributionList>().Any(x => x.OrganizationId == input.OrganizationId && x.Email == input.EmailAddress))
            {
                return OrganizationDirectory.Fail(input, System.Net.HttpStatusCode.Conflict, input.EmailAddress + " already exists");
            }
            // The row is written first so its id exists before Exchange is called; the creation
            // time is recorded in UTC and the creator is the API user.
            var row = Save(new ExchangeDistributionList { OrganizationId = input.OrganizationId, DisplayName = input.DisplayName, Email = input.EmailAddress, ListType = ListTypeConstants.Dynamic, CreatedBy = input.ApiUserId, CreatedDate = DateTime.UtcNow });
            // The organization's SystemName is sent as the Exchange organization and the email
            // address as the group name; absent Rules or AdvProp are replaced by empty DTOs so
            // Values always receives an object.
            var result = OrganizationExchange.Run(Endpoints, input.OrganizationId, new StatusDto(), (exchange, org) => exchange.CreateDynamicList(new ExchangeDynamicGroupSettingPDto
            {
                OrganizationName = org.SystemName, GroupName = input.EmailAddress, DisplayName = input.DisplayName,
                Rules = Values(input.Rules ?? new ExchangeDynamicListRulesDto(), typeof(ExchangeDynamicListRulesDto)),
                Properties = Values(input.AdvProp ?? new ExchangeDynamicListAdvPropDto(), typeof(ExchangeDynamicListAdvPropDto))
            }));
            if (!result.Success)
            {
                // Removing the freshly saved row keeps storage from holding a list that Exchange
                // never created; the Exchange status code and message are returned unchanged.
                Delete(row.Id);
                return OrganizationDirectory.Fail(input, result.HttpStatus, result.Message);
            }
            // The new id is set on the input only after Exchange succeeds, so a failed result
            // never carries the id of the deleted row.
            input.Id = row.Id;
            return OrganizationDirectory.Ok(input);
        }

        public ExchangeDynamicListRulesDto GetDynamicListRules(int listId)
        {
            // Row loads the stored list, and Read uses it to query the Exchange group named by the
            // organization and group fields it supplies.
            var row = Row(listId);
            var rules = Read(Endpoints, row, (exchange, group) => exchange.GetDynamicListRules(new ExchangeDynamicGroupRulesPDto { OrganizationName = group.OrganizationName, GroupName = group.GroupName }));
            // A null reply from Read yields null; otherwise Apply copies the Exchange rules onto a
            // DTO already filled with the stored id, display name, email and organization.
            return rules == null ? null : OrganizationDirectory.Ok(Apply(rules.Rules, new ExchangeDynamicListRulesDto { Id = row.Id, DisplayName = row.DisplayName, EmailAddress = row.Email, OrganizationId = row.OrganizationId }));
        }

        public StatusDto DeleteExchangeDynamicDistributionList(int distributionListId, int apiUserId)
        {
            // The API user id is forwarded with the list id, so the helper can record who deleted
            // the resource.
            return DeleteExchangeResource(distributionListId, apiUserId);
        }

        public StatusDto UpdateDynamicListRules(ExchangeDynamicListRulesDto rulesDto)
        {
            // Rule changes go straight to the helper; unlike adding a list, no Exchange call or
            // rollback happens in this class.
            return UpdateListRules(rulesDto);
        }

        public StatusDto RemoveDynamicListRule(ExchangeDynamicListRuleRemoveDto ruleDto)
        {
            return RemoveListRule(ruleDto);
        }

        public ExchangeDynamicListAdvPropDto GetDynamicListAdvProp(int listId)
        {
            // The advanced-property read and update below form a pair that takes the same DTO type
            // used for the AdvProp values sent when the list is created.
            return GetListAdvData(listId);
        }

        public StatusDto UpdateDynamicListAdvProperties(ExchangeDynamicListAdvPropDto propDto)
        {
            return UpdateListAdvProp(propDto);
        }

        public RecipientEmailAddressesDto GetDynamicListEmailAddresses(int listId)
        {
            // The list's email addresses are read, added, deleted and made primary through the
            // four helpers below, each receiving the caller's DTO untouched.
            return GetListEmailAddress(listId);
        }
        public StatusDto AddDynamicListEmailAddress(AddRecipientEmailAddressDto listDet)
        {
            return AddListEmailAddress(listDet);
        }

        public StatusDto DeleteDynamicListEmailAddress(DeleteRecipientEmailAddressDto listDet)
        {
            return DeleteListEmailAddress(listDet);
        }

        public StatusDto SetDynamicListPrimaryEmailAddress(SetRecipientPrimaryEmailAddressDto listDet)
        {
            return SetListPrimaryEmailAddress(listDet);
        }

        public ExchangeRecipientListDto GetDynamicListAcceptedSenders(int listId)
        {
            // Accepted and rejected senders each have get, add and remove wrappers that take and
            // return the same recipient-list DTO shape.
            return GetListAcceptedUsers(listId);
        }

        public StatusDto AddDynamicListAcceptedSenders(ExchangeRecipientListDto listDet)
        {
            return AddListAcceptedUsers(listDet);
        }

        public StatusDto RemoveDynamicListAcceptedSenders(ExchangeRecipientListDto listDet)
        {
            return RemoveListAcceptedUsers(listDet);
        }

        public ExchangeRecipientListDto GetDynamicListRejectedSenders(int listId)
        {
            return GetListRejectedUsers(listId);
        }

        public StatusDto AddDynamicListRejectedSenders(ExchangeRecipientListDto listDet)
        {
            return AddListRejectedUsers(listDet);
        }

        public StatusDto RemoveDynamicListRejectedSenders(ExchangeRecipientListDto listDet)
        {
            return RemoveListRejectedUsers(listDet);
        }

        public ExchangeRecipientListDto GetDynamicListsSendOnBehalfUsers(int listId)
        {
            // The send-on-behalf and send-as wrappers below follow the same get, add and remove
            // pattern as the sender lists above.
            return GetListSendOnBehalfUsers(listId);
        }

        public StatusDto RemoveDynamicListSendOnBehalfUsers(ExchangeRecipientListDto listDet)
        {
            return RemoveListSendOnBehalfUsers(listDet);
        }

        public StatusDto AddDynamicListSendOnBehalfUsers(ExchangeRecipientListDto listDet)
        {
            return AddListSendOnBehalfUsers(listDet);
        }

        public StatusDto AddDynamicListSendAsPermission(ExchangeRecipientListDto listDet)
        {
            return AddListSendAsPermission(listDet);
        }

        public StatusDto RemoveDynamicListSendAsPermission(ExchangeRecipientListDto listDet)
        {
            return RemoveListSendAsPermission(listDet);
        }

        public ExchangeRecipientListDto GetDynamicListSendAsPermission(int listId)
        {
            // Reads the users granted send-as rights on the list; the details method gathers the
            // same permission through a separate static helper.
            return GetListSendAsPermission(listId);
        }
    }
}
