/*
 * Exposes HTTP actions under the office365 prefix that create and list Exchange migration
 * endpoints, create, list, start, complete and remove migration batches, and list or remove users
 * in a batch. Every action follows one pattern. Three base-controller checks run on the caller's
 * OrgID. The on-premises organization is then looked up from OrganizationID and ServerRoleId, and
 * an owner-based permission expression is tested. That organization's Id must also equal OrgID
 * before the migration transaction is called with decrypted stored credentials. Start and complete
 * also write or update a staging mailbox record once the server call succeeds.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Constants;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Dto;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using BRARENEX.Common;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// ValidateRights is declared on the class, so it applies to every action below. RoutePrefix
    /// makes each route relative to office365, so migration-batch/start is served at
    /// office365/migration-batch/start.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("office365")]
    public class ExchangeHybridMigrationController : BaseController
    {
        /// <summary>
        /// Collaborators are injected once through the constructor and, being readonly, cannot be
        /// reassigned afterwards; the controller declares no other fields.
        /// </summary>
        private readonly IExchangeHybridMigrationTransaction exchangeHybridMigrationTransaction;
        private readonly IUserPermissionsTransaction userPermTransaction;
        private readonly IOrganizationTransaction organizationTransaction;
        private readonly IExgMailboxTransaction exgMailboxTransaction;

        /// <summary>
        /// The parameter order (organization before user permissions) differs from the field order.
        /// The assignments pair fields with parameters by name, so any reordering must keep those
        /// names matched.
        /// </summary>
        public ExchangeHybridMigrationController(IExchangeHybridMigrationTransaction exchangeHybridMigrationTransaction,
                                                IOrganizationTransaction organizationTransaction,
                                                IUserPermissionsTransaction userPermTransaction,
                                                IExgMailboxTransaction exgMailboxTransaction)
        {
            this.exchangeHybridMigrationTransaction = exchangeHybridMigrationTransaction;
            this.userPermTransaction = userPermTransaction;
            this.organizationTransaction = organizationTransaction;
            this.exgMailboxTransaction = exgMailboxTransaction;
        }

        /// <summary>
        /// The audit entry identifies the request by the value at input.EndpointName.
        /// </summary>
        [Audit("ExchangeHybridMigration", "CreateMigrationEndpoint", "", "input.EndpointName")]
        [Route("migration-endpoint")]
        [HttpPost, ValidateModel]
        public HttpResponseMessage CreateMigrationEndpoint(ExchangeMigrationEndpointDto input)
        {
            // Because && short-circuits, ValidateOFS and ValidateAPI run only when the admin check
            // passes. If any of the three returns false, the action falls through to the
            // InvalidPrivilegesResponse at its end.
            if (ValidateCompanyAdminOrGlobalAdmin(input.OrgID) && ValidateOFS(input.OrgID) && ValidateAPI())
            {
                ExchangeMigrationEndpointOpsDto ret = new ExchangeMigrationEndpointOpsDto();
                // The lookup result is dereferenced directly for its Id, so the OrganizationID and
                // ServerRoleId pair must resolve to an organization.
                var onPremisesOrgId = organizationTransaction.GetOrganizationByOFSId(input.OrganizationID, input.ServerRoleId).Id;
                

                // This action reads the auto-discover settings record for its MachineName and
                // Service fields. The other actions use the AutoDiscover fields of the
                // organization record instead.
                var onPremisesOrgDetails = organizationTransaction.GetOrgAutoDiscoverSettings(onPremisesOrgId);
                // The DistributorAccountId of the caller's own organization serves as the owner. A
                // null value makes the last clause of the test below depend only on the
                // organization match.
                var ownerId = organizationTransaction.GetOrganizationById((int)input.OrgID).DistributorAccountId;
                // && binds tighter than ||, so this evaluates as (not a conditional user AND no
                // UserId) OR (UserId given AND the self-service check passes) OR (orgs match AND
                // no owner). Example: UserId null, ValidateAPIConditionalUser true, owner null,
                // on-premises Id equals OrgID. The first clause is false, the second is false and
                // the third is true, so access is granted.
                if ((ValidateAPIConditionalUser(ownerId) == false) &&
                    (input.UserId == null) ||
                    (input.UserId != null && ValidateSelfServiceOrganizationApi(input.OrgID, input.UserId)) ||
                    (onPremisesOrgId == input.OrgID && ownerId == null))
                {
                    // The first two clauses never compare organizations, so this test enforces the
                    // match on every path. For example, OrgID 12 with on-premises Id 15 is
                    // rejected even when a user clause passed.
                    if (onPremisesOrgId != input.OrgID)
                    {
                        return InvalidPrivilegesResponse;
                    }
                    var exchangeOrgUrl = onPremisesOrgDetails.MachineName;
                    var userName = onPremisesOrgDetails.ServiceUserName;
                    // The stored service password is decrypted just before the call and passed in
                    // decrypted form to the transaction.
                    var password = EncryptionHelper.Decrypt(onPremisesOrgDetails.ServicePassword);
                    var userDomain = onPremisesOrgDetails.ServiceDomainName;
                    var localDomain = onPremisesOrgDetails.LocalDomain;

                    // The transaction result replaces ret, so the instance created earlier is
                    // never read on this path. The null argument is passed positionally.
                    ret = exchangeHybridMigrationTransaction.CreateMigrationEndpoint(input, exchangeOrgUrl, null, userName, password, userDomain, localDomain);
                }
                else
                {
                    return InvalidPrivilegesResponse;
                }

                // On success, the transaction's message is overwritten with a creation text naming
                // input.EndpointName. Otherwise, the transaction's own message is returned in a
                // validation response.
                if (ret.Succeeded == true)
                {
                    ret.Message = string.Format(TransactionMessages.CreatedSuccessfully, "Exchange migration endpoint", input.EndpointName);
                    return SuccessResponse(ret);
                }

                return ApiValidationResponse(ret.Message);
            }
            return InvalidPrivilegesResponse;
        }

        [Route("migration-endpoint")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetAllMigrationEndpoints([FromUri] ExchangeMigrationEndpointSearchDto searchDto)
        {
            // These are the same three gate checks as in the create action, applied to
            // searchDto.OrgID.
            if (ValidateCompanyAdminOrGlobalAdmin(searchDto.OrgID) && ValidateOFS(searchDto.OrgID) && ValidateAPI())
            {
                ExchangeMigrationEndpointOpsDto ret = new ExchangeMigrationEndpointOpsDto();
           

                // The whole organization record is kept here, because its AutoDiscover URL,
                // username, password and domain are all read below.
                var onPremisesOrg = organizationTransaction.GetOrganizationByOFSId(searchDto.OrganizationID, searchDto.ServerRoleId);
                var ownerId = organizationTransaction.GetOrganizationById((int)searchDto.OrgID).DistributorAccountId;
                // Here the last clause is only ownerId == null, with no organization comparison.
                // The Id check that follows is therefore what rejects a caller whose OrgID differs
                // from the on-premises organization.
                if ((ValidateAPIConditionalUser(ownerId) == false) &&
                    (searchDto.UserId == null) ||
                    (searchDto.UserId != null && ValidateSelfServiceOrganizationApi(searchDto.OrgID, searchDto.UserId)) ||
                    (ownerId == null))
                {
                    if (onPremisesOrg.Id != searchDto.OrgID)
                    {
                        return InvalidPrivilegesResponse;
                    }
                    // Credentials come from the organization's AutoDiscover fields, and the
                    // password is decrypted inline. The returned list's Count is read next, so the
                    // list must not be null.
                    ret.MigrationEndpoints = exchangeHybridMigrationTransaction.GetAllMigrationEndpoints(onPremisesOrg.AutoDiscoverUrl, null, onPremisesOrg.AutoDiscoverUsername,
                                            EncryptionHelper.Decrypt(onPremisesOrg.AutoDiscoverPassword), onPremisesOrg.AutoDiscoverDomain);
                    // The message carries the number found. For example, three endpoints format
                    // TransactionMessages.GetOne with 3.
                    ret.Message = string.Format(TransactionMessages.GetOne, ret.MigrationEndpoints.Count, "Exchange migration endpoints.");
                    ret.Succeeded = true;
                }
                else
                {
                    return InvalidPrivilegesResponse;
                }

                // Succeeded is set to true just above on the only path that reaches this test, so
                // the list is returned whenever control gets here.
                if (ret.Succeeded == true)
                {
                    return SuccessResponse(ret);
                }

                return ApiValidationResponse(ret.Message);
            }

            return InvalidPrivilegesResponse;
        }

        [Audit("ExchangeHybridMigration", "CreateMigrationEndpoint", "", "input.EndpointName")]
        [Route("migration-batch")]
        [ValidateModel]
        [HttpPost]
        public HttpResponseMessage CreateMigrationBatch(NewMigrationBatchDto input)
        {
            if (ValidateCompanyAdminOrGlobalAdmin(input.OrgID) && ValidateOFS(input.OrgID) && ValidateAPI())
            {
                ExchangeMigrationBatchOpsDto ret = new ExchangeMigrationBatchOpsDto();


                // The first lookup resolves only the on-premises Id. The second loads that
                // organization's full record so that its AutoDiscover fields can be read.
                var onPremisesOrgId = organizationTransaction.GetOrganizationByOFSId(input.OrganizationID, input.ServerRoleId).Id;
                var onPremisesOrgDetails = organizationTransaction.GetOrganizationById(onPremisesOrgId);
                var ownerId = organizationTransaction.GetOrganizationById((int)input.OrgID).DistributorAccountId;
                // Same grouping as in the endpoint action: the third clause again requires both
                // the organization match and a null owner.
                if ((ValidateAPIConditionalUser(ownerId) == false) &&
                    (input.UserId == null) ||
                    (input.UserId != null && ValidateSelfServiceOrganizationApi(input.OrgID, input.UserId)) ||
                    (onPremisesOrgId == input.OrgID && ownerId == null))
                {
                    if (onPremisesOrgId != input.OrgID)
                    {
                        return InvalidPrivilegesResponse;
                    }
                    // Two positional nulls precede the credentials. The AutoDiscover password is
                    // decrypted here, and the batch details travel inside input.
                    ret = exchangeHybridMigrationTransaction.CreateMigrationBatch(input, onPremisesOrgDetails.AutoDiscoverUrl, null, null, onPremisesOrgDetails.AutoDiscoverUsername,
                            EncryptionHelper.Decrypt(onPremisesOrgDetails.AutoDiscoverPassword), onPremisesOrgDetails.AutoDiscoverDomain);
                }
                else
                {
                    return InvalidPrivilegesResponse;
                }

                if (ret.Succeeded == true)
                {
                    // The success message names the batch by input.Name.
                    ret.Message = string.Format(TransactionMessages.CreatedSuccessfully, "Exchange migration batch", input.Name);
                    return SuccessResponse(ret);
                }

                return ApiValidationResponse(ret.Message);
            }
            return InvalidPrivilegesResponse;
        }

        [Route("migration-batch")]
        [HttpGet]
        public HttpResponseMessage GetMigrationBatches([FromUri] MigrationBatchOpsDto input)
        {
            // No ValidateModel filter is declared on this action, so input is bound from the query
            // string without that filter running.
            if (ValidateCompanyAdminOrGlobalAdmin(input.OrgID) && ValidateOFS(input.OrgID) && ValidateAPI())
            {
                ExchangeMigrationBatchOpsDto ret = new ExchangeMigrationBatchOpsDto();
               

                var onPremisesOrg = organizationTransaction.GetOrganizationByOFSId(input.OrganizationID, input.ServerRoleId);
                var ownerId = organizationTransaction.GetOrganizationById((int)input.OrgID).DistributorAccountId;
                if ((ValidateAPIConditionalUser(ownerId) == false) &&
                    (input.UserId == null) ||
                    (input.UserId != null && ValidateSelfServiceOrganizationApi(input.OrgID, input.UserId)) ||
                    (ownerId == null))
                {
                    if (onPremisesOrg.Id != input.OrgID)
                    {
                        return InvalidPrivilegesResponse;
                    }
                    // The batch list uses the same decrypted AutoDiscover credentials. Its Count
                    // feeds the message, so a null list cannot be handled here.
                    ret.MigrationBatches = exchangeHybridMigrationTransaction.GetMigrationBatches(onPremisesOrg.AutoDiscoverUrl, null, onPremisesOrg.AutoDiscoverUsername,
                                            EncryptionHelper.Decrypt(onPremisesOrg.AutoDiscoverPassword), onPremisesOrg.AutoDiscoverDomain);
                    ret.Message = string.Format(TransactionMessages.GetOne, ret.MigrationBatches.Count, "Exchange migration batches.");
                    // Setting Succeeded here means the success branch below is taken whenever the
                    // permission test passed.
                    ret.Succeeded = true;
                }
                else
                {
                    return InvalidPrivilegesResponse;
                }

                if (ret.Succeeded == true)
                {
                    return SuccessResponse(ret);
                }
                return ApiValidationResponse(ret.Message);
            }
            return InvalidPrivilegesResponse;
        }

        [Route("migration-batch/start")]
        [ValidateModel]
        [Audit("ExchangeHybridMigration", "StartMigrationBatch", "", "input.Name")]
        [HttpPut]
        public HttpResponseMessage StartMigrationBatch(MigrationBatchOpsDto input)
        {
            // The gate is the same as in the other actions. Only the server-side start and the
            // staging write that follows differ.
            if (ValidateCompanyAdminOrGlobalAdmin(input.OrgID) && ValidateOFS(input.OrgID) && ValidateAPI())
            {
                ExchangeMigrationBatchOpsDto ret = new ExchangeMigrationBatchOpsDto();


                var onPremisesOrg = organizationTransaction.GetOrganizationByOFSId(input.OrganizationID, input.ServerRoleId);
                var ownerId = organizationTransaction.GetOrganizationById((int)input.OrgID).DistributorAccountId;
                if ((ValidateAPIConditionalUser(ownerId) == false) &&
                    (input.UserId == null) ||
                    (input.UserId != null && ValidateSelfServiceOrganizationApi(input.OrgID, input.UserId)) ||
                    (ownerId == null))
                {
                    if (onPremisesOrg.Id != input.OrgID)
                    {
                        return InvalidPrivilegesResponse;
                    }
                    // The batch is started on the on-premises server by input.Name, not by
                    // BatchId.
                    ret = exchangeHybridMigrationTransaction.StartMigrationBatch(onPremisesOrg.AutoDiscoverUrl, input.Name, null, onPremisesOrg.AutoDiscoverUsername,
                                        EncryptionHelper.Decrypt(onPremisesOrg.AutoDiscoverPassword), onPremisesOrg.AutoDiscoverDomain);
                }
                else
                {
                    return InvalidPrivilegesResponse;
                }

                // The staging mailbox table is only touched after the server-side start succeeds.
                // A failed start skips to the validation response at the bottom, carrying the
                // transaction's message.
                if (ret.Succeeded == true)
                {
                    // The request's count is raised by one before it is stored. For example,
                    // TotalUsersInBatch 4 becomes 5, both in an updated record and in a newly
                    // mapped one.
                    input.TotalUsersInBatch++;
                    // CurrentUser is read once and reused for both lookups and for the owner
                    // fields of a new record.
                    var currentUser = CurrentUser;
                    // The caller's email within input.OrganizationID is found first. It then keys
                    // the search for an existing staging mailbox, and it becomes Source if a new
                    // record is created.
                    string userEmail = exgMailboxTransaction.GetUserEmailByOrgandUserName(currentUser, input.OrganizationID, false);
                    var existingMailbox = exgMailboxTransaction.GetExgMailboxbyOrgandUserName(currentUser, input.OrganizationID, userEmail);
                    // An existing record is updated in place. Otherwise, a new record is built
                    // from the request.
                    if (existingMailbox != null)
                    {
                        // A null or empty description keeps the old notes, and any other text
                        // replaces them. The scheduled time and batch size are overwritten
                        // unconditionally.
                        existingMailbox.Notes = string.IsNullOrEmpty(input.BatchDescription) ? existingMailbox.Notes : input.BatchDescription;
                        existingMailbox.ExgScheduledTime = input.ExchangeScheduledDate;
                        existingMailbox.TotalUsersinBatch = input.TotalUsersInBatch;

                        exgMailboxTransaction.UpdateExgMailBox(existingMailbox);
                        // The record is saved above; ret still carries the Succeeded value from the
                        // start call, so the check below passes.
                        ret.IsCreated = false;
                        // The updated record's Id is reported, so the response carries the same
                        // field as it does after an insert.
                        ret.ExgMailboxId = existingMailbox.Id;
                        ret.Message = string.Format(TransactionMessages.UpdatedSuccessfully, "Migration Batch status changed to start in DB with id", input.BatchId);

                    }

                    else
                    {
                        ExchangeMailboxStagingDto exgMailboxStagingData = new ExchangeMailboxStagingDto();
                        // The AutoMapper result replaces the instance constructed on the previous
                        // line, so only the mapped object is filled in and stored.
                        exgMailboxStagingData = Mapper.Map<MigrationBatchOpsDto, ExchangeMailboxStagingDto>(input);
                        exgMailboxStagingData.OwnerId = currentUser.GlobalUserUserId;
                        // User gets BaseUserId only when UserProfileId is positive; otherwise it
                        // is 0.
                        exgMailboxStagingData.User = currentUser.UserProfileId > 0 ? currentUser.BaseUserId : 0;
                        exgMailboxStagingData.Source = userEmail;
                        // The mailbox server records are looked up for the Exchange role type and
                        // the request's ServerRoleId. Their MailboxSkus Id becomes the record's
                        // MailboxServerRolesId.
                        var mailboxServerRole = organizationTransaction.GetMailboxServerRecords((int)OfsServerRoleTypes.Exchange, input.ServerRoleId);
                        exgMailboxStagingData.MailboxServerRolesId = mailboxServerRole.MailboxSkus.Id;

                        // ret is replaced by the insert result, so on this branch Succeeded
                        // reflects the database write, not the server start.
                        ret = exgMailboxTransaction.CreateExgMailBox(exgMailboxStagingData);
                        ret.Message = string.Format(TransactionMessages.CreatedSuccessfully, "Migration Batch in DB ", input.BatchId);

                    }



                    if (ret.Succeeded == true)
                    {
                        // Convert.ToInt32 turns the reported mailbox id into an int. The response
                        // body is the request object, enriched with that id and the
                        // MailboxMigrationBatch staging type, rather than ret.
                        input.ExgMailboxId = Convert.ToInt32(ret.ExgMailboxId);
                        input.ExgStagingTypeId = Convert.ToInt32(ExgStagingTypes.MailboxMigrationBatch);
                        return SuccessResponse(input);
                    }

                    // Reached only when CreateExgMailBox reports failure, because the update
                    // branch leaves the earlier Succeeded value in ret.
                    return ApiValidationResponse(ret.Message);
                }

                // Reached when the server-side start itself did not succeed.
                return ApiValidationResponse(ret.Message);
            }
            return InvalidPrivilegesResponse;
        }

        [Route("migration-batch/complete")]
        [ValidateModel]
        [Audit("ExchangeHybridMigration", "CompleteMigrationBatch", "", "input.Name")]
        [HttpPut]
        public HttpResponseMessage CompleteMigrationBatch(MigrationBatchOpsDto input)
        {
            if (ValidateCompanyAdminOrGlobalAdmin(input.OrgID) && ValidateOFS(input.OrgID) && ValidateAPI())
            {
                ExchangeMigrationBatchOpsDto ret = new ExchangeMigrationBatchOpsDto();
               // The batch is loaded by BatchId before any permission test. Its Identity names the
               // batch for the completion call, and the ?. operator passes null when no batch is
               // found.
               input.ValidatedBatch = exchangeHybridMigrationTransaction.GetMigrationBatchById(input.BatchId);


                var onPremisesOrg = organizationTransaction.GetOrganizationByOFSId(input.OrganizationID, input.ServerRoleId);
                var ownerId = organizationTransaction.GetOrganizationById((int)input.OrgID).DistributorAccountId;
                if ((ValidateAPIConditionalUser(ownerId) == false) &&
                    (input.UserId == null) ||
                    (input.UserId != null && ValidateSelfServiceOrganizationApi(input.OrgID, input.UserId)) ||
                    (ownerId == null))
                {
                    if (onPremisesOrg.Id != input.OrgID)
                    {
                        return InvalidPrivilegesResponse;
                    }
                    // The completion call receives the immediate flag, the scheduled completion
                    // time and the expiration hours together with the batch identity and the
                    // decrypted AutoDiscover credentials.
                    ret = exchangeHybridMigrationTransaction.CompleteMigrationBatch(onPremisesOrg.AutoDiscoverUrl, input.ValidatedBatch?.Identity, input.CompleteImmediate, input.CompleteDateTime, input.ExpirationHours, null,
                                        onPremisesOrg.AutoDiscoverUsername, EncryptionHelper.Decrypt(onPremisesOrg.AutoDiscoverPassword), onPremisesOrg.AutoDiscoverDomain);
                }
                else
                {
                    return InvalidPrivilegesResponse;
                }

                if (ret.Succeeded == true)
                {

                    // From here, the staging write follows the start action step for step: the
                    // count is raised by one, the email is found, and the record is then updated
                    // or inserted.
                    input.TotalUsersInBatch++;
                    var currentUser = CurrentUser;
                    string userEmail = exgMailboxTransaction.GetUserEmailByOrgandUserName(currentUser, input.OrganizationID, false);
                    var existingMailbox = exgMailboxTransaction.GetExgMailboxbyOrgandUserName(currentUser, input.OrganizationID, userEmail);
                    if (existingMailbox != null)
                    {
                        existingMailbox.Notes = string.IsNullOrEmpty(input.BatchDescription) ? existingMailbox.Notes : input.BatchDescription;
                        existingMailbox.ExgScheduledTime = input.ExchangeScheduledDate;
                        existingMailbox.TotalUsersinBatch = input.TotalUsersInBatch;
                        exgMailboxTransaction.UpdateExgMailBox(existingMailbox);
                        ret.IsCreated = false;
                        ret.ExgMailboxId = existingMailbox.Id;
                        // Only the message text differs from the start action, describing a change
                        // to complete.
                        ret.Message = string.Format(TransactionMessages.UpdatedSuccessfully, "Migration Batch status changed to complete in DB with id", input.BatchId);

                    }

                    else
                    {
                        ExchangeMailboxStagingDto exgMailboxStagingData = new ExchangeMailboxStagingDto();
                        exgMailboxStagingData = Mapper.Map<MigrationBatchOpsDto, ExchangeMailboxStagingDto>(input);
                        exgMailboxStagingData.OwnerId = currentUser.GlobalUserUserId;
                        exgMailboxStagingData.User = currentUser.UserProfileId > 0 ? currentUser.BaseUserId : 0;
                        exgMailboxStagingData.Source = userEmail;
                        var mailboxServerRole = organizationTransaction.GetMailboxServerRecords((int)OfsServerRoleTypes.Exchange, input.ServerRoleId);
                        exgMailboxStagingData.MailboxServerRolesId = mailboxServerRole.MailboxSkus.Id;

                        // As in the start action, ret now carries the insert result, so the check
                        // below tests the database write.
                        ret = exgMailboxTransaction.CreateExgMailBox(exgMailboxStagingData);
                        ret.Message = string.Format(TransactionMessages.CreatedSuccessfully, "Migration Batch in DB ", input.BatchId);

                    }

                    if (ret.Succeeded == true)
                    {

                        // The response is the request enriched with the mailbox id and staging
                        // type, as in the start action.
                        input.ExgMailboxId = Convert.ToInt32(ret.ExgMailboxId);
                        input.ExgStagingTypeId = Convert.ToInt32(ExgStagingTypes.MailboxMigrationBatch);
                        return SuccessResponse(input);
                    }

                    return ApiValidationResponse(ret.Message);
                }

                return ApiValidationResponse(ret.Message);
            }
            return InvalidPrivilegesResponse;
        }

        /// <summary>
        /// The audit value is read from the route parameter batchName, not from the body.
        /// </summary>
        [Audit("ExchangeHybridMigration", "RemoveMigrationBatch", "", "batchName")]
        [Route("migration-batch/{batchName}")]
        [ValidateModel]
        [HttpDelete]
        public HttpResponseMessage RemoveMigrationBatch(string batchName, [FromBody] MigrationBatchOpsDto input)
        {
            // Organization and user details come from the request body, while the batch to remove
            // is named in the route.
            if (ValidateCompanyAdminOrGlobalAdmin(input.OrgID) && ValidateOFS(input.OrgID) && ValidateAPI())
            {
                ExchangeMigrationBatchOpsDto ret = new ExchangeMigrationBatchOpsDto();


                var onPremisesOrg = organizationTransaction.GetOrganizationByOFSId(input.OrganizationID, input.ServerRoleId);
                var ownerId = organizationTransaction.GetOrganizationById((int)input.OrgID).DistributorAccountId;
                if ((ValidateAPIConditionalUser(ownerId) == false) &&
                    (input.UserId == null) ||
                    (input.UserId != null && ValidateSelfServiceOrganizationApi(input.OrgID, input.UserId)) ||
                    (ownerId == null))
                {

                    if (onPremisesOrg.Id != input.OrgID)
                    {
                        return InvalidPrivilegesResponse;
                    }
                    // The batch is removed by the route's batchName. input.Name is not used by
                    // this action.
                    ret = exchangeHybridMigrationTransaction.RemoveMigrationBatch(onPremisesOrg.AutoDiscoverUrl, batchName, null, onPremisesOrg.AutoDiscoverUsername,
                                        EncryptionHelper.Decrypt(onPremisesOrg.AutoDiscoverPassword), onPremisesOrg.AutoDiscoverDomain);
                }
                else
                {
                    return InvalidPrivilegesResponse;
                }

                if (ret.Succeeded == true)
                {
                    // The success message names the batch from the route value.
                    ret.Message = string.Format(TransactionMessages.RemovedSuccessfully, "Exchange migration batch", batchName);
                    return SuccessResponse(ret);
                }
                return ApiValidationResponse(ret.Message);
            }
            return InvalidPrivilegesResponse;
        }


        [Route("migration-batch/users")]
        [HttpGet]
        public HttpResponseMessage GetMigrationUsers([FromUri] MigrationBatchOpsDto input)
        {
            // As with the batch list, no ValidateModel filter is declared here, and input is bound
            // from the query string.
            if (ValidateCompanyAdminOrGlobalAdmin(input.OrgID) && ValidateOFS(input.OrgID) && ValidateAPI())
            {
                ExchangeMigrationBatchOpsDto ret = new ExchangeMigrationBatchOpsDto();


                var onPremisesOrg = organizationTransaction.GetOrganizationByOFSId(input.OrganizationID, input.ServerRoleId);
                var ownerId = organizationTransaction.GetOrganizationById((int)input.OrgID).DistributorAccountId;
                if ((ValidateAPIConditionalUser(ownerId) == false) &&
                    (input.UserId == null) ||
                    (input.UserId != null && ValidateSelfServiceOrganizationApi(input.OrgID, input.UserId)) ||
                    (ownerId == null))
                {
                    if (onPremisesOrg.Id != input.OrgID)
                    {
                        return InvalidPrivilegesResponse;
                    }
                    // Users are filtered by the batch name and input.MigrationStatus, which are
                    // both passed through to the transaction.
                    ret.MigrationUsers = exchangeHybridMigrationTransaction.GetMigrationBatchUsers(onPremisesOrg.AutoDiscoverUrl, input.Name, input.MigrationStatus, null, onPremisesOrg.AutoDiscoverUsername,
                                        EncryptionHelper.Decrypt(onPremisesOrg.AutoDiscoverPassword), onPremisesOrg.AutoDiscoverDomain);
                    // The user count feeds the message, so the returned list must not be null.
                    ret.Message = string.Format(TransactionMessages.GetOne, ret.MigrationUsers.Count, "Exchange migration users.");
                    ret.Succeeded = true;
                }
                else
                {
                    return InvalidPrivilegesResponse;
                }

                if (ret.Succeeded == true)
                {
                    return SuccessResponse(ret);
                }

                return ApiValidationResponse(ret.Message);

            }
            return InvalidPrivilegesResponse;

        }

        /// <summary>
        /// The audit value is read from the route parameter userName.
        /// </summary>
        [Audit("ExchangeHybridMigration", "RemoveMigrationBatchUser", "", "userName")]
        [Route("migration-batch/users/{userName}")]
        [ValidateModel]
        [HttpDelete]
        public HttpResponseMessage RemoveMigrationBatchUser(string userName, [FromBody]MigrationBatchUserDeletionDto input)
        {

            if (ValidateCompanyAdminOrGlobalAdmin(input.OrgID) && ValidateOFS(input.OrgID) && ValidateAPI())
            {
                ExchangeMigrationBatchOpsDto ret = new ExchangeMigrationBatchOpsDto();


                var onPremisesOrg = organizationTransaction.GetOrganizationByOFSId(input.OrganizationID, input.ServerRoleId);
                var ownerId = organizationTransaction.GetOrganizationById((int)input.OrgID).DistributorAccountId;
                // Like the create actions, the third clause combines the organization match with a
                // null owner.
                if ((ValidateAPIConditionalUser(ownerId) == false) &&
                    (input.UserId == null) ||
                    (input.UserId != null && ValidateSelfServiceOrganizationApi(input.OrgID, input.UserId)) ||
                    (onPremisesOrg.Id == input.OrgID && ownerId == null))
                {
                    if (onPremisesOrg.Id != input.OrgID)
                    {
                        return InvalidPrivilegesResponse;
                    }
                    // The user to remove comes from the route. DeleteDataFromService is placed
                    // between the password and the domain, which differs from the argument order
                    // of the other transaction calls.
                    ret = exchangeHybridMigrationTransaction.RemoveMigrationBatchUser(onPremisesOrg.AutoDiscoverUrl, userName, null, onPremisesOrg.AutoDiscoverUsername,
                                        EncryptionHelper.Decrypt(onPremisesOrg.AutoDiscoverPassword), input.DeleteDataFromService, onPremisesOrg.AutoDiscoverDomain);
                }
                else
                {
                    return InvalidPrivilegesResponse;
                }

                if (ret.Succeeded == true)
                {
                    // The success message names the removed user from the route value.
                    ret.Message = string.Format(TransactionMessages.RemovedSuccessfully, "Exchange migration user", userName);
                    return SuccessResponse(ret);
                }

                return ApiValidationResponse(ret.Message);
            }
            return InvalidPrivilegesResponse;
        }
    }
}
