namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The client of the API's Amazon virtual machines; the users pages construct it and call none of its members yet.</summary>
    public class AmazonVmServiceClient : ServiceClientBase
    {
    }
}
