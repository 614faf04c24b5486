/*
 * Holds search fields for gateways by owner beside PaginationModel's members; IsHtmlBased starts
 * true and Flag starts null unless a caller sets them.
 */
using BRARENEX.Web.Models.Shared;
using System.Web.Mvc;
using BRARENEX.Web.Attributes.Validation;

namespace BRARENEX.Web.Models.Gateway
{
    public class GatewaySearchModel : PaginationModel
    {
        public int OwnerId { get; set; }
        public bool IsHtmlBased { get; set; } = true;
        public string Flag { get; set; }
    }
}
