namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The client of the API's virtual machines; the users pages construct it and call none of its members yet.</summary>
    public class VmServiceClient : ServiceClientBase
    {
    }
}
