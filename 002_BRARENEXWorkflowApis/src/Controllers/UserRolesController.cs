/*
 * Lists user roles over HTTP, optionally filtered by a flag taken from the route. The flag is
 * passed straight to the role transaction, and the result is wrapped in NewtonsoftResult and
 * returned with a 200 status.
 */
using System.Net;
using System.Net.Http;
using BRARENEX.Common.Constants;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("user-roles")]
    [ValidateRights]
    public class UserRolesController : BaseController
    {
        private readonly IUserRoleTransaction _userRoleTransection;

        public UserRolesController(IUserRoleTransaction userRoleTransection)
        {
            _userRoleTransection = userRoleTransection;
        }

        /// <summary>
        /// Two routes map to this action: "user-roles" leaves flag at its default of "", and
        /// "user-roles/active" passes "active".
        /// </summary>
        [HttpGet]
        [Route("")]
        [Route("{flag}")]
        public HttpResponseMessage GetAllUserRoles(string flag = "")
        {
            return Request.CreateResponse(HttpStatusCode.OK, new NewtonsoftResult(_userRoleTransection.GetRoles(flag)));
        }
    }
}
