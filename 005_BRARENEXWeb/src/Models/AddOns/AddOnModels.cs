using System;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.AddOns
{
    /// <summary>The search of the API's sold add-ons (GET sold-addons).</summary>
    public class SellAddonSearchModel
    {
        public int SoldPlanId { get; set; }
        public int Page { get; set; }
        public int PageSize { get; set; }
    }

    /// <summary>A sold add-on as the API answers it (GET sold-addons/{id}).</summary>
    public class SoldAddOnModel
    {
        public int SoldAddOnId { get; set; }
        public int AddOnId { get; set; }
        public string AddOnName { get; set; }
        public int SoldPlanId { get; set; }
        public int CustomerUserId { get; set; }
        public int Quantity { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public decimal Price { get; set; }
        public string CustomSku { get; set; }
        public int? SiteId { get; set; }
        public int InvoiceId { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    public class SellAddonsModel
    {
        public List<SoldAddOnModel> SoldAddOns { get; set; } = new List<SoldAddOnModel>();
        public int TotalRecords { get; set; }
    }

    /// <summary>The changes of a sold add-on (PUT sold-addons/{SoldAddOnId}); the numbers as text.</summary>
    public class AddUpdateSoldAddOnModel
    {
        public int SoldAddOnId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Price { get; set; }
        public bool IsPriceRequired { get; set; }
        public string NumberOfTickets { get; set; }
        public string CustomSku { get; set; }
        public int? SiteId { get; set; }
    }

    /// <summary>The sale of an add-on to the customer of a sold plan (POST sold-addons); its changes as a sold add-on's.</summary>
    public class SellAddOnModel : AddUpdateSoldAddOnModel
    {
        public string AddOnId { get; set; }
        public string Qty { get; set; }
        public string SoldPlanId { get; set; }
        public string Language { get; set; }
    }
}
