// The migration service of the Office 365 stand-in (see Office365Agent.cs): mailboxes of an
// on-premises Exchange move to the tenant through migration endpoints and batches. Both sides are
// outside servers that cannot be had here, so the stand-in keeps the endpoints, batches and their
// users in memory, per on-premises Exchange (the TenantName of the objects: its address), and moves
// each batch through its states (Created, Synced, Completed) as it is started and completed.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Office365;

namespace Agents
{
    public partial class Office365Agent
    {
        /// <summary>On-premises Exchange -> kind -> object name -> object.</summary>
        static readonly Dictionary<string, Dictionary<string, Dictionary<string, Office365ObjectPDto>>> Migrations =
            Names.Map<Dictionary<string, Dictionary<string, Office365ObjectPDto>>>();

        static Dictionary<string, Office365ObjectPDto> Migration(string exchange, string kind)
        {
            if (!Migrations.TryGetValue(exchange ?? "", out var kinds))
                Migrations[exchange ?? ""] = kinds = Names.Map<Dictionary<string, Office365ObjectPDto>>();
            if (!kinds.TryGetValue(kind ?? "", out var objects))
                kinds[kind ?? ""] = objects = Names.Map<Office365ObjectPDto>();
            return objects;
        }

        static string Value(Office365ObjectPDto item, string name) =>
            item.Properties != null && item.Properties.TryGetValue(name, out var value) ? value : null;

        static Office365ObjectPDto Stored(Office365ObjectPDto item, Dictionary<string, string> properties) => new Office365ObjectPDto
        {
            TenantName = item.TenantName, Kind = item.Kind, Name = item.Name,
            Properties = new Dictionary<string, string>(properties, StringComparer.OrdinalIgnoreCase)
        };

        /// <summary>A migration endpoint, or a batch of the users in Properties["Users"] through the endpoint in Properties["EndpointName"].</summary>
        public StatusPDto NewMigrationObject(Office365ObjectPDto item)
        {
            var objects = Migration(item.TenantName, item.Kind);
            if (string.IsNullOrEmpty(item.Name) || objects.ContainsKey(item.Name))
                return Program.Failed(item.Kind + " " + item.Name + " already exists or has no name");
            if (item.Kind == Office365Kinds.MigrationEndpoint)
            {
                objects[item.Name] = Stored(item, item.Properties ?? new Dictionary<string, string>());
                return Program.Succeeded();
            }
            if (item.Kind != Office365Kinds.MigrationBatch)
                return Program.Failed("A migration object of kind " + item.Kind + " cannot be created");
            var endpoint = Value(item, "EndpointName");
            if (!Migration(item.TenantName, Office365Kinds.MigrationEndpoint).ContainsKey(endpoint ?? ""))
                return Program.Failed("Migration endpoint " + endpoint + " does not exist");
            var users = (Value(item, "Users") ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            if (users.Count == 0)
                return Program.Failed("The batch has no users");
            var migrationUsers = Migration(item.TenantName, Office365Kinds.MigrationUser);
            var taken = users.FirstOrDefault(migrationUsers.ContainsKey);
            if (taken != null)
                return Program.Failed("User " + taken + " is already in batch " + Value(migrationUsers[taken], "BatchId"));
            objects[item.Name] = Stored(item, new Dictionary<string, string>
            {
                ["EndpointName"] = endpoint, ["TargetDeliveryDomain"] = Value(item, "TargetDeliveryDomain"),
                ["Status"] = "Created", ["TotalCount"] = users.Count.ToString()
            });
            foreach (var user in users)
                migrationUsers[user] = new Office365ObjectPDto
                {
                    TenantName = item.TenantName, Kind = Office365Kinds.MigrationUser, Name = user,
                    Properties = new Dictionary<string, string> { ["BatchId"] = item.Name, ["Status"] = "Queued" }
                };
            return Program.Succeeded();
        }

        /// <summary>
        /// Properties["Action"] Start: a created (or stopped, failed) batch is synced (there is no data
        /// to copy here). Complete: a synced batch is completed, or at Properties["CompleteAfter"].
        /// </summary>
        public StatusPDto SetMigrationBatchState(Office365ObjectPDto batch)
        {
            if (!Migration(batch.TenantName, Office365Kinds.MigrationBatch).TryGetValue(batch.Name ?? "", out var stored))
                return Program.Failed("Migration batch " + batch.Name + " does not exist");
            var status = Value(stored, "Status");
            var action = Value(batch, "Action");
            string next;
            if (action == "Start" && (status == "Created" || status == "Stopped" || status == "Failed"))
                next = "Synced";
            else if (action == "Complete" && status == "Synced")
            {
                var after = Value(batch, "CompleteAfter");
                stored.Properties["CompleteAfter"] = after;
                next = after != null && DateTime.Parse(after).ToUniversalTime() > DateTime.UtcNow ? "Synced" : "Completed";
            }
            else
                return Program.Failed("Migration batch " + batch.Name + " cannot " + (action ?? "change") + ": it is " + status);
            stored.Properties["Status"] = next;
            foreach (var user in Migration(batch.TenantName, Office365Kinds.MigrationUser).Values.Where(x => string.Equals(Value(x, "BatchId"), batch.Name, StringComparison.OrdinalIgnoreCase)))
                user.Properties["Status"] = next;
            return Program.Succeeded();
        }

        /// <summary>Removes a batch with its users, or one user from its batch.</summary>
        public StatusPDto RemoveMigrationObject(Office365ObjectPDto item)
        {
            var objects = Migration(item.TenantName, item.Kind);
            if (!objects.TryGetValue(item.Name ?? "", out var stored))
                return Program.Failed(item.Kind + " " + item.Name + " does not exist");
            objects.Remove(item.Name);
            var users = Migration(item.TenantName, Office365Kinds.MigrationUser);
            if (item.Kind == Office365Kinds.MigrationBatch)
                foreach (var user in users.Values.Where(x => string.Equals(Value(x, "BatchId"), item.Name, StringComparison.OrdinalIgnoreCase)).ToList())
                    users.Remove(user.Name);
            else if (item.Kind == Office365Kinds.MigrationUser
                && Migration(item.TenantName, Office365Kinds.MigrationBatch).TryGetValue(Value(stored, "BatchId") ?? "", out var batch))
                batch.Properties["TotalCount"] = users.Values.Count(x => string.Equals(Value(x, "BatchId"), batch.Name, StringComparison.OrdinalIgnoreCase)).ToString();
            return Program.Succeeded();
        }

        /// <summary>The migration objects of the kind; with a name, that object only.</summary>
        public Office365ObjectsPDto GetMigrationObjects(Office365ObjectPDto filter) => new Office365ObjectsPDto
        {
            Objects = Migration(filter.TenantName, filter.Kind).Values
                .Where(x => string.IsNullOrEmpty(filter.Name) || string.Equals(x.Name, filter.Name, StringComparison.OrdinalIgnoreCase))
                .OrderBy(x => x.Name).Select(x => Stored(x, x.Properties)).ToList()
        };
    }
}
