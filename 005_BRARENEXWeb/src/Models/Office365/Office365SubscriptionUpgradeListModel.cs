using System.Collections.Generic;
using System.Web;
using BRARENEX.Common.Constants;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Office365
{
  /// <summary>
  /// Model for displaying subscription upgrade information.
  /// </summary>
  public class Office365SubscriptionUpgradeListModel : TemplateModel
  {
    /// <summary>
    /// Gets the subscription upgrades.
    /// </summary>
    public IList<Office365SubscriptionUpgradeModel> SubscriptionUpgrades;
  }
}
