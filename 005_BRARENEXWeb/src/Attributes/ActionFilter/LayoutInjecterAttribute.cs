using System.Web.Mvc;
using BRARENEX.Web.Common.Enums;

namespace BRARENEX.Web.Attributes.ActionFilter
{
    /// <summary>
    /// Puts the view of the action in the site layout and tells the layout which kind of page it
    /// frames (ViewBag.Layout): Login and Dialog pages get no navigation.
    /// </summary>
    public class LayoutInjecterAttribute : ActionFilterAttribute
    {
        public const string LayoutPath = "~/Views/Shared/_Layout.cshtml";

        private readonly Layouts _layout;

        public LayoutInjecterAttribute(Layouts isDetailModel)
        {
            _layout = isDetailModel;
        }

        public override void OnResultExecuting(ResultExecutingContext filterContext)
        {
            if (filterContext.Result is ViewResult view)
            {
                view.MasterName = LayoutPath;
                view.ViewBag.Layout = _layout;
            }
        }
    }
}
