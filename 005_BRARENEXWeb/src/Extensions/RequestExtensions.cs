using System.Web;

namespace BRARENEX.Library.Extensions
{
    public static class RequestExtensions
    {
        /// <summary>An ajax request (X-Requested-With), which gets the page's part without the layout.</summary>
        public static bool IsJsonResultAjaxRequest(this HttpRequestBase request)
        {
            return request != null && request.Headers["X-Requested-With"] == "XMLHttpRequest";
        }
    }
}
