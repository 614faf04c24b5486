using BRARENEX.Web.Common.ServiceClients;

namespace BRARENEX.Web.Controllers
{
    /// <summary>What the Exchange recipient and mail-flow pages take from their base.</summary>
    public abstract partial class BaseController
    {
        /// <summary>The service clients of the pages, made for the signed-in user.</summary>
        protected ServiceClients HcClients { get; } = new ServiceClients();

        public class ServiceClients
        {
            public ExchangeTransportRuleServiceClient ExchangeTransportRuleServiceClient => new ExchangeTransportRuleServiceClient();
        }

        /// <summary>The page's context menu, which the layout writes.</summary>
        protected System.Web.Mvc.MvcHtmlString ContextMenu
        {
            get { return ViewBag.ContextMenu as System.Web.Mvc.MvcHtmlString; }
            set { ViewBag.ContextMenu = value; }
        }
    }
}
