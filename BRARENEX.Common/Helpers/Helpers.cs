/*
 * Shared helpers for the API and services: message texts, logging through NLog, JSON helpers,
 * appSettings readers, hashing, building HTTP responses (with an optional X-Pagination header), a
 * process-wide memory cache, AutoMapper mappers cached per type pair, a service resolver set at
 * start, and enums. Most members are independent and stateless. The shared state is the static
 * Random (used under a lock), the default MemoryCache, the mapper dictionary and
 * DependencyResolver.Resolver, which must be assigned before any Resolve call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.Caching;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Common.Helpers
{
    /// <summary>Text of the API's result and error messages.</summary>
    public static class Messages
    {
        public const string NotAvailableMessage = "is not available.";
        public const string AddMessage = "request added successfully.";
        public const string CannotBeEmptyMessage = "cannot be empty.";
        public const string ResourceAlreadyInProgressMessage = "An operation on this resource is already in progress.";
        public const string INVALID_OTP_ENTERED = "Invalid OTP entered.";
        public const string FAILED_RESENT_OTP = "Failed to resend the OTP.";

        public static string UnableToGetMessage(string resource)
        {
            return $"Unable to get {resource}";
        }

        public static string UnableToAddResMessage(string resource)
        {
            return $"Unable to add {resource}";
        }

        public static string UnableToCreateResMessage(string resource)
        {
            return $"Unable to create {resource}";
        }

        public static string UnableToUpdateResMessage(string resource)
        {
            return $"Unable to update {resource}";
        }

        public static string UnableToDeleteResMessage(string resource)
        {
            return $"Unable to delete {resource}";
        }

        public static string ExceptionOccuredCreateResMessage(string resource)
        {
            return $"Exception occured while creating {resource}";
        }

        public static string FailedToRetrieveMessage(string resource)
        {
            return $"Failed to retrieve {resource}";
        }
    }

    /// <summary>Error and info logging of controllers and transactions (NLog).</summary>
    public static class LoggingHelper
    {
        /// <summary>
        /// One named logger is shared by the info and debug helpers; LogError instead picks a
        /// logger from its source argument.
        /// </summary>
        private static readonly NLog.Logger Log = NLog.LogManager.GetLogger("BRARENEX");

        public static void LogError(string message, string source, Exception exception)
        {
            // The source becomes the NLog logger name, so rules in the NLog config can route
            // errors by source; null falls back to "BRARENEX".
            NLog.LogManager.GetLogger(source ?? "BRARENEX").Error(exception, message);
        }

        /// <summary>Logs a step of work on a managed server: its message, then what follows it.</summary>
        public static void LogActivity(object dto, int serverId, Func<string> message, Func<string> next)
        {
            // Both delegates are called before Info is written, even when Info is switched off.
            // For example, serverId 7, message "Restarting" and next "done" give "[server 7]
            // Restarting done".
            Log.Info("[server " + serverId + "] " + message() + " " + next());
        }

        /// <summary>
        /// Wraps the fixed text in a lambda so both overloads write the same line.
        /// </summary>
        public static void LogActivity(object dto, int serverId, Func<string> message, string next) => LogActivity(dto, serverId, message, () => next);

        public static void LogException(string message, string source, Exception exception)
        {
            LogError(message, source, exception);
        }

        public static void LogInfo(string message)
        {
            Log.Info(message);
        }

        /// <summary>Runs the function and logs how long it took.</summary>
        public static T GetExecutionTime<T>(Func<T> function)
        {
            // The finally block logs the time even when the function throws, and the exception
            // still propagates. The name logged is the delegate's method name, so a lambda shows a
            // generated name instead of a readable one.
            var watch = Stopwatch.StartNew();
            try
            {
                return function();
            }
            finally
            {
                Log.Debug("{0} took {1} ms", function.Method.Name, watch.ElapsedMilliseconds);
            }
        }
    }

    /// <summary>The prefix of a scheduled service's log line: the service's name and the thread it runs on.</summary>
    public static class HttpApplicationThreadId
    {
        /// <summary>
        /// For example, name "Billing" on managed thread 12 gives "[Billing:12] ", including the
        /// trailing space.
        /// </summary>
        public static string HttpApplicationId(string name) => "[" + name + ":" + System.Threading.Thread.CurrentThread.ManagedThreadId + "] ";
    }

    public static class SerializationHelper
    {
        public static string ToJsonString(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }

    public static class JsonSerializerHelper
    {
        public static T DeserializeToObject<T>(string json)
        {
            // Null or empty JSON gives default(T), which is null for reference types and 0 for
            // int, instead of a Json.NET exception.
            return string.IsNullOrEmpty(json) ? default(T) : JsonConvert.DeserializeObject<T>(json);
        }
    }

    /// <summary>Reads appSettings.</summary>
    public static class ConfigurationHelper
    {
        /// <summary>
        /// Reads the same setting as GetAppSettingValue; a missing key gives null.
        /// </summary>
        public static string GetKeyValue(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        public static string GetAppSettingValue(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>appSettings "ConditionalApiUserId".</summary>
        public static string ConditionalApiUserId => GetAppSettingValue("ConditionalApiUserId");
    }

    /// <summary>An object as JSON.</summary>
    public static class JSONHelper
    {
        public static string SerializeObject(object value) => Newtonsoft.Json.JsonConvert.SerializeObject(value);
    }

    /// <summary>
    /// Values are mapped to user texts in GenerateFailMessages.
    /// </summary>
    public enum ErrorCodes
    {
        OperationFailed,
        PowershellException,
        E00024
    }

    public static class HelperMethods
    {
        public static string GenerateFailMessages(ErrorCodes code)
        {
            // OperationFailed and any value not listed fall through to the generic text.
            switch (code)
            {
                case ErrorCodes.E00024:
                    return "The one-time password has expired. Please request a new one.";
                case ErrorCodes.PowershellException:
                    return "The server could not run the requested command.";
                default:
                    return "The operation failed.";
            }
        }
    }

    public static class GeneralHelper
    {
        /// <summary>Lower-case hex SHA-256 of the UTF-8 text.</summary>
        public static string ToSHA256(string text)
        {
            // The 32 hash bytes become 64 lower-case hex characters, two for each byte.
            if (text == null) return null;
            using (var sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        /// <summary>True when the call succeeded: a 2xx status code.</summary>
        public static bool IsResponseSuccess(HttpStatusCode statusCode, object response)
        {
            // Only the status is checked, and the response object plays no part. For example, 204
            // is true and 304 is false.
            return (int)statusCode >= 200 && (int)statusCode < 300;
        }
    }

    public static partial class CommonHelper
    {
        /// <summary>
        /// Shared by all callers; Random is not thread-safe, so GenerateRandomString locks on it.
        /// </summary>
        private static readonly Random Random = new Random();

        public static HttpResponseMessage GetResponseMessage(object data, HttpStatusCode statusCode, string message = null)
        {
            var response = new HttpResponseMessage(statusCode);
            // With no data and no message the response has no body. With no message, the data is
            // the whole body. With a message, the body is {"data":...,"message":...}, even when
            // data is null.
            if (message != null || data != null)
                response.Content = new StringContent(JsonConvert.SerializeObject(message == null ? data : new { data, message }), Encoding.UTF8, "application/json");
            return response;
        }

        /// <summary>Base64 SHA-256 of the value (for values shown or compared without revealing them).</summary>
        public static string HashValue(string value)
        {
            // Gives 44 base64 characters (32 bytes). The same input always gives the same output,
            // so two hashed values can be compared for equality.
            if (value == null) return null;
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(value)));
        }

        /// <summary>
        /// A response with the (mapped) data as body; when the unmapped result is a page (it has
        /// Results), its other fields (page number, size, totals) go into the X-Pagination header.
        /// </summary>
        public static HttpResponseMessage GetResponseMsgWithPageList(object data, object pagedResult, HttpStatusCode statusCode)
        {
            var response = GetResponseMessage(data, statusCode);
            // A pagedResult with no "Results" property makes Remove return false, so no header is
            // added. An array is not a JObject and also adds no header. For example,
            // {Results:[...],PageNumber:2,PageSize:10} gives the header
            // {"PageNumber":2,"PageSize":10}.
            if (pagedResult != null && JToken.FromObject(pagedResult) is JObject paging && paging.Remove("Results"))
                response.Headers.Add("X-Pagination", paging.ToString(Formatting.None));
            return response;
        }

        /// <summary>
        /// Each character is drawn independently and uniformly from characters, so repeats are
        /// possible. characters must be non-empty whenever length is above 0, and a negative length
        /// throws when the array is created.
        /// </summary>
        public static string GenerateRandomString(string characters, int length)
        {
            var chars = new char[length];
            lock (Random)
                for (var i = 0; i < length; i++)
                    chars[i] = characters[Random.Next(characters.Length)];
            return new string(chars);
        }
    }

    public static class HttpContextHelpers
    {
        public static HttpContext GetCurrentContext()
        {
            // HttpContext.Current is null outside an ASP.NET request, for example on a background
            // thread.
            return HttpContext.Current;
        }
    }

    /// <summary>Values kept in the process memory cache for a number of seconds.</summary>
    public static class CacheHelper
    {
        /// <summary>
        /// An entry that is missing, expired or of another type is reloaded and overwritten. A null
        /// result is never cached, so load runs again on every call. Two callers that miss at the
        /// same time may both run load, and the later Set wins. The expiry is absolute,
        /// timeoutSeconds after the value was loaded.
        /// </summary>
        public static T GetFromCache<T>(string key, int timeoutSeconds, Func<T> load)
        {
            var cache = System.Runtime.Caching.MemoryCache.Default;
            if (cache.Get(key) is T cached) return cached;
            var value = load();
            if (value != null)
                cache.Set(key, value, DateTimeOffset.Now.AddSeconds(timeoutSeconds));
            return value;
        }
    }

    public static class ApiHelper
    {
        /// <summary>The value the process memory cache holds under the key, when it holds one of that type.</summary>
        public static bool TryGetCachedEntity<T>(string key, out T value)
        {
            // Returns false, with value set to default(T), when the key is missing or holds a
            // value of another type.
            var cached = System.Runtime.Caching.MemoryCache.Default.Get(key);
            value = cached is T typed ? typed : default(T);
            return cached is T;
        }
    }

    /// <summary>Maps between two DTO types with the same member names (one mapper per pair).</summary>
    /// <summary>The collection a response carries, as a list.</summary>
    public static class Link
    {
        /// <summary>
        /// A null input gives an empty list, and otherwise a new list, so callers can change the
        /// result without touching the source.
        /// </summary>
        public static List<T> ToCollection<T>(IEnumerable<T> items)
        {
            return items?.ToList() ?? new List<T>();
        }
    }

    /// <summary>Forbidden when the request carries no signed-in user (AuthenticateAttribute's "user").</summary>
    public static class RequestValidator
    {
        public static HttpStatusCode ValidateRequest(HttpRequestMessage request)
        {
            // Only checks that a non-null "user" property is present; its contents are not
            // inspected.
            return request.Properties.TryGetValue("user", out var user) && user != null ? HttpStatusCode.OK : HttpStatusCode.Forbidden;
        }
    }

    public static class PropertyMappingHelper
    {
        /// <summary>
        /// One mapper is kept per (source, destination) pair for the life of the process, so the
        /// configuration is built once per pair.
        /// </summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<Tuple<Type, Type>, AutoMapper.IMapper> Mappers =
            new System.Collections.Concurrent.ConcurrentDictionary<Tuple<Type, Type>, AutoMapper.IMapper>();

        public static AutoMapper.IMapper Mapper<TSource, TDestination>()
        {
            // GetOrAdd can run the factory twice when two callers race, but only one mapper is
            // stored. CreateMissingTypeMaps lets nested member types map without their own
            // CreateMap.
            return Mappers.GetOrAdd(Tuple.Create(typeof(TSource), typeof(TDestination)),
                key => new AutoMapper.MapperConfiguration(cfg => { cfg.CreateMissingTypeMaps = true; cfg.CreateMap<TSource, TDestination>(); }).CreateMapper());
        }
    }

    public class MessageModel
    {
        public int MessageId { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// Numbered messages: appSettings "Message{id}" is the text, a format whose {0}, {1}... take
    /// the arguments. A message that is not configured gives null.
    /// </summary>
    public static class MessageHelper
    {
        /// <summary>
        /// For example, Message12 = "Server {0} not found" with the argument "web1" gives "Server
        /// web1 not found". With no arguments the text is not formatted, so literal braces are
        /// kept. A placeholder beyond the arguments given makes string.Format throw a
        /// FormatException.
        /// </summary>
        public static MessageModel GetMessage(int messageId, params string[] arguments)
        {
            var text = ConfigurationManager.AppSettings["Message" + messageId];
            if (text == null) return null;
            return new MessageModel
            {
                MessageId = messageId,
                Message = arguments.Length == 0 ? text : string.Format(text, arguments)
            };
        }
    }

    /// <summary>Mails to the support address (appSettings "ErrorMailTo") through the SMTP settings of the config.</summary>
    public class EmailHelper
    {
        /// <summary>
        /// Does nothing when ErrorMailTo is not set. SmtpClient and MailMessage take the host, and
        /// any sender, from the system.net mailSettings section, because neither is set here. A
        /// failed Send throws to the caller.
        /// </summary>
        public static void SendHcUserActionLogErrorMail(ErrorLog.HcUserActionLog log, string url, string message, string stackTrace, string source)
        {
            var to = ConfigurationManager.AppSettings["ErrorMailTo"];
            if (string.IsNullOrEmpty(to)) return;
            var body = new StringBuilder()
                .AppendLine("Action: " + log.ActionName)
                .AppendLine("User: " + log.FkUserId)
                .AppendLine("From: " + log.FromWhere + " (" + log.ServiceType + ", " + log.Platform + ")")
                .AppendLine("Browser: " + log.Browser)
                .AppendLine("Environment: " + log.Environment)
                .AppendLine("Url: " + url)
                .AppendLine("Source: " + source)
                .AppendLine("Error: " + message)
                .AppendLine(stackTrace);
            using (var client = new System.Net.Mail.SmtpClient())
            using (var mail = new System.Net.Mail.MailMessage())
            {
                mail.To.Add(to);
                mail.Subject = "Error in " + log.ActionName;
                mail.Body = body.ToString();
                client.Send(mail);
            }
        }
    }

    /// <summary>Claims of the signed-in user.</summary>
    public static class UserClaimHelper
    {
        public static int GetUserId()
        {
            // Convert.ToInt32 gives 0 for a null claim value and throws for text that is not a
            // number.
            return Convert.ToInt32(Constants.TokenUtil.GetClaim("UserId"));
        }

        public static bool GetIsMobile()
        {
            // A null claim becomes false. Text is parsed as "true" or "false" without regard to
            // case, and other text throws a FormatException.
            return Convert.ToBoolean(Constants.TokenUtil.GetClaim("IsMobile") ?? false);
        }
    }

    /// <summary>The program's service container: Resolver is set at start (the API's Autofac container).</summary>
    public static class DependencyResolver
    {
        public static Func<Type, object> Resolver { get; set; }

        public static T Resolve<T>()
        {
            // Resolve cannot be used before start-up assigns Resolver. A resolver that returns
            // another type makes the cast throw an InvalidCastException.
            if (Resolver == null)
                throw new InvalidOperationException("DependencyResolver.Resolver is not set.");
            return (T)Resolver(typeof(T));
        }
    }

    public static class QueueLogHelper
    {
        public static void AddErrorLog(string message)
        {
            // Writes to a separate "Queue" logger, so queue errors can be routed apart from the
            // main log.
            NLog.LogManager.GetLogger("Queue").Error(message);
        }
    }

    /// <summary>Module names of the permission checks (Amazon is read from an instance).</summary>
    public class VariableHelper
    {
        public const string DomainTlds = "DomainTlds";

        /// <summary>
        /// An instance property, so callers need a VariableHelper object to read it, unlike the
        /// constant DomainTlds.
        /// </summary>
        public string Amazon => "Amazon";
    }

    /// <summary>Exchange settings from appSettings.</summary>
    public static class ConstantHelper
    {
        public static string ServerName => ConfigurationManager.AppSettings["ServerName"];
        public static string DomainPublicFolder => ConfigurationManager.AppSettings["DomainPublicFolder"];
        /// <summary>
        /// A missing setting becomes an empty string, so callers can split or search it without a
        /// null check.
        /// </summary>
        public static string AllowedAdminIdsToUpdateMxFWAddress => ConfigurationManager.AppSettings["AllowedAdminIdsToUpdateMxFWAddress"] ?? "";
        public static string AllowUpdateMxForwardingForAdminUser => ConfigurationManager.AppSettings["AllowUpdateMxForwardingForAdminUser"];

        public static class PlanService
        {
            public const string Exchange = "Exchange";
        }
    }

    public static class ExchangeCompatibilityHelper
    {
        /// <summary>appSettings "ExchangeVersion" names Exchange 2010.</summary>
        public static bool IsExchange2010Compatible()
        {
            var version = ConfigurationManager.AppSettings["ExchangeVersion"];
            // A substring match: any value containing "2010" counts, and a missing setting gives
            // false.
            return version != null && version.Contains("2010");
        }
    }

    public static class FormatHelper
    {
        /// <summary>The exception's message followed by those of its inner exceptions.</summary>
        public static string FormatException(Exception exception)
        {
            // Messages are joined with single spaces from the outermost exception inward. For
            // example, "Outer" wrapping "Inner" gives "Outer Inner".
            var text = new StringBuilder(exception.Message);
            for (var inner = exception.InnerException; inner != null; inner = inner.InnerException)
                text.Append(" ").Append(inner.Message);
            return text.ToString();
        }
    }

    public static class DateTimeHelper
    {
        /// <summary>South African time now (UTC+2, no daylight saving).</summary>
        public static DateTime SaUtcTimeNow()
        {
            // The result keeps DateTimeKind.Utc even though it is shifted two hours, so converting
            // it again would shift it twice.
            return DateTime.UtcNow.AddHours(2);
        }

        /// <summary>The date, or SQL's smallest date (1753-01-01) when it is unset.</summary>
        public static DateTime ToSqlMinDateTimeIfNull(this DateTime value) => value == default(DateTime) ? new DateTime(1753, 1, 1) : value;
    }

    public static class Enums
    {
        public enum Module
        {
            DomainTLD,
            Amazon
        }

        public enum AddDomainRegistrantResultStatus
        {
            Success,
            BadRequest,
            Conflict,
            PreconditionFailed
        }

        public enum ResourceType
        {
            Hybrid,
            HeavyClient
        }

        public enum MigrateSummaryStatus
        {
            Success,
            UnauthorizedAccess
        }

        /// <summary>User role ids.</summary>
        public enum UserRoles
        {
            /// <summary>
            /// The explicit numbers are the role ids compared with stored values, so they must not
            /// be renumbered.
            /// </summary>
            Admin = 1,
            Subadmin = 2
        }

        public enum ResellerType
        {
            Microsoft = 1
        }

        public enum ServerRoleDbType
        {
            REPOSERVER
        }

        public enum DomainRegistrationStatuses
        {
            Frozen
        }

        public enum EmailPriority
        {
            Default
        }

        public enum StatusIds
        {
            Success = 1
        }

        public enum ExchangeMessageTrackingStatus
        {
            ExchangeMessageTrackingStatus_Sent
        }
    }
}

namespace BRARENEX.Common.Constants
{
    public static class EnumHelper
    {
        public enum EnumSyntax
        {
            Pascal,
            Screaming
        }

        /// <summary>The [Description] text of the member, else its name.</summary>
        public static string GetEnumDescription(Enum value)
        {
            // GetField returns null for a value with no member of its own, such as a combined flag
            // or a number cast to the enum; the method then falls back to ToString, for example
            // "5".
            var field = value.GetType().GetField(value.ToString());
            var attribute = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return attribute?.Description ?? value.ToString();
        }

        public static string GetDescription(Enum value)
        {
            return GetEnumDescription(value);
        }

        public static string GetEnumName<T>(object value)
        {
            // Enum.GetName returns null when no member has that value.
            return Enum.GetName(typeof(T), value);
        }
    }
}
