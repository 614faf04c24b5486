/*
 * Answers permission queries. The GET action checks a comma-separated list of permission codes
 * against the permissions held in the session. The bulk PUT action forwards the body's user id,
 * flags and permissions to the permission transaction and returns its result.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.PermissionCategory;
using BRARENEX.Workflow.Apis.Services;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("permissions")]
    public class PermissionsController : BaseController
    {
        private readonly IUserPermissionsTransaction _userPermTransaction;

        public PermissionsController(IUserPermissionsTransaction userPermTransaction)
        {
            _userPermTransaction = userPermTransaction;
        }

        [HttpGet]
        [Route("{permissions}")]
        public HttpResponseMessage CheckPermissions(string permissions)
        {
            ValidateUserType();

            // Only client users have their permissions checked. Any other user type gets true for
            // every requested permission.
            if (ValidateUserPermissionResult.UserType == Common.Logging.UserType.Client)
            {
                if (SessionHelper.UserPermissions.Length > 0)
                {
                    var isAllowed = true;

                    // The result is true only when the session list holds every code, so for "3,5"
                    // a missing 5 gives false. A part that is not a number from 0 to 255 makes
                    // Convert.ToByte throw.
                    foreach (var permission in permissions.Split(','))
                    {
                        if (!SessionHelper.UserPermissions.Contains(Convert.ToByte(permission)))
                        {
                            isAllowed = false;
                        }
                    }
                    return Request.CreateResponse(HttpStatusCode.OK, isAllowed);
                }
            }
            else
            {
                return Request.CreateResponse(HttpStatusCode.OK, true);
            }

            // Reached only by a client whose session permission list is empty, who is denied
            // whatever was asked.
            return Request.CreateResponse(HttpStatusCode.OK, false);
        }

        [HttpPut]
        [Route("bulk")]
        public HttpResponseMessage CheckPermissionsInBulk(PermissionsInBulkDto input)
        {
            // Nothing here checks the user type or the session. The body's values are passed on as
            // they stand.
            var result = _userPermTransaction.HavePermissionInBulk(input.Permissions
                , input.UserId, input.IsLogin
                , input.IsReseller);
            return Request.CreateResponse(HttpStatusCode.OK, result);
        }
    }
}
