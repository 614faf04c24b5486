/*
 * Manages payment gateways and their configuration variables, the owners who take a gateway with
 * their own variable values and currency settings, and reads stored gateway requests. Every public
 * method opens a UnitOfWorkScope and works through a new UnitOfWork. Complete is called only on
 * the path that goes through; not-found returns leave the scope without it. Write methods finish
 * by calling GetGatewaySettings or GetGatewayConfigVariables in a fresh scope, so the DTO returned
 * is re-read from storage. Code carries the HTTP status number as a string, such as "200", "404"
 * or "409".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Gateway;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using LinqToDB;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The payment gateways (Gateway, with the variables each takes: GatewayConfigVariable), the
    /// gateways owners take payments through (UserGateway) with their values of the variables
    /// (UserGatewayConfig), and the gateway requests (GatewayTransactions).
    /// </summary>
    public class GatewayTransaction : TransactionBase, IGatewayTransaction
    {
        public GatewayTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public GatewaysDto GetAllGateways(GatewaySearchDto creteria)
        {
            // A null criteria object means no name filter and no paging.
            creteria = creteria ?? new GatewaySearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var query = uow.Repository<Gateway>().Where(x => !x.IsDeleted);
                if (!string.IsNullOrEmpty(creteria.GatewayName))
                    query = query.Where(x => x.GatewayName.Contains(creteria.GatewayName));
                // The total is counted before paging, so TotalRecords is the number of all
                // matching gateways, not the size of the page.
                var total = query.Count();
                query = query.OrderBy(x => x.GatewayName);
                // A PageSize of zero or less returns every match. Page is one-based and clamped at
                // the low end. Example: Page 3 with PageSize 10 skips 20 rows and takes 10, while
                // Page 0 or 1 skips none.
                if (creteria.PageSize > 0)
                    query = query.Skip(Math.Max(creteria.Page - 1, 0) * creteria.PageSize).Take(creteria.PageSize);
                var gateways = query.ToList();
                scope.Complete();
                // The listed gateways carry no variables, because ToDto gets null and fills an
                // empty list.
                return new GatewaysDto { Gateways = gateways.Select(g => ToDto(g, null)).ToList(), TotalRecords = total, Code = Ok, Success = true };
            }
        }

        public UserGatewaysDto GetUserGateways(UserGatewaySearchDto creteria)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // creteria must not be null. There is no paging here, so TotalRecords equals the
                // number of rows returned.
                var gateways = new UnitOfWork().Repository<UserGateway>().Where(x => x.OwnerId == creteria.OwnerId).OrderBy(x => x.GatewayName).ToList();
                scope.Complete();
                return new UserGatewaysDto
                {
                    UserGateways = gateways.Select(x => new UserGatewayDto
                    {
                        UserGatewayId = x.UserGatewayId,
                        GatewayId = x.GatewayId,
                        GatewayName = x.GatewayName,
                        OwnerId = x.OwnerId,
                        GatewayCurrencyId = x.GatewayCurrencyId,
                        ExchangeRate = x.ExchangeRate,
                        Multiplier = x.Multiplier,
                        IsDefault = x.IsDefault
                    }).ToList(),
                    TotalRecords = gateways.Count,
                    Code = Ok,
                    Success = true
                };
            }
        }

        /// <summary>The gateway's variables with the owner's values; configured when the owner takes the gateway.</summary>
        public GatewayConfigVariablesDto GetGatewayConfigVariables(int gatewayId, int ownerId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Variables are ordered by Id so the list keeps a stable order across calls.
                var variables = uow.Repository<GatewayConfigVariable>().Where(x => x.GatewayId == gatewayId).OrderBy(x => x.Id).ToList();
                var ids = variables.Select(x => x.Id).ToList();
                // Values are limited to this gateway's variable ids, since UserGatewayConfig rows
                // are keyed by owner and variable, not by gateway.
                var values = uow.Repository<UserGatewayConfig>().Where(x => x.OwnerId == ownerId && ids.Contains(x.GatewayConfigVariableId)).ToList();
                // The UserGateway row decides IsConfigured. Without it, IsDefault is false and the
                // currency id, rate and multiplier are 0.
                var userGateway = uow.Repository<UserGateway>().Where(x => x.OwnerId == ownerId && x.GatewayId == gatewayId).FirstOrDefault();
                scope.Complete();
                return new GatewayConfigVariablesDto
                {
                    GatewayId = gatewayId,
                    OwnerId = ownerId,
                    IsConfigured = userGateway != null,
                    IsDefault = userGateway?.IsDefault ?? false,
                    GatewayCurrencyId = userGateway?.GatewayCurrencyId ?? 0,
                    ExchangeRate = userGateway?.ExchangeRate ?? 0,
                    Multiplier = userGateway?.Multiplier ?? 0,
                    GatewayConfVariables = variables.Select(v => ToDto(v, values.FirstOrDefault(x => x.GatewayConfigVariableId == v.Id)?.VariableValue)).ToList(),
                    TotalRecords = variables.Count,
                    Code = Ok,
                    Success = true
                };
            }
        }

        /// <summary>The owner (userId) takes the gateway with these values of its variables.</summary>
        public GatewayConfigVariablesDto AddUserGatewayConfig(GatewayConfigVariablesDto gatewayConfig, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var gateway = uow.Repository<Gateway>().Get(gatewayConfig.GatewayId);
                // A missing or soft-deleted gateway gives 404 and nothing is written.
                if (gateway == null || gateway.IsDeleted)
                {
                    return new GatewayConfigVariablesDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "gateway not found" };
                }
                var userGateways = uow.Repository<UserGateway>();
                // The owner's UserGateway row is created only once, with rate and multiplier 1. An
                // existing row keeps its settings, including IsDefault, whatever the request says.
                if (!userGateways.Any(x => x.OwnerId == userId && x.GatewayId == gateway.Id))
                {
                    userGateways.Add(new UserGateway { GatewayId = gateway.Id, GatewayName = gateway.GatewayName, OwnerId = userId, IsDefault = gatewayConfig.IsDefault, Multiplier = 1, ExchangeRate = 1 });
                }
                var values = uow.Repository<UserGatewayConfig>();
                foreach (var variable in gatewayConfig.GatewayConfVariables ?? new List<GatewayConfigVariableDto>())
                {
                    // The old value is deleted before the new one is added, so repeating the call
                    // replaces a value instead of piling up duplicates. A null variable list
                    // writes no values but still creates the UserGateway row.
                    values.Where(x => x.OwnerId == userId && x.GatewayConfigVariableId == variable.GatewayConfigVariableId).Delete();
                    values.Add(new UserGatewayConfig { OwnerId = userId, GatewayConfigVariableId = variable.GatewayConfigVariableId, VariableValue = variable.VariableValue });
                }
                scope.Complete();
            }
            return GetGatewayConfigVariables(gatewayConfig.GatewayId, userId);
        }

        public GatewayDto GetGatewaySettings(int gatewayId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var gateway = uow.Repository<Gateway>().Get(gatewayId);
                // Variables are read only when the gateway exists. A soft-deleted gateway still
                // gets 404 below.
                var variables = gateway == null ? null : uow.Repository<GatewayConfigVariable>().Where(x => x.GatewayId == gatewayId).OrderBy(x => x.Id).ToList();
                scope.Complete();
                return gateway == null || gateway.IsDeleted ? new GatewayDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "gateway not found" } : ToDto(gateway, variables);
            }
        }

        public GatewayDto AddGatewaySettings(GatewayDto gatewayDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // OwnerId is set only on creation; Copy never touches it, so edits keep the
                // original owner.
                var gateway = new Gateway { OwnerId = gatewayDto.OwnerId };
                Copy(gatewayDto, gateway);
                uow.Repository<Gateway>().Add(gateway);
                // The variables are added with the Id the gateway entity holds after its Add,
                // within the same scope.
                SaveVariables(uow, gateway.Id, gatewayDto.GatewayConfVariables);
                scope.Complete();
                gatewayDto.GatewayId = gateway.Id;
            }
            return GetGatewaySettings(gatewayDto.GatewayId);
        }

        public GatewayDto EditGatewaySettings(GatewayDto gatewayDto)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var gateway = uow.Repository<Gateway>().Get(gatewayDto.GatewayId);
                if (gateway == null || gateway.IsDeleted)
                {
                    return new GatewayDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "gateway not found" };
                }
                // Only the fields Copy handles change. Variables sent with the DTO are ignored
                // here and are saved through AddGatewayConfigVariables.
                Copy(gatewayDto, gateway);
                uow.Repository<Gateway>().Update(gateway);
                scope.Complete();
            }
            return GetGatewaySettings(gatewayDto.GatewayId);
        }

        /// <summary>Adds the variables (with no id) to the gateway and renames those that have one.</summary>
        public GatewayConfigVariablesDto AddGatewayConfigVariables(GatewayConfigVariablesDto gatewayConf)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // Only existence is checked here, so a soft-deleted gateway still accepts
                // variables.
                if (uow.Repository<Gateway>().Get(gatewayConf.GatewayId) == null)
                {
                    return new GatewayConfigVariablesDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "gateway not found" };
                }
                SaveVariables(uow, gatewayConf.GatewayId, gatewayConf.GatewayConfVariables);
                scope.Complete();
            }
            // The re-read uses the request's OwnerId, so the returned values are that owner's.
            return GetGatewayConfigVariables(gatewayConf.GatewayId, gatewayConf.OwnerId);
        }

        public GatewayCurrencySettingDto AddUpdateUserGatewayCurrencySetting(GatewayCurrencySettingDto gatewayCurrencySetting, int gatewayId, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // One set-based UPDATE runs through LinqToDB and returns the number of rows it
                // changed. No row is inserted, so an owner who has not taken the gateway changes 0
                // rows. The owner's other gateways keep their IsDefault flag.
                var updated = new UnitOfWork().Repository<UserGateway>().Where(x => x.OwnerId == userId && x.GatewayId == gatewayId)
                    .Set(x => x.GatewayCurrencyId, gatewayCurrencySetting.GatewayCurrencyId).Set(x => x.ExchangeRate, gatewayCurrencySetting.ExchangeRate)
                    .Set(x => x.Multiplier, gatewayCurrencySetting.Multiplier).Set(x => x.IsDefault, gatewayCurrencySetting.IsDefault).Update();
                scope.Complete();
                gatewayCurrencySetting.GatewayId = gatewayId;
                gatewayCurrencySetting.UserId = userId;
                // Zero rows changed is reported as 404, although the scope was still completed.
                gatewayCurrencySetting.Code = updated > 0 ? Ok : ((int)HttpStatusCode.NotFound).ToString();
                gatewayCurrencySetting.Success = updated > 0;
                gatewayCurrencySetting.Message = updated > 0 ? "gateway currency saved" : "the user does not take the gateway";
                return gatewayCurrencySetting;
            }
        }

        /// <summary>A gateway that owners take is kept; otherwise it is marked deleted.</summary>
        public StatusDto DeleteGateway(int apiUserId, int gatewayId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                // While any owner takes the gateway, the delete is refused with 409 and nothing
                // changes.
                if (uow.Repository<UserGateway>().Any(x => x.GatewayId == gatewayId))
                {
                    return new StatusDto { Code = ((int)HttpStatusCode.Conflict).ToString(), Message = "owners take payments through the gateway" };
                }
                // This is a soft delete. Only a not-yet-deleted row matches, so deleting twice
                // gives 404 the second time.
                var deleted = uow.Repository<Gateway>().Where(x => x.Id == gatewayId && !x.IsDeleted).Set(x => x.IsDeleted, true).Update();
                scope.Complete();
                return deleted > 0 ? new StatusDto { Code = Ok, Success = true, Message = "gateway deleted" }
                    : new StatusDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "gateway not found" };
            }
        }

        public GatewayTransactionDto GetGatewayTransactionDetails(string transactionKey)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // The first row with the key is used. Description and RequestXML are both filled
                // from the stored Request.
                var transaction = new UnitOfWork().Repository<GatewayTransactions>().Where(x => x.TransactionKey == transactionKey).FirstOrDefault();
                scope.Complete();
                return transaction == null ? new GatewayTransactionDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "transaction not found" }
                    : new GatewayTransactionDto
                    {
                        GatewayTransactionId = transaction.Id,
                        UserId = transaction.UserId,
                        AmountToPay = transaction.Amount,
                        Description = transaction.Request,
                        TransactionKey = transaction.TransactionKey,
                        RequestXML = transaction.Request,
                        ResponseXML = transaction.Response,
                        GatewayName = transaction.GatewayName,
                        Status = transaction.Status,
                        DateAdded = transaction.DateAdded,
                        Code = Ok,
                        Success = true
                    };
            }
        }

        /// <summary>
        /// This is "200", the success code used in every result.
        /// </summary>
        private static string Ok => ((int)HttpStatusCode.OK).ToString();

        private static void Copy(GatewayDto dto, Gateway gateway)
        {
            gateway.GatewayName = dto.GatewayName;
            // DisplayName falls back to GatewayName only when it is null; an empty string is
            // stored as is.
            gateway.DisplayName = dto.DisplayName ?? dto.GatewayName;
            gateway.Description = dto.Description;
            gateway.IsActive = dto.IsActive;
        }

        private static void SaveVariables(UnitOfWork uow, int gatewayId, IEnumerable<GatewayConfigVariableDto> variables)
        {
            var repository = uow.Repository<GatewayConfigVariable>();
            foreach (var variable in variables ?? Enumerable.Empty<GatewayConfigVariableDto>())
            {
                // An id above 0 loads that row, whatever gateway it belongs to, and an unknown id
                // is skipped silently. An id of 0 or less makes a new row for gatewayId.
                var row = variable.GatewayConfigVariableId > 0 ? repository.Get(variable.GatewayConfigVariableId) : new GatewayConfigVariable { GatewayId = gatewayId };
                if (row == null)
                    continue;
                row.VariableName = variable.VariableName;
                row.VariableDescription = variable.VariableDescription;
                row.IsFixed = variable.IsFixed;
                row.IsPost = variable.IsPost;
                row.HelpText = variable.HelpText;
                // A new row still has Id 0, so it is added; a loaded row is updated.
                if (row.Id > 0)
                    repository.Update(row);
                else
                    repository.Add(row);
            }
        }

        private static GatewayDto ToDto(Gateway gateway, List<GatewayConfigVariable> variables)
        {
            return new GatewayDto
            {
                GatewayId = gateway.Id,
                GatewayName = gateway.GatewayName,
                DisplayName = gateway.DisplayName,
                Description = gateway.Description,
                IsActive = gateway.IsActive,
                OwnerId = gateway.OwnerId,
                GatewayConfVariables = (variables ?? new List<GatewayConfigVariable>()).Select(v => ToDto(v, null)).ToList(),
                Code = Ok,
                Success = true
            };
        }

        private static GatewayConfigVariableDto ToDto(GatewayConfigVariable variable, string value)
        {
            // value is the owner's stored value, or null when no owner value applies.
            return new GatewayConfigVariableDto
            {
                GatewayConfigVariableId = variable.Id,
                VariableName = variable.VariableName,
                VariableDescription = variable.VariableDescription,
                IsFixed = variable.IsFixed,
                IsPost = variable.IsPost,
                HelpText = variable.HelpText,
                VariableValue = value
            };
        }
    }
}
