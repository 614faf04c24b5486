using System.Collections.Generic;
using BRARENEX.Web.Models.Office365;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The calls of the Office 365 pages on the API's office365 organization routes of the same jobs
    /// (O365OrganizationsController): the methods the built pages call.
    /// </summary>
    public class Office365OrganizationsServiceClient : ServiceClientBase
    {
        /// <summary>The add-ons the subscription's offer can have.</summary>
        public List<Office365SubscriptionModel> GetOrganizationSubscriptionAddOns(int organizationId, int subscriptionId) =>
            Office365SubscriptionsServiceClient.AddOns(CallOperation("GET office365/subscriptions/{0}/addons/all", null, subscriptionId));
    }
}
