using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Models.Common
{
    /// <summary>
    /// What an API call answered: its JSON body (Data), or the errors when the status was not 2xx
    /// or the body says it failed. The getters read the body as the model the page needs.
    /// </summary>
    public class APIOperationResult
    {
        /// <summary>The item under which SetResponse leaves the page's model for its view.</summary>
        public const string ResponseKey = "APIOperationResult.Response";

        public JToken Data { get; set; }

        public int StatusCode { get; set; }

        public List<ApiErrorModel> ErrorList { get; set; } = new List<ApiErrorModel>();

        public List<string> ValidationResults { get; set; } = new List<string>();

        public bool OperationFailed()
        {
            return ErrorList.Count > 0;
        }

        public static APIOperationResult Failed(string message)
        {
            var result = new APIOperationResult();
            result.ErrorList.Add(new ApiErrorModel { Message = message });
            return result;
        }

        /// <summary>Reads the body into the page's models: a null (such as a row's "Code":null) leaves the member as it is.</summary>
        private static readonly JsonSerializer Reader = JsonSerializer.CreateDefault(new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Ignore, NullValueHandling = NullValueHandling.Ignore });

        public T GetSingleObjectResult<T>() where T : new()
        {
            var item = Data is JObject wrapper && wrapper["data"] is JObject inner ? inner : Data as JObject;
            return item == null ? new T() : item.ToObject<T>(Reader);
        }

        /// <summary>The list in the body: the body itself, or its first array of rows (Results, RegisteredDomains, ...); an array of plain values, such as the contact handles beside ContactsWithDetails, is taken only when no other is there.</summary>
        public DataSetResult<T> GetDataSetResult<T>()
        {
            var list = Data as JArray ?? (Data as JObject)?.Properties().Select(p => p.Value).OfType<JArray>().OrderBy(a => a.First is JValue).FirstOrDefault() ?? new JArray();
            var total = (Data as JObject)?.Properties().FirstOrDefault(p => p.Name == "TotalRecords" || p.Name == "TotalCount")?.Value;
            return new DataSetResult<T> { DataList = list.ToObject<List<T>>(Reader), TotalCount = total?.Type == JTokenType.Integer ? (int)total : list.Count };
        }

        /// <summary>The body's message, else the caption of the given resource key (the domain pages' captions, as BackendResourceList says).</summary>
        public string GetMessage(string resourceKey)
        {
            return (string)(Data as JObject)?["Message"] ?? (string)(Data as JObject)?["message"] ?? BRARENEX.Web.Common.BrowserResourceManager.GetLocalResource(resourceKey);
        }

        /// <summary>Leaves the page's model for the view that the action returns next.</summary>
        public void SetResponse(object model)
        {
            if (HttpContext.Current != null)
            {
                HttpContext.Current.Items[ResponseKey] = model;
            }
        }
    }

    public class DataSetResult<T>
    {
        public List<T> DataList { get; set; } = new List<T>();

        public int TotalCount { get; set; }
    }

    public class ApiErrorModel
    {
        public string Message { get; set; }
    }

    public class BlankModel
    {
    }
}
