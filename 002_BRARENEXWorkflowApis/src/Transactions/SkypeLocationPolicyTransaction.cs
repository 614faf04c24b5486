/*
 * Provisions Skype location policies for a customer and records them in the database. Add and
 * update first validate, then gather the server roles for the policy's location. They filter those
 * roles through the customer's Skype server settings and a pool lookup, and merge every error
 * found along the way into one result. Only customers in production provisioning mode have the
 * policy pushed to each server role; other customers just get the database record. Listing and
 * removal talk to a single server role directly through SkypeServerCommunication and are timed by
 * LoggingHelper.
 */
using System.Collections.Generic;
using System.ServiceModel;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Enums;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Provisioning.Endpoints;
using System.Linq;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class SkypeLocationPolicyTransaction : TransactionBase, ISkypeLocationPolicyTransaction
    {
        /// <summary>
        /// Endpoint set reaching the Skype servers; add, update, list and remove all dereference
        /// it, so it has to be assigned before they run.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        #region AddLocationPolicy
        public StatusDto AddLocationPolicy(LocationPolicyDto dto)
        {
            return _addLocationPolicy(dto);
        }

        private StatusDto _addLocationPolicy(LocationPolicyDto dto)
        {
            // The whole add runs inside the base Transaction helper, which also receives dto.
            return Transaction(() =>
            {
                // Errors starts empty, so the final Any check reports success when no step added a
                // problem.
                var result = new StatusDto { Errors = new List<string>() };
                var customer = CustomerTransaction.GetCustomer(dto.UserId);
                _validateAddLocationPolicy(dto, customer);
                // Each step below returns a collection carrying its own Errors; those are copied
                // into result rather than stopping the add, so later steps still run.
                var foundServers = _getServerRolesByLocationId(dto.LocationId);
                foreach (var error in foundServers.Errors)
                { result.Errors.Add(error); }
                // Only the servers found for the location are passed on, by their ServerId.
                var foundSkypeServerSettings = GetCustomerSkypeServers(dto.UserId,foundServers.Select(s => s.ServerId).ToList());
                foreach (var error in foundSkypeServerSettings.Errors)
                { result.Errors.Add(error); }
                var serverRoles = _getServerRolesFromPool(dto.UserId, foundServers, foundSkypeServerSettings);
                foreach (var error in serverRoles.Errors)
                { result.Errors.Add(error); }

                // Non-production customers skip the server calls entirely, so only the database
                // record below is created.
                if (customer.ProvisioningMode == (int)ProvisioningModes.Production)
                {
                    foreach (var serverRole in serverRoles)
                    {
                        // Logs start and stop messages around the endpoint call, then the call's
                        // outcome, all keyed by dto and the server id.
                        LoggingHelper.LogActivity(dto,serverRole.ServerId, () => LoggingMessages.ServerStartSkypeLocationPolicyProvisioning,LoggingMessages.ServerStopSkypeLocationPolicyProvisioning);
                        var serverRoleResult = Endpoints.SkypeLocationPolicyPolicy.AddLocationPolicy(serverRole, dto.Name);
                        LoggingHelper.LogActivity(dto ,serverRole.ServerId , () => LoggingMessages.SkypeLocationPolicyProvisioningResultMessage(serverRoleResult),()=>LoggingMessages.ServerStopSkypeLocationPolicyProvisioning);
                        // Tracks whether this server role was already marked Assigned, so that on
                        // success it is set exactly once.
                        var isStatusSet = false;
                        // A failing server adds its errors and gets no settings or status changes;
                        // the loop moves on to the next server.
                        if (serverRoleResult.Errors.Any())
                        {
                            result.Errors.AddRange(serverRoleResult.Errors);
                        }
                        else
                        {
                            var foundCustomerSkypeServerSettings = HasCustomerSkypeServerSettings(dto.UserId, serverRole.ServerId);
                            // There is no settings row yet for this user and server, so one is
                            // created and the role is marked Assigned right away.
                            if (!foundCustomerSkypeServerSettings.HasValue)
                            {
                                CreateSkypeServerSettings(dto.UserId, serverRole.ServerId);
                                ServerRoleTransaction.SetServerRoleStatus(dto.UserId, serverRole.ServerRoleId,
                                    ProvisioningStatus.Assigned);
                                isStatusSet = true;
                            }
                            // The flag is read again after a possible create. For example, a row
                            // created just now is read back, and only if it holds true is the
                            // policy status set; null or false skip that step.
                            foundCustomerSkypeServerSettings = HasCustomerSkypeServerSettings(dto.UserId, serverRole.ServerId);
                            if (foundCustomerSkypeServerSettings.HasValue && foundCustomerSkypeServerSettings == true)
                            {
                                SetSkypeServerPolicyStatus(dto.UserId,serverRole.ServerId,true);
                            }
                            // Covers servers that already had a settings row, which reach this
                            // point without their role being marked.
                            if (!isStatusSet)
                            {
                                ServerRoleTransaction.SetServerRoleStatus(dto.UserId, serverRole.ServerRoleId,
                                    ProvisioningStatus.Assigned);
                                isStatusSet = true;
                                
                            }
                        }
                    }
                }
                // The policy row is written whether or not any server failed; Succeeded then shows
                // whether any error was collected at any step.
                DatabaseContext.ServiceLocationPolicyRepository.CreateServiceLocationPolicy(dto.UserId, dto.Name, dto.LocationId);
                result.Succeeded = !result.Errors.Any();

                return result;
            }, dto);
        }
        #endregion

        #region UpdateLocationPolicy
        public StatusDto UpdateLocationPolicy(LocationPolicyDto dto)
        {
            return _updateLocationPolicy(dto);
        }
        private StatusDto _updateLocationPolicy(LocationPolicyDto dto)
        {
            // Gathers servers and errors the same way as the add, and also uses the add
            // validation.
            return Transaction(() =>
            {
                var result = new StatusDto { Errors = new List<string>() };
                var customer = CustomerTransaction.GetCustomer(dto.UserId);
                _validateAddLocationPolicy(dto, customer);
                var foundServers = _getServerRolesByLocationId(dto.LocationId);
                foreach (var error in foundServers.Errors)
                { result.Errors.Add(error); }
                var foundSkypeServerSettings = GetCustomerSkypeServers(dto.UserId, foundServers.Select(s => s.ServerId).ToList());
                foreach (var error in foundSkypeServerSettings.Errors)
                { result.Errors.Add(error); }
                var serverRoles = _getServerRolesFromPool(dto.UserId, foundServers, foundSkypeServerSettings);
                foreach (var error in serverRoles.Errors)
                { result.Errors.Add(error); }

                if (customer.ProvisioningMode == (int)ProvisioningModes.Production)
                {
                    // Unlike the add, each server gets only the endpoint call, with no logging,
                    // settings rows or role status changes.
                    foreach (var serverRole in serverRoles)
                    {
                        var serverRoleResult = Endpoints.SkypeLocationPolicyPolicy.AddLocationPolicy(serverRole, dto.Name);
                        if (serverRoleResult.Errors.Any())
                        {
                            result.Errors.AddRange(serverRoleResult.Errors);
                        }
                    }
                }
                // Updates the stored policy by its ServiceLocationPolicyId, changing only its
                // location; the name is not passed.
                DatabaseContext.ServiceLocationPolicyRepository.UpdateServiceLocationPolicy(dto.UserId, dto.ServiceLocationPolicyId, dto.LocationId);
                result.Succeeded = !result.Errors.Any();
                return result;
            }, dto);
        }
        #endregion

        #region ListLocationPolicies
        public LocationPolicyListDto ListLocationPolicies(int serverRoleId)
        {
            // Wraps the listing in LoggingHelper's timing.
            return LoggingHelper.GetExecutionTime(() => _listLocationPolicies(serverRoleId));
        }

        private LocationPolicyListDto _listLocationPolicies(int serverRoleId)
        {
            var output = new LocationPolicyListDto();
            // Queries one server role for all its location policies, maps the returned Policies
            // into LocationPolicyDto items on output, and hands output to Read.
            return SkypeServerCommunication.Read(output, () => output.LocationPolicy = AutoMapper.Mapper.Map<List<LocationPolicyDto>>(SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetAllLocationPolicies(settings)).Policies));
        }

        #endregion

        #region RemoveLocationPolicy

        public StatusDto RemoveLocationPolicy(int serverRoleId, string policyName)
        {
            return LoggingHelper.GetExecutionTime(() => _removeLocationPolicy(serverRoleId, policyName));
        }

        private StatusDto _removeLocationPolicy(int serverRoleId, string policyName)
        {
            // Removes the named policy from the one server role given; the database record is not
            // touched here.
            return SkypeServerCommunication.Run(Endpoints, serverRoleId, (skype, settings) => skype.RemoveLocationPolicy(settings, policyName));
        }

        #endregion

        #region Static Operators

        /// <summary>
        /// Builds the server settings DTO from a Skype server role by copying its PSTN intervals
        /// and duration masks, network retry limits and transaction limits through the shared
        /// helper.
        /// </summary>
        public static SkypeServerSettingsPDto SkypeServerSettingsPDto(SkypeServerRole serverDetails)
        {
            return Helper.GetSkypeServerSettingsPDto(
                pSTNEquipmentInterval: serverDetails.PSTNEquipmentInterval,
                pSTNPeerInterval: serverDetails.PSTNPeerInterval,
                pSTNPhoneInterval: serverDetails.PSTNPhoneInterval,
                pSTNEquipmentAdditionalDurationMask: serverDetails.PSTNEquipmentAdditionalDurationMask,
                pSTNPhoneAdditionalDurationMask: serverDetails.PSTNPhoneAdditionalDurationMask,
                pSTNPeerAdditionalDurationMask: serverDetails.PSTNPeerAdditionalDurationMask,
                networkRetryAmount: serverDetails.NetworkRetryAmount,
                networkRetryTimeout: serverDetails.NetworkRetryTimeout,
                networkTransferRetryAmount: serverDetails.NetworkTransferRetryAmount,
                networkTransferRetryTimeout: serverDetails.NetworkTransferRetryTimeout,
                transactionMaxLoop: serverDetails.TransactionMaxLoop,
                transactionMaxTries: serverDetails.TransactionMaxTries,
                transactionResponseTimeout: serverDetails.TransactionResponseTimeout);
        }

        #endregion
    }
}
