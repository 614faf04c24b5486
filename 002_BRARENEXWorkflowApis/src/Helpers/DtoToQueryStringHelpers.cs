using System.Collections.Generic;
using System.Linq;

namespace BRARENEX.Workflow.Apis.Helpers
{
    /// <summary>Turns a search DTO into the search parameters the list transactions read.</summary>
    public static class DtoToQueryStringHelpers
    {
        /// <summary>
        /// The DTO's readable properties that are set, by name (case-insensitive); null or a
        /// default value (0, false) is left out. A null DTO gives no parameters.
        /// </summary>
        public static Dictionary<string, object> MapSearchProps(object searchDto)
        {
            var searchParams = new Dictionary<string, object>(System.StringComparer.OrdinalIgnoreCase);
            if (searchDto == null)
            {
                return searchParams;
            }
            foreach (var property in searchDto.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                var value = property.GetValue(searchDto);
                var type = property.PropertyType;
                if (value != null && !(type.IsValueType && value.Equals(System.Activator.CreateInstance(type))))
                {
                    searchParams[property.Name] = value;
                }
            }
            return searchParams;
        }

        /// <summary>The int parameter of that name, or 0 when it is not set.</summary>
        public static int GetInt(this Dictionary<string, object> searchParams, string name)
        {
            object value;
            return searchParams != null && searchParams.TryGetValue(name, out value) ? System.Convert.ToInt32(value) : 0;
        }

        /// <summary>One page of the query: Page (from 1) of PageSize rows; no PageSize gives every row.</summary>
        public static IQueryable<T> Page<T>(this IQueryable<T> query, Dictionary<string, object> searchParams)
        {
            var pageSize = searchParams.GetInt("PageSize");
            if (pageSize <= 0)
            {
                return query;
            }
            return query.Skip((System.Math.Max(searchParams.GetInt("Page"), 1) - 1) * pageSize).Take(pageSize);
        }
    }
}
