using System;
using System.Collections.Generic;

using System.Linq;
using BRARENEX.DAL.Core.Base;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.DAL;
using BRARENEX.DAL.Entities;
using BRARENEX.DAL.Core.Repository;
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
    /// The operations below delegate to the shared Exchange base logic; this class supplies the
    /// dynamic-list entry points and the add and read paths.
    /// </summary>
    public class ExchangeDynamicDistributionListTransaction : ExchangeBaseTransaction, IExchangeDynamicDistributionListTransaction
    {
        /// <summary>
        /// Set by the container through property injection; AddExchangeDynamicDistributionList
        /// needs it to reach the provisioning service.
        /// </summary>
        IEndpointsTransaction _endpoints;
        public IEndpointsTransaction Endpoints
        {
            get { return _endpoints; }
            set { _endpoints = value; }
        }

        /// <summary>
        /// Injected like Endpoints.
        /// </summary>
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
            var logger = LogManager.GetCurrentClassLogger();
            try
            {
                ExchangeDistributionListDto listDet = new ExchangeDistributionListDto();

                using (UnitOfWorkScope scope = new UnitOfWorkScope())
                {
                    var repo = scope.Resolve<IResourceRepository<CExchangeDistributionListsResource>>();
                    // SingleOrDefault throws if more than one current, undeleted row shares the
                    // id; the catch below then turns that into a null result, so callers must
                    // handle null as well as an empty DTO.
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

                    // When no matching list exists, an empty DTO with default values is returned
                    // rather than null; null means an exception occurred.
                    if (distList != null)
                    {

                        listDet.Id = distList.ResourceID;
                        // Type is always Dynamic here, since this transaction only reads dynamic
                        // lists.
                        listDet.Type = ListTypeConstants.Dynamic;
                        // Stored creation dates are converted to UTC before formatting, so callers
                        // always receive UTC text whatever the server's time zone.
                        listDet.DateCreated = distList.CreationDate.ToUniversalTime().ToString(ProvisioningConstants.DateTimeFormat);
                        listDet.DisplayName = distList.DisplayName;
                        listDet.Email = distList.Email;
                        listDet.SamAccountName = distList.SamAccountName;
                        listDet.ExchangeServer = distList.ExchangeServer;
                        listDet.EmailAccountName = distList.AccountName;
                        listDet.SharedMailBoxName = distList.SharedMailBoxName;
                        listDet.DynamicFieldName = distList.DynamicFilterField;
                        listDet.DynamicFieldValue = distList.DynamicFilterString;
                        // The stored operator is an integer cast to the enum and returned by name;
                        // a value outside the enum's defined members comes back as its number in
                        // text.
                        listDet.DynamicOperator =
                            ((ExchangeDynamicListRuleOperator) distList.DynamicFilterOperator).ToString();

                        listDet.DistributionListEmail = distList.DistributionListEmail;
                        listDet.ParentId = distList.ResourceParentID;
                        listDet.IsActive = distList.IsActive;
                        listDet.AdGroupId = distList.AdDistributionGroupReference;
                        // Each related collection is loaded by its own helper call, outside this
                        // unit-of-work scope's repositories.
                        listDet.EmailAddresses = DAL.StaticResourceHelper.GetListAddresses(distList.ResourceID);
                        listDet.AcceptedSenders = DAL.StaticResourceHelper.GetListAcceptedSenders(distList.ResourceID);
                        listDet.RejectedSenders = DAL.StaticResourceHelper.GetListRejectedSenders(distList.ResourceID);
                        listDet.SendOnBehalfUsers = DAL.StaticResourceHelper.GetListSendOnBehalf(distList.ResourceID);
                        listDet.GrantSendAsPermission = DAL.StaticResourceHelper.GetListGrantSendAs(distList.ResourceID);

                        // The schedule is a separate resource linked through
                        // ScheduleTaskResourceReference; a list with no current schedule row
                        // simply has no Trigger.
                        var triggerRepo =
                            scope.Resolve<IResourceRepository<BRARENEX.DAL.Entities.CScheduleResourceResource>>();
                        var trigger = triggerRepo.GetAll()
                            .Where(t => t.ResourceID == distList.ScheduleTaskResourceReference
                                        && t.IsCurrent == true
                                        && t.IsDeleted == false).SingleOrDefault();
                        if (trigger != null)
                        {
                            // Schedules are always reported as cron type, with the optional Time
                            // in UTC.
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
                return null;
            }
        }

        public ExchangeDynamicListDto AddExchangeDynamicDistributionList(ExchangeDynamicListDto input)
        {
            BRARENEX.Common.Logging.Loggers.LogDebug($"Received add DDL request for [{input.DisplayName}]");
            // The resource is provisioned with both the rule role and the multi-valued role, which
            // the provisioning service uses to treat it as a dynamic, rule-driven list.
            string[] roleNames = { ExchangeGroupRoleConstants.Rule, ExchangeGroupRoleConstants.MultiValued };
            ExchangeDynamicListRules rule = new ExchangeDynamicListRules();
            // The list's filter is sent as a single (field, operator, value) rule; further rules
            // are managed later through UpdateDynamicListRules.
            rule.Rule = new ValueTuple<string, ProvRuleOperatorType, string>
            {
                Item1 = input.DynamicFieldName,
                Item2 = input.DynamicOperator,
                Item3 = input.DynamicFieldValue,
            };

            ExchangeDynamicListAdvProps advPros = new ExchangeDynamicListAdvProps()
            {
                DistributionListEmail = input.DistributionListEmail,
                DistributionListExpansionServer = input.DistributionListExpansionServer,
                RequireSenderAuthenticationEnabled = input.RequireSenderAuthenticationEnabled,
                UseMessageResponseSettingsOfOwner = input.UseMessageResponseSettingsOfOwner,
                ReportToManager = input.ReportToManager,
                ReportToOriginator = input.ReportToOriginator,
                NotifyThreshold = input.NotifyThreshold,
                ReportThreshold = input.ReportThreshold,
                NotifyEmailAddress = input.NotifyEmailAddress,
                ReportEmailAddress = input.ReportEmailAddress,
                TargetOwnerId = input.TargetOwnerId,
                ClassName = nameof(ExchangeDynamicDistributionList)
            };

            // The third argument is passed as false for every dynamic list. The call's result is
            // used at once for Status, so this method relies on it returning the completed
            // response.
            var result = Endpoints.Provisioning.AddResourceAsync(input.DisplayName, input.SharedMailBox, false, input.OuPath, roleNames, rule, advPros, input.ParentId);
            BRARENEX.Common.Logging.Loggers.LogDebug($"Provisioning service response was [{JSon.Net.Extensions.JsonSerializerHelper.ApplyFormatting(result)}]");
            var returnStatus = new ExchangeDynamicListDto();

            switch (result.Status)
            {
                case BRARENEX.Common.Constants.AllConstants.Nop:
                    {
                        returnStatus.Status = AliasProvConstant.Nop;
                        returnStatus.Description = result.Description;
                        break;
                    }
                case BRARENEX.Common.Constants.AllConstants.Ok:
                    {
                        // The list is re-read from the database by the id the provisioning service
                        // returned. If that read fails or finds nothing,
                        // GetExchangeDistributionListDetails returns null or an empty DTO, so
                        // list.ExchangeServer can throw or yield nulls here.
                        var list = GetExchangeDistributionListDetails((int)result.PrimaryResourceId);
                        returnStatus.ExchangeServer = list.ExchangeServer;
                        returnStatus.Email = list.Email;
                        returnStatus.Status = AliasProvConstant.Ok;
                        returnStatus.Description = result.Description;
                        returnStatus.ServiceItemId = list.Id;
                        break;
                    }

                // Any status other than Nop or Ok is treated as a failure. The retry and expiry
                // fields are copied so the caller can decide whether to reprocess. Status is first
                // set to Error and then overwritten with the raw service status, so the caller
                // sees the service's own value.
                default:
                    {
                        returnStatus.Status = AliasProvConstant.Error;
                        returnStatus.Description = result.Description;
                        returnStatus.ExpireTimeUtc = result.ExpireTimeUtc;
                        returnStatus.PrimaryResourceGuid = result.PrimaryResourceGuid;
                        returnStatus.PrimaryResourceId = result.PrimaryResourceId;
                        returnStatus.Reprocess = result.Reprocess;
                        returnStatus.RetryTimeUtc = result.RetryTimeUtc;
                        returnStatus.Status = result.Status;
                        break;
                    }
            }

            BRARENEX.Common.Logging.Loggers.LogDebug($"Returning [{JSon.Net.Extensions.JsonSerializerHelper.ApplyFormatting(returnStatus)}] from AddExchangeDynamicDistributionList");
            return returnStatus;
        }

        public ExchangeDynamicListRulesDto GetDynamicListRules(int listId)
        {
            var logger = LogManager.GetCurrentClassLogger();
            ExchangeDynamicListRulesDto response = new ExchangeDynamicListRulesDto();

            try
            {
                using (UnitOfWorkScope scope = new UnitOfWorkScope())
                {
                    var unitOfWork = scope.Resolve<IUnitOfWork<HcCoreEntities>>();
                    var repo = unitOfWork.Repository<CExchangeDynamicListRuleResource>();

                    // Only current, non-deleted rule rows whose parent is this list are returned;
                    // superseded versions of a rule stay in the table but are filtered out here.
                    var criteriaDet = repo.GetAll().Where(d =>
                        d.ResourceParentID == listId

                        && d.IsCurrent == true
                        && d.IsDeleted == false).ToList();

                    // With no current, undeleted rules the response keeps Rules unset rather than
                    // an empty list, and First() is only reached when at least one rule exists.
                    if (criteriaDet.Any())
                    {
                        response.Rules = criteriaDet.Select(s => new ExchangeDynamicListRuleDetails()
                        {
                            Id = s.ResourceID,
                            PreConditionBracketOpenCount = s.PreConditionBracketOpenCount,
                            PostConditionBracketCloseCount = s.PostConditionBracketCloseCount,
                            ConditionLogic = s.ConditionLogic,
                            NameLogic = EnumHelper.GetEnumName<ExchangeDynamicListConditionLogic>(s.ConditionLogic),
                            FilterField = s.FilterField,
                            FilerAttribute = ActiveDirectoryHelper.AdHelper.ConvertFilterField(s.FilterField),
                            FilterOperator = s.FilterOperator,
                            NameOperator = EnumHelper.GetEnumName<ExchangeDynamicListRuleOperator>(s.FilterOperator),
                            FilterValue = s.FilterValue,
                        }

                        ).ToList();
                        // The first rule's ConditionLogic is forced to 0 because it has no
                        // preceding rule to join to; only later rules carry an AND/OR link. This
                        // overwrites the stored value in the returned DTO only, not in the
                        // database. The list comes from ToList() in query order, so "first"
                        // depends on the order the repository returns.
                        response.Rules.First().ConditionLogic = 0;
                    }
                }
                return response;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return null;
            }
        }

        public StatusDto DeleteExchangeDynamicDistributionList(int distributionListId, int apiUserId)
        {
            return DeleteExchangeResource(distributionListId, apiUserId);
        }

        public StatusDto UpdateDynamicListRules(ExchangeDynamicListRulesDto rulesDto)
        {
            return UpdateListRules(rulesDto);
        }

        public StatusDto RemoveDynamicListRule(ExchangeDynamicListRuleRemoveDto ruleDto)
        {
            return RemoveListRule(ruleDto);
        }

        public ExchangeDynamicListAdvPropDto GetDynamicListAdvProp(int listId)
        {
            return GetListAdvData(listId);
        }

        public StatusDto UpdateDynamicListAdvProperties(ExchangeDynamicListAdvPropDto propDto)
        {
            return UpdateListAdvProp(propDto);
        }

        public RecipientEmailAddressesDto GetDynamicListEmailAddresses(int listId)
        {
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
            return GetListSendAsPermission(listId);
        }
    }
}
