using System.Security.Principal;
using System.Web.Routing;

namespace BRARENEX.Web.Common.Extensions
{
    public static class RequestContextExtensions
    {
        extension(RequestContext context)
        {
            /// <summary>The user the request is made by.</summary>
            public IPrincipal User => context.HttpContext.User;
        }
    }
}
