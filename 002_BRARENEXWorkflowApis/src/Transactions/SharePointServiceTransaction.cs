/*
 * Checks each recorded top-level SharePoint site against its server and deletes the rows of the
 * sites the server reports missing. SyncSharePointResources first probes every site with a
 * statistics call and sorts each one into gone or failed. It then deletes the gone sites' rows
 * inside one unit-of-work scope. Finally it builds a summary, which is logged through LogCallback
 * when requested and returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.SharePoint;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The scheduled SharePoint work: the site rows (of one organization, or all) brought in line with
    /// the sites their SharePoint server holds; a site the server no longer holds is forgotten.
    /// </summary>
    public class SharePointServiceTransaction : TransactionBase, ISharePointServiceTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public SharePointServiceTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Receives the summary only when logging is true; a null callback is skipped.
        /// </summary>
        public Func<string, bool> LogCallback { get; set; }

        /// <summary>As ServicesController calls it: every organization's sites (or orgId's).</summary>
        public StatusDto SyncOrganizationResources(bool logging = false, int orgId = 0) => SyncSharePointResources(0, logging, orgId);

        public StatusDto SyncSharePointResources(int apiUserId, bool logging = false, int orgId = 0)
        {
            // Only top-level rows (ParentSiteId 0) are probed; an orgId of 0 selects every
            // organization.
            var sites = new UnitOfWork().Repository<SharePointSite>().Where(x => x.ParentSiteId == 0 && (orgId == 0 || x.OrganizationId == orgId)).ToList();
            var gone = new List<SharePointSite>();
            var failed = new List<string>();
            foreach (var site in sites)
            {
                try
                {
                    // The statistics are discarded; the call only shows whether the server still
                    // answers for the site. A failed agent status or a role without a server
                    // throws from OnSharePoint.
                    SharePointSiteTransaction.OnSharePoint(Endpoints, site.ServerRoleId, sharePoint => sharePoint.GetSharePointSiteStats(new SharePointSitePDto { SiteUrl = site.SiteUrl }));
                }
                catch (Exception ex) when (ex.Message.Contains("does not exist"))
                {
                    // A site counts as gone only when the message contains "does not exist"; any
                    // other error keeps the row and is listed as failed.
                    gone.Add(site);
                }
                catch (Exception ex)
                {
                    failed.Add(site.SiteUrl + ": " + ex.Message);
                }
            }
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<SharePointSite>();
                foreach (var site in gone)
                {
                    // Matches the site and its direct subsites only; rows more than one level
                    // below it are not matched by this filter.
                    foreach (var row in rows.Where(x => x.Id == site.Id || x.ParentSiteId == site.Id).ToList())
                    {
                        rows.Delete(row);
                    }
                }
                scope.Complete();
            }
            // Example: five sites with one missing and one unreachable give "5 site(s) checked, 1
            // no longer on their server, 1 failed".
            var message = sites.Count + " site(s) checked, " + gone.Count + " no longer on their server, " + failed.Count + " failed";
            if (logging)
            {
                LogCallback?.Invoke(message);
            }
            // A single failure makes the whole result a 502 with each failing URL and message
            // appended, although the deletions above are already committed.
            return failed.Count == 0 ? Ok(new StatusDto { Message = message }) : Fail(new StatusDto(), HttpStatusCode.BadGateway, message + ": " + string.Join("; ", failed));
        }
    }
}
