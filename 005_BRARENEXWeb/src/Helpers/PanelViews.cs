using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

namespace BRARENEX.Web.Helpers
{
    /// <summary>The permission names of the pages' menus and pickers.</summary>
    public static class PermissionConstants
    {
        public const string BrowseUnits = "BrowseUnits";
        public const string BrowseUsers = "BrowseUsers";
    }

    /// <summary>The area names the pages' answers carry.</summary>
    public static class ControllerConstants
    {
        public const string Exchange = "Exchange";
    }

    /// <summary>The entries of a page's context menu: each a caption and the address it opens.</summary>
    public class DynamicMenuHelper
    {
        public string CurrentFeatureName { get; set; }

        public List<KeyValuePair<string, string>> Items { get; } = new List<KeyValuePair<string, string>>();

        public void AddNonDynamicContextMenu(int order, string caption, string url) => Items.Insert(System.Math.Min(order, Items.Count), new KeyValuePair<string, string>(caption, url));

        /// <summary>The page the user came from, as the browser keeps it.</summary>
        public string GetBackUrl() => "javascript:history.back()";
    }

    /// <summary>Writes a context menu as links.</summary>
    public class ContextMenuBuilder
    {
        public MvcHtmlString RenderContextMenu(DynamicMenuHelper menu) => MvcHtmlString.Create(string.Join(" ", menu.Items.Select(x =>
            "<a class=\"context-menu\" href=\"" + System.Net.WebUtility.HtmlEncode(x.Value) + "\">" + System.Net.WebUtility.HtmlEncode(x.Key) + "</a>")));
    }

    /// <summary>
    /// The answer of a page's ajax panel: whether its action succeeded, its message (the title
    /// with what was done), the form's errors, and whether the panel reloads.
    /// </summary>
    public class UpdatePanelView
    {
        private readonly string _title;
        private readonly bool _reload;
        private readonly object _model;
        private readonly string _target;

        public UpdatePanelView(string title, bool reload = false)
        {
            _title = title;
            _reload = reload;
        }

        public UpdatePanelView(string title, object model, string target) : this(title)
        {
            _model = model;
            _target = target;
        }

        private static JsonResult Json(object data) => new JsonResult { Data = data, JsonRequestBehavior = JsonRequestBehavior.AllowGet };

        public ActionResult Succeeded(string done = "saved") => Json(new { success = true, reload = _reload, responseText = _title + " " + done });

        public ActionResult ShowErrorToast() => Json(new { success = false, reload = false, responseText = _title + ": the operation failed" });

        public ActionResult FillResultFromModel(ModelStateDictionary modelState) => Json(new
        {
            success = false, reload = false, responseText = _title,
            errors = modelState.Where(x => x.Value.Errors.Count > 0).ToDictionary(x => x.Key, x => x.Value.Errors.Select(e => e.ErrorMessage).ToList())
        });

        /// <summary>The result a picker sent back as JSON, answered as it came.</summary>
        public ActionResult FillResultFromModel(string resultJson) => new ContentResult { Content = resultJson, ContentType = "application/json" };

        /// <summary>The grid's rows for the panel the target names.</summary>
        public ActionResult GotoGridEditAction() => Json(new { success = true, target = _target, model = _model });
    }
}
