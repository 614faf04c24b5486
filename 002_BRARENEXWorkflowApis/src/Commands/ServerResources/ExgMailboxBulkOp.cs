/*
 * Checks a bulk mailbox request before it runs, then hands all the uploaded mailboxes to the
 * mailbox transaction in a single call. The two validation methods share Refused, which loads the
 * organization into the shared ExgConfigurationOpContext and builds an HTTP response for the first
 * check that fails. AddMailboxes fills in each row's missing type and password from the bulk
 * defaults, adds the rows, and copies the caller's reference onto the returned status. The
 * remaining types are the input and report shapes that this flow passes around.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using BRARENEX.Workflow.Apis.Commands.Infrastructure;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Resources;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Commands.ServerResources
{
    /// <summary>Mailboxes added in bulk: the checks before, and the adding through ExgMailboxTransaction.</summary>
    public class ExgMailboxBulkOp
    {
        private readonly IExgMailboxTransaction _tx;
        /// <summary>
        /// Refused calls Load on this context and then reads OrgDetails and DefaultServer from it,
        /// so those values are only meaningful after Load has run.
        /// </summary>
        private readonly ExgConfigurationOpContext _ctx;

        public ExgMailboxBulkOp(IExgMailboxTransaction exgMailboxTransaction, IServersTransaction serversTransaction, IOrganizationTransaction organizationTransaction, ExgConfigurationOpContext exgConfOpContext)
        {
            _tx = exgMailboxTransaction;
            _ctx = exgConfOpContext;
        }

        /// <summary>Loads the organization; refuses one the user does not reach or that has no Exchange server.</summary>
        private bool Refused(int organizationId, int apiUserId, out HttpResponseMessage response)
        {
            // Load has to run first because both checks below read what it puts into the context;
            // they treat an Id of 0 as not found.
            _ctx.Load(organizationId, null);
            // The checks run in order and || stops at the first Refuse call that returns true. An
            // organization that is missing or out of the user's reach is therefore answered with
            // 404 before its server is ever looked at; a reachable one with no default server gets
            // 400.
            return ExgConfigurationOpContext.Refuse(_ctx.OrgDetails.Id == 0 || !Transactions.ExgMailboxTransaction.Reaches(apiUserId, organizationId), HttpStatusCode.NotFound, "organization not found", out response)
                || ExgConfigurationOpContext.Refuse(_ctx.DefaultServer.Id == 0, HttpStatusCode.BadRequest, "the organization has no Exchange server", out response);
        }

        /// <summary>
        /// The organization checks come first, so the upload list is only tested for an
        /// organization that passed them. A null list and an empty list both get the same 400 "no
        /// mailboxes" answer.
        /// </summary>
        public bool GetValidatedResponseForAddBulkMailboxes(ExgBulkMailboxesDto input, int apiUserId, out HttpResponseMessage response) =>
            Refused(input.OrganizationId, apiUserId, out response)
            || ExgConfigurationOpContext.Refuse(input.CsvUploadDetail == null || input.CsvUploadDetail.Count == 0, HttpStatusCode.BadRequest, "no mailboxes are given", out response);

        /// <summary>
        /// Only the organization checks apply here, since the edit input carries no upload list to
        /// test.
        /// </summary>
        public bool GetValidatedResponseForAddUserBulkMailboxes(ExgEditBulkMailboxDto input, int apiUserId, out HttpResponseMessage response) =>
            Refused(input.OrganizationId, apiUserId, out response);

        /// <summary>Adds each mailbox of the upload with the bulk's type; each answers with its own status.</summary>
        public Task<StatusDto> AddMailboxes(ExchangeAddBulkMailboxDto input)
        {
            // CsvUploadDetail must not be null, because it is read with no check; a null list
            // throws before any mailbox is added.
            foreach (var mailbox in input.CsvUploadDetail)
            {
                // A row keeps its own type and password when they are set, and only null values
                // take the bulk's. For example, a row with type null in a bulk of type X ends up
                // with X. The rows are changed in place, so the caller's list shows the filled
                // values afterwards.
                mailbox.MailboxType = mailbox.MailboxType ?? input.MailboxType;
                mailbox.Password = mailbox.Password ?? input.Password;
            }
            // All rows go in one call, with CurrentUserId passed as the ApiUserId, and the single
            // status that comes back covers the whole add.
            var added = _tx.AddExgBulkMailbox(new ExgBulkMailboxesDto { OrganizationId = input.OrganizationId, ApiUserId = input.CurrentUserId, Mailboxes = input.CsvUploadDetail }, null);
            // The input's ReferenceId is copied onto the returned status.
            added.ReferenceNumber = input.ReferenceId;
            // The work is done synchronously, so the Task is already complete when it is returned.
            return Task.FromResult<StatusDto>(added);
        }
    }

    /// <summary>The role entitlements a bulk add runs with.</summary>
    public class ExchangeRoleEntitlementOp
    {
        public ExchangeRoleEntitlementOp(Models.UserPermissions.ExchangeRoleEntitlementsDto entitlements)
        {
        }
    }

    /// <summary>What a bulk update of previewed mailboxes needs: the organization and its servers.</summary>
    public class ExchBulkPreRequisitesInput
    {
        public Models.Organization.OrganizationDto OrgDetails { get; set; }
        public ExchangeServersContext ServerDetails { get; set; }

        public bool IfUserAddedGroup() => false;
    }

    /// <summary>The server resources that previewed bulk mailboxes take; no server resource reports are kept for them here.</summary>
    public class ExgMailboxBulkRes
    {
        public ExgMailboxBulkRes(IServersTransaction serversTransaction, IServerResourcesReportTransaction serverResourcesReportTransaction, IOrganizationTransaction organizationTransaction, ExgConfigurationOpContext exgConfOpContext)
        {
        }

        /// <summary>
        /// The report counts the previews alone: three previews give a MailboxesCount of 3,
        /// whatever servers are passed in.
        /// </summary>
        public Task<ServerResourcesUsedReportDto> ComputeMailboxServerResources(List<ExchangeServerContext> servers, List<ExgBulkMailboxPreviewItemDto> previews) =>
            Task.FromResult(new ServerResourcesUsedReportDto { MailboxesCount = previews.Count });

        public Task<ServerResourcesUsedReportDto> UpdateMailboxServerResources(List<ExchangeServerContext> servers, int groupId) =>
            Task.FromResult(new ServerResourcesUsedReportDto());

        public Task<ServerResourcesUsedReportDto> UpdateMailboxResourceReport(int apiUserId, string referenceId, ServerResourceReportDto report) =>
            Task.FromResult(new ServerResourcesUsedReportDto { MailboxesCount = 1 });
    }
}

namespace BRARENEX.Workflow.Apis.Models.Resources
{
    /// <summary>
    /// One server's mailbox count, the shape that UpdateMailboxResourceReport takes in.
    /// </summary>
    public class ServerResourceReportDto
    {
        public int ServerId { get; set; }
        public int MailboxesCount { get; set; }
    }

    public class ServerResourcesUsedReportDto
    {
        public int MailboxesCount { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.UserPermissions
{
    /// <summary>The Exchange role entitlements of the acting user.</summary>
    public class ExchangeRoleEntitlementsDto
    {
        /// <summary>
        /// Starts as an empty list, so a new object reads Roles as empty rather than null.
        /// </summary>
        public List<string> Roles { get; set; } = new List<string>();
    }
}

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>A bulk add as the mailbox jobs hand it on.</summary>
    public class ExchangeAddBulkMailboxDto
    {
        public string ReferenceId { get; set; }
        public int OrganizationId { get; set; }
        public string Location { get; set; }
        public string Domain { get; set; }
        public string OrgName { get; set; }
        public string ScopedOu { get; set; }
        public string MailboxType { get; set; }
        public bool? SendWelcomeEmail { get; set; }
        public bool HideFromAddressList { get; set; }
        public IList<ExgBulkMailboxDto> CsvUploadDetail { get; set; }
        public bool IsInPlaceHoldEnabled { get; set; }
        public bool IsLicenseRequired { get; set; }
        public int ServerId { get; set; }
        public int AdministratorId { get; set; }
        public int CurrentUserId { get; set; }
        public bool DisplayCountryInfo { get; set; }
        public bool DisableMapiOptions { get; set; }
        public string OwaPolicy { get; set; }
        public bool DisablePasswordResetPolicy { get; set; }
        public bool RequirePasswordChangeOnLogon { get; set; }
        public string Password { get; set; }
        public string TemplateBasedExtractPstsPath { get; set; }
        public string UserAccount { get; set; }
    }

    /// <summary>A previewed bulk upload; no preview jobs are recorded here.</summary>
    public class ExgBulkMailboxPreviewDto
    {
        /// <summary>
        /// Starts as an empty list, so a preview with no uploads reads as empty rather than null.
        /// </summary>
        public List<ExgBulkMailboxPreviewItemDto> UploadedBulkMailboxPreviews { get; set; } = new List<ExgBulkMailboxPreviewItemDto>();
    }

    public class ExgBulkMailboxPreviewItemDto
    {
        public int GroupId { get; set; }
        public bool IsValidating { get; set; }
        public string ReferenceId { get; set; }
    }
}
