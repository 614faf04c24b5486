/*
 * Controller for an organization's Office 365 subscriptions. It lists, adds and edits
 * subscriptions, switches them on or off, buys and lists add-ons, and upgrades them. Each action
 * hands the work to a service client made in the constructor. GET actions put organization and
 * subscription ids in ViewBag for the views to use. POST actions redirect to Index, or to the
 * add-on list, when the service returns a non-null result. Otherwise they add a model error and
 * show the form again.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRARENEX.Common.Constants;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Office365;

#endregion

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// Read-only session state lets actions read the session but not write it, so requests from one
    /// session do not wait on an exclusive session lock.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class Office365SubscriptionsController : BaseController
    {
        private readonly Office365SubscriptionsServiceClient _office365SubscriptionsServiceClient;
        private readonly Office365OrganizationsServiceClient _organizationsServiceClient;
        private readonly MicrosoftAzureServiceClient _microsoftAzureServiceClient;
        private readonly UsersServiceClient _usersServiceClient;

        /// <summary>
        /// Clients are built directly here rather than injected, so each controller instance gets
        /// its own set.
        /// </summary>
        public Office365SubscriptionsController()
        {
            this._office365SubscriptionsServiceClient = new Office365SubscriptionsServiceClient();
            this._organizationsServiceClient = new Office365OrganizationsServiceClient();
            this._microsoftAzureServiceClient = new MicrosoftAzureServiceClient();
            this._usersServiceClient = new UsersServiceClient();
        }

        /// <summary>
        /// Makes no service call; it only passes the organization id and name to the list layout
        /// through ViewBag.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult Index(int organizationId, string organizationName)
        {
            this.ViewBag.OrganizationId = organizationId;
            this.ViewBag.OrganizationName = organizationName;

            return View();
        }

        /// <summary>
        /// The search model is bound from the request and passed straight to FindSubscriptions, and
        /// the result becomes the partial's model.
        /// </summary>
        public PartialViewResult ListSubscriptions(Office365SubscriptionSearchModel searchModel)
        {
            var subscriptions = this._office365SubscriptionsServiceClient.FindSubscriptions(searchModel);

            return PartialView("~/Views/Office365Subscriptions/_SubscriptionsList.cshtml", subscriptions);
        }

        /// <summary>
        /// Calls CreateNonCspSubscriptions and renders the partial with no model; only the Total
        /// from the service result reaches the view, through ViewBag.TotalAffected.
        /// </summary>
        public PartialViewResult ListNonCSPSubscriptions(Office365SubscriptionSearchModel searchModel)
        {
            var csp = this._office365SubscriptionsServiceClient.CreateNonCspSubscriptions(searchModel);
            ViewBag.TotalAffected = csp.Total;
            return PartialView("PRECSSubscriptionPartialResult");
        }

        /// <summary>
        /// Starts a blank form for the organization with the billing period defaulted to Monthly.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ViewResult AddSubscription(int organizationId)
        {
            this.ViewBag.OrganizationId = organizationId;

            return View(new SubscriptionsModel
            {
                OrganizationId = organizationId,
                BillingPeriod = SubscriptionBillingPeriod.Monthly
            });
        }

        [HttpPost]
        public ActionResult AddSubscription(SubscriptionsModel model)
        {
            // Both checks must pass before the service is called; if any posted entry in
            // Subscriptions is null, the form is shown again with no extra error added.
            if (ModelState.IsValid && model.Subscriptions.All(m => m != null))
            {
                var subscriptionModel = this._office365SubscriptionsServiceClient
                    .AddSubscription(model);
                // A null result from the service is the only sign of failure here.
                if (subscriptionModel != null)
                {
                    return RedirectToAction("Index", new { organizationId = model.OrganizationId });
                }

                ModelState.AddModelError(string.Empty, "Unsuccessful request");
            }

            // ViewBag does not carry over from the GET request, so the re-rendered form needs
            // OrganizationId set again.
            this.ViewBag.OrganizationId = model.OrganizationId;

            return View(model);
        }

        /// <summary>
        /// If GetSubscription returns null, an empty SubscriptionModel is rendered instead of an
        /// error.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditSubscription(int subscriptionId, int organizationId = 0, bool isAddOn = false)
        {
            var getSubscriptionOffer = this._office365SubscriptionsServiceClient.GetSubscription(subscriptionId);
            var model = new SubscriptionModel();

            if (getSubscriptionOffer != null)
            {
                model.Name = getSubscriptionOffer.OfferName;
                model.SubscriptionId = getSubscriptionOffer.SubscriptionId;
                model.OrganizationId = getSubscriptionOffer.OrganizationId;
                model.BillingPeriod = getSubscriptionOffer.BillingPeriod;
                model.DesiredQuantity = getSubscriptionOffer.DesiredQuantity;
                model.CanManualRenew = getSubscriptionOffer.CanManualRenew;
            }

            // An organizationId of 0 means none was given. For example, with organizationId 0 and
            // a subscription belonging to organization 7, ViewBag gets 7; with organizationId 3 it
            // gets 3.
            ViewBag.OrganizationId = (organizationId == 0) ? model.OrganizationId : organizationId;
            ViewBag.IsAddOn = isAddOn;

            return View(model);
        }

        [HttpPost]
        public ActionResult EditSubscription(SubscriptionModel model)
        {
            // The edited model goes to UpdateSubscription only when validation passes; a null
            // result adds a general error and shows the form again.
            if (ModelState.IsValid)
            {
                var subscription = this._office365SubscriptionsServiceClient
                    .UpdateSubscription(model);

                if (subscription != null)
                {
                    return RedirectToAction("Index", new { organizationId = model.OrganizationId });
                }

                ModelState.AddModelError(string.Empty, "Unsuccessful request");
            }

            return View(model);
        }

        public ActionResult ChangeActivationStatus(int subscriptionId, bool activate, bool isAddOn = false)
        {
            // The service gets a model holding only the id and the wanted IsActive flag.
            var subscription = this._office365SubscriptionsServiceClient
                .ChangeActivationStatus(new SubscriptionModel { SubscriptionId = subscriptionId, IsActive = activate });

            if (subscription != null)
            {
                // When isAddOn is true, success returns to the add-on list of the same
                // subscription instead of the organization's subscription list.
                if (isAddOn)
                {
                    return RedirectToAction("GetSubscribedAddOns",
                        new { subscriptionId = subscriptionId });
                }
                return RedirectToAction("Index", new { organizationId = subscription.OrganizationId });
            }

            ModelState.AddModelError(string.Empty, "Unsuccessful request");

            // The subscription is fetched again to find its organization; if that returns null,
            // the null-conditional passes a null organizationId to the redirect.
            var currentSubscription = this._office365SubscriptionsServiceClient.GetSubscription(subscriptionId);

            return RedirectToAction("Index", new { organizationId = currentSubscription?.OrganizationId });
        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult GetSubscribedAddOns(int subscriptionId = 0, int organizationId = 0)
        {
            // The organization id in ViewBag always comes from the fetched subscription, not from
            // the organizationId argument.
            var subscription = this._office365SubscriptionsServiceClient.GetSubscription(subscriptionId);

            this.ViewBag.OrganizationId = subscription.OrganizationId;
            this.ViewBag.SubscriptionId = subscriptionId;

            // Uses the add-on Index view from another views folder, so the explicit path is
            // needed.
            return View("~/Views/Office365AddOnSubscriptions/Index.cshtml");
        }

        public PartialViewResult ListAddOns(Office365SubscriptionSearchModel searchModel,
            int subscriptionId = 0)
        {
            // Returns add-ons of the given subscription that match the search model;
            // subscriptionId defaults to 0 when absent.
            var addOns = this._office365SubscriptionsServiceClient
                .GetSubscribedAddOns(searchModel, subscriptionId);

            return PartialView("~/Views/Office365AddOnSubscriptions/_AddOnSubscriptionsList.cshtml", addOns);
        }

        [LayoutInjecter(Layouts.Detail)]
        public ViewResult PurchaseAddOns(int organizationId, int subscriptionId)
        {
            this.ViewBag.OrganizationId = organizationId;
            this.ViewBag.SubscriptionId = subscriptionId;

            // Loads the add-on offers this organization can buy for the subscription, and they
            // become the form's OrganizationAddOns.
            var models = this._organizationsServiceClient
                .GetOrganizationSubscriptionAddOns(organizationId, subscriptionId);

            return View(new Office365AddOnOfferOrdersModel
            {
                OrganizationAddOns = models
            });
        }

        [HttpPost]
        public ActionResult PurchaseAddOns(Office365AddOnOfferOrdersModel model, int organizationId,
            int subscriptionId)
        {
            // There is no ModelState check; the posted orders go straight to
            // CreateAddOnSubscription, and a null result is shown as nothing having been ordered.
            var subscription = this._office365SubscriptionsServiceClient
                .CreateAddOnSubscription(model, subscriptionId);

            if (subscription != null)
            {
                return RedirectToAction("GetSubscribedAddOns", new { subscriptionId = subscriptionId });
            }

            ModelState.AddModelError(string.Empty, "You didn't order any add-ons");

            // Rebuilds the model from a fresh service call, so the re-shown form lists the offers
            // again instead of the posted model.
            var models = this._organizationsServiceClient
                .GetOrganizationSubscriptionAddOns(organizationId, subscriptionId);

            this.ViewBag.OrganizationId = organizationId;
            this.ViewBag.SubscriptionId = subscriptionId;

            return View(new Office365AddOnOfferOrdersModel
            {
                OrganizationAddOns = models
            });
        }

        [LayoutInjecter(Layouts.Detail)]
        public ViewResult GetSubscriptionAvailableUpgrades(int subscriptionId)
        {
            // One service call supplies both the ViewBag values and the view model, which is only
            // the Offers collection.
            var upgrades = this._office365SubscriptionsServiceClient
                    .GetSubscriptionAvailableUpgrades(subscriptionId);

            this.ViewBag.IsCSPSubscription = upgrades.IsCSPSubscription;
            this.ViewBag.SubscriptionId = upgrades.SubscriptionId;
            this.ViewBag.SubscriptionName = upgrades.SubscriptionName;
            this.ViewBag.OrganizationId = upgrades.OrganizationId;

            return View(upgrades.Offers);
        }

        [HttpPost]
        public ActionResult UpgradeSubscription(int subscriptionId)
        {
            var upgradeInfo =
                this._office365SubscriptionsServiceClient
                    .UpgradeSubscription(subscriptionId);

            if (upgradeInfo != null)
            {
                // Takes the text after the first ':' and before the next '.', and parses it as the
                // new subscription's id. For example "abc:42.x" gives 42. With no ':', indexing
                // [1] throws, and non-numeric text makes int.Parse throw.
                var upgradedSubscriptionId = int.Parse(upgradeInfo.Split(':')[1].Split('.')[0]);

                // The upgraded subscription is looked up to find which organization's Index to
                // return to.
                var subscription = this._office365SubscriptionsServiceClient.GetSubscription(upgradedSubscriptionId);

                return RedirectToAction("Index", new
                {
                    organizationId = subscription.OrganizationId
                });
            }

            ModelState.AddModelError(string.Empty, "Unsuccessful request");

            // On failure the original subscription gives the organization; a null lookup leaves
            // organizationId null in the redirect.
            var currentSubscription = this._office365SubscriptionsServiceClient.GetSubscription(subscriptionId);

            return RedirectToAction("Index", new
            {
                organizationId = currentSubscription?.OrganizationId
            });
        }
    }
}
