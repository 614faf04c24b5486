/*
 * Posts a JSON notification body to a push-messaging endpoint and reports whether the post
 * succeeded. The constructor sets the base address from the DeviceNotificationUrl app setting, or
 * a built-in default when the setting is absent. It also sets a key-scheme Authorization header,
 * so every send reuses one configured HttpClient.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using BRARENEX.Common.Logging;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Helper
{
    public class DeviceNotificationHelper
    {
        private readonly HttpClient _httpClient;
        private const string ServerKey = "YOUR_FCM_SERVER_KEY";
       
        public DeviceNotificationHelper()
        {
            var baseAddress = new Uri(System.Configuration.ConfigurationManager.AppSettings["DeviceNotificationUrl"] ?? "https://fcm.googleapis.com");
            _httpClient = new HttpClient { BaseAddress = baseAddress };
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("key", "=" + ServerKey);
        }

        public bool SendNotifications(string deviceId, string notificationDetail)
        {
            HttpResponseMessage httpResponseMessage = null;
            string contentString = notificationDetail;
            try
            {
                // Blocks on Result. A thrown exception leaves the response null.
                httpResponseMessage = _httpClient.PostAsync("fcm/send", new StringContent(contentString, Encoding.UTF8, "application/json")).Result;
            }
            catch (Exception e)
            {
                // deviceId is not sent. It only appears in this log line.
                Logger.Error(contentString + "----"+deviceId);
                Logger.Error(e);
            }
            // False both when the post threw and when the server answered with a non-success
            // status.
            return httpResponseMessage != null && httpResponseMessage.IsSuccessStatusCode;
        }
    }
}
