using BRARENEX.Common.Helpers;
using BRARENEX.Web.Models.Offers;
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;
using System.Web;

namespace BRARENEX.Web.Models.Office365
{
  /// <summary>
  /// Model for displaying batches of add-on subscriptions, e.g., on the Office365 Management Portal or for individual offers.
  /// </summary>
  public class Office365AddOnSubscriptionsModel : PaginationModel
  {
    /// <summary>
    /// The add-on subscriptions.
    /// </summary>
    public IList<Office365AddOnSubscriptionModel> Subscriptions;
  }
}
