namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The client of the API's active-directory/groups routes; the Active Directory pages hold one
    /// and call none of its members yet.
    /// </summary>
    public class ActiveDirectoryGroupsServiceClient : ServiceClientBase
    {
    }
}
