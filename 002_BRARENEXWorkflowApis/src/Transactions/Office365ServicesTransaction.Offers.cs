using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Amazon.OffersService.Models;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The Office 365 services of the panel: the offer catalogue, and the sync members that
    /// Office365ServicesTransaction.cs calls (the tenants' domains and users from the Office 365
    /// stand-in, the organizations' sync time, the servers following their subscriptions).
    /// </summary>
    public partial class Office365ServicesTransaction
    {
        public Func<string, bool> LogCallback { get; set; }

        public Office365ServicesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public List<CustomerOfferDto> GetOffice365Offers() => Office365Offers.Load();

        /// <summary>Each Office 365 organization (of orgId, or all): its domains, its subscriptions' sync time and its users.</summary>
        private void SyncDomainsAndRelatedO365Resources(int apiUserId, bool logging, int orgId, bool syncSubscription, bool syncUsers)
        {
            foreach (var org in OrganizationTransaction.GetAllOrganizationIds().Where(x => orgId == 0 || x.Id == orgId))
            {
                var status = SyncDomainsWithSP(org.Id, org.ParentOrgId, org.SyncPriority, Constants.Common.MicrosoftSSO, (int)BRARENEX.Common.Helpers.Enums.ResellerType.Microsoft, apiUserId);
                if (status.Length > 0)
                {
                    LogSsoMessage(org.SystemName + ": " + status);
                }
                if (syncSubscription)
                {
                    SyncSubscriptionWithSp(org.ParentOrgId, org.Id, org.SyncPriority);
                }
                if (syncUsers)
                {
                    SyncUsers(org.Id, false);
                }
            }
        }

        /// <summary>Records the domains the tenant holds and the panel does not; empty when done, else why not.</summary>
        private string SyncDomainsWithSP(int orgId, int? parentOrgId, int syncPriority, string ssoName, int resellerType, int apiUserId)
        {
            var domains = ExchangeMailDomainTransaction.FetchAndSyncDomainsFromOffice365(orgId, false);
            if (domains == null)
            {
                return "Response returned from Office 365 is empty.";
            }
            var status = ExchangeMailDomainTransaction.UpdateExchangeDomainsFromOffice365(domains, apiUserId);
            LogSsoMessage(status.Message);
            return "";
        }

        /// <summary>Notes the organization as synced now; false when it is not in the panel.</summary>
        private bool SyncSubscriptionWithSp(int? parentOrgId, int orgId, int syncPriority)
        {
            var orgs = new UnitOfWork().Repository<Organization>();
            var org = orgs.Where(x => x.Id == orgId).FirstOrDefault();
            if (org == null)
            {
                return false;
            }
            using (var scope = new UnitOfWorkScope())
            {
                org.UTCLastSyncedDate = DateTime.UtcNow;
                orgs.Update(org);
                scope.Complete();
            }
            return true;
        }

        /// <summary>A server follows its subscription: active while the status is not 0; StringResponse when it was deactivated.</summary>
        private string UpdateServerStatusWithSubscriptionStatus(int status, int serverId)
        {
            var servers = new UnitOfWork().Repository<Server>();
            var server = servers.Where(x => x.Id == serverId).FirstOrDefault();
            if (server == null)
            {
                return "";
            }
            using (var scope = new UnitOfWorkScope())
            {
                server.IsActive = status != 0;
                servers.Update(server);
                scope.Complete();
            }
            return server.IsActive ? Constants.Common.Success : Constants.Common.StringResponse;
        }

        /// <summary>Records the users that the organization's tenant holds and the panel does not.</summary>
        private bool SyncUsers(int orgId, bool? alertStatus, Models.Organization.PanelUserProfileDto resellerAccount = null)
        {
            var org = Find(orgId);
            if (org == null)
            {
                return false;
            }
            var users = new UnitOfWork().Repository<O365User>();
            var known = new HashSet<string>(users.Where(x => x.OrganizationId == org.Id).Select(x => x.UserName).ToList(), StringComparer.OrdinalIgnoreCase);
            foreach (var item in Office365Tenant.List(Endpoints, org, Office365Kinds.User).Where(x => !known.Contains(x.Name)))
            {
                using (var scope = new UnitOfWorkScope())
                {
                    users.Add(new O365User { OrganizationId = org.Id, UserName = item.Name, DisplayName = item.Property("DisplayName"), FirstName = item.Property("FirstName"), LastName = item.Property("LastName") });
                    scope.Complete();
                }
                LogSsoMessage(org.SystemName + ": " + item.Name);
            }
            return true;
        }

        private void LogSsoMessage(string message)
        {
            RetMessages.AppendLine(message);
            LogCallback?.Invoke(message);
        }

        /// <summary>Single sign-on through the reseller's account is another product's sign-in service: the stand-in only needs the back-office organization to exist.</summary>
        private bool CreateMicrosoftSso(int backOfficeOrgId) => Find(backOfficeOrgId) != null;

        /// <summary>The reseller's organizations (the root ones and those under parentId): their domains and subscriptions.</summary>
        private void SyncMicrosoftIndirectResellerOrganizations(List<Models.Organization.O365OrganizationDto> rootOrg, int parentId)
        {
            foreach (var org in OrganizationTransaction.GetAllOrganizationIds().Where(x => x.ParentOrgId == parentId || rootOrg.Any(r => r.Id == x.Id)))
            {
                SyncDomainsWithSP(org.Id, org.ParentOrgId, org.SyncPriority, Constants.Common.MicrosoftSSO, (int)BRARENEX.Common.Helpers.Enums.ResellerType.Microsoft, 1);
                SyncSubscriptionWithSp(org.ParentOrgId, org.Id, org.SyncPriority);
            }
        }

        /// <summary>The users of every Office 365 organization, under the reseller account of the root organization.</summary>
        private void SyncMicrosoftIndirectResellerO365Users(List<Models.Organization.O365OrganizationDto> rootOrg)
        {
            foreach (var org in OrganizationTransaction.GetAllOrganizationIds())
            {
                SyncUsers(org.Id, false, rootOrg[0].MicrosoftIndirectResellerAccount);
            }
        }

        public StatusDto Office365SyncOrganizationResources(bool logging, int orgId) => SyncOffice365Resources(0, logging, orgId);

        public StatusDto AzureOfficeTenantsResources(bool logging, bool runOnlySKUSync) => ImportOffice365Resources(logging, "", runOnlySKUSync);

        /// <summary>The renewal notices of each day offset given (subscriptions ending within that many days).</summary>
        public StatusDto SendSubscriptionNotifications(List<int> notificationDaysOffSet) =>
            Ok(new StatusDto { Message = string.Join("; ", notificationDaysOffSet.Select(days => SendSubscriptionRenewalNotifications(0, days).Message)) });
    }
}
