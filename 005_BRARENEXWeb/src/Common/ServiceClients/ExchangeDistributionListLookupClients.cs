using System;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The kinds of bulk job the pages start, and the status a new one takes. The API's bulk routes
    /// take the job itself, not a kind: the kinds are the web's own, numbered from 1.
    /// </summary>
    public class BulkTypesServiceClient
    {
        private static readonly string[] Kinds = { "DistributionList" };

        public int GetBulkTypeId(string bulkType) => Array.IndexOf(Kinds, bulkType) + 1;

        public int GetStatusIDFromBulkTypeID(int bulkTypeId) => (int)BRARENEX.Common.Constants.Status.New;
    }

    /// <summary>
    /// The account type codes of the users (a code per mail domain, the lookup's KeyColumn). The API
    /// records no account type codes, so the lookup finds none.
    /// </summary>
    public class QuoteTypesServiceClient
    {
        public AyncComboboxSumModel GetQuoteForUsers(AyncComboboxOptionModel options) => new AyncComboboxSumModel();
    }

    /// <summary>
    /// The Office 365 licences (SKUs) of an organization's tenant, for the distribution-list settings
    /// page: the organization's subscriptions on the API's office365/organizations routes.
    /// </summary>
    public class ManageOrganizationServiceClient : ServiceClientBase
    {
        /// <summary>The subscriptions of the organization the filter names (Name: the offer, KeyColumn: its SKU).</summary>
        public AyncComboboxSumModel GetQuotaServicesByQuotaIdAndOrganizationId(AyncComboboxOptionModel options, string quotaId, bool isActive)
        {
            var organizationId = options.Filters.Find(f => f.Key == BRARENEX.Web.Constants.Global.ColumnKeys.OrganizationId)?.Value ?? "0";
            var body = CallOperation("GET office365/organizations/{0}/subscriptions", null, organizationId).Data;
            var rows = new AyncComboboxSumModel();
            foreach (var item in body as Newtonsoft.Json.Linq.JArray ?? (body?["Subscriptions"] as Newtonsoft.Json.Linq.JArray) ?? new Newtonsoft.Json.Linq.JArray())
                rows.ComboboxData.Add(new AyncComboboxRowModel { Name = (string)item["OfferName"] ?? (string)item["Name"], KeyColumn = (string)item["OfferId"] ?? (string)item["SubscriptionId"] });
            rows.Total = rows.ComboboxData.Count;
            return rows;
        }

        /// <summary>The licences of those SKUs, by name.</summary>
        public AyncComboboxSumModel GetMasterQuotaServicesByAccountSKUIdAndDomainName(AyncComboboxOptionModel options, System.Collections.Generic.List<string> skuNames, System.Collections.Generic.List<string> skuIds)
        {
            var rows = new AyncComboboxSumModel();
            for (var i = 0; i < skuNames.Count; i++)
                rows.ComboboxData.Add(new AyncComboboxRowModel { Name = skuNames[i], KeyColumn = skuIds[i] });
            rows.Total = rows.ComboboxData.Count;
            return rows;
        }
    }
}
