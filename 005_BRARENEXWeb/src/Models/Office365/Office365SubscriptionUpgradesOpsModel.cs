using System;
using System.Web;
using BRARENEX.Common.Constants;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Office365
{
  /// <summary>
  /// Represents information needed for an update or status response containing subscription upgrade information.
  /// </summary>
  public class Office365SubscriptionUpgradesOpsModel: StatusModel
  {
    /// <summary>
    /// Gets or sets the Microsoft tenant identifier.
    /// </summary>
    public String TenantId { get; set; }

    /// <summary>
    /// Gets or sets the subscription identifier.
    /// </summary>
    public String SubscriptionId { get; set; }

    /// <summary>
    /// Gets or sets the offer identifier to which the subscription will be upgraded.
    /// </summary>
    public String TargetOfferId { get; set; }

    /// <summary>
    /// Gets or sets the subscription identifier of the subscription to be created as the result of an upgrade.
    /// </summary>
    public String TargetSubscriptionId { get; set; }

    /// <summary>
    /// Gets or sets the nature of the upgrade, i.e., upgrade, downgrade, or new.
    /// </summary>
    public Office365SubscriptionUpgradeType UpgradeType { get; set; }

    /// <summary>
    /// Gets or sets the number of licenses in the subscription.
    /// </summary>
    [LocalizedRequired("edit-office365subscription", "JS2")]
    public int Quantity { get; set; }
  }
}
