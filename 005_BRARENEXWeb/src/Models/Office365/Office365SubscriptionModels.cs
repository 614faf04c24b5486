using System;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Office365
{
    public enum SubscriptionBillingPeriod
    {
        Monthly,
        Annual
    }

    /// <summary>The search of an organization's subscriptions.</summary>
    public class Office365SubscriptionSearchModel
    {
        public int OrganizationId { get; set; }
        public string Search { get; set; }
        public bool? IsActive { get; set; }
    }

    /// <summary>A subscription (or add-on) of an organization, as the API's office365 subscription routes give it.</summary>
    public class Office365SubscriptionModel
    {
        public int SubscriptionId { get; set; }
        public int OrganizationId { get; set; }
        public string ProductId { get; set; }
        public int? OfferId { get; set; }
        public string OfferName { get; set; }
        public bool OfferActive { get; set; }
        public int? AddOnOfferId { get; set; }
        public string AddOnOfferName { get; set; }
        public int Quantity { get; set; }
        public string OrderId { get; set; }
        public bool IsActive { get; set; }
        public bool IsPaid { get; set; }
        public DateTime EndDate { get; set; }
        public SubscriptionBillingPeriod BillingPeriod { get; set; }
        public int DesiredQuantity { get => Quantity; set => Quantity = value; }
        public bool CanManualRenew { get; set; }
    }

    /// <summary>A subscription as the add and edit forms post it.</summary>
    public class SubscriptionModel
    {
        public int SubscriptionId { get; set; }
        public int OrganizationId { get; set; }
        public string Name { get; set; }
        public int? OfferId { get; set; }
        public string ProductId { get; set; }
        public SubscriptionBillingPeriod BillingPeriod { get; set; }
        public int DesiredQuantity { get; set; }
        public bool CanManualRenew { get; set; }
        public bool IsActive { get; set; }
    }

    /// <summary>The subscriptions the add form orders for an organization.</summary>
    public class SubscriptionsModel
    {
        public int OrganizationId { get; set; }
        public SubscriptionBillingPeriod BillingPeriod { get; set; }
        public List<SubscriptionModel> Subscriptions { get; set; } = new List<SubscriptionModel>();
    }

    /// <summary>How many subscriptions bought outside the partner centre were recorded.</summary>
    public class Office365NonCspSubscriptionsModel
    {
        public int Total { get; set; }
    }

    /// <summary>An add-on the purchase form orders.</summary>
    public class Office365AddOnOfferOrderModel
    {
        public int? OfferId { get; set; }
        public string OfferName { get; set; }
        public int Quantity { get; set; }
    }

    /// <summary>The offers a subscription can be upgraded to.</summary>
    public class Office365SubscriptionUpgradesModel
    {
        public bool IsCSPSubscription { get; set; }
        public int SubscriptionId { get; set; }
        public string SubscriptionName { get; set; }
        public int OrganizationId { get; set; }
        public List<Office365AddOnOfferOrderModel> Offers { get; set; } = new List<Office365AddOnOfferOrderModel>();
    }
}
