using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Core.DBIContext;

namespace BRARENEX.Workflow.Apis.Commands.Infrastructure
{
    /// <summary>
    /// The Exchange organization a mailbox job works in (its organization row, OU and server),
    /// loaded from the database by organization or by mailbox.
    /// </summary>
    public class ExgConfigurationOpContext
    {
        public ExgConfigurationOpContext(IExgConfTransaction exgConfTransaction, IQueuedOperationTransaction queuedOperationTransaction = null)
        {
        }

        public Organization OrgDetails { get; private set; } = new Organization();
        public Organization Organization => OrgDetails;
        public ExchangeProvisioningContext EProvisioningContext { get; } = new ExchangeProvisioningContext();
        public ExchangeUserOps ExchUserOps { get; } = new ExchangeUserOps();

        public ExgConfigurationOpContext Load(int organizationId, string location)
        {
            using (var scope = new UnitOfWorkScope())
            {
                OrgDetails = new UnitOfWork().Repository<Organization>().Get(organizationId) ?? OrgDetails;
                scope.Complete();
            }
            EProvisioningContext.OrganizationId = OrgDetails.Id;
            EProvisioningContext.OrgUnitPath = location ?? OrgDetails.OuPath;
            return this;
        }

        /// <summary>Loads the organization of the mailbox.</summary>
        public ExgConfigurationOpContext Load(int mailboxId)
        {
            int organizationId;
            using (var scope = new UnitOfWorkScope())
            {
                organizationId = new UnitOfWork().Repository<ExgMailbox>().Get(mailboxId)?.OrganizationId ?? 0;
                scope.Complete();
            }
            return Load(organizationId, null);
        }

        internal bool Refuses(bool refused, string message, out HttpResponseMessage response) => Refuse(refused, HttpStatusCode.BadRequest, message, out response);

        internal static bool Refuse(bool refused, HttpStatusCode code, string message, out HttpResponseMessage response)
        {
            response = refused ? new HttpResponseMessage(code) { Content = new ObjectContent<StatusDto>(new StatusDto { Code = ((int)code).ToString(), Message = message }, new JsonMediaTypeFormatter()) } : null;
            return refused;
        }
    }

    /// <summary>The checks of a mailbox user's settings.</summary>
    public class ExchangeUserOps
    {
        /// <summary>A new password is refused when it is empty.</summary>
        public (bool IsErrorResponse, HttpResponseMessage Response) ValidateFormatPasswordPolicy(Models.Exchange.UserMailboxPasswordDto input) =>
            (ExgConfigurationOpContext.Refuse(string.IsNullOrEmpty(input.NewPassword), HttpStatusCode.BadRequest, "a new password is needed", out var response), response);
    }

    public class ExchangeProvisioningContext
    {
        public int OrganizationId { get; set; }
        public string OrgUnitPath { get; set; }
    }
}
