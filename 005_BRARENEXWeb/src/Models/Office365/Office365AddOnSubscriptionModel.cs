using System;
using System.Web;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Models.Offers;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Office365
{
  /// <summary>
  /// Model for Add-on subscriptions
  /// </summary>
  public class Office365AddOnSubscriptionModel
  {
    /// <summary>
    /// Gets or sets the offer identifier.
    /// </summary>
    public String OfferId { get; set; }

    /// <summary>
    /// Gets or sets the subscription identifier.
    /// </summary>
    public String SubscriptionId { get; set; }

    /// <summary>
    /// Gets or sets the name of the offer.
    /// </summary>
    public String OfferName { get; set; }

    /// <summary>
    /// Gets or sets the description of the offer.
    /// </summary>
    public String Description { get; set; }

    /// <summary>
    /// Gets or sets the number of licenses in the subscription.
    /// </summary>
    public Int32 Quantity { get; set; }

    /// <summary>
    /// Gets or sets the status of the subscription.
    /// </summary>
    public Office365SubscriptionStatus Status { get; set; }

    /// <summary>
    /// Gets or sets a value that indicates if the subscription should renew.
    /// </summary>
    public Boolean AutoRenewEnabled { get; set; }

    /// <summary>
    /// Gets or sets the commitment end date for the subscription.
    /// </summary>
    public DateTime CommitmentEndDate { get; set; }

    /// <summary>
    /// Gets or sets the date and time the subscription was created.
    /// </summary>
    public DateTime CreationDate { get; set; }

    /// <summary>
    /// Gets or sets the effective (effect) start date for the subscription.
    /// </summary>
    public DateTime EffectiveStartDate { get; set; }

    /// <summary>
    /// Gets or sets a friendly display name for the subscription.
    /// </summary>
    public String FriendlyName { get; set; }

    /// <summary>
    /// Gets or sets the parent subscription identifier, used for add-on licenses.
    /// </summary>
    public String ParentSubscriptionId { get; set; }

    /// <summary>
    /// Gets or sets the underlying Microsoft partner identifier.
    /// </summary>
    public String PartnerId { get; set; }

    /// <summary>
    /// Gets or sets a string containing details about the reason(s) for the subscription suspension.
    /// </summary>
    public String SuspensionReasons { get; set; }

    /// <summary>
    /// The unit used for billing, i.e., per PC or per license.
    /// </summary>
    public String UnitType { get; set; }

    /// <summary>
    /// The unit of time that the plan is billed with.  e.g., Monthly, Yearly, 1-Time (perpetual), pay-as-you-go
    /// </summary>
    public String BillingCycle { get; set; }

    /// <summary>
    /// Gets or sets the beginning date for the purchased time period.
    /// </summary>
    public DateTimeOffset BillingStartDate { get; set; }

    /// <summary>
    /// Gets or sets the ending date for the purchased time period.
    /// </summary>
    public DateTimeOffset BillingEndDate { get; set; }
  }
}
