/*
 * Forwards create, read, update, delete and list operations for response queues to the web API as
 * blocking HTTP calls. Each method gets a client from CreateWebClient and builds the route from
 * the queues controller constant plus an action constant. It resolves that route with
 * GetFullWebApiServiceUri and parses the JSON reply with Json.NET into a queue model, a queue list
 * or a StatusModel. Listing, adding and updating POST their model as UTF-8 JSON, and delete and
 * detail pass the id as a queueId query value. No state is kept between calls.
 */
using System;
using BRARENEX.Common;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.Skype;
using Newtonsoft.Json;
using System.Net.Http;

namespace BRARENEX.Web.Common.ServiceClients
{
    public class SkypeResponseQueuesServiceClient:ServiceClientBase
    {
        public SkypeQueueListModel GetAllResponseQueues(SkypeQueueSearchModel orgSearch)
        {
            var webClient = CreateWebClient();
            var search = JsonConvert.SerializeObject(orgSearch);
            // The search model goes in a JSON body on a POST rather than in query values.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.SkypeResponseQueuesController + ApiConstants.GetAllSkypeResponseQueues));
            var httpData = new StringContent(search, System.Text.Encoding.UTF8, "application/json");
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<SkypeQueueListModel>(response.Content.ReadAsStringAsync().Result);
        }
        public SkypeQueueModel AddResponseQueue(SkypeQueueModel orgData)
        {
            var webClient = CreateWebClient();
            var userData = JsonConvert.SerializeObject(orgData);
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.SkypeResponseQueuesController + ApiConstants.AddSkypeResponseQueue));
            var httpData = new StringContent(userData, System.Text.Encoding.UTF8, "application/json");
            // The reply is parsed as a SkypeQueueModel, so any id the API returns for the new
            // queue can be read from the returned model.
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<SkypeQueueModel>(response.Content.ReadAsStringAsync().Result);
        }
        public StatusModel DeleteResponseQueue(int userId)
        {
            var webClient = CreateWebClient();
            // The argument, though named userId, is sent as the queueId query value. For example,
            // 9 gives ?queueId=9.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.SkypeResponseQueuesController + ApiConstants.DeleteSkypeResponseQueue + "?queueId=" + userId));
            var response = webClient.DeleteAsync(uri).Result;

            return JsonConvert.DeserializeObject<StatusModel>(response.Content.ReadAsStringAsync().Result);
        }
        public SkypeQueueModel GetResponseQueueDetail(int userId)
        {
            var webClient = CreateWebClient();
            // The id goes out as queueId here too, on a GET to the detail route constant.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.SkypeResponseQueuesController + ApiConstants.GetSkypeResponseQueueDetail + "?queueId=" + userId));
            var response = webClient.GetAsync(uri).Result;

            return JsonConvert.DeserializeObject<SkypeQueueModel>(response.Content.ReadAsStringAsync().Result);
        }


        public StatusModel UpdateResponseQueue(SkypeQueueModel model)
        {
            var webClient = CreateWebClient();
            var modelData = JsonConvert.SerializeObject(model);
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.SkypeResponseQueuesController + ApiConstants.UpdateSkypeResponseQueue));
            var httpData = new StringContent(modelData, System.Text.Encoding.UTF8, "application/json");
            // Updates use POST with the whole model as the body, and the reply is a StatusModel,
            // not the updated queue.
            var response = webClient.PostAsync(uri, httpData).Result;

            return JsonConvert.DeserializeObject<StatusModel>(response.Content.ReadAsStringAsync().Result);
        }

        public SkypeQueueModel GetResponseQueueProperties(int queueId)
        {
            var webClient = CreateWebClient();
            // This builds the same request as GetResponseQueueDetail, so for the same queueId both
            // methods return the same model.
            var uri = new Uri(GetFullWebApiServiceUri(ApiConstants.SkypeResponseQueuesController + ApiConstants.GetSkypeResponseQueueDetail + "?queueId=" + queueId));
            var response = webClient.GetAsync(uri).Result;

            return JsonConvert.DeserializeObject<SkypeQueueModel>(response.Content.ReadAsStringAsync().Result);
        }

    }
}
