/*
 * Handles the workflow for Exchange mail contacts: creating, listing, reading, updating and
 * deleting them, managing their accepted and rejected senders and SMTP addresses, editing general
 * and advanced settings, and creating contacts in bulk. Each public method first asks Policy
 * whether the caller may act, and throws NotAllowedException with a NotFound status if not.
 * Per-contact methods load the stored record, resolve a sync host for its organisation, fill it
 * from Active Directory inside RunESHOnly, then hand the change to a method on the contact DTO.
 * Create and update run Exchange commands through CommonHelper and then write ExchangeMail and
 * ExchangeMailHistory rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Hooks;
using BRARENEX.DAL.Enums;
using BRARENEX.Provisioning.Endpoints;
using BRARENEX.Workflow.Apis.Infrastructure.ExceptionHandling.Exceptions;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.Transactions.ExchangeTransactions;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Logging;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class ExchangeMailContactTransaction : ExchangeBaseTransaction, IExchangeMailContactTransaction
    {
        #region Required Services
        private IEmailHelperTransaction _emailHelperTransaction;
        private IEndpointsTransaction _endpointsTransaction;
        private ITriggersTransaction _triggersTransaction;
        private ILicenseTransaction _licenseTransaction;

        /// <summary>
        /// These are plain get/set properties over the service fields, with no null checks.
        /// Whatever is assigned, null included, is exactly what the methods below use.
        /// </summary>
        public IEndpointsTransaction Endpoints
        {
            get
            {
                return _endpointsTransaction;
            }
            set
            {
                _endpointsTransaction = value;
            }
        }
        public ITriggersTransaction Triggers
        {
            get
            {
                return _triggersTransaction;
            }
            set
            {
                _triggersTransaction = value;
            }
        }
        /// <summary>
        /// AddExchangeMailContact and CheckBulkMailContactFeasibility call _licenseTransaction
        /// directly. License must therefore hold a non-null instance before either runs, or those
        /// calls throw NullReferenceException.
        /// </summary>
        public ILicenseTransaction License
        {
            get
            {
                return _licenseTransaction;
            }
            set
            {
                _licenseTransaction = value;
            }
        }
        #endregion

        #region Mail Contact Operations
        #region Add
        /// <summary>
        /// Creates one mail contact by passing three gates in order: organisation policy, license
        /// quota, then the Exchange command. The worker touches the database only when the remote
        /// command succeeds. It then replaces a clashing stored ExchangeMail row and writes one
        /// ExchangeMail and one ExchangeMailHistory row per entry in EmailAddresses. The usage
        /// counter is incremented last. The request DTO itself is returned, with ExchangeResult
        /// filled from the command outcome.
        /// </summary>
        public ExchangeMailContactDto AddExchangeMailContact(ExchangeMailContactDto mailContactDto)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                // Policy is asked with the create action, the caller's email, the target
                // organisation key and the caller id. A false result ends the call before any
                // license or Exchange work happens.
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactCreate, mailContactDto.AuthorizedUser.EmailAddress, mailContactDto.ExchangeOrgKey, mailContactDto.AuthorizedUser.Id);

                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **mailContactDto  " + SerializationHelper.ToJsonString(mailContactDto));

                    // A denial is reported as HTTP NotFound with a StatusText code rather than a
                    // forbidden status. TempUserAuthenticationCode is copied from the request so
                    // that the response carries it back to the caller.
                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed",
                        TempUserAuthenticationCode = mailContactDto.TempUserAuthenticationCode
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion

                    // The quota helper wraps the same license transaction that is used below for
                    // the subscription lookup and the counter increment. All three steps therefore
                    // work against one license source.
                    ResolveLicenseTransaction resolveLicenseTransaction = new ResolveLicenseTransaction(_licenseTransaction);
                    string resource = BRARENEX.Common.Constants.Products.Exchange;

                    // The subscription id is resolved for the Exchange product within this
                    // organisation. The same id is reused for the quota check and for the counter
                    // increment at the end.
                    int subscriptionId = _licenseTransaction.GetResourceSubscriptionId(mailContactDto.ExchangeOrgKey, resource);

                    // *MCC4
                    isAllowed = resolveLicenseTransaction.CheckWhetherResourceCanAllowed(subscriptionId, mailContactDto.Action, mailContactDto.AuthorizedUser.UserType, mailContactDto.AuthorizedUser.EmailAddress, mailContactDto.ExchangeOrgKey, resource, true, 1);

                    // A failed quota check throws with StatusText LicenseQuotaValidationFailed.
                    // Unlike the policy denial above, this response does not carry
                    // TempUserAuthenticationCode.
                    if (!isAllowed)
                    {
                        Logger.Debug("Not Allowed **mailContactDto  " + SerializationHelper.ToJsonString(mailContactDto));

                        TransactionResponse response = new TransactionResponse
                        {
                            StatusCode = System.Net.HttpStatusCode.NotFound,
                            StatusText = "LicenseQuotaValidationFailed"
                        };
                        throw new NotAllowedException(response);
                    }


                    // Captured outside the lambdas so the worker can stamp CreatedBy and UpdatedBy
                    // on history rows. The final counter step also tests it against zero.
                    int apiUserId = mailContactDto.AuthorizedUser.Id;

                    // Read before EnsureHierarchy runs. The duplicate lookup in the worker
                    // therefore filters by the organisation key as submitted, while the inserted
                    // rows take ExchangeOrgKey from the DTO the worker receives.
                    var orgKey = mailContactDto.ExchangeOrgKey;
                    Logger.Debug("** AddExchangeMailContactBefore " + orgKey);
                    Logger.DebugFormat("After: {0}", mailContactDto.ExchangeOrgKey);
                    Logger.Debug("Before******************" + SerializationHelper.ToJsonString(mailContactDto));
                    // EnsureHierarchy is applied to the request DTO here, and again inside the
                    // worker to the DTO that the runner passes in.
                    EnsureHierarchy(mailContactDto);

                    Logger.Debug("After******************" + SerializationHelper.ToJsonString(mailContactDto));

                    // Starts as Fail, so if the result callback never runs, the counter increment
                    // below is skipped and nothing is counted.
                    ExchangeRemoteCommandResults result = ExchangeRemoteCommandResults.Fail;
                    // The first lambda receives the outcome and copies its Result into the local
                    // result and into ExchangeResult. The second lambda does the work on the
                    // server id chosen by the runner and returns the command result. The command
                    // runs at Highest priority.
                    CommonHelper.RunActionWithBooleanTimeout<int, ExchangeMailContactDto>(ServerOperations.NewMailContact, mailContactDto.SelectedServerId, r =>
                    {
                        result = r.Result;
                        Logger.DebugFormat("After result1: {0}", mailContactDto.ExchangeOrgKey);
                        mailContactDto.ExchangeResult = ExchangeResults.Create(r);
                        Logger.DebugFormat("After result2: {0}", mailContactDto.ExchangeOrgKey);
                    }, (serverId, c) =>
                    {
                        Logger.Debug("******Begin RemoteExchangePS******");
                        EnsureHierarchy(c);
                        // The Exchange endpoint is picked by the server id the runner supplies,
                        // not read from the DTO inside the lambda.
                        BRARENEX.Provisioning.Endpoints.RemoteExchangePS remoteexchangePS = SelectEndpoint<BRARENEX.Provisioning.Endpoints.RemoteExchangePS>(serverId);
                        ExchangeRemoteCommandResults r = remoteexchangePS.NewMailContact(c);

                        // Database rows are written only when the remote command reports Success.
                        // Any other result leaves the tables untouched and is simply returned to
                        // the runner.
                        if (r == ExchangeRemoteCommandResults.Success)
                        {
                            // ds holds the string form of each address, or an empty array when
                            // EmailAddresses is null, so the Contains test in the query never
                            // meets a null array. Example: with two addresses ds has two elements,
                            // and a stored row matches if its PrimarySmtpAddress equals the
                            // primary address or either of those two.
                            string[] ds = (c.EmailAddresses == null ? new string[] { } : c.EmailAddresses.Select((d) => d.GetString()).ToArray());

                            using (var scope = _databaseFactory.Get())
                            {
                                // Looks for existing rows of type MailContact in this organisation
                                // whose address clashes with the new contact's primary address or
                                // any of its other addresses.
                                var emailAddresses = scope.Repository<DAL.ExchangeMail>().Get(x => x.ExchangeOrgKey == orgKey && (x.PrimarySmtpAddress == c.PrimarySmtpAddress || ds.Contains(x.PrimarySmtpAddress)) && x.MailType == (int)ExchnageMailTypes.MailContact);

                                Logger.Debug("**emailAddresses " + SerializationHelper.ToJsonString(emailAddresses));

                                // When the lookup returns a sequence, Delete receives only its
                                // first element. Any further matching rows are kept.
                                if (emailAddresses != null)
                                {
                                    var origEntity = emailAddresses.FirstOrDefault();
                                    scope.Repository<DAL.ExchangeMail>().Delete(origEntity);
                                }

                                if (c.EmailAddresses != null)
                                {
                                    // Inserts one ExchangeMail row per address. Every row shares
                                    // ExchangeMailKey, set to the contact's primary SMTP address.
                                    // PrimarySmtpAddress holds the Domain of the parsed external
                                    // address when one is set, otherwise the address's string
                                    // form.
                                    scope.Repository<DAL.ExchangeMail>().Insert(
                                        c.EmailAddresses.Select(email => new DAL.ExchangeMail()
                                        {
                                            ExchangeOrgKey = c.ExchangeOrgKey,
                                            DisplayName = c.DisplayName,
                                            ExchangeMailKey = c.PrimarySmtpAddress,
                                            OuKey = c.OUKey,
                                            PrimarySmtpAddress = email.ExternalEmailAddress != null ? email.ExternalEmailAddress.Parse().Domain : email.GetString(),
                                            MailType = (int)ExchnageMailTypes.MailContact,
                                            IsActive = true
                                        }));
                                }

                                //History action
                                if (c.EmailAddresses != null)
                                {
                                    // Mirrors the ExchangeMail insert: one history row per
                                    // address, using the same PrimarySmtpAddress rule. Each row
                                    // adds names and initials, the caller id as both creator and
                                    // updater, and the local DateTime.Now.
                                    scope.Repository<DAL.ExchangeMailHistory>().Insert(
                                    c.EmailAddresses.Select(email => new DAL.ExchangeMailHistory
                                    {
                                        CreatedBy = apiUserId,
                                        CreatedDate = DateTime.Now,
                                        DisplayName = c.DisplayName,
                                        ExchangeOrgKey = c.ExchangeOrgKey,
                                        FirstName = c.FirstName,
                                        ExchangeMailKey = c.PrimarySmtpAddress,
                                        Initials = c.Initials,
                                        LastName = c.LastName,
                                        MailType = (int)ExchnageMailTypes.MailContact,
                                        OuKey = c.OUKey,
                                        PrimarySmtpAddress = email.ExternalEmailAddress != null ? email.ExternalEmailAddress.Parse().Domain : email.GetString(),
                                        UpdatedBy = apiUserId
                                    }));
                                }

                            }
                        }


                        // The raw command result goes back to the runner, which hands it to the
                        // first lambda.
                        return r;
                    }, ServicePriority.Highest, mailContactDto);

                    Logger.Debug("***AddExchangeMailContact result " + result);
                    Logger.Debug("***mailContactDto result " + SerializationHelper.ToJsonString(mailContactDto));

                    // if execution done successfully and apiUserId is greater than 0 then increment resource utilization counter
                    if (result == ExchangeRemoteCommandResults.Success && apiUserId > 0)
                    {
                        // Counts one unit against the same subscription and Exchange resource that
                        // passed the quota check, using the request's Action.
                        _licenseTransaction.IncrementResourceUtilizationCounter(subscriptionId, mailContactDto.Action, "", resource, 1);
                    }

                    // The returned object is the request DTO itself. It now carries ExchangeResult
                    // and any changes EnsureHierarchy made to it.
                    return mailContactDto;

                   #region check OrganizationPolicyAllowance
                }
                #endregion


            }
           
            catch (NotAllowedException exn)
            {
                // NotAllowedException is caught separately and thrown again, so policy and quota
                // denials reach the caller as that type. Every other exception goes to the next
                // catch, which rethrows it with a bare throw.
                throw exn;
            }
            
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region GetAll
        /// <summary>
        /// Lists the mail contacts of one organisation in pages. After the policy check it fills in
        /// a read-only server when none was chosen, resolves the sync host for the organisation,
        /// and queries through the combined Active Directory and Exchange endpoint. PageNumber and
        /// PageSize are echoed back from the request.
        /// </summary>
        public ExchangeMailContactsDto GetAllExchangeMailContacts(ExchangeMailContactSearchDto searchDetails)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                // Checked with the searcher's email, the organisation key and the SearchedBy id,
                // rather than an AuthorizedUser object as the create path uses.
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactView, searchDetails.EmailAddress, searchDetails.ExchangeOrgKey, searchDetails.SearchedBy);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **mailContactDto  " + SerializationHelper.ToJsonString(searchDetails));

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed",
                        TempUserAuthenticationCode = searchDetails.TempUserAuthenticationCode
                    };
                    throw new NotAllowedException(response);
                }
                else
                {
                    Logger.Debug("Allowed **mailContactDto  " + SerializationHelper.ToJsonString(searchDetails));
                    #endregion
                    var orgKey = searchDetails.ExchangeOrgKey;
                    // A SelectedServerId of 0 means none was given. The active server for the
                    // ExchangeReadOnly role in this organisation is then written back into
                    // searchDetails, so the endpoint call below uses it.
                    if (searchDetails.SelectedServerId == 0)
                    {

                        int selectedServerId = GetActiveSelectedServerForRoleId(Common.Constants.Roles.ExchangeReadOnly, orgKey);
                        searchDetails.SelectedServerId = selectedServerId;
                    }

                    // contacts starts empty and is replaced only when a host is found. On the
                    // host-less path the method returns before reading it.
                    SearchedExchangeMailContactsV2 contacts = new SearchedExchangeMailContactsV2();
                    // The host id comes from endpoint affinity, keyed by SyncEndpointPrefix plus
                    // the organisation key.
                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + orgKey);

                    // A host id of 0 is not an error here. The method returns an empty list with
                    // total count 0, keeping the requested page number and size. Example: page 3
                    // with size 25 and no host yields an empty page 3 of size 25 and count 0.
                    if (hostId == 0) return new ExchangeMailContactsDto(new List<ExchangeMailContactDto>() { }, 0, searchDetails.PageNumber, searchDetails.PageSize);
                    else
                    {
                        // The search DTO and host id go to SMSGetAllMailContacts on the endpoint
                        // for the selected server. The second argument, true, is passed to
                        // SelectEndpoint as given.
                        contacts = SelectEndpoint<RemoteActiveDirectoryWithExchangePS>(searchDetails.SelectedServerId, true).SMSGetAllMailContacts(searchDetails, hostId);
                    }
                    // TotalCount comes from the endpoint result, so it can exceed the number of
                    // contacts in this page.
                    ExchangeMailContactsDto objExchangeMailContactsDto = new ExchangeMailContactsDto(contacts.ExchangeMContact, contacts.TotalCount, searchDetails.PageNumber, searchDetails.PageSize);
                    return objExchangeMailContactsDto;

                    #region check OrganizationPolicyAllowance
                }
                #endregion


            }
            catch (NotAllowedException exn)
            {
                // This method logs at Error level before rethrowing, for both denials and other
                // failures.
                Logger.Error(exn.Message, exn);

                throw exn;
            }

            catch (Exception ex)
            {
                Logger.Error(ex.Message, ex);

                throw;
            }
        }
        #endregion

        #region Get
        /// <summary>
        /// Returns one contact by id. The stored record is loaded, filled with Active Directory
        /// properties from the sync host, and then marked complete.
        /// </summary>
        public ExchangeMailContactDto GetExchangeMailContactDetails(int contactId)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                // This overload of IsAllowed takes only the action and the contact id.
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactView, contactId);

                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **mailContactDto  " + SerializationHelper.ToJsonString(contactId));

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion
                    int selectedServerId = 0;
                    // The database record supplies both the server id and the organisation key
                    // used for the host lookup.
                    var mailContact = FetchExchangeMailContactFromDB(contactId);
                    selectedServerId = mailContact.SelectedServerId;


                    // Host affinity is keyed on the stored contact's organisation key, not on any
                    // value supplied by the caller.
                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + mailContact.ExchangeOrgKey);

                    // The host-id test sits inside the lambda, so the LdapError exception is
                    // raised only when RunESHOnly actually invokes the lambda. If it does not, the
                    // contact is returned with only its database data and is still marked
                    // complete.
                    mailContact.RunESHOnly(() =>
                    {
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            // A missing host is reported through GetTransactionResponse with
                            // status LdapError. It is thrown as NotAllowedException, so it passes
                            // through the dedicated catch.
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                        {
                            // Unlike the other per-contact methods below, this call selects the
                            // Active Directory endpoint by the contact's stored server id. The
                            // lookup fills properties onto the same DTO that is returned.
                            SelectEndpoint<RemoteActiveDirectoryPS>(selectedServerId, true).GetAdObjectProperties(mailContact, hostId);
                        }

                    });

                    // complete fetch only if evertyhing above is successful
                    mailContact.IsFetchInformationComplete = true;
                    // The same DTO that was loaded and filled is returned; no copy is made here.
                    return mailContact;
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region Update
        /// <summary>
        /// Updates a contact in Exchange, writes its thumbnail photo to Active Directory, then
        /// updates the stored mail row and appends a history row. Authorization checks the
        /// request's distinguished name. The stored record found by LdapKey must carry that same
        /// name, compared ordinally ignoring case, or the call is refused. Example: a request
        /// naming CN=A,OU=X whose LdapKey points to a record named CN=B,OU=X is refused with
        /// OperationNotAllowed.
        /// </summary>
        public ExchangeMailContactDto UpdateExchangeMailContact(ExchangeMailContactDto mailContactDto)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactEdit, mailContactDto.DistinguishedName, mailContactDto.AuthorizedUser.UserId, mailContactDto.AuthorizedUser.Id);

                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **mailContactDto  " + SerializationHelper.ToJsonString(mailContactDto));

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed",
                        TempUserAuthenticationCode = mailContactDto.TempUserAuthenticationCode
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion


                    // Taken from the authorized caller and used as both CreatedBy and UpdatedBy on
                    // the history row.
                    int apiUserId = mailContactDto.AuthorizedUser.Id;

                    // fetch mailContact details before updation else we won't be able to save in our database
                    var origMailContactDto = FetchExchangeMailContactFromDB(mailContactDto.LdapKey);
                    // The stored contact must be the one whose distinguished name was authorised above.
                    if (origMailContactDto == null || !string.Equals(origMailContactDto.DistinguishedName, mailContactDto.DistinguishedName, StringComparison.OrdinalIgnoreCase))
                    {
                        // Returns the same NotFound response as a policy denial, so a missing
                        // record, a mismatched record and a refused action look identical to the
                        // caller.
                        TransactionResponse response = new TransactionResponse
                        {
                            StatusCode = System.Net.HttpStatusCode.NotFound,
                            StatusText = "OperationNotAllowed",
                            TempUserAuthenticationCode = mailContactDto.TempUserAuthenticationCode
                        };
                        throw new NotAllowedException(response);
                    }
                    Logger.Debug("After: ldapKEY " + mailContactDto.LdapKey);
                    Logger.Debug("After: selected ServerId " + mailContactDto.SelectedServerId);
                    Logger.Debug("**UpdateEXC mailContact " + SerializationHelper.ToJsonString(mailContactDto));
                    // UpdateMailContact and the thumbnail step receive origMailContactDto, not
                    // this clone.
                    var origMailContact = origMailContactDto.Clone();
                    Logger.Debug("***UpdateEXC Orig mailContact " + SerializationHelper.ToJsonString(origMailContact));
                    // EnsureHierarchy runs on the request before the actions, and each worker runs
                    // it again on the DTO it receives.
                    EnsureHierarchy(mailContactDto);
                    // HandleAttributesWriteAccessDenial receives two actions. The first runs the
                    // Exchange update and then the thumbnail write. The second disables and then
                    // re-enables the mail user through Exchange at High priority. Both actions
                    // write ExchangeResult on the request DTO.
                    HandleAttributesWriteAccessDenial(() =>
                    {
                        CommonHelper.RunActionWithBooleanTimeout<int, ExchangeMailContactDto>(ServerOperations.UpdateMailUserContact, mailContactDto.SelectedServerId, r =>
                        {
                            mailContactDto.ExchangeResult = ExchangeResults.Create(r);
                            Logger.Debug("***UpdateEXC mailContactDto " + SerializationHelper.ToJsonString(mailContactDto));
                        }, (serverId, c) =>
                        {

                            EnsureHierarchy(c);
                            BRARENEX.Provisioning.Endpoints.RemoteExchangePS remoteexchangePS = SelectEndpoint<BRARENEX.Provisioning.Endpoints.RemoteExchangePS>(serverId);
                            // UpdateMailContact receives both the new values and the stored
                            // record, so it has the prior state next to the requested one.
                            ExchangeRemoteCommandResults r = remoteexchangePS.UpdateMailContact(c, origMailContactDto);

                            return r;
                        }, ServicePriority.Highest, mailContactDto);

                        try
                        {

                            //RMT Calls do not move affinity, so we need to move ourselves here
                            ResolveLdapEndpointsViaTransactionScope(origMailContactDto.ExchangeOrgKey);
                            // The Active Directory endpoint spec is built from the sync prefix and
                            // the stored organisation key. The selector's result is cast to
                            // ActiveDirectoryEndpointPS; a different endpoint type would make the
                            // cast throw, which the catch below absorbs.
                            var specs = BRARENEX.Provisioning.Endpoints.Specifications.Endpoint<BRARENEX.Provisioning.Endpoints.ActiveDirectoryEndpointPS>.Create(new[] { SyncEndpointPrefix + origMailContactDto.ExchangeOrgKey });
                            Provisioning.Endpoints.ActiveDirectoryEndpointPS ps = (Provisioning.Endpoints.ActiveDirectoryEndpointPS)EndpointSelector.GetEndpoint(specs);


                            // A zero-length array is turned into null before SetProperty. Null
                            // stays null and any non-empty array is passed unchanged, so an empty
                            // photo and an absent one both send null. Example: byte[0] becomes
                            // null, while a 2048-byte array is sent as is.
                            byte[] thumbnailImage = mailContactDto.TumbNailPhoto;
                            Logger.Debug("***UpdateEXC thumbnailImage"); ;

                            if (thumbnailImage != null)
                                thumbnailImage = thumbnailImage.Length <= 0 ? null : thumbnailImage;
                            // The photo is written to the distinguished name from the stored
                            // record, which the earlier check tied to the request's name.
                            ps.SetProperty(origMailContactDto.DistinguishedName, BRARENEX.Provisioning.Endpoints.ActiveDirectoryEndpointPS.PropertyOne.Thumbnailphoto, thumbnailImage);


                        }
                        catch (Exception ex)
                        {
                            // Any failure in the endpoint lookup or the photo write is logged and
                            // swallowed, so a thumbnail problem does not fail the update.
                            Logger.ErrorFormat(ex.Message + " {0}** Possible Reason: ThumbnailPhoto property is null in 'mailContactDto'", ex); ;
                        }
                    }, () =>
                    {
                        Logger.Debug("**Exchange Again mailContactDto " + SerializationHelper.ToJsonString(mailContactDto));

                        // Disable runs before Enable. Both use the request's SelectedServerId, and
                        // each overwrites ExchangeResult, so after this action it reflects the
                        // Enable step.
                        CommonHelper.RunActionWithBooleanTimeout<int, ExchangeMailContactDto>(ServerOperations.DisableMailUserContact, mailContactDto.SelectedServerId, r =>
                        {
                            mailContactDto.ExchangeResult = ExchangeResults.Create(r);
                        }, (serverId, c) =>
                        {
                            EnsureHierarchy(c);
                            BRARENEX.Provisioning.Endpoints.RemoteExchangePS remoteexchangePS = SelectEndpoint<BRARENEX.Provisioning.Endpoints.RemoteExchangePS>(serverId);
                            ExchangeRemoteCommandResults r = remoteexchangePS.DisableMailUserExchangePowerShell(c);
                            return r;
                        }, ServicePriority.High, mailContactDto);

                        CommonHelper.RunActionWithBooleanTimeout<int, ExchangeMailContactDto>(ServerOperations.EnableMailUserContact, mailContactDto.SelectedServerId, r =>
                        {
                            mailContactDto.ExchangeResult = ExchangeResults.Create(r);
                        }, (serverId, c) =>
                        {
                            EnsureHierarchy(c);
                            BRARENEX.Provisioning.Endpoints.RemoteExchangePS remoteexchangePS = SelectEndpoint<BRARENEX.Provisioning.Endpoints.RemoteExchangePS>(serverId);
                            ExchangeRemoteCommandResults r = remoteexchangePS.EnableMailUserExchangePowerShell(c);
                            return r;
                        }, ServicePriority.High, mailContactDto);
                    });


                    var orgKey = mailContactDto.ExchangeOrgKey;
                    // The database step does not inspect ExchangeResult. It runs whenever
                    // HandleAttributesWriteAccessDenial returns without throwing.
                    using (var scope = _databaseFactory.Get())
                    {

                        // The stored row is found by the original primary SMTP address, since the
                        // request may carry a new one.
                        var emailAddresses = scope.Repository<DAL.ExchangeMail>().Get(x => x.ExchangeOrgKey == orgKey && x.PrimarySmtpAddress == origMailContactDto.PrimarySmtpAddress && x.MailType == (int)ExchnageMailTypes.MailContact).FirstOrDefault();
                        // The history row is built from the request's new values, not from the
                        // stored ones.
                        DAL.ExchangeMailHistory mailHistory = new DAL.ExchangeMailHistory();
                        mailHistory.CreatedBy = apiUserId;
                        mailHistory.CreatedDate = DateTime.Now;
                        mailHistory.DisplayName = mailContactDto.DisplayName;
                        mailHistory.ExchangeOrgKey = mailContactDto.ExchangeOrgKey;
                        mailHistory.FirstName = mailContactDto.FirstName;
                        mailHistory.ExchangeMailKey = mailContactDto.PrimarySmtpAddress;
                        mailHistory.Initials = mailContactDto.Initials;
                        mailHistory.LastName = mailContactDto.LastName;
                        mailHistory.MailType = (int)ExchnageMailTypes.MailContact;
                        mailHistory.OuKey = mailContactDto.OUKey;
                        // History stores the Domain of the parsed new primary address, or null
                        // when that address is null. The ExchangeMail row below stores the full
                        // new address instead.
                        mailHistory.PrimarySmtpAddress = mailContactDto.PrimarySmtpAddress != null ? mailContactDto.PrimarySmtpAddress.Parse().Domain : mailContactDto.PrimarySmtpAddress;
                        mailHistory.UpdatedBy = apiUserId;

                        // When no ExchangeMail row matches, nothing is updated, yet the history
                        // row is still inserted.
                        if (emailAddresses != null)
                        {
                            var origEntity = emailAddresses;
                            origEntity.DisplayName = mailContactDto.DisplayName;
                            origEntity.PrimarySmtpAddress = mailContactDto.PrimarySmtpAddress;

                            // Only DisplayName and PrimarySmtpAddress change on the stored row;
                            // all other columns keep their earlier values.
                            scope.Repository<DAL.ExchangeMail>().Update(origEntity);
                        }

                        // log the detailed transaction
                        scope.Repository<DAL.ExchangeMailHistory>().Insert(mailHistory);

                    }

                    // Returns the request DTO, carrying ExchangeResult from the last Exchange
                    // command that ran.
                    return mailContactDto;
                }
                #region check OrganizationPolicyAllowance
            }
            #endregion

            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region Mail Contact AcceptedSenders
        #region Get
        /// <summary>
        /// Reads the accepted-senders list. It loads the contact, fills it from Active Directory on
        /// the sync host, builds the list from the filled DTO, and stamps the organisation key on
        /// the result.
        /// </summary>
        public ExchangeRecipientListDto GetMailContactAcceptedSenders(int contactId)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                // The sender-list and SMTP-address methods all share the
                // MailContactManageSMTPAddresses action, checked against the contact id.
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactManageSMTPAddresses, contactId);

                Logger.Debug("isAllowed " + isAllowed);

                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **contactId  " + contactId);

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {
                    #endregion

                    Logger.GetLogger(this.GetType()).Debug("***get mail contact accepted senders contactId = " + contactId);

                    ExchangeRecipientListDto returnValue = new ExchangeRecipientListDto();

                    // A null result would fail on the next line, so contactId must match a stored
                    // contact. Its record supplies the server id and organisation key.
                    ExchangeMailContactDto objExchangeMailContactDto = FetchExchangeMailContactFromDB(contactId);

                    int selectedServerId = 0;
                    // selectedServerId only feeds the debug log here. The endpoint selection
                    // inside the lambda passes true and no server id.
                    selectedServerId = objExchangeMailContactDto.SelectedServerId;
                    Logger.Debug("selectedServerId - " + selectedServerId);

                    // Host affinity here, as in each per-contact method below, uses
                    // SyncEndpointPrefix plus the stored organisation key.
                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + objExchangeMailContactDto.ExchangeOrgKey);

                    objExchangeMailContactDto.RunESHOnly(() =>
                    {
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                            SelectEndpoint<RemoteActiveDirectoryPS>(true).GetAdObjectProperties(objExchangeMailContactDto, hostId);
                    });

                    returnValue = objExchangeMailContactDto.SMSGetMailContactAcceptedSenders();

                    // ExchangeOrgKey is assigned after the list is built, replacing whatever value
                    // the list builder set.
                    returnValue.ExchangeOrgKey = objExchangeMailContactDto.ExchangeOrgKey;
                    return returnValue;
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {

                throw;
            }

        }
        #endregion

        #region Add
        /// <summary>
        /// Adds accepted senders. It uses the same load and Active Directory fill as the getter,
        /// then hands the request and a host flag to SMSAddContactAcceptedSenders and returns that
        /// method's StatusDto.
        /// </summary>
        public StatusDto AddContactAcceptedSenders(ExchangeRecipientListDto contactDet)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactManageSMTPAddresses, contactDet.ContactId);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **mailContactDto  " + SerializationHelper.ToJsonString(contactDet));

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion
                    ExchangeMailContactDto objExchangeMailContactDto = FetchExchangeMailContactFromDB(contactDet.ContactId);

                    int selectedServerId = 0;
                    selectedServerId = objExchangeMailContactDto.SelectedServerId;
                    Logger.Debug("selectedServerId - " + selectedServerId);

                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + objExchangeMailContactDto.ExchangeOrgKey);
                    // validateHostId is false exactly when no host was resolved. The DTO method
                    // receives it whether or not the lambda below ran.
                    var validateHostId = true;
                    if (hostId == 0)
                        validateHostId = false;

                    objExchangeMailContactDto.RunESHOnly(() =>
                    {
                        var noStatus = new StatusDto { Status = RemoteExchangeProcessingResults.None, StatusText = "" };
                       // A null StatusDto on the request is replaced with status None and empty
                       // text before the host check, so the request reaches the DTO method with a
                       // status set. This happens only when the lambda runs.
                       if (contactDet.StatusDto == null) contactDet.StatusDto = noStatus;
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                            SelectEndpoint<RemoteActiveDirectoryPS>(true).GetAdObjectProperties(objExchangeMailContactDto, hostId);
                    });
                    // The StatusDto returned by the DTO method is passed straight back to the
                    // caller.
                    var result = objExchangeMailContactDto.SMSAddContactAcceptedSenders(contactDet, validateHostId);

                    return result;
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {

                throw;
            }
        }
        #endregion

        #region Remove
        /// <summary>
        /// Removes accepted senders with the same steps as the add. No host flag is computed here,
        /// and the DTO method is always called with true.
        /// </summary>
        public StatusDto RemoveContactAcceptedSenders(ExchangeRecipientListDto contactDet)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactManageSMTPAddresses, contactDet.ContactId);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **mailContactDto  " + SerializationHelper.ToJsonString(contactDet));

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion
                    ExchangeMailContactDto objExchangeMailContactDto = FetchExchangeMailContactFromDB(contactDet.ContactId);

                    int selectedServerId = 0;
                    selectedServerId = objExchangeMailContactDto.SelectedServerId;
                    Logger.Debug("selectedServerId - " + selectedServerId);

                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + objExchangeMailContactDto.ExchangeOrgKey);

                    objExchangeMailContactDto.RunESHOnly(() =>
                    {
                        var noStatus = new StatusDto { Status = RemoteExchangeProcessingResults.None, StatusText = "" };
                       if (contactDet.StatusDto == null) contactDet.StatusDto = noStatus;
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                            SelectEndpoint<RemoteActiveDirectoryPS>(true).GetAdObjectProperties(objExchangeMailContactDto, hostId);
                    });
                    // Passes the literal true, so the flag does not follow the resolved host id as
                    // it does in the add methods.
                    var result = objExchangeMailContactDto.SMSRemoveContactAcceptedSenders(contactDet,true);

                    return result;
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {

                throw;
            }
        }
        #endregion
        #endregion

        #region Mail Contact RejectedSenders
        #region Get
        /// <summary>
        /// The rejected-senders counterpart of GetMailContactAcceptedSenders, with the same policy
        /// action, load, Active Directory fill and organisation-key stamp.
        /// </summary>
        public ExchangeRecipientListDto GetMailContactRejectedSenders(int contactId)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactManageSMTPAddresses, contactId);
                Logger.Debug("isAllowed " + isAllowed);

                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **contactId  " + contactId);

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion
                    Logger.GetLogger(this.GetType()).Debug("***get mail contact rejected senders contactId = " + contactId);

                    ExchangeRecipientListDto returnValue = new ExchangeRecipientListDto();

                    ExchangeMailContactDto objExchangeMailContactDto = FetchExchangeMailContactFromDB(contactId);

                    int selectedServerId = 0;
                    selectedServerId = objExchangeMailContactDto.SelectedServerId;
                    Logger.Debug("selectedServerId - " + selectedServerId);

                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + objExchangeMailContactDto.ExchangeOrgKey);

                    objExchangeMailContactDto.RunESHOnly(() =>
                    {
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                            SelectEndpoint<RemoteActiveDirectoryPS>(true).GetAdObjectProperties(objExchangeMailContactDto, hostId);
                    });

                    returnValue = objExchangeMailContactDto.SMSGetMailContactRejectedSenders();

                    returnValue.ExchangeOrgKey = objExchangeMailContactDto.ExchangeOrgKey;
                    return returnValue;
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {

                throw;
            }

        }
        #endregion

        #region Add
        /// <summary>
        /// Adds rejected senders, following AddContactAcceptedSenders step by step, including the
        /// default None status and the host flag.
        /// </summary>
        public StatusDto AddContactRejectedSenders(ExchangeRecipientListDto contactDet)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactManageSMTPAddresses, contactDet.ContactId);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **mailContactDto  " + SerializationHelper.ToJsonString(contactDet));

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion
                    ExchangeMailContactDto objExchangeMailContactDto = FetchExchangeMailContactFromDB(contactDet.ContactId);

                    int selectedServerId = 0;
                    selectedServerId = objExchangeMailContactDto.SelectedServerId;
                    Logger.Debug("selectedServerId - " + selectedServerId);

                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + objExchangeMailContactDto.ExchangeOrgKey);
                    var validateHostId = true;
                    if (hostId == 0)
                        validateHostId = false;

                    objExchangeMailContactDto.RunESHOnly(() =>
                    {
                        var noStatus = new StatusDto { Status = RemoteExchangeProcessingResults.None, StatusText = "" };
                       if (contactDet.StatusDto == null) contactDet.StatusDto = noStatus;
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                            SelectEndpoint<RemoteActiveDirectoryPS>(true).GetAdObjectProperties(objExchangeMailContactDto, hostId);
                    });
                    var result = objExchangeMailContactDto.SMSAddContactRejectedSenders(contactDet, validateHostId);

                    return result;
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {

                throw;
            }
        }
        #endregion

        #region Remove
        /// <summary>
        /// Removes rejected senders. Unlike RemoveContactAcceptedSenders, it computes
        /// validateHostId and passes it on.
        /// </summary>
        public StatusDto RemoveContactRejectedSenders(ExchangeRecipientListDto contactDet)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactManageSMTPAddresses, contactDet.ContactId);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **mailContactDto  " + SerializationHelper.ToJsonString(contactDet));

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion
                    ExchangeMailContactDto objExchangeMailContactDto = FetchExchangeMailContactFromDB(contactDet.ContactId);

                    int selectedServerId = 0;
                    selectedServerId = objExchangeMailContactDto.SelectedServerId;
                    Logger.Debug("selectedServerId - " + selectedServerId);

                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + objExchangeMailContactDto.ExchangeOrgKey);
                    var validateHostId = true;
                    if (hostId == 0)
                        validateHostId = false;

                    objExchangeMailContactDto.RunESHOnly(() =>
                    {
                        var noStatus = new StatusDto { Status = RemoteExchangeProcessingResults.None, StatusText = "" };
                       if (contactDet.StatusDto == null) contactDet.StatusDto = noStatus;
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                            SelectEndpoint<RemoteActiveDirectoryPS>(true).GetAdObjectProperties(objExchangeMailContactDto, hostId);
                    });
                    var result = objExchangeMailContactDto.SMSRemoveContactRejectedSenders(contactDet, validateHostId);

                    return result;
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {

                throw;
            }
        }
        #endregion
        #endregion

        #region Mail Contact EmailAddresses
        #region Get
        /// <summary>
        /// Returns the contact's addresses after the usual load and Active Directory fill.
        /// </summary>
        public RecipientEmailAddressesDto GetContactEmailAddresses(int contactId)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactManageSMTPAddresses, contactId);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **contactId  " + contactId);

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion
                    Logger.GetLogger(this.GetType()).Debug("***get mail contact email addresses contactId = " + contactId);

                    ExchangeMailContactDto objExchangeMailContactDto = FetchExchangeMailContactFromDB(contactId);

                    int selectedServerId = 0;
                    selectedServerId = objExchangeMailContactDto.SelectedServerId;
                    Logger.Debug("selectedServerId - " + selectedServerId);
                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + objExchangeMailContactDto.ExchangeOrgKey);

                    objExchangeMailContactDto.RunESHOnly(() =>
                    {
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                            SelectEndpoint<RemoteActiveDirectoryPS>(true).GetAdObjectProperties(objExchangeMailContactDto, hostId);
                    });

                    // The addresses DTO is built from the filled contact, then receives the
                    // organisation key.
                    RecipientEmailAddressesDto returnValue = objExchangeMailContactDto.SMSGetContactEmailAddresses();

                    returnValue.ExchangeOrgKey = objExchangeMailContactDto.ExchangeOrgKey;
                    return returnValue;
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {

                throw;
            }
        }
        #endregion

        #region Add
        /// <summary>
        /// Adds an address to a contact. Unlike the sender-list methods, it sets no default
        /// StatusDto on the request before the DTO method runs.
        /// </summary>
        public StatusDto AddContactEmailAddress(AddRecipientEmailAddressDto contactDet)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactManageSMTPAddresses, contactDet.ContactId);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **contactDet  " + SerializationHelper.ToJsonString(contactDet));

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion
                    ExchangeMailContactDto objExchangeMailContactDto = FetchExchangeMailContactFromDB(contactDet.ContactId);

                    int selectedServerId = 0;
                    selectedServerId = objExchangeMailContactDto.SelectedServerId;
                    Logger.Debug("selectedServerId - " + selectedServerId);
                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + objExchangeMailContactDto.ExchangeOrgKey);
                    var validateHostId = true;
                    if (hostId == 0)
                        validateHostId = false;


                    objExchangeMailContactDto.RunESHOnly(() =>
                    {
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                            SelectEndpoint<RemoteActiveDirectoryPS>(true).GetAdObjectProperties(objExchangeMailContactDto, hostId);
                    });
                    var result = objExchangeMailContactDto.SMSAddContactEmailAddress(contactDet, validateHostId);

                    return result;
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {

                throw;
            }
        }
        #endregion

        #region Remove
        /// <summary>
        /// Removes an address using the same steps and host flag as AddContactEmailAddress.
        /// </summary>
        public StatusDto RemoveContactEmailAddress(DeleteRecipientEmailAddressDto contactDet)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactManageSMTPAddresses, contactDet.ContactId);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **contactDet  " + SerializationHelper.ToJsonString(contactDet));

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion
                    ExchangeMailContactDto objExchangeMailContactDto = FetchExchangeMailContactFromDB(contactDet.ContactId);

                    int selectedServerId = 0;
                    selectedServerId = objExchangeMailContactDto.SelectedServerId;
                    Logger.Debug("selectedServerId - " + selectedServerId);
                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + objExchangeMailContactDto.ExchangeOrgKey);
                    var validateHostId = true;
                    if (hostId == 0)
                        validateHostId = false;

                    objExchangeMailContactDto.RunESHOnly(() =>
                    {
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                            SelectEndpoint<RemoteActiveDirectoryPS>(true).GetAdObjectProperties(objExchangeMailContactDto, hostId);
                    });
                    var result = objExchangeMailContactDto.SMSRemoveContactEmailAddress(contactDet, validateHostId);

                    return result;
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {

                throw;
            }
        }
        #endregion

        #region Set
        /// <summary>
        /// Makes one address primary, with the same load, fill and host flag as the address add.
        /// </summary>
        public StatusDto SetContactPrimaryEmailAddress(SetRecipientPrimaryEmailAddressDto contactDet)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactManageSMTPAddresses, contactDet.ContactId);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **contactDet  " + SerializationHelper.ToJsonString(contactDet));

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion
                    ExchangeMailContactDto objExchangeMailContactDto = FetchExchangeMailContactFromDB(contactDet.ContactId);

                    int selectedServerId = 0;
                    selectedServerId = objExchangeMailContactDto.SelectedServerId;
                    Logger.Debug("selectedServerId - " + selectedServerId);
                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + objExchangeMailContactDto.ExchangeOrgKey);
                    var validateHostId = true;
                    if (hostId == 0)
                        validateHostId = false;

                    objExchangeMailContactDto.RunESHOnly(() =>
                    {
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                            SelectEndpoint<RemoteActiveDirectoryPS>(true).GetAdObjectProperties(objExchangeMailContactDto, hostId);
                    });
                    var result = objExchangeMailContactDto.SMSSetContactPrimaryEmailAddress(contactDet, validateHostId);

                    return result;
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {

                throw;
            }
        }
        #endregion

        #region Extermal
        /// <summary>
        /// Sets the contact's external address. It takes the same request type as the
        /// primary-address setter and differs only in the DTO method it calls.
        /// </summary>
        public StatusDto SetContactExternalEmailAddress(SetRecipientPrimaryEmailAddressDto contactDet)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactManageSMTPAddresses, contactDet.ContactId);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **contactDet  " + SerializationHelper.ToJsonString(contactDet));

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion
                    ExchangeMailContactDto objExchangeMailContactDto = FetchExchangeMailContactFromDB(contactDet.ContactId);

                    int selectedServerId = 0;
                    selectedServerId = objExchangeMailContactDto.SelectedServerId;
                    Logger.Debug("selectedServerId - " + selectedServerId);
                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + objExchangeMailContactDto.ExchangeOrgKey);
                    var validateHostId = true;
                    if (hostId == 0)
                        validateHostId = false;

                    objExchangeMailContactDto.RunESHOnly(() =>
                    {
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                            SelectEndpoint<RemoteActiveDirectoryPS>(true).GetAdObjectProperties(objExchangeMailContactDto, hostId);
                    });
                    var result = objExchangeMailContactDto.SMSSetSetContactExternalEmailAddress(contactDet, validateHostId);

                    return result;
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {

                throw;
            }
        }
        #endregion
        #endregion

        #region Mail Contact GeneralProperties
        /// <summary>
        /// Reads general settings, checked as a view action. The filled contact and the id are
        /// handed to the ExchangeMailContactGeneralPropertiesDto constructor.
        /// </summary>
        public ExchangeMailContactGeneralPropertiesDto GetMailContactGeneralSettings(int contactId)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactView, contactId);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **mailContactDto  " + SerializationHelper.ToJsonString(contactId));

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion
                    Logger.GetLogger(this.GetType()).Debug("***get mail contact GeneralProperties configuration contactId = " + contactId);

                    ExchangeMailContactDto objExchangeMailContactDto = FetchExchangeMailContactFromDB(contactId);

                    int selectedServerId = 0;
                    selectedServerId = objExchangeMailContactDto.SelectedServerId;
                    Logger.Debug("selectedServerId - " + selectedServerId);

                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + objExchangeMailContactDto.ExchangeOrgKey);

                    objExchangeMailContactDto.RunESHOnly(() =>
                    {
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                            SelectEndpoint<RemoteActiveDirectoryPS>(true).GetAdObjectProperties(objExchangeMailContactDto, hostId);
                    });

                    ExchangeMailContactGeneralPropertiesDto generalSettings = new ExchangeMailContactGeneralPropertiesDto(objExchangeMailContactDto, contactId);
                    return generalSettings;
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {

                throw;
            }

        }


        /// <summary>
        /// Writes general settings and returns a plain status. Policy is checked as an edit, using
        /// the contact id and both caller ids.
        /// </summary>
        public StatusDto UpdateMailContactGeneralSettings(ExchangeMailContactGeneralPropertiesDto mailContactSettings)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactEdit, mailContactSettings.ContactId, mailContactSettings.AuthorizedUser.UserId, mailContactSettings.AuthorizedUser.Id);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **mailContactDto  " + SerializationHelper.ToJsonString(mailContactSettings));

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion
                    Logger.GetLogger(this.GetType()).Debug("***set mail contact General Settings contactId = " + mailContactSettings.ContactId);

                    // Overwritten by the result of UpdateContactGeneralSettings below.
                    ExchangeMailContactGeneralPropertiesDto returnValue = new ExchangeMailContactGeneralPropertiesDto();

                    // The contact is loaded by the settings' ContactId, the same id the policy
                    // check used.
                    ExchangeMailContactDto objExchangeMailContactDto = FetchExchangeMailContactFromDB(mailContactSettings.ContactId);

                    int selectedServerId = 0;
                    selectedServerId = objExchangeMailContactDto.SelectedServerId;
                    Logger.Debug("selectedServerId - " + selectedServerId);

                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + objExchangeMailContactDto.ExchangeOrgKey);
                    var validateHostId = true;
                    if (hostId == 0)
                        validateHostId = false;
               

                    objExchangeMailContactDto.RunESHOnly(() =>
                    {
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                            SelectEndpoint<RemoteActiveDirectoryPS>(true).GetAdObjectProperties(objExchangeMailContactDto, hostId);
                    });
                    // The result must carry a StatusDto, whose two fields the next line copies
                    // into a new status.
                    returnValue = objExchangeMailContactDto.UpdateContactGeneralSettings(mailContactSettings, validateHostId);

                    var stat = new StatusDto { Status = returnValue.StatusDto.Status, StatusText = returnValue.StatusDto.StatusText };
                    // Without a host, the status is forced to DoneEsh regardless of what the
                    // update reported, while StatusText is kept. Example: an update returning any
                    // status with text X comes back as DoneEsh with text X.
                    if (hostId == 0)
                        stat.Status = RemoteExchangeProcessingResults.DoneEsh;
                    return stat;
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {

                throw;
            }
        }
        #endregion

        #region Mail Contact AdvancedProperties
        /// <summary>
        /// Reads advanced settings in the same way as the general reader, except that the
        /// properties DTO is built from the filled contact alone.
        /// </summary>
        public ExchangeMailContactAdvancedPropertiesDto GetMailContactAdvanceedSettings(int contactId)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactView, contactId);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {

                    Logger.Debug("Not Allowed **mailContactDto  " + SerializationHelper.ToJsonString(contactId));

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion
                    Logger.GetLogger(this.GetType()).Debug("***get mail contact AdvancedProperties configuration contactId = " + contactId);

                    ExchangeMailContactDto objExchangeMailContactDto = FetchExchangeMailContactFromDB(contactId);

                    int selectedServerId = 0;
                    selectedServerId = objExchangeMailContactDto.SelectedServerId;
                    Logger.Debug("selectedServerId - " + selectedServerId);

                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + objExchangeMailContactDto.ExchangeOrgKey);

                    objExchangeMailContactDto.RunESHOnly(() =>
                    {
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                            SelectEndpoint<RemoteActiveDirectoryPS>(true).GetAdObjectProperties(objExchangeMailContactDto, hostId);
                    });

                    ExchangeMailContactAdvancedPropertiesDto mailContactAdvanceedSettings = new ExchangeMailContactAdvancedPropertiesDto(objExchangeMailContactDto);
                    return mailContactAdvanceedSettings;
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {

                throw;
            }
        }


        /// <summary>
        /// Writes advanced settings, logging the full request before the policy check.
        /// </summary>
        public StatusDto UpdateMailContactAdvancedSettings(ExchangeMailContactAdvancedPropertiesDto mailContactSettings)
        {
            try
            {
                Logger.Debug("Update MailContactAdvanceSettings" + SerializationHelper.ToJsonString(mailContactSettings));
                #region check OrganizationPolicyAllowance
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactEdit, mailContactSettings.ContactId, mailContactSettings.AuthorizedUser.UserId, mailContactSettings.AuthorizedUser.Id);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **mailContactDto  " + SerializationHelper.ToJsonString(mailContactSettings));

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion
                    Logger.GetLogger(this.GetType()).Debug("***set mail contact AdvancedProperties configuration contactId = " + mailContactSettings.ContactId);

                    ExchangeMailContactAdvancedPropertiesDto returnValue = new ExchangeMailContactAdvancedPropertiesDto();

                    ExchangeMailContactDto objExchangeMailContactDto = FetchExchangeMailContactFromDB(mailContactSettings.ContactId);

                    int selectedServerId = 0;
                    selectedServerId = objExchangeMailContactDto.SelectedServerId;
                    Logger.Debug("selectedServerId - " + selectedServerId);

                    int hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + objExchangeMailContactDto.ExchangeOrgKey);
                    var validateHostId = true;
                    if (hostId == 0)
                        validateHostId = false;

                    objExchangeMailContactDto.RunESHOnly(() =>
                    {
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                            SelectEndpoint<RemoteActiveDirectoryPS>(true).GetAdObjectProperties(objExchangeMailContactDto, hostId);
                    });
                    // Both actions call UpdateContactAdvancedSettings with the same request and
                    // host flag, differing only in the last argument: true for the first action,
                    // false for the second. Each assigns returnValue, so the status below comes
                    // from whichever action ran last.
                    HandleAttributesWriteAccessDenial(() => returnValue = objExchangeMailContactDto.UpdateContactAdvancedSettings(mailContactSettings, validateHostId, true)
                        , () => returnValue = objExchangeMailContactDto.UpdateContactAdvancedSettings(mailContactSettings, validateHostId, false));

                    var stat = new StatusDto { Status = returnValue.StatusDto.Status, StatusText = returnValue.StatusDto.StatusText };

                    // Applies the same DoneEsh override as the general-settings update when no
                    // host was resolved.
                    if (hostId == 0)
                        stat.Status = RemoteExchangeProcessingResults.DoneEsh;
                    return stat;
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {

                throw;
            }
        }
        #endregion
        /// <summary>
        /// Deletes a contact by id on behalf of apiUserId. The contact is read from Active
        /// Directory, marked with OperationType Delete and passed to
        /// ApplyContactUpdatesFromActiveDirectory, whose status is returned. A second action
        /// disables and re-enables the mail user through Exchange. A contact with SelectedServerId
        /// 0 reports DoneEsh.
        /// </summary>
        public StatusDto DeleteMailContact(int contactId, int apiUserId)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                // This IsAllowed overload takes the contact id and the api user id.
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactDelete, contactId, apiUserId);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **contactId  " + contactId);

                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion
                    Logger.GetLogger(this.GetType()).Debug("***delete mail user contactId = " + contactId);
                    // Defaults to status None with empty text. This is what gets cloned and
                    // returned if neither action assigns a new status.
                    StatusDto returnValue = new StatusDto { Status = RemoteExchangeProcessingResults.None, StatusText = "" };
                    // Starts as an empty DTO, so the second action and the server check after it
                    // have an object to read even if the fetch never assigned one.
                    ExchangeMailContactDto objExchangeMailContactDto = new ExchangeMailContactDto();
                    HandleAttributesWriteAccessDenial(() =>
                    {
                        // The contact comes from Active Directory by id, not from the database as
                        // in the other per-contact methods.
                        objExchangeMailContactDto = FetchContactFromActiveDirectory(contactId);
                        objExchangeMailContactDto.OperationType = "Delete";
                        // The final argument, true, is passed as given to
                        // ApplyContactUpdatesFromActiveDirectory.
                        returnValue = ApplyContactUpdatesFromActiveDirectory(objExchangeMailContactDto, apiUserId, true);
                    },
                    () =>
                    {

                        // Copies the contact's server id onto the shared recipient transaction
                        // before the Exchange commands run.
                        _exchangeRecipientTransaction.SelectedServerId = objExchangeMailContactDto.SelectedServerId;

                        Logger.Debug("**Exchange Again objExchangeMailContactDto" + SerializationHelper.ToJsonString(objExchangeMailContactDto));

                        // Runs Disable and then Enable on the contact's server, each at High
                        // priority, with each result written to ExchangeResult.
                        CommonHelper.RunActionWithBooleanTimeout<int, ExchangeMailContactDto>(ServerOperations.DisableMailUserContact, objExchangeMailContactDto.SelectedServerId, r =>
                        {
                            objExchangeMailContactDto.ExchangeResult = ExchangeResults.Create(r);
                        }, (serverId, obj) =>
                        {
                            EnsureHierarchy(obj);
                            BRARENEX.Provisioning.Endpoints.RemoteExchangePS remoteexchangePS = SelectEndpoint<BRARENEX.Provisioning.Endpoints.RemoteExchangePS>(serverId);
                            ExchangeRemoteCommandResults r = remoteexchangePS.DisableMailUserExchangePowerShell(obj);
                            return r;
                        }, ServicePriority.High, objExchangeMailContactDto);

                        CommonHelper.RunActionWithBooleanTimeout<int, ExchangeMailContactDto>(ServerOperations.EnableMailUserContact, objExchangeMailContactDto.SelectedServerId, r =>
                        {
                            objExchangeMailContactDto.ExchangeResult = ExchangeResults.Create(r);
                        }, (serverId, c) =>
                        {
                            EnsureHierarchy(c);
                            BRARENEX.Provisioning.Endpoints.RemoteExchangePS remoteexchangePS = SelectEndpoint<BRARENEX.Provisioning.Endpoints.RemoteExchangePS>(serverId);
                            ExchangeRemoteCommandResults r = remoteexchangePS.EnableMailUserExchangePowerShell(c);
                            return r;
                        }, ServicePriority.High, objExchangeMailContactDto);
                    }
                    );

                    // The returned status is a clone, so the DoneEsh override does not alter
                    // returnValue.
                    var stat = returnValue.Clone();
                    // Example: a contact with SelectedServerId 0 returns DoneEsh, even if the
                    // Active Directory step reported None.
                    if (objExchangeMailContactDto.SelectedServerId == 0)
                    {
                        stat.Status = RemoteExchangeProcessingResults.DoneEsh;
                    }

                    return stat;

                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {

                throw;
            }
        }



        #region BulkMailContacts
        /// <summary>
        /// Checks whether a batch of contacts can be created. After organisation policy and a limit
        /// check, each contact gets the batch's app context and temp code. Contacts the caller may
        /// create are sent to BulkMailContactAdd, and the first returned result becomes the batch
        /// result. Throws only for the batch-level policy and quota denials; otherwise returns the
        /// input DTO with results set.
        /// </summary>
        public ExchangeBulkMailContactListDto CheckBulkMailContactFeasibility(ExchangeBulkMailContactListDto inputDto)
        {
            try
            {
                #region check OrganizationPolicyAllowance
                // The batch-level check uses the caller's own email address. The per-contact check
                // further down uses each contact's external address instead.
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactCreate, inputDto.AuthorizedUser.EmailAddress, inputDto.ExchangeOrgKey, inputDto.AuthorizedUser.Id);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **inputDto  " + SerializationHelper.ToJsonString(inputDto));
                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion

                    var resource = BRARENEX.Common.Constants.Products.Exchange;
                    var subscriptionId = _licenseTransaction.GetResourceSubscriptionId(inputDto.ExchangeOrgKey, resource);


                    // *MCC4
                    var check1 = CheckDailyAndTotalLimitationForResource(subscriptionId, DAL.ActionType.Create, resource, 1, 1);
                    // A non-null result from the limit check refuses the batch with
                    // LicenseQuotaValidationFailed; null lets it continue.
                    if (check1 != null)
                    {
                        Logger.Debug("Not Allowed **inputDto  " + SerializationHelper.ToJsonString(inputDto));

                        TransactionResponse response = new TransactionResponse
                        {
                            StatusCode = System.Net.HttpStatusCode.NotFound,
                            StatusText = "LicenseQuotaValidationFailed"
                        };
                        throw new NotAllowedException(response);
                    }
                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                throw exn;
            }

            catch (Exception ex)
            {
                throw;
            }

            // These steps sit after the try block, so exceptions raised here do not pass through
            // the catches above.
            var tempUserAuthenticationCode = inputDto.TempUserAuthenticationCode;

            foreach (var item in inputDto.MailContacts)
            {
                // Every contact, allowed or not, receives the batch's app context and temp code
                // before the per-contact policy filter.
                item.SetAppContext(inputDto.GetAppContext());
                item.TempUserAuthenticationCode = tempUserAuthenticationCode;

            }
            //Fast fail if none are allowed
            // Authorization for string value mail
            IEnumerable<ExchangeBulkMailContactDto> allowedMailContact = inputDto.MailContacts.Where(mc => Policy.IsAllowed(PolicyAction.MailContactCreate, mc.ExternalEmailAddress, inputDto.ExchangeOrgKey, inputDto.AuthorizedUser.Id));
            // allowedMailContact is a deferred LINQ query, so Policy.IsAllowed runs again for each
            // contact every time it is enumerated: once here for Any, and again when the worker
            // builds the address list.
            if (!allowedMailContact.Any())
            {
                TransactionResponse response = new TransactionResponse
                {
                    StatusCode = System.Net.HttpStatusCode.NotFound,
                    StatusText = "OperationNotAllowed"
                };
                // When no contact is allowed, every contact in the batch gets the NotFound
                // OperationNotAllowed result, and the DTO is returned without an exception.
                foreach (var mailcontact in inputDto.MailContacts)
                    mailcontact.SetResult(response);
            }
            else
            {
                int hostId = 0;
                hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + inputDto.ExchangeOrgKey);
                // EnsureHierarchy is applied to the batch DTO once here, and again to the DTO the
                // worker receives.
                EnsureHierarchy(inputDto);
                // The lambda returns s, which is true only when the first reported result was a
                // success.
                inputDto.RunWithEsh(() =>
               {
                   Logger.Debug("***CheckBulkMailContactFeasibility 1");
                   ExchangeBulkMailContactDtoListV2 inputDtoV2 = null;
                   // The result callback only logs. The outcome is read from inputDtoV2, which the
                   // worker fills through its out parameter.
                   var results = CommonHelper.RunActionWithBooleanTimeout<int, ExchangeBulkMailContactListDto>(ServerOperations.BulkMailContactAdd, inputDto.SelectedServerId, r =>
                   {
                       Logger.Debug("***CheckBulkMailContactFeasibility 2");
                   }, (serverId, c) =>
                   {
                       EnsureHierarchy(c);
                       Logger.Debug("***BulkMailContactAdd 3");
                       // The endpoint is chosen by the runner's server id, with true as the second
                       // argument.
                       var remoteexchangePS = SelectEndpoint<BRARENEX.Provisioning.Endpoints.RemoteExchangePS>(serverId, true);
                       // Only non-empty external addresses of allowed contacts are sent. Example:
                       // allowed contacts with addresses a, empty and b send a two-element array.
                       var exchangeMailcontact = allowedMailContact.Select(mc => mc.ExternalEmailAddress).Where(cts => !String.IsNullOrEmpty(cts)).ToList();

                       // AD Mail Contact is checked here becausae the cmdlet is creating the contact, not updating
                       ExchangeRemoteCommandResults r = remoteexchangePS.BulkMailContactAdd(exchangeMailcontact.ToArray(), false, out inputDtoV2);
                       Logger.Debug("***BulkMailContactAdd 4");

                       return r;
                   }, ServicePriority.Highest, inputDto);
                   Logger.Debug("***CheckBulkMailContactFeasibility 5");

                   TransactionResponse failureResults = new TransactionResponse();
                   var s = false;
                   // Only the first contact's ExchangeResult in inputDtoV2 decides the batch
                   // outcome. When inputDtoV2 or that result is null, failureResults stays a
                   // default TransactionResponse and s stays false.
                   var errorResult = inputDtoV2 == null ? null : inputDtoV2.MailContacts.Select(s1 => s1.ExchangeResult).FirstOrDefault();
                   if (errorResult != null)
                   {
                       // Success maps to OK and anything else to NotFound; both carry
                       // Results.ToString() as Status and StatusText. Example: results Success
                       // then a failure still give OK for the batch.
                       failureResults = errorResult.Success
                       ? new TransactionResponse
                       {
                           StatusCode = System.Net.HttpStatusCode.OK,
                           Status = errorResult.Results.ToString(),
                           StatusText = errorResult.Results.ToString()
                       }
                       : new TransactionResponse
                       {
                           StatusCode = System.Net.HttpStatusCode.NotFound,
                           Status = errorResult.Results.ToString(),
                           StatusText = errorResult.Results.ToString()
                       };
                       s = failureResults.StatusCode == System.Net.HttpStatusCode.OK;
                   }
                   Logger.Debug("***CheckBulkMailContactFeasibility 6");

                   // The response is applied to the whole batch DTO rather than to individual
                   // contacts.
                   inputDto.SetResult(failureResults);
                   Logger.Debug("***CheckBulkMailContactFeasibility 7");

                   return s;
               });
              
                Logger.Debug("***CheckBulkMailContactFeasibility 8");

            }
            // Returns the same batch DTO in every case that does not throw, carrying either
            // per-contact denial results or the batch result from the lambda.
            return inputDto;
        }

        /// <summary>
        /// Creates mail contacts in bulk. Unlike the feasibility check, a missing sync host throws
        /// LdapError and the allowed list is materialised once. Host pairings are resolved for
        /// Exchange endpoints. After the command, the organisation's stored mail-contact count
        /// grows by the number of allowed contacts whose ExchangeResult reports success.
        /// </summary>
        public ExchangeBulkMailContactListDto AddBulkMailContacts(ExchangeBulkMailContactListDto inputDto)
        {
            try
            {
                // Captured for the organisation counter at the end. The host pairings use the key
                // taken from the first contact instead.
                var orgKey = inputDto.ExchangeOrgKey;
                #region check OrganizationPolicyAllowance
                bool isAllowed = Policy.IsAllowed(PolicyAction.MailContactCreate, inputDto.AuthorizedUser.EmailAddress, inputDto.ExchangeOrgKey, inputDto.AuthorizedUser.Id);
                Logger.Debug("isAllowed " + isAllowed);
                if (!isAllowed)
                {
                    Logger.Debug("Not Allowed **inputDto  " + SerializationHelper.ToJsonString(inputDto));
                    TransactionResponse response = new TransactionResponse
                    {
                        StatusCode = System.Net.HttpStatusCode.NotFound,
                        StatusText = "OperationNotAllowed"
                    };
                    throw new NotAllowedException(response);
                }
                else
                {

                    #endregion

                    //Fast fail if none are allowed
                    // Authorization for string value mail
                    var inputList = inputDto.MailContacts.Where(mc => Policy.IsAllowed(PolicyAction.MailContactCreate, mc.ExternalEmailAddress, inputDto.ExchangeOrgKey, inputDto.AuthorizedUser.Id)).ToList();

                    Logger.Debug("BulkMailContacts Allowed contacts :" + SerializationHelper.ToJsonString(inputList));

                    // inputList is materialised with ToList, so policy runs once per contact. An
                    // empty list marks every contact as not allowed without throwing.
                    if (!inputList.Any())
                    {
                        TransactionResponse response = new TransactionResponse
                        {
                            StatusCode = System.Net.HttpStatusCode.NotFound,
                            StatusText = "OperationNotAllowed"
                        };
                        foreach (var mailcontact in inputDto.MailContacts)
                            mailcontact.SetResult(response);
                    }
                    else
                    {
                        var hostId = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostIdForEndpointsWithAffinity(SyncEndpointPrefix + inputDto.ExchangeOrgKey);
                        // Here a missing host is fatal for the whole batch and is thrown as
                        // LdapError before any Exchange work.
                        if (hostId == 0)
                        {
                            string ldapDetailed = "LDAP Error not configured.";
                            var AdErrorResponse = GetTransactionResponse(TransactionResponseStatus.LdapError, ldapDetailed);
                            throw new NotAllowedException(AdErrorResponse);
                        }
                        else
                        {
                            ExchangeBulkMailContactDtoListV2 inputDtoV2 = null;

                            // mailDtos collects every contact in the batch, in input order.
                            var mailDtos = new List<ExchangeBulkMailContactDto>();
                            foreach (var mailcontact in inputDto.MailContacts)
                            {
                                Logger.Debug("BulkMailContacts EnsureHierarchy contacts :" + SerializationHelper.ToJsonString(mailcontact));

                                // EnsureHierarchy runs on every contact in the batch, including
                                // those the policy filter dropped.
                                EnsureHierarchy(mailcontact);
                                mailDtos.Add(mailcontact);

                            }

                            Logger.Debug("BulkMailContacts  After EnsureHierarchy contact :" + SerializationHelper.ToJsonString(mailDtos));


                            Logger.DebugFormat("Before Exchange: {0}", mailDtos.FirstOrDefault().ExchangeOrgKey);

                            // inputList is non-empty on this branch, so MailContacts has at least
                            // one item and FirstOrDefault returns a contact rather than null.
                            var exchangeOrgKey = mailDtos.FirstOrDefault().ExchangeOrgKey;
                            // Host pairings come from endpoint affinity for the
                            // Provisioning-Remote-ExchangePS- prefix and this organisation key.
                            // They are handed both to the runner and to the endpoint selection in
                            // the worker.
                            var hostPairings = SelectEndpointsTransaction(Common.Constants.VpnLocations.LosAngeles).ResolveHostsToEndpointsAffinity("Provisioning-Remote-ExchangePS-", exchangeOrgKey);

                            Logger.DebugFormat("BulkMailContacts hostPair:{0}", SerializationHelper.ToJsonString(hostPairings));



                            inputDto.RunWithEsh(() =>
                            {
                                Logger.DebugFormat("BulkMailContacts hostPair2:{0}", SerializationHelper.ToJsonString(hostPairings));

                                // This runner takes the organisation key and host pairings instead
                                // of a server id. The result callback is empty, so the outcome is
                                // read afterwards from inputDtoV2.
                                var results = CommonHelper.RunActionWithBooleanTimeoutContextualData<string, ExchangeBulkMailContactListDto, ExchangeBulkMailContactDtoListV2>(ServerOperations.BulkMailContactAdd, exchangeOrgKey, hostPairings, r =>
                           {
                           }, (local, c) =>
                           {
                               EnsureHierarchy(c);

                               Logger.DebugFormat("BulkMailContacts EnsureHierarchy2:{0}", SerializationHelper.ToJsonString(c));

                               // The endpoint comes from SelectPreferedThenActiveEndpoint, using
                               // the host pairings and the worker's first lambda argument, with
                               // true passed as given.
                               var remoteexchangePS = SelectPreferedThenActiveEndpoint<BRARENEX.Provisioning.Endpoints.RemoteExchangePS>(hostPairings, local, true);
                               // The address array is built from inputList, not from all contacts,
                               // and empty addresses are dropped.
                               var exchangeMailcontact = inputList.Select(mc => mc.ExternalEmailAddress).Where(cts => !String.IsNullOrEmpty(cts)).ToList();

                               // inputDtoV2 is captured by the outer lambda and written through
                               // the out parameter. This is how the mapping after the runner sees
                               // the command's per-contact results.
                               ExchangeRemoteCommandResults r = remoteexchangePS.BulkMailContactAdd(exchangeMailcontact.ToArray(), false, out inputDtoV2);

                               Logger.DebugFormat("BulkMailContacts r:{0}", r);
                               return r;
                           }, ServicePriority.Highest, inputDto);

                                TransactionResponse failureResults = new TransactionResponse();
                                var s = false;
                                // Applies the same first-result rule as the feasibility check: one
                                // entry decides OK or NotFound for the whole batch.
                                var errorResult = inputDtoV2 == null ? null : inputDtoV2.MailContacts.Select(s1 => s1.ExchangeResult).FirstOrDefault();
                                if (errorResult != null)
                                {
                                    failureResults = errorResult.Success
                                    ? new TransactionResponse
                                    {
                                        StatusCode = System.Net.HttpStatusCode.OK,
                                        Status = errorResult.Results.ToString(),
                                        StatusText = errorResult.Results.ToString()
                                    }
                                    : new TransactionResponse
                                    {
                                        StatusCode = System.Net.HttpStatusCode.NotFound,
                                        Status = errorResult.Results.ToString(),
                                        StatusText = errorResult.Results.ToString()
                                    };
                                    s = failureResults.StatusCode == System.Net.HttpStatusCode.OK;
                                }

                                // As in the feasibility check, the response goes onto the batch
                                // DTO, and s becomes the lambda's return value.
                                inputDto.SetResult(failureResults);
                                return s;
                            });


                            Logger.Debug("BulkMailContacts inputDto:" + SerializationHelper.ToJsonString(inputDto));

                            // Success is counted per contact, over inputList items whose
                            // ExchangeResult is set and reports Success.
                            var mailContactList = inputList.Where(mc => mc.ExchangeResult != null && mc.ExchangeResult.Success).ToList();

                            // When no contact succeeded, the organisation counter is left
                            // untouched.
                            if (mailContactList.Any())
                            {
                                var contactsCount = mailContactList.Count();

                                // The organisation's current Exchange record is looked up with the
                                // key captured at the start of the method.
                                DAL.Exchange currentExchange = _exchangeEnrollment.GetCurrentExchange(orgKey);
                                if (currentExchange != null)
                                {
                                    // A positive stored count is increased by the number of
                                    // successes; otherwise it is replaced by that number. Example:
                                    // stored 5 with 3 successes gives 8; stored 0 with 3 successes
                                    // gives 3.
                                    if (currentExchange.ExchangeMailContacts > 0)
                                        currentExchange.ExchangeMailContacts = currentExchange.ExchangeMailContacts + contactsCount;
                                    else
                                        currentExchange.ExchangeMailContacts = contactsCount;

                                    // The count is written back only when the organisation has a
                                    // current Exchange record; with none, it is not stored.
                                    _exchangeEnrollment.UpdateExchange(currentExchange);
                                }

                            }


                        }
                    }
                    // Returns the input DTO, carrying the batch result if the RunWithEsh lambda
                    // ran.
                    return inputDto;

                    #region check OrganizationPolicyAllowance
                }
                #endregion
            }
            catch (NotAllowedException exn)
            {
                // Policy and LdapError denials are rethrown as NotAllowedException; other failures
                // are rethrown by the last catch.
                throw exn;
            }

            catch (Exception ex)
            {
                throw;
            }
        }

        #endregion
        #endregion
    }
}
