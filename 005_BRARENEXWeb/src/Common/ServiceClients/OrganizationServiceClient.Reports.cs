/*
 * Serves the report pages' organization lookups. Most calls go through SelectAllOrganizations or
 * GET organizations/{id}, which gives the owner's id. UserTable turns owner ids into a one-column
 * table of e-mails by looking up each user in turn. Failed calls give empty lists or tables rather
 * than throwing.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Servers;
using BRARENEX.Web.Models.Shared;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The report pages' calls of this client, on the API's organizations routes; the users of an
    /// organization that the message trace names are its owner.
    /// </summary>
    public partial class OrganizationServiceClient : ServiceClientBase
    {
        public List<OrganizationModel> SelectAllOrganizations(OrganizationSearchModel search)
        {
            // search must not be null, because its members are read without a null check.
            var result = CallOperation("GET organizations", new { search.OwnerId, search.OrganizationId, search.PageSize });
            // A failed call, or a missing "Organizations" key, gives an empty list.
            return result.OperationFailed() ? new List<OrganizationModel>()
                : (result.Data["Organizations"] ?? new JArray()).ToObject<List<OrganizationModel>>();
        }

        public List<AyncComboboxDataOptionModel> SelectAllAutoCompleteOrganizations(OrganizationSearchModel search)
        {
            // Each option pairs the organization key, as a string, with its name.
            return SelectAllOrganizations(search).Select(o => new AyncComboboxDataOptionModel(o.OrganizationKey.ToString(), o.Name)).ToList();
        }

        /// <summary>The e-mail of the owner of the organization of the given domain (column UserEmail).</summary>
        public DataTable SelectAllEmails(OrganizationModel organization)
        {
            // The domain match is exact. Distinct keeps an owner of several organizations on that
            // domain to one row.
            var owners = SelectAllOrganizations(new OrganizationSearchModel()).Where(o => o.OrganizationDomain == organization.OrganizationDomain).Select(o => o.UserKey);
            return UserTable(owners.Distinct());
        }

        /// <summary>The owner of the organization (column UserKey).</summary>
        public DataTable SelectAllOrganizationUserOrganizationId(int organizationId)
        {
            // The table has a UserKey column even when the call fails; it then has no rows.
            var table = new DataTable();
            table.Columns.Add("UserKey", typeof(int));
            var result = CallOperation("GET organizations/{0}", null, organizationId);
            // A missing OwnerId is written as 0.
            if (!result.OperationFailed()) table.Rows.Add((int?)result.Data["OwnerId"] ?? 0);
            return table;
        }

        public DataTable SelectAllOrganizationUsersByOrganizationId(int organizationId)
        {
            var result = CallOperation("GET organizations/{0}", null, organizationId);
            // On failure UserTable gets no ids and returns the UserEmail column with no rows.
            return UserTable(result.OperationFailed() ? new int[0] : new[] { (int?)result.Data["OwnerId"] ?? 0 });
        }

        public DataTable SelectAllOrganizationUsersByUserId(int userId)
        {
            return UserTable(new[] { userId });
        }

        /// <summary>The managed servers (GET control-servers).</summary>
        public List<ServerModel> SelectAllExchangeServers(int userId)
        {
            var result = CallOperation("GET control-servers");
            var servers = result.Data is JObject page ? page["Servers"] ?? page["ControlServers"] : result.Data;
            // The servers list may sit under "Servers" or "ControlServers" in an object, or be the
            // data itself. Anything that is not an array gives an empty list. ServerId falls back
            // from ServerId to Id to 0, and the name from SystemName to ServerName.
            return result.OperationFailed() || !(servers is JArray) ? new List<ServerModel>()
                : servers.Select(s => new ServerModel { ServerId = (int?)s["ServerId"] ?? (int?)s["Id"] ?? 0, ServerName = (string)s["SystemName"] ?? (string)s["ServerName"] }).ToList();
        }

        /// <summary>The Azure billing accounts of the user's organizations: the API keeps none (no 002 route).</summary>
        public List<object> ListBillingAccountByOrganization(int userId)
        {
            // Always empty; nothing is called.
            return new List<object>();
        }

        /// <summary>
        /// One user lookup per id, in order. Ids that return no user are skipped, so the table can
        /// have fewer rows than ids.
        /// </summary>
        private DataTable UserTable(IEnumerable<int> userIds)
        {
            var table = new DataTable();
            table.Columns.Add("UserEmail", typeof(string));
            foreach (var userId in userIds)
            {
                var user = new UsersServiceClient().GetUserById(userId);
                if (user != null) table.Rows.Add(user.Email);
            }
            return table;
        }
    }
}
