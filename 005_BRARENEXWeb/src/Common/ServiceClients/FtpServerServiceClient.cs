using System.Collections.Generic;
using BRARENEX.Web.Common.Communication;
using BRARENEX.Web.Models.ServerRoles;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>FTP sites of an FTP server (GET ftp-server/sites).</summary>
    public class FtpServerServiceClient : ServiceClientBase
    {
        /// <summary>The sites of the server for the organization; Success is false with the API's reason when it refuses.</summary>
        public JsonResponseModelGeneric<List<FtpSiteModel>> GetFtpServerSiteList(int organizationId, string serverId)
        {
            using (var response = HttpRequest.GetAsync("ftp-server/sites?ServerId=" + System.Uri.EscapeDataString(serverId ?? "") + "&OrganizationId=" + organizationId).Result)
            {
                var text = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode || string.IsNullOrEmpty(text))
                {
                    return JsonResponseModelGeneric<List<FtpSiteModel>>.GetResponse(false, new List<FtpSiteModel>(), response.ReasonPhrase);
                }
                var sites = JObject.Parse(text)["FtpSites"]?.ToObject<List<FtpSiteModel>>() ?? new List<FtpSiteModel>();
                return JsonResponseModelGeneric<List<FtpSiteModel>>.GetResponse(true, sites, null);
            }
        }
    }
}
