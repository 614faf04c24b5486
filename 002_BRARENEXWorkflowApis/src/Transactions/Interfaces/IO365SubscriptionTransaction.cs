using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Resource;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Office 365 subscription contract. Listing defaults its provider argument to "office365";
    /// changes are made against the organization passed in.
    /// </summary>
    public interface IO365SubscriptionTransaction
    {
        /// <summary>
        /// This operation will return list of subscriptions assigned to the organization
        /// </summary>
        /// <param name="o365Subscription"></param>
        /// <param name="provider"></param>
        /// <returns></returns>
        SubscriptionListDto ListO365Subscription(SubscriptionSearchDto o365Subscription, string provider = "office365");

        /// <summary>
        /// To add new Office 365 subscription, super administrator will request the purchase of a subscription sku from Microsoft
        /// </summary>
        /// <param name="subListDto"></param>
        /// <param name="orgInfo"></param>
        /// <returns></returns>
        SubscriptionListDto AddNewO365Subscription(SubscriptionListDto subListDto, O365OrganizationDto orgInfo);

        /// <summary>
        /// This method will be used to update the details of an existing subscription
        /// </summary>
        /// <param name="subDto"></param>
        /// <param name="orgInfo"></param>
        /// <returns></returns>
        StatusDto UpdateO365Subscription(SubscriptionDto subDto, O365OrganizationDto orgInfo);

        /// <summary>
        /// This method will be used to get subscription details based on subscription Id
        /// </summary>
        /// <param name="subscriptionId"></param>
        /// <returns></returns>
        SubscriptionDto GetO365SubscriptionDetails(int subscriptionId);

        /// <summary>
        /// This method will be used to disable/activate  O365 subscription
        /// </summary>
        /// <param name="subStatusDto"></param>
        /// <param name="orgInfo"></param>
        /// <returns></returns>
        StatusDto UpdateO365SubscriptionActivationStatus(SubscriptionStatusDto subStatusDto, O365OrganizationDto orgInfo);

        /// <summary>
        /// This operation will update in db using microsoft api call for an respective organization
        /// </summary>
        /// <param name="organizationId"></param>
        /// <returns></returns>
        StatusDto UpdateCustomerSubscriptionsDb(int organizationId);

        /// <summary>
        /// This method will return the available subscription addons
        /// </summary>
        /// <param name="sub"></param>
        /// <param name="orgDet"></param>
        /// <returns></returns>
        Office365AddOnSubscriptionsDto GetSubscribedAddOns(SubscriptionDto sub, O365OrganizationDto orgDet);

        /// <summary>
        /// This method will return all available add on subscriptions
        /// </summary>
        /// <param name="sub"></param>
        /// <param name="resourceLisModel"></param>
        /// <returns></returns>
        Office365OfferAddOnsDto GetAllAddOns(SubscriptionDto sub, ResourcesDto resourceLisModel);

        /// <summary>
        /// This operation will buy subscription add on
        /// </summary>
        /// <param name="input"></param>
        /// <param name="sub"></param>
        /// <param name="resources"></param>
        /// <returns></returns>
        Office365AddOnOfferOrdersDto PurchaseAddOns(Office365AddOnOfferOrdersDto input, SubscriptionDto sub, ResourcesDto resources);

        /// <summary>
        /// This method will get all available subscription upgrades
        /// </summary>
        /// <param name="inputDto"></param>
        /// <param name="serverRoleId"></param>
        /// <returns></returns>
        Office365SubscriptionUpgradeListDto GetSubscriptionAvailableUpgrades(Office365SubscriptionUpgradesOpsDto inputDto, int serverRoleId);

        /// <summary>
        /// This operation will upgrade subscription
        /// </summary>
        /// <param name="inputDto"></param>
        /// <param name="subscription"></param>
        /// <returns></returns>
        Office365SubscriptionUpgradesOpsDto UpgradeSubscription(Office365SubscriptionUpgradesOpsDto inputDto, SubscriptionDto subscription);

        // As O365OrganizationsController calls them
        List<SubscriptionDto> GetO365SubscriptionsForOrganization(int organizationId, SubscriptionSearchDto search);
        int AddUpdateSubscription(SubscriptionListDto input, bool isUpdate);
        StatusDto UpdateSubscriptionDetails(SubscriptionDto input);
        SubscriptionDto GetSubscriptionByOrganizationIdAndSubscriptionId(int organizationId, int subscriptionId);
        StatusDto UpdateSubscriptionActivationStatus(int subscriptionId, bool isActive);
        List<SubscriptionDto> GetSubscribedAddOnsOrder(int subscriptionId);
        List<SubscriptionDto> GetSubscriptionsDetails(List<Param> filters, string orderBy);
        StatusDto AddUpdateCustomerOfferOrders(Office365AddOnOfferOrdersDto input);
        StatusDto UpgradeSubscription(Office365SubscriptionUpgradesOpsDto inputDto);
    }
}
