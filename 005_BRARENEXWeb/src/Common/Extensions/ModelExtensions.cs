using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Helpers;
using BRARENEX.Web.Models.Resource;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.Extensions
{
    public static class ModelExtensions
    {
        /// <summary>
        /// The page's model as its service client takes it: the clients send its fields to the API
        /// (those not set are left out of the request).
        /// </summary>
        public static TModel ToMapped<TModel>(this TModel model, bool mapOnlyProvidedProperties = false)
        {
            return model;
        }

        /// <summary>The first of the items of each key, in order.</summary>
        public static IEnumerable<T> Distinct<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key)
        {
            return items.DistinctBy(key);
        }

        /// <summary>A statistics tile of the figures (each one's fields of the same names).</summary>
        public static T ToBrick<T>(this IEnumerable<object> figures) where T : ResourceStatsModel, new()
        {
            return new T { ResourceStats = figures.Select(x => JObject.FromObject(x).ToObject<ResourceStatModel>()).ToList() };
        }
    }
}
