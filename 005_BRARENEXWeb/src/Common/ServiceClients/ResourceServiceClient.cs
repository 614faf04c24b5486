namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The client of the API's resources; the report pages construct it and call none of its members yet.</summary>
    public class ResourceServiceClient : ServiceClientBase
    {
    }
}
