/*
 * Holds one page of transport rules for listing, with paging from PaginationModel and the overall
 * count in TotalRecords.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;
using System.Web;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExchangeTransportRulesListModel : PaginationModel
    {
        public ExchangeTransportRulesListModel() { }

        public int TotalRecords { get; set; }

        public List<ExchangeTransportRuleModel> ExchangeTransportRules { get; set; }
    }
}
