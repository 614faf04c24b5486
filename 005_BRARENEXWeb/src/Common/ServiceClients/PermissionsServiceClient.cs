namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The client of the API's permissions (the Skype users pages make one and call none of its calls yet).</summary>
    public class PermissionsServiceClient : ServiceClientBase
    {
    }
}
