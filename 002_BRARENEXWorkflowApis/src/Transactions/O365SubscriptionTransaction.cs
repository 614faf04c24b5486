using System.Web;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Subscription operations for an organization's online office-suite account, with the server
    /// and endpoint transactions supplied from outside rather than created here.
    /// </summary>
    public class O365SubscriptionTransaction : Office365BaseTransaction,IO365SubscriptionTransaction
    {
        private IServersTransaction _serverTransaction;

        /// <summary>
        /// Exposed as a settable property so the caller or container can assign it after
        /// construction; the field stays null until then.
        /// </summary>
        public IServersTransaction ServerTransaction
        {
            get { return _serverTransaction; }
            set { _serverTransaction = value; }
        }

        private IEndpointsTransaction _endpoints;
        /// <summary>
        /// Settable for the same reason as ServerTransaction; nothing here assigns it, so it is
        /// null until set from outside.
        /// </summary>
        public IEndpointsTransaction Endpoints
        {
            get { return _endpoints; }
            set { _endpoints = value; }
        }

       
        /// <summary>
        /// The provider argument is optional, so callers that omit it get the "office365" value as
        /// a compile-time default.
        /// </summary>
        public SubscriptionListDto ListO365Subscription(SubscriptionSearchDto o365Subscription, string provider = "office365")
        {
            return null;
        }

        public SubscriptionListDto AddNewO365Subscription(SubscriptionListDto subListDto, O365OrganizationDto orgInfo)
        {
            return null;
        }

        public StatusDto UpdateO365Subscription(SubscriptionDto subDto, O365OrganizationDto orgInfo)
        {
            return null;
        }

        public SubscriptionDto GetO365SubscriptionDetails(int subscriptionId)
        {
            return null;
        }

        public StatusDto UpdateO365SubscriptionActivationStatus(SubscriptionStatusDto subStatusDto, O365OrganizationDto orgInfo)
        {
            return null;
        }

        public StatusDto UpdateCustomerSubscriptionsDb(int organizationId)
        {
            return null;
        }

        public Office365AddOnSubscriptionsDto GetSubscribedAddOns(SubscriptionDto sub, O365OrganizationDto org)
        {
            return null;
        }

        public Office365OfferAddOnsDto GetAllAddOns(SubscriptionDto sub, Models.Resource.ResourcesDto resourceLisModel)
        {
            return null;
        }

        public Office365AddOnOfferOrdersDto PurchaseAddOns(Office365AddOnOfferOrdersDto input, SubscriptionDto sub,
            Models.Resource.ResourcesDto resources)
        {
            return null;
        }

        public Office365SubscriptionUpgradeListDto GetSubscriptionAvailableUpgrades(Office365SubscriptionUpgradesOpsDto inputDto, int serverRoleId)
        {
            return null;
        }

        public Office365SubscriptionUpgradesOpsDto UpgradeSubscription(Office365SubscriptionUpgradesOpsDto inputDto, SubscriptionDto subscription)
        {
            return null;
        }
    }
}
