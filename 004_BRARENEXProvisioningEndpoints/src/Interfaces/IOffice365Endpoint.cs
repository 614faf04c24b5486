using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Office365;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    /// <summary>
    /// Contract for a connector to Office 365, handed out by the API's IEndpointsTransaction: the
    /// tenants of the partner account, their objects (users, domains, licences, mailboxes, lists,
    /// contacts, public folders, SharePoint groups) and the purchases of subscriptions.
    /// </summary>
    public interface IOffice365Endpoint : IDisposable
    {
        void ConnectTo(ServiceDetailDto serviceDetail);
        StatusPDto CreateTenant(Office365TenantPDto tenant);
        StatusPDto DeleteTenant(Office365TenantPDto tenant);
        StatusPDto AddObject(Office365ObjectPDto item);
        StatusPDto UpdateObject(Office365ObjectPDto item);
        StatusPDto RemoveObject(Office365ObjectPDto item);
        Office365ObjectsPDto GetObjects(Office365ObjectPDto filter);
        StatusPDto VerifyDomain(Office365ObjectPDto domain);
        StatusPDto AssignLicense(Office365ObjectPDto license);
        StatusPDto RemoveLicense(Office365ObjectPDto license);
        Office365OrderPDto PlaceOrder(Office365OrderPDto order);
        /// <summary>The migration of mailboxes from an on-premises Exchange (TenantName: its address) to the tenant: endpoints, batches and their users.</summary>
        StatusPDto NewMigrationObject(Office365ObjectPDto item);
        StatusPDto SetMigrationBatchState(Office365ObjectPDto batch);
        StatusPDto RemoveMigrationObject(Office365ObjectPDto item);
        Office365ObjectsPDto GetMigrationObjects(Office365ObjectPDto filter);
    }
}
