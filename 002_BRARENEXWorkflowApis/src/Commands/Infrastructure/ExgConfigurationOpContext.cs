/*
 * Loads the Exchange organization a mailbox job runs against. Inside one unit-of-work scope, Load
 * reads the Organization row, the first ServerRoleSetting of its server role and that setting's
 * Server, then fills OrgDetails, EProvisioningContext and DefaultServer. An unloaded context has
 * every id 0 and every string null. The Refuse helpers build the StatusDto error replies that the
 * op checks return. The other members give fixed answers or empty placeholders.
 */
using System.Collections.Generic;
using System.Linq;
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
        /// <summary>
        /// Both arguments are ignored; everything the context holds comes from Load.
        /// </summary>
        public ExgConfigurationOpContext(IExgConfTransaction exgConfTransaction, IQueuedOperationTransaction queuedOperationTransaction = null)
        {
        }

        /// <summary>
        /// Replaced as a whole on each successful Load; Organization returns the same object.
        /// </summary>
        public OrganizationContext OrgDetails { get; private set; } = new OrganizationContext();
        public OrganizationContext Organization => OrgDetails;
        public ExchangeProvisioningContext EProvisioningContext { get; } = new ExchangeProvisioningContext();
        /// <summary>The Exchange server of the organization's server role.</summary>
        public ExchangeServerContext DefaultServer { get; private set; } = new ExchangeServerContext();
        /// <summary>
        /// Built anew on every read, and it always holds just the one default server.
        /// </summary>
        public ExchangeServersContext ExServersAllDetails => new ExchangeServersContext { ServerDetails = new List<ExchangeServerContext> { DefaultServer } };
        /// <summary>No product seats are kept for an organization here (see OrgProductSeatsOpFactory).</summary>
        public ProductSeatContext ProductSeatDetails { get; } = new ProductSeatContext();
        public Models.UserPermissions.ExchangeRoleEntitlementsDto ExchRoleEntsOps { get; } = new Models.UserPermissions.ExchangeRoleEntitlementsDto();
        public ExchangeUserOps ExchUserOps { get; } = new ExchangeUserOps();

        /// <summary>
        /// An unknown organization leaves OrgDetails and DefaultServer as they were. OrganizationId
        /// is then copied from the old OrgDetails, which is 0 on a fresh context.
        /// </summary>
        public ExgConfigurationOpContext Load(int organizationId, string location)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var org = uow.Repository<Organization>().Get(organizationId);
                if (org != null)
                {
                    OrgDetails = new OrganizationContext { Id = org.Id, Name = org.SystemName, ServerRoleId = org.ServerRoleId };
                    EProvisioningContext.Domain = org.DefaultDomain;
                    EProvisioningContext.ScopedOu = org.OuPath;
                    // Uses only the first setting of the role. A role with no setting, or a
                    // setting whose server is missing, keeps the previous DefaultServer, and the
                    // server's Ip becomes Location.
                    var role = uow.Repository<ServerRoleSetting>().FirstOrDefault(x => x.ServerRoleId == org.ServerRoleId);
                    var server = role == null ? null : uow.Repository<Server>().Get(role.ServerId);
                    if (server != null)
                        DefaultServer = new ExchangeServerContext { Id = server.Id, ServerRoleId = org.ServerRoleId, Location = server.Ip };
                }
                // The assignments after this use only values already read, so they need no open
                // scope.
                scope.Complete();
                EProvisioningContext.OrganizationId = OrgDetails.Id;
                // An explicit location overrides the organization's OU. With neither a location
                // nor an organization row, OrgUnitPath becomes null.
                EProvisioningContext.OrgUnitPath = location ?? org?.OuPath;
            }
            return this;
        }

        /// <summary>Loads the organization of the mailbox.</summary>
        public ExgConfigurationOpContext Load(int mailboxId)
        {
            int organizationId;
            using (var scope = new UnitOfWorkScope())
            {
                // A missing mailbox gives organization 0, which Load then looks up like any other
                // id.
                organizationId = new UnitOfWork().Repository<ExgMailbox>().Get(mailboxId)?.OrganizationId ?? 0;
                scope.Complete();
            }
            return Load(organizationId, null);
        }

        /// <summary>No mailbox licences are sold apart from the organization's plan.</summary>
        public bool RequiresLicense() => false;

        /// <summary>A group's mailbox resources are added to the server's report only when a group was added by the user.</summary>
        public bool HasToAddGroupId(bool userAddedGroup) => userAddedGroup;

        /// <summary>
        /// Instance shortcut that always refuses with 400.
        /// </summary>
        internal bool Refuses(bool refused, string message, out HttpResponseMessage response) => Refuse(refused, HttpStatusCode.BadRequest, message, out response);

        /// <summary>
        /// Returns refused unchanged, so a check reads as "if it refuses, return response".
        /// response is null when nothing is refused. The body carries the numeric code as text,
        /// e.g. NotFound gives "404", and sets no Success value.
        /// </summary>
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
        public string Domain { get; set; }
        public string ScopedOu { get; set; }
    }

    public class OrganizationContext
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int ServerRoleId { get; set; }
    }

    public class ExchangeServerContext
    {
        public int Id { get; set; }
        public int ServerRoleId { get; set; }
        public string Location { get; set; }
    }

    public class ExchangeServersContext
    {
        public List<ExchangeServerContext> ServerDetails { get; set; }
    }

    public class ProductSeatContext
    {
        public ProductSeatContext MailboxSeat => this;
        public int Id { get; set; }
    }
}
