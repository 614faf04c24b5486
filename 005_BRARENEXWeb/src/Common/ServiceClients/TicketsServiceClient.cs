namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The client of the API's support tickets; the users pages construct it and call none of its members yet.</summary>
    public class TicketsServiceClient : ServiceClientBase
    {
    }
}
