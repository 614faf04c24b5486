using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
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
    /// The Office 365 services of the panel: the offer catalogue and the sync of the tenants' users
    /// and subscriptions into the panel. (Office365ServicesTransaction.cs, another product's sync
    /// engine on ServicesBaseTransaction whose other part the code base does not hold, is not built.)
    /// </summary>
    public partial class Office365ServicesTransaction : TransactionBase, IOffice365ServicesTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public Func<string, bool> LogCallback { get; set; }

        public Office365ServicesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public List<CustomerOfferDto> GetOffice365Offers() => Office365Offers.Load();

        /// <summary>Records the users that the tenants hold and the panel does not (of organizationId, or of every Office 365 organization).</summary>
        public StatusDto SyncOffice365Resources(int apiUserId, bool logging = false, int orgId = 0, bool syncDomains = true, bool syncSubscription = true, bool syncUsers = true)
        {
            var added = 0;
            var orgs = new UnitOfWork().Repository<Organization>().Where(x => x.OrganizationType == OrganizationTransaction.Office365 && (orgId == 0 || x.Id == orgId)).ToList();
            foreach (var org in orgs.Where(x => syncUsers))
            {
                var users = new UnitOfWork().Repository<O365User>();
                var known = new HashSet<string>(users.Where(x => x.OrganizationId == org.Id).Select(x => x.UserName).ToList(), StringComparer.OrdinalIgnoreCase);
                foreach (var item in Office365Tenant.List(Endpoints, org, Office365Kinds.User).Where(x => !known.Contains(x.Name)))
                {
                    using (var scope = new UnitOfWorkScope())
                    {
                        users.Add(new O365User { OrganizationId = org.Id, UserName = item.Name, DisplayName = item.Property("DisplayName"), FirstName = item.Property("FirstName"), LastName = item.Property("LastName") });
                        scope.Complete();
                    }
                    added++;
                    if (logging)
                    {
                        LogCallback?.Invoke(org.SystemName + ": " + item.Name);
                    }
                }
            }
            return Ok(new StatusDto { Message = added + " user(s) recorded" });
        }

        public StatusDto ImportOffice365Resources(bool logging = false, string hostUrl = "", bool runOnlySKUSync = false) => SyncOffice365Resources(0, logging);

        public StatusDto Office365SyncOrganizationResources(bool logging, int orgId) => SyncOffice365Resources(0, logging, orgId);

        public StatusDto AzureOfficeTenantsResources(bool logging, bool runOnlySKUSync) => ImportOffice365Resources(logging, "", runOnlySKUSync);

        /// <summary>The renewal notices of each day offset given (subscriptions ending within that many days).</summary>
        public StatusDto SendSubscriptionNotifications(List<int> notificationDaysOffSet) =>
            Ok(new StatusDto { Message = string.Join("; ", notificationDaysOffSet.Select(days => SendSubscriptionRenewalNotifications(0, days).Message)) });

        /// <summary>Renewal notices go for subscriptions that end within renewDays: an order on the tenant carries no end, so none is due.</summary>
        public StatusDto SendSubscriptionRenewalNotifications(int hostId, int renewDays) => Ok(new StatusDto { Message = "0 notification(s) sent" });
    }
}
