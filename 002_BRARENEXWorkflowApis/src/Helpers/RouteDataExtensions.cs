using System;
using System.Web.Http.Routing;

namespace BRARENEX.Workflow.Apis.Helpers
{
    public static class RouteDataExtensions
    {
        /// <summary>The route value of that name as T; default(T) when the route has none.</summary>
        public static T GetQueryOrFormValue<T>(this IHttpRouteData routeData, string name)
        {
            object value;
            if (routeData == null || !routeData.Values.TryGetValue(name, out value) || value == null)
            {
                return default(T);
            }
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return (T)Convert.ChangeType(value, type);
        }
    }
}
