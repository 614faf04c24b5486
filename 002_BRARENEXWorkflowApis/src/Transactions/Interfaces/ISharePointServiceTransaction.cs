/*
 * Declares SharePoint resource sync for an API user or for organizations. It has optional logging
 * through a settable callback and an organization id that defaults to zero.
 */
using System;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface ISharePointServiceTransaction
    {
        StatusDto SyncSharePointResources(int apiUserId, bool logging = false, int orgId = 0);
        Func<string, bool> LogCallback { get; set; }
        StatusDto SyncOrganizationResources(bool logging = false, int orgId = 0);
    }
}
