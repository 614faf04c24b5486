/*
 * Currency records, a filtered paged search over them, and a page of results with its total. It
 * also carries a yes or no answer on whether an owner may change a currency.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.BillingConfig
{
    public class CurrencyDto : StatusDto
    {
        public int CurrencyId { get; set; }
        public string CurrencyCode { get; set; }
        public string CurrencyName { get; set; }
        public string DisplaySymbol { get; set; }
        public bool IsActivated { get; set; }
    }

    public class CurrencySearchDto : PaginationDto
    {
        public string CurrencyCode { get; set; }
        /// <summary>
        /// Nullable, unlike CurrencyDto.IsActivated, so a search can send no value at all as well
        /// as true or false.
        /// </summary>
        public bool? IsActivated { get; set; }
    }

    public class CurrenciesDto : StatusDto
    {
        /// <summary>
        /// Starts as an empty list, so a page with no currencies still has a list to read.
        /// </summary>
        public List<CurrencyDto> Currencies { get; set; } = new List<CurrencyDto>();
        public int TotalRecords { get; set; }
    }

    /// <summary>Whether an owner may change a currency.</summary>
    public class CurrencyAuthorizationDto
    {
        public bool IsAuthorized { get; set; }
    }
}
