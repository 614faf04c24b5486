/*
 * Keeps an organization's mail-flow rules in two places, the Exchange server and the database, and
 * keeps them in step. Add, delete and enable/disable each run the command on the organization's
 * server through OrganizationExchange.Run first. Only after that do they write the
 * ExchangeTransportRules row and its ExchangeTransportRulesParam rows. A rule's conditions (with
 * exceptions) and its actions share one parameter table, told apart by ParamType, and are split
 * back into two lists when details are read. The catalogue of conditions, actions and condition
 * dependencies is read straight from its tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The transport (mail-flow) rules of the Exchange organizations: an ExchangeTransportRules row
    /// with its conditions, exceptions and actions as ExchangeTransportRulesParam rows, made on the
    /// organization's Exchange server as a mail-flow rule of the same name.
    /// </summary>
    public class ExchangeTransportRuleTransaction : TransactionBase, IExchangeTransportRuleTransaction
    {
        /// <summary>
        /// These values tag parameter rows when they are saved and select them again in ToDto, so
        /// both sides must use the same strings.
        /// </summary>
        private const string Condition = "Condition", Action = "Action";

        /// <summary>
        /// The endpoint source handed to OrganizationExchange.Run for every server command.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public ExchangeTransportRuleTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Only the ids of the catalogue rows are copied into the answer.
        /// </summary>
        public ExchangeTransRuleConditionsListDto GetTransportRuleConditions() => Ok(new ExchangeTransRuleConditionsListDto
        {
            TransportRuleConditions = new UnitOfWork().Repository<ExchangeTransportRuleConditions>().Where(x => true).ToList().Select(x => new ExchangeTransRuleConditionsDto { TransRuleConditionId = x.Id }).ToList()
        });

        public ExchangeTransRuleActionsListDto GetTransportRuleActions() => Ok(new ExchangeTransRuleActionsListDto
        {
            TransportRuleActions = new UnitOfWork().Repository<ExchangeTransportRuleActions>().Where(x => true).ToList().Select(x => new ExchangeTransRuleActionsDto { TransRuleActionId = x.Id }).ToList()
        });

        public ExchangeTransRuleCondDependencyListDto GetAllConditionDependencies() => Ok(new ExchangeTransRuleCondDependencyListDto
        {
            ConditionDependenciesList = new UnitOfWork().Repository<ExchangeTransRuleCondDependency>().Where(x => true).ToList().Select(x => new ExchangeTransRuleCondDependencyDto { TransRulesCondDependenciesId = x.TransRulesCondDependenciesId, TransRuleConditionId = x.TransRuleConditionId, DependsOnConditionId = x.DependsOnConditionId }).ToList()
        });

        /// <summary>
        /// Conditions come first, then actions, and a null list adds nothing. An exception
        /// condition sends ExceptionCmdParam when it has one and falls back to CmdParam otherwise.
        /// </summary>
        private static List<ExchangeTransportRulesParam> Params(ExchangeTransportRuleDto rule) =>
            (rule.TransportRuleConditionsList?.TransportRuleConditions ?? new List<ExchangeTransRuleConditionsDto>())
                .Select(x => new ExchangeTransportRulesParam { ParamId = x.TransRuleConditionId, ParamType = Condition, IsException = x.IsException, CmdParam = x.IsException ? x.ExceptionCmdParam ?? x.CmdParam : x.CmdParam, Param = x.Param, Value = x.Value })
            .Concat((rule.TransportRuleActionsList?.TransportRuleActions ?? new List<ExchangeTransRuleActionsDto>())
                .Select(x => new ExchangeTransportRulesParam { ParamId = x.TransRuleActionId, ParamType = Action, CmdParam = x.CmdParam, Param = x.Param, Value = x.Value })).ToList();

        /// <summary>
        /// Each parameter becomes one string made of its command parameter, a space and its value,
        /// so CmdParam "A" with Value "B" is sent as "A B". Enabled is the inverse of the row's
        /// IsDisabled.
        /// </summary>
        private static ExchangeMailflowPDto ToPDto(ExchangeTransportRules row, Organization organization, IEnumerable<ExchangeTransportRulesParam> parameters) => new ExchangeMailflowPDto
        {
            OrganizationName = organization.SystemName, Name = row.TransportRuleName, Priority = row.Priority, Enabled = !row.IsDisabled, Comment = row.Comment,
            Parameters = parameters.Select(x => x.CmdParam + " " + x.Value).ToList()
        };

        public ExchangeTransportRuleDto AddExchangeTransRule(ExchangeTransportRuleDto transRuleDetails)
        {
            // A missing organization id becomes 0.
            var organizationId = transRuleDetails.OrganizationId.GetValueOrDefault();
            // Names are unique per organization, so the same name can exist in two organizations.
            // A match answers 409 before the server is contacted.
            if (new UnitOfWork().Repository<ExchangeTransportRules>().Any(x => x.OrganizationId == organizationId && x.TransportRuleName == transRuleDetails.TransportRuleName))
            {
                return Fail(transRuleDetails, HttpStatusCode.Conflict, "Transport rule " + transRuleDetails.TransportRuleName + " already exists");
            }
            // The row is built before the server call so ToPDto can send its name, priority, state
            // and comment.
            var row = new ExchangeTransportRules
            {
                TransportRuleName = transRuleDetails.TransportRuleName, OrganizationId = organizationId, IsDisabled = transRuleDetails.IsDisabled, Priority = transRuleDetails.Priority,
                IsSevertyLevel = transRuleDetails.IsSevertyLevel, SevertyLevel = transRuleDetails.SevertyLevel, RuleMode = transRuleDetails.RuleMode, MatchSenderAddressIn = transRuleDetails.MatchSenderAddressIn,
                StopProcessingMoreRules = transRuleDetails.StopProcessingMoreRules, DeferMessage = transRuleDetails.DeferMessage, Comment = transRuleDetails.Comment,
                IsActivationSet = transRuleDetails.IsActivationSet, ActivationDate = transRuleDetails.ActivationDate, ActivationTime = transRuleDetails.ActivationTime,
                IsDeactivationSet = transRuleDetails.IsDeactivationSet, DeactivationDate = transRuleDetails.DeactivationDate, DeactivationTime = transRuleDetails.DeactivationTime
            };
            var parameters = Params(transRuleDetails);
            // The server is asked first, so a rule it refuses is never recorded.
            var status = OrganizationExchange.Run(Endpoints, organizationId, new StatusDto(), (exchange, organization) =>
            {
                // The row takes its server role from the organization handed to the callback, so
                // the role is set only once the command runs.
                row.ServerRoleId = organization.ServerRoleId;
                exchange.CreateMailflowRule(ToPDto(row, organization, parameters));
                return new StatusPDto { IsSucceed = true };
            });
            // On failure the caller's DTO comes back carrying the HTTP status and message of the
            // run.
            if (!status.Success)
            {
                return Fail(transRuleDetails, status.HttpStatus, status.Message);
            }
            // The rule and its parameters are written in one scope, which is completed only after
            // all of them are added.
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                uow.Repository<ExchangeTransportRules>().Add(row);
                foreach (var parameter in parameters)
                {
                    // Each parameter row points at the rule's key, which is read after the rule
                    // row is added.
                    parameter.TransportRuleId = row.TransportRuleId;
                    uow.Repository<ExchangeTransportRulesParam>().Add(parameter);
                }
                scope.Complete();
            }
            // The answer is read back from the database, so it shows the stored rule with both
            // parameter lists.
            return GetExchangeTransportRuleDetails(row.TransportRuleId);
        }

        public object AddExchangeTransRule(ExchangeTransportRuleDto transRuleDetails, ApiUserContext userPermissions, ServerRoleDto activeDirectoryServer, Func<string, HttpResponseMessage> notAcceptable)
        {
            var rule = AddExchangeTransRule(transRuleDetails);
            // A failed add goes through the caller's notAcceptable factory with the failure
            // message, instead of returning the DTO.
            return rule.Success ? (object)rule : notAcceptable(rule.Message);
        }

        public ExchangeTransportRuleListDto ListExchangeTransportRules(ExchangeTransRuleSearchDto searchDetails)
        {
            // An OrganizationId of 0 lists every organization's rules. The name filter runs in
            // memory after loading, as a case-sensitive substring match, and an empty name matches
            // all. No parameters are loaded, so the condition and action lists stay null.
            var rules = new UnitOfWork().Repository<ExchangeTransportRules>().Where(x => searchDetails.OrganizationId == 0 || x.OrganizationId == searchDetails.OrganizationId).ToList()
                .Where(x => string.IsNullOrEmpty(searchDetails.TransportRuleName) || (x.TransportRuleName ?? "").Contains(searchDetails.TransportRuleName)).Select(x => ToDto(x, null)).ToList();
            return Ok(new ExchangeTransportRuleListDto { ExchangeTransportRules = rules });
        }

        private static ExchangeTransportRuleDto ToDto(ExchangeTransportRules row, List<ExchangeTransportRulesParam> parameters) => new ExchangeTransportRuleDto
        {
            TransportRuleId = row.TransportRuleId, TransportRuleName = row.TransportRuleName, OrganizationId = row.OrganizationId, ServerRoleId = row.ServerRoleId, IsDisabled = row.IsDisabled, Priority = row.Priority,
            IsSevertyLevel = row.IsSevertyLevel, SevertyLevel = row.SevertyLevel, RuleMode = row.RuleMode, MatchSenderAddressIn = row.MatchSenderAddressIn, StopProcessingMoreRules = row.StopProcessingMoreRules,
            DeferMessage = row.DeferMessage, Comment = row.Comment, IsActivationSet = row.IsActivationSet, ActivationDate = row.ActivationDate, ActivationTime = row.ActivationTime,
            IsDeactivationSet = row.IsDeactivationSet, DeactivationDate = row.DeactivationDate, DeactivationTime = row.DeactivationTime,
            TransportRuleConditionsList = parameters == null ? null : new ExchangeTransRuleConditionsListDto
            {
                TransportRuleConditions = parameters.Where(x => x.ParamType == Condition).Select(x => new ExchangeTransRuleConditionsDto { TransRuleConditionId = x.ParamId, IsException = x.IsException, CmdParam = x.CmdParam, Param = x.Param, Value = x.Value }).ToList()
            },
            TransportRuleActionsList = parameters == null ? null : new ExchangeTransRuleActionsListDto
            {
                TransportRuleActions = parameters.Where(x => x.ParamType == Action).Select(x => new ExchangeTransRuleActionsDto { TransRuleActionId = x.ParamId, CmdParam = x.CmdParam, Param = x.Param, Value = x.Value }).ToList()
            }
        };

        /// <summary>
        /// Returns null when no row has the id; every caller checks for that.
        /// </summary>
        private static ExchangeTransportRules Row(int transportRuleId) => new UnitOfWork().Repository<ExchangeTransportRules>().FirstOrDefault(x => x.TransportRuleId == transportRuleId);

        public ExchangeTransportRuleDto GetExchangeTransportRuleBy(int transportRuleId, int organizationId)
        {
            var row = Row(transportRuleId);
            // A missing rule, or one of another organization when organizationId is not 0, gives
            // null rather than a failure status.
            return row == null || (organizationId != 0 && row.OrganizationId != organizationId) ? null : ToDto(row, null);
        }

        public ExchangeTransportRuleDto GetExchangeTransportRuleDetails(int transportRuleId)
        {
            var row = Row(transportRuleId);
            // Only this details call loads the parameter rows and fills both lists.
            return row == null ? Fail(new ExchangeTransportRuleDto(), HttpStatusCode.NotFound, "transport rule not found")
                : Ok(ToDto(row, new UnitOfWork().Repository<ExchangeTransportRulesParam>().Where(x => x.TransportRuleId == transportRuleId).ToList()));
        }

        public StatusDto DeleteExchangeTransportRules(int transportRuleId, int apiUserId)
        {
            var row = Row(transportRuleId);
            if (row == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, "transport rule not found");
            }
            // Deleting on the server needs only the organization and the rule's name, so no
            // parameters are sent. A refusal returns the run's status and leaves the database rows
            // untouched.
            var status = OrganizationExchange.Run(Endpoints, row.OrganizationId, new StatusDto(), (exchange, organization) => exchange.DeleteMailflowRule(ToPDto(row, organization, new ExchangeTransportRulesParam[0])));
            if (!status.Success)
            {
                return status;
            }
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Parameter rows are removed before the rule row they point at.
                foreach (var parameter in uow.Repository<ExchangeTransportRulesParam>().Where(x => x.TransportRuleId == transportRuleId).ToList())
                {
                    uow.Repository<ExchangeTransportRulesParam>().Delete(parameter);
                }
                uow.Repository<ExchangeTransportRules>().Delete(row);
                scope.Complete();
            }
            // The message uses the name from the row loaded before the delete.
            return Ok(new StatusDto { Message = "Transport rule " + row.TransportRuleName + " deleted" });
        }

        public StatusDto DeleteExchangeTransportRule(int transportRuleId, ApiUserContext userPermissions) => DeleteExchangeTransportRules(transportRuleId, userPermissions.GetApiUserId());

        /// <summary>Enables the rule when it is disabled (IsDisabled false asks to enable it), on its server and in its row.</summary>
        public StatusDto EnableDisableMailFlowRule(ExchangeTransportRuleDto transRuleDetails)
        {
            var row = Row(transRuleDetails.TransportRuleId);
            if (row == null)
            {
                return Fail(new StatusDto(), HttpStatusCode.NotFound, "transport rule not found");
            }
            // The new state is set before the command so ToPDto sends Enabled as its inverse. The
            // row is saved only when the server accepts the change; otherwise the run's status is
            // returned and the stored state stays as it was.
            row.IsDisabled = transRuleDetails.IsDisabled;
            var status = OrganizationExchange.Run(Endpoints, row.OrganizationId, new StatusDto(), (exchange, organization) => exchange.EnableDisableMailFlowRule(ToPDto(row, organization, new ExchangeTransportRulesParam[0])));
            if (status.Success)
            {
                using (var scope = new UnitOfWorkScope())
                {
                    new UnitOfWork().Repository<ExchangeTransportRules>().Update(row);
                    scope.Complete();
                }
            }
            return status;
        }

        public StatusDto EnableDisableMailFlowRule(ExchangeTransportRuleDto transRuleDetails, bool ruleState, int apiUserId, ApiUserContext userPermissions)
        {
            // A ruleState of true means enabled, so it becomes IsDisabled false and is sent to the
            // server as Enabled true.
            transRuleDetails.IsDisabled = !ruleState;
            return EnableDisableMailFlowRule(transRuleDetails);
        }
    }
}
