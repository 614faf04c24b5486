using System.ComponentModel.DataAnnotations;
using System.Web;
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>
    /// Adds rules, advanced properties and recipient; inherited display name and address checks
    /// still apply.
    /// </summary>
    public class ExchangeDynamicListModel : ExchangeDynamicDlModel
    {
        public ExchangeDynamicListRulesModel Rules { get; set; }

        public ExchangeDynamicListAdvPropModel AdvProp { get; set; }

        /// <summary>
        /// Binding leaves Rules and AdvProp null when the form omits them.
        /// </summary>
        [LocalizedRequired("add-ExchageDistributionList", "AdminReq")]
        public string RecipientName { get; set; }

        /// <summary>The organizations the list may be added to (the form's choice).</summary>
        public System.Collections.Generic.List<System.Web.Mvc.SelectListItem> OrganizationList { get; set; }

        /// <summary>The organization chosen in the form, as the choice's value.</summary>
        public new string OrganizationId { get; set; }
    }
}
