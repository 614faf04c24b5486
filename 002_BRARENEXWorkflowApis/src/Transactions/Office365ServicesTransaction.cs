/*
 * Synchronises Office 365 domains, subscriptions, users and licence SKUs with the local
 * organization, server and licence records. It also sends subscription renewal mails. Each
 * collaborator is a property that must be assigned before any method runs, because the methods use
 * those properties without null checks. SyncOffice365Resources chooses the organizations that are
 * due for a sync and sorts them into domain and reseller lists. It then syncs domains for the
 * first list, and subscriptions, heavy-client server status and users for the second.
 * ImportOffice365Resources runs either a SKU-only sync or a full import that starts from the
 * lowest-Id organization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints;
using BRARENEX.Workflow.Apis.Controllers;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Provisioning;
using BRARENEX.Workflow.Apis.Models.Resource;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Users;
using BRARENEX.Workflow.Apis.Transactions.Helper.Emails;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class Office365ServicesTransaction:  ServicesBaseTransaction, IOffice365ServicesTransaction
    {
        private IOrganizationTransaction _organizationTransaction;
        private IO365UserTransaction _office365UserTransaction;
        private IExchangeMailDomainTransaction _exchangeMailDomainTransaction;
        private IO365SubscriptionTransaction _o365SubscriptionTransaction;
        private IServersTransaction _servers;
        private ILicenseTransaction _licenseTransaction;
        private IEndpointsTransaction _endpoints;
        private IEmailHelperTransaction _emailHelper;
        private IUserTransaction _user;
        /// <summary>
        /// Has no initial value, so it stays null until the ServerLicenseStatus setter assigns a
        /// dictionary.
        /// </summary>
        private Dictionary<string, string> _serverLicenseStatus;
        public StringBuilder RetMessages=new StringBuilder();
        public IOrganizationTransaction OrganizationTransaction
        {
            get { return _organizationTransaction; }
            set { _organizationTransaction = value; }
        }
        public IO365UserTransaction Office365UserTransaction
        {
            get { return _office365UserTransaction; }
            set { _office365UserTransaction = value; }
        }
        public IExchangeMailDomainTransaction ExchangeMailDomainTransaction
        {
            get { return _exchangeMailDomainTransaction; }
            set { _exchangeMailDomainTransaction = value; }
        }
        public IO365SubscriptionTransaction O365SubscriptionTransaction
        {
            get { return _o365SubscriptionTransaction; }
            set { _o365SubscriptionTransaction = value; }
        }
        public IServersTransaction ServerTransaction
        {
            get { return _servers; }
            set { _servers = value; }
        }
        public ILicenseTransaction LicenseTransaction
        {
            get { return _licenseTransaction; }
            set { _licenseTransaction = value; }
        }
        public IEndpointsTransaction Endpoints
        {
            get { return _endpoints; }
            set { _endpoints = value; }
        }
        public IEmailHelperTransaction EmailHelperTransaction
        {
            get { return _emailHelper; }
            set { _emailHelper = value; }
        }

        public IUserTransaction UserTransaction
        {
            get { return _user; }
            set { _user = value; }
        }

        public Dictionary<string, string> ServerLicenseStatus
        {
            get { return _serverLicenseStatus; }
            set { _serverLicenseStatus = value; }
        }

        /// <summary>
        /// Finds the Exchange mail domain whose LinkedO365Domains holds domainName, comparing names
        /// without regard to case, so "Contoso.com" matches "contoso.com". Returns null when no
        /// candidate has such a link.
        /// </summary>
        private ExchangeMailDomain GetProvisionDomainDetails(string domainName, int apiUserId)
        {
            var provsionDomain = OrganizationTransaction.GetProvisionDomainByDomain(domainName, apiUserId);
            // Quick path: if the provision domain for the name already lists the name among its
            // linked Office 365 domains, no wider search is needed.
            if (provsionDomain != null && provsionDomain.LinkedO365Domains != null &&
                provsionDomain.LinkedO365Domains.Exists(selDom => String.Compare(domainName, selDom.DomainName, StringComparison.OrdinalIgnoreCase) == 0))
            {
                return provsionDomain;
            }

            // With no provision domain the search covers every Exchange mail domain. Otherwise it
            // covers only the domains hosted on that domain's host.
            var domains = provsionDomain == null
              ? ExchangeMailDomainTransaction.GetAllExchangeMailDomains()
              : ExchangeMailDomainTransaction.GetHostedDomains(provsionDomain.HostId);

            if (provsionDomain != null)
            {
                // Inserted at index 0 so the provision domain is the first candidate the loop
                // checks.
                domains.Insert(0, provsionDomain);
            }
            foreach (var entDomains in domains)
            {
                // Like the early check, this loop skips domains whose LinkedO365Domains is null.
                if (entDomains.LinkedO365Domains != null &&
                    entDomains.LinkedO365Domains.Exists(
                        selDom => String.Compare(domainName, selDom.DomainName, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    return entDomains;
                }
            }


            return null;

        }
        public StatusDto SyncOffice365Resources(int apiUserId, bool logging = false, int orgId = 0, bool syncDomains = true, bool syncSubscription = true, bool syncUsers = true)
        {
            // syncSubscription and syncUsers are passed only to this call. The owner, domain and
            // reseller processing below runs whatever their values, as do logging and orgId.
            if (syncDomains)
            {
                SyncDomainsAndRelatedO365Resources(apiUserId, logging, orgId, syncSubscription, syncUsers);
            }

            // The cutoff is 24 hours before the current UTC time. If it is Tuesday 10:00 UTC, an
            // organization last synced Monday 09:00 is due, and one synced Monday 11:00 is
            // skipped.
            var yesterday =DateTime.UtcNow.AddDays(-1).ToSqlMinDateTimeIfNull();

            var orgsToSync = OrganizationTransaction.GetAllOrganizationIds().Where(j => j.UTCLastSyncedDate <= yesterday).ToList();

            // Collects each distinct positive ParentOrgId among the due organizations.
            // Organizations with a null or zero parent contribute no owner.
            var distinctOwners = orgsToSync.Where(a => a.ParentOrgId != null && a.ParentOrgId > 0).GroupBy(f => f.ParentOrgId).Select(x => x.Key).ToList();

            var domainOrgs = new List<O365OrganizationDto>();
            var resellerOrgs = new List<O365OrganizationDto>();
            foreach (var currentOwner in distinctOwners)
            {
                var owner = currentOwner;
                // A deferred query of the parent Ids of unmarked organizations other than the
                // owner. It is evaluated again on each Contains call in the next statement.
                var owners = orgsToSync.Where(s => s.MarkedForSubscriptionUpgradeorDowngrade == false && s.Id != owner).OrderBy(q => q.ParentOrgId).GroupBy(n => n.ParentOrgId).Select(n=>n.Key);
                // Adds the unmarked organizations that are the owner itself or are the parent of
                // some other unmarked due organization.
                resellerOrgs.AddRange(orgsToSync.Where(s => s.MarkedForSubscriptionUpgradeorDowngrade == false && (  s.Id == owner || owners.Contains(s.Id))).OrderBy(q => q.ParentOrgId));

                // Organizations marked for an upgrade or downgrade go only to the reseller list,
                // and only when they are the owner or its direct child.
                resellerOrgs.AddRange(orgsToSync.Where(s => s.MarkedForSubscriptionUpgradeorDowngrade == true && (s.ParentOrgId == owner || s.Id == owner)).OrderBy(q => q.ParentOrgId).ToList());
                // For the owner and each of its unmarked direct children, the organization and its
                // own unmarked direct children are added. With owner 5 and child 7, org 7 is added
                // once under 5 and once again under itself.
                foreach (var org in orgsToSync.Where(s => s.MarkedForSubscriptionUpgradeorDowngrade == false && (s.ParentOrgId == owner || s.Id == owner)).OrderBy(q => q.ParentOrgId).ToList())
                {
                    domainOrgs.AddRange (orgsToSync.Where(s => s.MarkedForSubscriptionUpgradeorDowngrade == false && (s.ParentOrgId == org.Id || s.Id == org.Id)).OrderBy(q => q.ParentOrgId));
                }
            }
            // The organization with Id 1 joins the reseller list last whenever it is due and
            // unmarked, whether or not an owner pass already added it.
            resellerOrgs.AddRange(orgsToSync.Where(s => s.MarkedForSubscriptionUpgradeorDowngrade == false && (s.Id == 1)).OrderBy(q => q.ParentOrgId).ToList());

            // Each domain organization is synced with the Microsoft SSO constant, the Microsoft
            // reseller type and the caller's apiUserId, using its own parent and SyncPriority.
            foreach (var currentDomainOrg in domainOrgs)
            {

                SyncDomainsWithSP(currentDomainOrg.Id, currentDomainOrg.ParentOrgId, currentDomainOrg.SyncPriority,
                    Constants.Common.MicrosoftSSO, (int)Enums.ResellerType.Microsoft,apiUserId);
            }

            foreach (var currentResellerOrg in resellerOrgs)
            {
                // The resource lists are fetched again for every reseller organization through a
                // new HomeController instance.
                var reqData = new HomeController().GetResourcesLists();

                var hc_sku = reqData.HCPlans.ToList();
                // Keeps only the heavy-client plan Ids that equal the Hybrid resource type value.
                // Subscriptions on those plans are excluded from the server status update.
                var hybridTypeHc_Sku = hc_sku.Select(b => b.Id).Where(a => (int)Enums.ResourceType.Hybrid == a);
                // The marked flag is read before the subscription sync and then passed to
                // SyncUsers for this organization.
                bool alertStatus = currentResellerOrg.MarkedForSubscriptionUpgradeorDowngrade;
                // Server status is updated only when the subscription sync reports true. Users are
                // synced either way.
                if (SyncSubscriptionWithSp(currentResellerOrg.ParentOrgId, currentResellerOrg.Id, currentResellerOrg.SyncPriority))
                {

                    // The organization's subscriptions are processed in descending PlanId order.
                    var subDetails = OrganizationTransaction.GetAllSubscriptionByOrgId(currentResellerOrg.Id).OrderByDescending(s => s.PlanId).ToList();

                    foreach (var currentSubscription in subDetails)
                    {
                        var xServer = ServerTransaction.GetServerDetailsById(currentSubscription.ServerId);
                        if (xServer != null)
                        {
                            int serverTypeHC;
                            // Only subscriptions on non-hybrid plans whose server is of the
                            // HeavyClient resource type update that server's status. Subscriptions
                            // whose server is not found are skipped.
                            if (!hybridTypeHc_Sku.Contains(currentSubscription.PlanId) &&
                                (serverTypeHC = xServer.ServerType.ResourceType.ResourceTypeId) == (int)Enums.ResourceType.HeavyClient)
                            {
                                UpdateServerStatusWithSubscriptionStatus(
                                    Convert.ToInt32(currentSubscription.Status), currentSubscription.ServerId);
                            }
                        }
                    }
                }
                SyncUsers(currentResellerOrg.Id, alertStatus, currentResellerOrg.MicrosoftIndirectResellerAccount);
            }
            // The result is Success no matter what the domain, subscription or user calls return.
            return new StatusDto { Status = "Success", Success = true };
        }

        public StatusDto ImportOffice365Resources(bool logging = false, string hostUrl = "", bool runOnlySKUSync = false)
        {
            // SKU-only mode syncs licences against the heavy-client plans and then returns. No
            // organization or user import runs in this mode.
            if (runOnlySKUSync)
            {
                var reqData = new HomeController().GetResourcesLists();
                var fetchSkus = LicenseTransaction.FetchAndSyncLicensesFromOffice365(reqData.HCPlans.ToList());
                // A null fetch result and a result carrying an Error are both reported with the
                // StringResponse status and a matching message, and neither is passed to the
                // update.
                if (fetchSkus == null)
                {
                    LogSsoMessage("Sku Sync response is empty");
                    return new StatusDto { Status = Constants.Common.StringResponse, Message = "Sku Sync response is empty" };
                }
                if (fetchSkus.Error != null)
                {
                    LogSsoMessage("Error in Sku Sync response");
                    return new StatusDto { Status = Constants.Common.StringResponse, Message = "Error in Sku Sync response" };
                }
                return LicenseTransaction.UpdateLicensesFromOffice365(fetchSkus);
            }

            // The root organization is the first Office 365 organization; with none, there is nothing to import.
            var rootOrg = OrganizationTransaction.GetAllOrganizationIds().OrderBy(x => x.Id).Take(1).ToList();
            if (!rootOrg.Any())
            {
                return new StatusDto { Status = "Success", Success = true };
            }

            // The reseller account is the first user profile that belongs to a group whose
            // permission group is named "Onboarding Administrator", or null when no profile
            // matches.
            rootOrg[0].MicrosoftIndirectResellerAccount=OrganizationTransaction.GetUserProfiles().ToList()
                .FirstOrDefault(y => y.UserProfileGroups.FirstOrDefault(s => s.PermissionGroup.Name == "Onboarding Administrator") != null)
                ;

            // Organizations are synced before users. Both receive the same single-element list,
            // with the reseller account already set.
            SyncMicrosoftIndirectResellerOrganizations(rootOrg, 1);

            SyncMicrosoftIndirectResellerO365Users(rootOrg);

            return new StatusDto { Status = "Success", Success = true };
        }

        private SyncStatusDto SyncOrg(int orgId, ResourceListDto resources)
        {
            // Syncs domains for one organization with parent 1, priority 0 and API user 1, using
            // the Microsoft SSO and Microsoft reseller values.
            var status = SyncDomainsWithSP(orgId, 1, 0, Constants.Common.MicrosoftSSO, (int)Enums.ResellerType.Microsoft,1);
            var isValidMessage = new Func<object, bool>((s) => string.IsNullOrEmpty(s.ToString()));
            // An empty status text becomes the Status itself. Any other text is returned as the
            // Message under the StringResponse status.
            return isValidMessage(status) ? new SyncStatusDto { Status = status } : new SyncStatusDto { Status = Constants.Common.StringResponse, Message = status };
        }

        private SyncStatusDto SyncDomains(int apiUserId, bool logging = false)
        {
            LogSsoMessage("Domain Sync Started");



            // Fetches domains from Office 365 with the fixed argument 1 and the caller's logging
            // flag.
            var domains = ExchangeMailDomainTransaction.FetchAndSyncDomainsFromOffice365(1, logging);
            // Stops before any local update when the fetch returns nothing or an error, reporting
            // a StringResponse status with a message.
            if (domains == null)
            {
                const string statusMessage = "Response returned from Office 365 is empty.";
                LogSsoMessage(statusMessage);
                return new SyncStatusDto { Status = Constants.Common.StringResponse, Message = statusMessage };
            }
            if (domains.Error != null)
            {
                const string statusMessage = "Error in Domain Sync Response";
                LogSsoMessage(statusMessage);
                return new SyncStatusDto { Status = Constants.Common.StringResponse, Message = statusMessage };
            }
            var syncStatus = ExchangeMailDomainTransaction.UpdateExchangeDomainsFromOffice365(domains, apiUserId);
            LogSsoMessage("Hosted office 365 domains synced..");


            // The status and message of the local domain update are copied into the sync result
            // unchanged.
            return new SyncStatusDto { Status = syncStatus.Status, Message = syncStatus.Message };
        }

        private SyncStatusDto SyncSubscription(int orgId, ResourceListDto resources)
        {
            LogSsoMessage("Subscription sync started");


            // Subscriptions are synced with parent 1 and priority 0. On failure both the status
            // and the message are StringResponse.
            if (!SyncSubscriptionWithSp(1, orgId, 0))
            {
                LogSsoMessage("Initial Office 365 Tenant not synced");
                return new SyncStatusDto { Status = Constants.Common.StringResponse, Message = Constants.Common.StringResponse };
            }

            var hc_sku = resources.HCPlans.ToList();
            var hybridTypeHc_Sku = hc_sku.Select(b => b.Id).Where(a => (int)Enums.ResourceType.Hybrid == a);


            // An orgId of zero or less falls back to organization 1. An orgId of 0 therefore reads
            // organization 1's subscriptions.
            var subDetails = OrganizationTransaction.GetAllSubscriptionByOrgId(orgId > 0 ? orgId : 1).OrderByDescending(s => s.PlanId).ToList();


            foreach (var currentSubscription in subDetails)
            {
                var xServer = ServerTransaction.GetServerDetailsById(currentSubscription.ServerId);
                if (xServer != null)
                {
                    int serverTypeHC;
                    if (!hybridTypeHc_Sku.Contains(currentSubscription.PlanId) && (serverTypeHC = xServer.ServerType.ResourceType.ResourceTypeId) == (int)Enums.ResourceType.HeavyClient)
                    {
                        // Uses the same filter as SyncOffice365Resources: non-hybrid plans on
                        // HeavyClient servers only. A StringResponse result from the update is
                        // logged together with the subscription status.
                        var subUpdateStatus = UpdateServerStatusWithSubscriptionStatus(Convert.ToInt32(currentSubscription.Status), currentSubscription.ServerId);
                        if (subUpdateStatus == Constants.Common.StringResponse)
                        {
                            LogSsoMessage("Heavy Client Server in TCP has been marked deactivated Setting " + currentSubscription.Status);
                        }
                    }
                }
            }


            // Success is returned whatever the individual server updates return.
            return new SyncStatusDto { Status = "Success" };
        }

        private static bool IsValidResponse(object response)
        {
            return true;
        }

        private SyncStatusDto SyncInitialOffice365Users(int orgId)
        {
            // Always false here, so users are synced as not marked for an upgrade or downgrade.
            bool? alertforsubscriptionupdown = false;
            bool importSyncMicrosoftUsers;
            // Both branches call the same SyncUsers. The else branch first stores the user
            // settings so the back-office organization is set before the user sync.
            if (UserSettings.IsBackOfficeOrgSet())
            {
                importSyncMicrosoftUsers = SyncUsers(orgId > 0 ? orgId : 1, alertforsubscriptionupdown);
            }
            else
            {
                OrganizationTransaction.SetUserSettings();
                // An orgId of zero or less falls back to organization 1, as in SyncSubscription.
                importSyncMicrosoftUsers = SyncUsers(orgId > 0 ? orgId : 1, alertforsubscriptionupdown);
            }
            if (!importSyncMicrosoftUsers)
            {
                const string statusMessage = "Error in Sync users";
                LogSsoMessage(statusMessage);
                return new SyncStatusDto { Status = Constants.Common.StringResponse, Message = statusMessage };
            }
            // The back-office organization Id comes from the BackOfficeOrgId setting and is used
            // to create the Microsoft SSO once the user sync has succeeded.
            var backOfficeOrgId = Convert.ToInt32(ProvisioningHelper.GetSetting(Office365.BackOfficeOrgId));

            if (!CreateMicrosoftSso(backOfficeOrgId))
            {
                const string statusMessage = "MicrosoftSSO NOT Created";
                LogSsoMessage(statusMessage);
                return new SyncStatusDto { Status = Constants.Common.StringResponse, Message = statusMessage };
            }
            return new SyncStatusDto { Status = "Success" };
        }

        /// <summary>
        /// Returns the first reseller whose Email equals comparisonString by exact, case-sensitive
        /// string equality. An empty list or no match gives null.
        /// </summary>
        private Resource GetResourceFromResellerCollection(List<Resource> resellers, string comparisonString)
        {
            foreach (var a in resellers)
            {
                if (a.Email == comparisonString)
                {
                    return a;
                }

            }
            return null;
        }
        public StatusDto SendSubscriptionRenewalNotifications(int hostId, int renewDays)
        {
            bool isMailSent;
            // renewDays is passed to the lookup of subscriptions that are about to expire.
            var subscriptions = OrganizationTransaction.GetSubscriptionsExpire(renewDays);


            // A null or empty result ends the call with the StringResponse status, and no settings
            // are touched and no mail is sent.
            if (subscriptions == null || !subscriptions.Any())
            {
                return new StatusDto { Message = "No subscriptions to notify.", Status = Constants.Common.StringResponse };
            }
            if (UserSettings.IsBackOfficeOrgSet())
            {
                isMailSent = EmailHelperTransaction.SendMailNotifications(subscriptions);
            }
           else
            {
                // if Back Office Org setting does not exist
                OrganizationTransaction.SetUserSettings();
                isMailSent = EmailHelperTransaction.SendMailNotifications(subscriptions);
            }
            // The status is StringResponse whether or not the mail went out. The outcome appears
            // only in the message, for example "Mail Sending Status : True".
            return new StatusDto { Message = "Mail Sending Status : " + isMailSent, Status = Constants.Common.StringResponse };


        }

        private void SaveCrmLogData(object obj)
        {
            Task.Factory.StartNew(state => true, null);

        }
        private StatusDto RenewO365Subscriptions(int hostId, string user = "")
        {
            return new StatusDto { Status = Constants.Common.StringResponse };
        }

        private SubscriptionRenewDetails GetRenewDetails(SubscriptionDto subscriptionDto)
        {
            // The subscription's organization Id selects the booking details that supply the
            // contact and company fields below.
            var orgId = subscriptionDto.OrganizationId;

            var bookingDetails = OrganizationTransaction.GetO365BookingDetails(orgId);

            // Contact fields come from the booking record, and the subscription fields come from
            // the DTO. OrganizationName is filled from the booking's PrimaryDomain.
            var finalorg = new SubscriptionRenewDetails
            {
                Email = bookingDetails.Email,
                CompanyName = bookingDetails.CompanyName,
                SubscriptionId = subscriptionDto.SubscriptionId,
                ExpireDate = subscriptionDto.EndDate,
                EmailList = bookingDetails.EmailList,
                OrganizationName = bookingDetails.PrimaryDomain,
                OrgId = orgId
            };

            return finalorg;


        }


        /// <summary>
        /// Checks whether a provisioned server and mapped licences exist for a resource type,
        /// giving one of three results. An empty StatusDto means no server, StringResponse means no
        /// mapped licence, and Success means at least one mapped licence exists.
        /// </summary>
        private StatusDto SyncHcResourceTypes(int resourceTypeId)
        {


            var edesktopServer = ServerTransaction.GetProvisionedServer(resourceTypeId);
            if (edesktopServer == null)
            {

                LogSsoMessage("No EDesktop server found in Box");
                return new StatusDto();
            }

            // Get Mapping Of EDEsktop SKus 

            var skuMappings = LicenseTransaction.GetSkuMappings(resourceTypeId).ToList().Select(f => f.SkuId);


            //Get The License Details 
            var eDesktopSkus = LicenseTransaction.GetLicenseDetails(resourceTypeId).ToList();


            // Filter The Mapped EDESKTOP License Types 

            var skusToSync = eDesktopSkus.Where(s => skuMappings.Contains(s.Id)).ToList();

            // A licence counts only when its Id appears among the SKU mappings for the same
            // resource type. With mappings {3, 9} and licences {3, 4}, only licence 3 remains.
            if (!skusToSync.Any())
            {

                LogSsoMessage("No License To Sync for Resource Type" + resourceTypeId);
                return new StatusDto { Status = Constants.Common.StringResponse };

            }
            return new StatusDto { Status = Constants.Common.Success };

        }
    }
}
