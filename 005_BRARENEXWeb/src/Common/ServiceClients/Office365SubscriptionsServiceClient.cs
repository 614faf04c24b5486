using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Models.Office365;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The calls of the Office 365 subscriptions pages (Office365SubscriptionsController) on the API's
    /// office365 subscription routes of the same jobs (O365OrganizationsController). A change answers
    /// null when the API refused it.
    /// </summary>
    public class Office365SubscriptionsServiceClient : ServiceClientBase
    {
        /// <summary>The organization's subscriptions the search finds (none when the API finds no such organization).</summary>
        public List<Office365SubscriptionModel> FindSubscriptions(Office365SubscriptionSearchModel searchModel) =>
            AddOns(CallOperation("GET office365/{0}/subscriptions", new { searchModel.Search, searchModel.IsActive }, searchModel.OrganizationId));

        /// <summary>The API keeps no route that records subscriptions bought outside the partner centre: none are recorded.</summary>
        public Office365NonCspSubscriptionsModel CreateNonCspSubscriptions(Office365SubscriptionSearchModel searchModel) => new Office365NonCspSubscriptionsModel();

        /// <summary>Orders each subscription of the form (its offer, product and quantity).</summary>
        public SubscriptionsModel AddSubscription(SubscriptionsModel model)
        {
            foreach (var subscription in model.Subscriptions)
            {
                var result = CallOperation("POST office365/{0}/subscriptions", new { subscription.OfferId, subscription.ProductId, Quantity = subscription.DesiredQuantity }, model.OrganizationId);
                if (result.OperationFailed())
                {
                    return null;
                }
            }
            return model;
        }

        public Office365SubscriptionModel GetSubscription(int subscriptionId)
        {
            var result = CallOperation("GET office365/subscriptions/{0}", null, subscriptionId);
            return result.OperationFailed() ? null : (result.Data as JToken)?.ToObject<Office365SubscriptionModel>();
        }

        public SubscriptionModel UpdateSubscription(SubscriptionModel model) =>
            CallOperation("PUT office365/subscriptions/{0}", new { model.SubscriptionId, model.OrganizationId, model.OfferId, model.ProductId, Quantity = model.DesiredQuantity, model.IsActive }, model.SubscriptionId).OperationFailed() ? null : model;

        /// <summary>Resumes or suspends the subscription; its details after the change.</summary>
        public Office365SubscriptionModel ChangeActivationStatus(SubscriptionModel model) =>
            CallOperation(model.IsActive ? "PUT office365/subscriptions/{0}/resume" : "PUT office365/subscriptions/{0}/suspend", null, model.SubscriptionId).OperationFailed()
                ? null : GetSubscription(model.SubscriptionId);

        public List<Office365SubscriptionModel> GetSubscribedAddOns(Office365SubscriptionSearchModel searchModel, int subscriptionId) =>
            AddOns(CallOperation("GET office365/subscriptions/{0}/addons", null, subscriptionId));

        /// <summary>Purchases the add-ons the form orders (a quantity above 0); null when none is ordered or the API refuses.</summary>
        public Office365AddOnOfferOrdersModel CreateAddOnSubscription(Office365AddOnOfferOrdersModel model, int subscriptionId)
        {
            var ordered = (model.Offers ?? new List<Office365AddOnOfferOrderModel>()).Where(o => o.Quantity > 0).ToList();
            foreach (var offer in ordered)
            {
                if (CallOperation("POST office365/subscriptions/{0}/addons/purchase", new { SubscriptionId = subscriptionId, offer.OfferId, offer.Quantity }, subscriptionId).OperationFailed())
                {
                    return null;
                }
            }
            return ordered.Count == 0 ? null : model;
        }

        public Office365SubscriptionUpgradesModel GetSubscriptionAvailableUpgrades(int subscriptionId)
        {
            var subscription = GetSubscription(subscriptionId) ?? new Office365SubscriptionModel { SubscriptionId = subscriptionId };
            var result = CallOperation("GET office365/subscriptions/{0}/upgrade", null, subscriptionId);
            return new Office365SubscriptionUpgradesModel
            {
                IsCSPSubscription = !string.IsNullOrEmpty(subscription.OrderId),
                SubscriptionId = subscriptionId,
                SubscriptionName = subscription.OfferName,
                OrganizationId = subscription.OrganizationId,
                Offers = result.OperationFailed() || !(result.Data is JArray offers) ? new List<Office365AddOnOfferOrderModel>()
                    : offers.Select(o => new Office365AddOnOfferOrderModel { OfferId = (int?)o["SubscriptionDto"]?["SkuId"], OfferName = (string)o["SubscriptionDto"]?["OfferName"] }).ToList()
            };
        }

        /// <summary>Upgrades the subscription; the API's answer as text, null when it refused.</summary>
        public string UpgradeSubscription(int subscriptionId)
        {
            var result = CallOperation("PUT office365/subscriptions/{0}/upgrade", new { SubscriptionId = subscriptionId }, subscriptionId);
            return result.OperationFailed() ? null : (result.Data as JValue)?.Value as string ?? result.Data?.ToString();
        }

        /// <summary>The subscriptions or add-ons of an answer: a list, or an object holding AddOns; none when it failed.</summary>
        internal static List<Office365SubscriptionModel> AddOns(Models.Common.APIOperationResult result)
        {
            var data = result.OperationFailed() ? null : result.Data as JToken;
            var list = data as JArray ?? data?["AddOns"] as JArray ?? new JArray();
            return list.ToObject<List<Office365SubscriptionModel>>();
        }
    }
}
