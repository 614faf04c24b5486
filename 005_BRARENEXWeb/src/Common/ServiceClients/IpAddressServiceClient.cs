namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The client of the API's IP address pool; the virtual machine pages construct it and call none of its members yet.</summary>
    public class IpAddressServiceClient : ServiceClientBase
    {
    }
}
