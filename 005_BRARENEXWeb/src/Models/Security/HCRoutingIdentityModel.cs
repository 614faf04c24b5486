using System.Security.Principal;
using BRARENEX.Web.Models.Resource;
using BRARENEX.Web.Models.User;

namespace BRARENEX.Web.Models.Security
{
    /// <summary>
    /// The signed-in user as the request's identity: its id and login, the hosting company it
    /// belongs to (HCOID, 0 for this panel's own host), its API token, and the resource a customer
    /// service representative works on (null when none is chosen).
    /// </summary>
    public class HCRoutingIdentityModel : UserDetailsModel, IIdentity
    {
        public int HCOID { get; set; }
        public string SecurityToken { get; set; }
        public ResourceModel CSRCurrentResource { get; set; }

        public string Name => UserIdentity;
        public string AuthenticationType => "Basic";
        public bool IsAuthenticated => !string.IsNullOrEmpty(SecurityToken);
    }
}

namespace BRARENEX.Controllers.Console.Models.Users
{
    /// <summary>The kinds of panel user that the pages treat apart (the session's UserType).</summary>
    public enum UserType
    {
        Demo,
        BDM
    }
}
