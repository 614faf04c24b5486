/*
 * Holds the sold-plan models: a sold plan, a page of them with the total, a search by user and
 * plan with paging, its billing details, and a purchase.
 */
using System;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Plan
{
    /// <summary>A plan sold to a user, as the API's sold-plans routes give and take it.</summary>
    public class SoldPlanModel
    {
        public int SoldPlanId { get; set; }

        public int PlanId { get; set; }

        public string PlanName { get; set; }

        public int UserId { get; set; }

        /// <summary>
        /// Nullable, unlike UserId, so null tells that no owner was set, apart from 0.
        /// </summary>
        public int? OwnerId { get; set; }

        /// <summary>
        /// Defaults to 1, as PurchasedPlanModel's Quantity does, so a model built without a
        /// quantity counts one unit.
        /// </summary>
        public int Quantity { get; set; } = 1;

        public string State { get; set; }

        public decimal Price { get; set; }

        public int Period { get; set; }

        public bool IsDisabled { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime NextInvoiceDate { get; set; }
    }

    public class SoldPlansModel
    {
        public List<SoldPlanModel> Data { get; set; } = new List<SoldPlanModel>();

        public int TotalRecords { get; set; }
    }

    public class SoldPlanSearchModel
    {
        public int UserId { get; set; }

        public int PlanId { get; set; }

        /// <summary>
        /// No defaults here, so Page and PageSize are 0 unless the caller sets them.
        /// </summary>
        public int Page { get; set; }

        public int PageSize { get; set; }
    }

    public class SoldPlanBillingDetailsModel
    {
        public int SoldPlanId { get; set; }

        public DateTime NextInvoiceDate { get; set; }

        public string State { get; set; }
    }

    /// <summary>The plan a user buys (PurchaseNow) or whose purchases are listed.</summary>
    public class PurchasedPlanModel
    {
        public int UserId { get; set; }

        public int PlanId { get; set; }

        public int Quantity { get; set; } = 1;
    }
}
