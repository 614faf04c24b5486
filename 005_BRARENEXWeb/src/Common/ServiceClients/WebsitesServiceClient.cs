using BRARENEX.Web.Services.Websites;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The websites of the panel, through the API's websites routes.</summary>
    public class WebsitesServiceClient : ServiceClientBase
    {
        /// <summary>The website (GET websites/{id}); without a path when the API does not answer it.</summary>
        public WebsitesModel GetWebsite(int websiteId, bool withStats, bool withState)
        {
            var result = CallOperation("GET websites/{0}", null, websiteId);
            return result.OperationFailed() || result.Data == null ? new WebsitesModel { WebsiteId = websiteId }
                : new WebsitesModel { WebsiteId = websiteId, DomainName = (string)result.Data["DomainName"], WebsitePath = (string)result.Data["Path"] };
        }
    }
}
