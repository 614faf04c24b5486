using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common
{
    /// <summary>
    /// An API answer as the Skype pages read it: the list it carries (a JSON array, or the first array
    /// of a JSON object such as {"VoicePolicy":[...]}), its total (TotalRecords, TotalCount, TotalItems
    /// or the list's count) and one item (CurrentItem: the answer itself when it is no list).
    /// </summary>
    [JsonConverter(typeof(ApiResponseConverter))]
    public class ApiResponse<T>
    {
        public List<T> Collection { get; set; } = new List<T>();

        public int Total { get; set; }

        public T CurrentItem { get; set; }

        public ApiResponse()
        {
        }

        /// <summary>Reads the body of the answer; an answer that failed carries nothing.</summary>
        public ApiResponse(HttpResponseMessage response)
        {
            var text = response.Content?.ReadAsStringAsync().Result;
            if (response.IsSuccessStatusCode && !string.IsNullOrWhiteSpace(text))
                Fill(JToken.Parse(text));
        }

        internal void Fill(JToken body)
        {
            var item = body as JObject;
            var list = body as JArray ?? item?.Properties().Select(p => p.Value).OfType<JArray>().FirstOrDefault();
            if (list != null)
                Collection = list.Select(x => x.ToObject<T>()).ToList();
            else
                CurrentItem = body.ToObject<T>();
            var total = item?["TotalRecords"] ?? item?["TotalCount"] ?? item?["TotalItems"] ?? item?["Total"];
            Total = total != null && total.Type == JTokenType.Integer ? (int)total : Collection.Count;
        }
    }

    /// <summary>Reads any ApiResponse&lt;T&gt; from the API's JSON (ReadAsAsync).</summary>
    public class ApiResponseConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType) => objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(ApiResponse<>);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var result = Activator.CreateInstance(objectType);
            var body = JToken.Load(reader);
            objectType.GetMethod("Fill", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(result, new object[] { body });
            return result;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
    }
}
