/*
 * Forwards Office 365 tenant, object, license, order and migration requests to a remote
 * Office365Service client. ConnectTo is the only method that assigns the client, and every other
 * call uses it directly, so any of them throws NullReferenceException before ConnectTo has run.
 * Most operations take an Office365ObjectPDto as both item and filter, so what a call acts on
 * depends on that DTO's contents. Results and exceptions pass back unchanged.
 */
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Provisioning.Endpoints.Office365Service;

namespace BRARENEX.Provisioning.Endpoints.Windows
{
    /// <summary>
    /// Office 365 endpoint: each operation calls the partner service's IOffice365Service at the address of
    /// the Office 365 server.
    /// </summary>
    public class WinOffice365Endpoint : IOffice365Endpoint
    {
        /// <summary>
        /// Set only in ConnectTo and left in place after Dispose.
        /// </summary>
        Office365ServiceClient _client;

        /// <summary>
        /// Opens the client to the service at the address in serviceDetail, replacing a faulted or
        /// closed one.
        /// </summary>
        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            // Reuses the current client whenever NeedsNew returns false, regardless of the address
            // serviceDetail now gives.
            if (AgentConnection.NeedsNew(_client))
                _client = new Office365ServiceClient(AgentConnection.Binding(), AgentConnection.Address(serviceDetail, "Office365Service"));
        }

        public StatusPDto CreateTenant(Office365TenantPDto tenant)
        {
            return _client.CreateTenant(tenant);
        }

        public StatusPDto DeleteTenant(Office365TenantPDto tenant)
        {
            return _client.DeleteTenant(tenant);
        }

        public StatusPDto AddObject(Office365ObjectPDto item)
        {
            return _client.AddObject(item);
        }

        public StatusPDto UpdateObject(Office365ObjectPDto item)
        {
            return _client.UpdateObject(item);
        }

        public StatusPDto RemoveObject(Office365ObjectPDto item)
        {
            return _client.RemoveObject(item);
        }

        /// <summary>
        /// The filter has the same type as the items being added or removed. The result is the
        /// client's list, unchanged.
        /// </summary>
        public Office365ObjectsPDto GetObjects(Office365ObjectPDto filter)
        {
            return _client.GetObjects(filter);
        }

        public StatusPDto VerifyDomain(Office365ObjectPDto domain)
        {
            return _client.VerifyDomain(domain);
        }

        public StatusPDto AssignLicense(Office365ObjectPDto license)
        {
            return _client.AssignLicense(license);
        }

        public StatusPDto RemoveLicense(Office365ObjectPDto license)
        {
            return _client.RemoveLicense(license);
        }

        /// <summary>
        /// Unlike the other writes, returns the client's Office365OrderPDto instead of a
        /// StatusPDto.
        /// </summary>
        public Office365OrderPDto PlaceOrder(Office365OrderPDto order)
        {
            return _client.PlaceOrder(order);
        }

        public StatusPDto NewMigrationObject(Office365ObjectPDto item)
        {
            return _client.NewMigrationObject(item);
        }

        /// <summary>
        /// Takes the same Office365ObjectPDto type as the other migration calls, and nothing here
        /// checks its contents.
        /// </summary>
        public StatusPDto SetMigrationBatchState(Office365ObjectPDto batch)
        {
            return _client.SetMigrationBatchState(batch);
        }

        public StatusPDto RemoveMigrationObject(Office365ObjectPDto item)
        {
            return _client.RemoveMigrationObject(item);
        }

        public Office365ObjectsPDto GetMigrationObjects(Office365ObjectPDto filter)
        {
            return _client.GetMigrationObjects(filter);
        }

        /// <summary>
        /// Dispose is public, though the class declaration lists only IOffice365Endpoint. It passes
        /// the client to AgentConnection.Release.
        /// </summary>
        public void Dispose()
        {
            AgentConnection.Release(_client);
        }
    }
}
