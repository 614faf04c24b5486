namespace BRARENEX.Web.Storage.Constants
{
    /// <summary>The kinds of organization an object of the Skype pages belongs to.</summary>
    public static class EnvironmentType
    {
        public const string Sfb = "Sfb";
    }

    /// <summary>The session keys the Skype users pages read.</summary>
    public static class SessionProxyConstants
    {
        public const string UserName = Common.ServiceClients.ServiceClientBase.UserNameSessionKey;
    }
}
