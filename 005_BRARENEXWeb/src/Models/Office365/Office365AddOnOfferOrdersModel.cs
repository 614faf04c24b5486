using System;
using System.Collections.Generic;
using System.Web;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Office365
{
  /// <summary>
  /// Model used for viewing complete Add-on Offer order batches, for CSP partners
  /// </summary>
  public class Office365AddOnOfferOrdersModel : TemplateModel
  {
    /// <summary>
    /// Gets or sets the list of Add-on Offer orders which are in this batch.
    /// </summary>
    public List<Office365AddOnOfferOrderModel> Offers { get; set; }

    /// <summary>
    /// Gets or sets the tenant identifier of the organization this batch of Add-on Offer orders is for.
    /// </summary>
    public String TenantId { get; set; }

    /// <summary>
    /// Gets or sets the parent subscription id, which holds the offers with add-on licenses that are being added to
    /// with this batch of Add-on Offer orders.
    /// </summary>
    public String ParentSubscriptionId { get; set; }

    public List<Office365SubscriptionModel> OrganizationAddOns { get; set; }
  }
}
