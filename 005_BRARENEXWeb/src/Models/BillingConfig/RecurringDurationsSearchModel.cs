/*
 * Search criteria for recurring durations; it adds no members, so only the paging inherited from
 * PaginationModel applies.
 */
namespace BRARENEX.Web.Models.BillingConfig
{
    using System.ComponentModel.DataAnnotations;
    using System.Web;
    using System.Web.Mvc;

    using BRARENEX.Web.Attributes.Validation;
    using static BRARENEX.Web.Common.Localizer;
    using BRARENEX.Web.Models.Shared;
    using Newtonsoft.Json;

    public class RecurringDurationsSearchModel : PaginationModel
    {
    }
}
