using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.QueuedOperation;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Scheduled Exchange work over the organizations. Written by the organizations issue for the
    /// members OrganizationsController needs; the Exchange mailboxes issue completes it.
    /// </summary>
    public class ExchangeServicesTransaction : TransactionBase, IExchangeServicesTransaction
    {
        public IOrganizationTransaction Organizations { get; set; }

        public ExchangeServicesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public Func<string, bool> LogCallback { get; set; }

        /// <summary>Synchronises every Exchange organization.</summary>
        public StatusDto ExchangeServiceTasks() => SyncExchangeResources(0, LogCallback != null);

        /// <summary>
        /// Counts the directory objects of the Exchange organizations (of orgId when given) again;
        /// the mailboxes, contacts and lists are synchronised by the Exchange issues.
        /// </summary>
        public StatusDto SyncExchangeResources(int userId, bool logging = false, int orgId = 0, bool syncMbx = true, bool syncContacts = true, bool syncDls = true, bool syncDynamicDls = true)
        {
            var organizations = new UnitOfWork().Repository<Organization>()
                .Where(x => x.OrganizationType == OrganizationTransaction.Exchange && (orgId == 0 || x.Id == orgId)).Select(x => x.Id).ToList();
            var failed = organizations.Select(id => Organizations.SyncOrganizationObjectsCount(id)).Where(x => !x.Success).ToList();
            if (logging)
            {
                LogCallback?.Invoke(organizations.Count + " organization(s) synchronised, " + failed.Count + " failed");
            }
            return failed.Count == 0 ? Ok(new StatusDto()) : Fail(new StatusDto(), HttpStatusCode.BadGateway, string.Join("; ", failed.Select(x => x.Message)));
        }

        /// <summary>The clean-up of finished operations belongs to the Exchange mailboxes issue, which completes this class.</summary>
        public StatusDto CleanUpOperation() => throw new NotSupportedException("Exchange operation clean-up is not written yet");

        public bool CleanUpOperation(OperationsDto operation) => throw new NotSupportedException("Exchange operation clean-up is not written yet");

        /// <summary>The system mailboxes of the organization: the users of its directory whose name starts with SystemMailbox.</summary>
        public ExchangeRecipientListDto GetAllSystemMailboxesByOrganizationId(int organizationId, int apiUserId)
        {
            var organization = Find(organizationId);
            if (organization == null)
            {
                return Fail(new ExchangeRecipientListDto(), HttpStatusCode.NotFound, "organization not found");
            }
            var users = Organizations.GetOrganizationADUsers(organization.ServerRoleId, organization.SystemName);
            users.ExchangeRecipients = (users.ExchangeRecipients ?? new List<ExchangeRecipientDto>()).Where(x => (x.DisplayName ?? "").StartsWith("SystemMailbox", StringComparison.OrdinalIgnoreCase)).ToList();
            return users;
        }
    }
}
