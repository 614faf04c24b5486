using System;
using System.Web;
using BRARENEX.Common.Constants;

namespace BRARENEX.Web.Models.Office365
{
  /// <summary>
  /// Model for displaying information about a subscription upgrade.
  /// </summary>
  public class Office365SubscriptionUpgradeModel
  {
    /// <summary>
    /// Gets or sets a value that determines whether or not the upgrade is eligible.
    /// </summary>
    public Boolean IsEligible { get; set; }

    /// <summary>
    /// Gets or sets the type of upgrade being done, i.e., upgrade, downgrade, or new.
    /// </summary>
    public Office365SubscriptionUpgradeType UpgradeType { get; set; }

    /// <summary>
    /// Gets or sets the quantity of the target subscription.
    /// </summary>
    public int Quantity { get; set; }

    /// <summary>
    /// Gets or sets the target offer for the subscription upgrade, i.e., the offer we're trying to get the subscription to change to.
    /// </summary>
    public Office365OfferModel TargetOffer { get; set; }
  }
}
