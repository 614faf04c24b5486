// The Office 365 partner service's stand-in (see Program.cs), hosted beside the agents as
// Office365Service: Office 365 is an outside service that cannot be had here. It keeps the tenants
// of the partner account in memory with their objects (users, domains, licences, mailboxes, lists,
// contacts, public folders, SharePoint groups, settings), keyed by kind and name. Purchases are
// billing: an order is recorded as a subscription that is not paid; only a test's own call
// (ConfirmPayment) marks it paid.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Office365;

namespace Agents
{
    public partial class Office365Agent
    {
        public const string Subscription = Office365Kinds.Subscription;

        /// <summary>Tenant name -> kind -> object name -> object.</summary>
        static readonly Dictionary<string, Dictionary<string, Dictionary<string, Office365ObjectPDto>>> Tenants =
            Names.Map<Dictionary<string, Dictionary<string, Office365ObjectPDto>>>();

        static Dictionary<string, Office365ObjectPDto> Of(string tenant, string kind)
        {
            if (!Tenants.TryGetValue(tenant ?? "", out var kinds))
                throw new InvalidOperationException("Tenant " + tenant + " does not exist");
            if (!kinds.TryGetValue(kind ?? "", out var objects))
                kinds[kind ?? ""] = objects = Names.Map<Office365ObjectPDto>();
            return objects;
        }

        static Office365ObjectPDto Copy(Office365ObjectPDto item) => new Office365ObjectPDto
        {
            TenantName = item.TenantName, Kind = item.Kind, Name = item.Name,
            Properties = new Dictionary<string, string>(item.Properties ?? new Dictionary<string, string>(), StringComparer.OrdinalIgnoreCase)
        };

        public StatusPDto CreateTenant(Office365TenantPDto tenant)
        {
            if (string.IsNullOrEmpty(tenant.TenantName) || Tenants.ContainsKey(tenant.TenantName))
                return Program.Failed("Tenant " + tenant.TenantName + " already exists or has no name");
            Tenants[tenant.TenantName] = Names.Map<Dictionary<string, Office365ObjectPDto>>();
            if (!string.IsNullOrEmpty(tenant.DefaultDomain))
                Of(tenant.TenantName, Office365Kinds.Domain)[tenant.DefaultDomain] = new Office365ObjectPDto
                {
                    TenantName = tenant.TenantName, Kind = Office365Kinds.Domain, Name = tenant.DefaultDomain,
                    Properties = new Dictionary<string, string> { ["IsVerified"] = "true", ["IsDefault"] = "true" }
                };
            return Program.Succeeded();
        }

        public StatusPDto DeleteTenant(Office365TenantPDto tenant) =>
            Tenants.Remove(tenant.TenantName ?? "") ? Program.Succeeded() : Program.Failed("Tenant " + tenant.TenantName + " does not exist");

        public StatusPDto AddObject(Office365ObjectPDto item)
        {
            var objects = Of(item.TenantName, item.Kind);
            if (string.IsNullOrEmpty(item.Name) || objects.ContainsKey(item.Name))
                return Program.Failed(item.Kind + " " + item.Name + " already exists or has no name");
            objects[item.Name] = Copy(item);
            return Program.Succeeded();
        }

        /// <summary>Sets the properties given; the others keep their values.</summary>
        public StatusPDto UpdateObject(Office365ObjectPDto item)
        {
            if (!Of(item.TenantName, item.Kind).TryGetValue(item.Name ?? "", out var stored))
                return Program.Failed(item.Kind + " " + item.Name + " does not exist");
            foreach (var property in item.Properties ?? new Dictionary<string, string>())
                stored.Properties[property.Key] = property.Value;
            return Program.Succeeded();
        }

        public StatusPDto RemoveObject(Office365ObjectPDto item) =>
            Of(item.TenantName, item.Kind).Remove(item.Name ?? "") ? Program.Succeeded() : Program.Failed(item.Kind + " " + item.Name + " does not exist");

        /// <summary>The tenant's objects of the kind; with a name, that object only.</summary>
        public Office365ObjectsPDto GetObjects(Office365ObjectPDto filter) => new Office365ObjectsPDto
        {
            Objects = Of(filter.TenantName, filter.Kind).Values
                .Where(x => string.IsNullOrEmpty(filter.Name) || string.Equals(x.Name, filter.Name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(x => x.Name).Select(Copy).ToList()
        };

        /// <summary>A domain added to the tenant is verified (its DNS record is taken as published).</summary>
        public StatusPDto VerifyDomain(Office365ObjectPDto domain)
        {
            if (!Of(domain.TenantName, Office365Kinds.Domain).TryGetValue(domain.Name ?? "", out var stored))
                return Program.Failed("Domain " + domain.Name + " is not added to tenant " + domain.TenantName);
            stored.Properties["IsVerified"] = "true";
            return Program.Succeeded();
        }

        /// <summary>Gives the user (Name) the licence of the SKU in Properties["Sku"].</summary>
        public StatusPDto AssignLicense(Office365ObjectPDto license) => Licenses(license, (skus, sku) => skus.Add(sku));

        public StatusPDto RemoveLicense(Office365ObjectPDto license) => Licenses(license, (skus, sku) => skus.Remove(sku));

        static StatusPDto Licenses(Office365ObjectPDto license, Action<SortedSet<string>, string> change)
        {
            if (!Of(license.TenantName, Office365Kinds.User).TryGetValue(license.Name ?? "", out var user))
                return Program.Failed("User " + license.Name + " does not exist");
            string sku = null;
            if (license.Properties == null || !license.Properties.TryGetValue("Sku", out sku) || string.IsNullOrEmpty(sku))
                return Program.Failed("No licence SKU given");
            user.Properties.TryGetValue("Licenses", out var held);
            var skus = new SortedSet<string>((held ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries), StringComparer.OrdinalIgnoreCase);
            change(skus, sku);
            user.Properties["Licenses"] = string.Join(",", skus);
            return Program.Succeeded();
        }

        /// <summary>Records the order as a subscription of the tenant, not paid.</summary>
        public Office365OrderPDto PlaceOrder(Office365OrderPDto order)
        {
            var subscriptions = Of(order.TenantName, Subscription);
            var orderId = "order-" + (subscriptions.Count + 1) + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            subscriptions[orderId] = new Office365ObjectPDto
            {
                TenantName = order.TenantName, Kind = Subscription, Name = orderId,
                Properties = new Dictionary<string, string> { ["OfferId"] = order.OfferId, ["Quantity"] = order.Quantity.ToString(), ["IsPaid"] = "false" }
            };
            return new Office365OrderPDto { TenantName = order.TenantName, OrderId = orderId, OfferId = order.OfferId, Quantity = order.Quantity, IsPaid = false, Errors = new List<string>() };
        }

        /// <summary>A test's own call: marks the recorded order paid. Nothing in the program calls it.</summary>
        public static bool ConfirmPayment(string tenantName, string orderId)
        {
            if (!Tenants.TryGetValue(tenantName ?? "", out var kinds) || !kinds.TryGetValue(Subscription, out var orders) || !orders.TryGetValue(orderId ?? "", out var order))
                return false;
            order.Properties["IsPaid"] = "true";
            return true;
        }
    }
}
