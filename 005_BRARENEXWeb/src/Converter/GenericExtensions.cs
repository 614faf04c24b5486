using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Converter.EntityToViewModelConversions
{
    /// <summary>
    /// Copies a service model into the page's model (or back): the members of the same name carry
    /// over, the others keep their defaults.
    /// </summary>
    public static class GenericExtensions
    {
        private static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, ReferenceLoopHandling = ReferenceLoopHandling.Ignore });

        public static TTarget ConvertTo<TTarget, TSource>(this object source)
        {
            return source == null ? default(TTarget) : JToken.FromObject(source, Serializer).ToObject<TTarget>(Serializer);
        }

        public static List<TTarget> ConvertTo<TTarget, TSource>(this IEnumerable source)
        {
            return source == null ? new List<TTarget>() : source.Cast<object>().Select(item => item == null ? default(TTarget) : JToken.FromObject(item, Serializer).ToObject<TTarget>(Serializer)).ToList();
        }

        /// <summary>A value (a query-string text, a number) as T; null or a value that does not convert gives T's default.</summary>
        public static T ConvertTo<T>(this object value)
        {
            try
            {
                return value == null ? default(T) : (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (System.FormatException)
            {
                return default(T);
            }
        }

        /// <summary>The redirect, answered by the partial view when the request came by Ajax.</summary>
        public static ActionResult MergeResult(this RedirectToRouteResult redirect, PartialViewResult partial)
        {
            var request = System.Web.HttpContext.Current?.Request;
            return request != null && request.Headers["X-Requested-With"] == "XMLHttpRequest" ? (ActionResult)partial : redirect;
        }

        /// <summary>The page's model as the client takes it (the clients map it onto the API's input).</summary>
        public static TModel ConvertToDirectoryModel<TModel>(this TModel model)
        {
            return model;
        }

        public static Models.User.BillingProfileModel ConvertToDirectoryModel(this Models.User.BillingProfileModel model, bool isBillingProfile, string region)
        {
            return model;
        }

        public static Models.User.UserModel ConvertToUserDirectoryModel(this Models.User.UserModel model, string host)
        {
            return model;
        }

        public static Models.User.UserProfileModel ConvertToUserProfileModelDirectoryModel(this Models.User.UserProfileModel model)
        {
            return model;
        }
    }
}
