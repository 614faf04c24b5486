namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The customers' settings, through the API's customer-settings routes.</summary>
    public class CustomerSettingsServiceClient : ServiceClientBase
    {
    }
}
