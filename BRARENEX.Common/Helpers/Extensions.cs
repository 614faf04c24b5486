using System;
using System.Net;
using System.Net.Http;

namespace BRARENEX.Common.Helpers
{
    /// <summary>Response builders and checks on Web API requests.</summary>
    public static class RequestExtensions
    {
        public static HttpResponseMessage CreateOkResponse<T>(this HttpRequestMessage request, T content)
        {
            return request.CreateResponse(HttpStatusCode.OK, content);
        }

        /// <summary>A 200 response whose body carries a warning instead of a result.</summary>
        public static HttpResponseMessage CreateWarningResponse(this HttpRequestMessage request, string warning)
        {
            return request.CreateResponse(HttpStatusCode.OK, new { success = false, warning });
        }

        public static HttpResponseMessage CreateUnauthorizedResponse(this HttpRequestMessage request, string message = null)
        {
            return request.CreateResponse(HttpStatusCode.Unauthorized, new { success = false, message });
        }

        /// <summary>True for a request made from this machine.</summary>
        public static bool IsInternalRequest(this HttpRequestMessage request)
        {
            return request.IsLocal();
        }
    }

    public static class ValueExtensions
    {
        /// <summary>The Guid whose first four bytes are the id (queued operation ids handed out as Guids).</summary>
        public static Guid ToGuid(this int id)
        {
            return new Guid(id, 0, 0, new byte[8]);
        }

        /// <summary>The number with at least two digits ("5" -> "05").</summary>
        public static string AddZero(this int value)
        {
            return value.ToString("00");
        }

        /// <summary>The value as JSON.</summary>
        public static string ToJson<T>(this T value)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(value);
        }

        /// <summary>The MD5 hash of the text's UTF-8 bytes, as lower-case hex (cache keys).</summary>
        public static string ToMd5(this string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text ?? ""))).Replace("-", "").ToLowerInvariant();
            }
        }

        /// <summary>The time without its fraction of a second (as stored in the database).</summary>
        public static DateTime StandardDateTime(this DateTime value)
        {
            return new DateTime(value.Ticks - value.Ticks % TimeSpan.TicksPerSecond, value.Kind);
        }
    }
}
