namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The websites of the panel, through the API's websites routes.</summary>
    public class WebsitesServiceClient : ServiceClientBase
    {
    }
}
