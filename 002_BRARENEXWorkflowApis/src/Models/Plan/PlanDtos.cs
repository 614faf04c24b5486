using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Plan
{
    /// <summary>
    /// A hosting plan: its price per period (months) and the resources and add-ons it holds. A
    /// plan needs a name.
    /// </summary>
    public class PlanDto : StatusDto
    {
        public int PlanId { get; set; }
        [Required]
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public int OwnerId { get; set; }
        public string OwnerUsername { get; set; }
        public decimal Price { get; set; }
        public int Period { get; set; }
        public string SubscriptionType { get; set; }
        public bool IsDisabled { get; set; }
        public bool? IsItemRecurringDuration { get; set; }
        public int? ItemId { get; set; }
        public int UsageCount { get; set; }
        public List<PlanResourceDto> Resources { get; set; } = new List<PlanResourceDto>();
    }

    /// <summary>A resource (or an add-on) of a plan with its quantity and price per period.</summary>
    public class PlanResourceDto
    {
        public int ResourceId { get; set; }
        public string Name { get; set; }
        public bool IsAddon { get; set; }
        public int Quantity { get; set; }
        public decimal Price { get; set; }
    }

    public class PlanSearchDto : PaginationDto
    {
        public int OwnerId { get; set; }
        public string Name { get; set; }
    }

    public class PlanListDto : StatusDto
    {
        public List<PlanDto> Plans { get; set; } = new List<PlanDto>();
        public int TotalRecords { get; set; }
    }

    /// <summary>A plan sold to a customer, as the sold-plans routes take and answer it.</summary>
    public class SellPlanDto : StatusDto
    {
        public int SoldPlanId { get; set; }
        [Range(1, int.MaxValue)]
        public int PlanId { get; set; }
        public string PlanName { get; set; }
        [Range(1, int.MaxValue)]
        public int UserId { get; set; }
        public int? OwnerId { get; set; }
        public int? ApiUserId { get; set; }
        public int Quantity { get; set; } = 1;
        public string State { get; set; }
        public decimal Price { get; set; }
        public int Period { get; set; }
        public bool IsDisabled { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime NextInvoiceDate { get; set; }
    }

    /// <summary>The stored sale of a plan that the sold-plans routes check and change.</summary>
    public class SoldPlan
    {
        public int SoldPlanId { get; set; }
        public int PlanId { get; set; }
        public int UserId { get; set; }
        public int OwnerId { get; set; }
        public bool IsDisabled { get; set; }
        /// <summary>The customer the plan is sold to.</summary>
        public int ZAPICustomerUserId => UserId;
    }

    public class SoldPlanSearchDto : PaginationDto
    {
        public int UserId { get; set; }
        public int PlanId { get; set; }
        public List<int> SoldPlanIds { get; set; } = new List<int>();
    }

    public class SoldPlansDto : StatusDto
    {
        public List<SellPlanDto> Data { get; set; } = new List<SellPlanDto>();
        public int TotalRecords { get; set; }
    }

    public class SoldPlansIsDisabled
    {
        public bool IsDisabled { get; set; }
    }

    public class SoldPlanBillingDetailDto
    {
        public DateTime NextInvoiceDate { get; set; }
        public string State { get; set; }
    }

    /// <summary>The count of plans of an owner and of the customers who bought them.</summary>
    public class PlanStatsDto : StatusDto
    {
        public int Plans { get; set; }
        public int SoldPlans { get; set; }
        public int Customers { get; set; }
    }

    /// <summary>The values of a plan-changed notification.</summary>
    public class PlanNotificationEvent
    {
        public decimal Price { get; set; }
        public int Period { get; set; }
        public string SubscriptionType { get; set; }
        public string OldPlan { get; set; }
        public string NewPlan { get; set; }
        public int UserId { get; set; }
    }

    /// <summary>The resources of a plan whose quantity passes what a sale may give.</summary>
    public class ResourceIncreaseReportDto
    {
        public bool Exceeded { get; set; }
        public List<string> Resources { get; set; } = new List<string>();
    }
}
