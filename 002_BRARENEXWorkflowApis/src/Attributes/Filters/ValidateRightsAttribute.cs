/*
 * Before each action runs, checks that the calling user holds some right on the target controller
 * for the request's HTTP method, and rejects the request otherwise. The user id comes from the
 * request and the rights come from the injected permissions transaction. An AllowAll or
 * AllowAnonymous mark on the action skips the check. A denied request gets the status code and
 * serialized body of UserTransaction.UnAuthorises, and since the response is set here, the action
 * does not run. If no user is on the request, userId is -1 and only marked actions pass.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using Autofac.Integration.WebApi;
using BRARENEX.Workflow.Apis.Context;
using BRARENEX.Workflow.Apis.Helper;
using BRARENEX.Workflow.Apis.Transactions;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;


namespace BRARENEX.Workflow.Apis.Attributes.Filters
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false)]
    public class ValidateRightsAttribute : ActionFilterAttribute, IAutofacActionFilter
    {
        /// <summary>
        /// Set by property injection. When it is null, no permission lookup happens and only
        /// actions marked AllowAll or AllowAnonymous pass.
        /// </summary>
        public IUserPermissionsTransaction UserPermissions { get; set; }

        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            //The signed-in user that AuthenticateAttribute set
            int userId = actionContext.Request.GetApiUser()?.UserId ?? -1;

            // Only this flag and allowAll can become true in this method. The numbered flags below
            // keep their starting value of false, so they never change the outcome.
            var hasPermission = false;
            var hasPermission1 = false;
            var hasPermission2 = false;
            var hasPermission3 = false;
            var hasPermission4 = false;
            var hasPermission5 = false;
            var hasPermission6 = false;
            var hasPermission7 = false;
            var hasPermission8 = false;
            var hasPermission9 = false;
            var hasPermission10 = false;
            var hasPermission11 = false;
            var hasPermission12 = false;
            var hasPermission13 = false;
            var hasPermission14 = false;
            var hasPermission15 = false;
            var hasPermission16 = false;
            var hasPermission17 = false;
            var hasPermission18 = false;
            var hasPermission19 = false;
            var hasPermission20 = false;
            var hasPermission21 = false;
            var hasPermission22 = false;
            var hasPermission23 = false;
            var hasPermission24 = false;
            var hasPermission25 = false;
            var hasPermission26 = false;
            var hasPermission27 = false;
            var hasPermission28 = false;
            var hasPermission29 = false;
            var hasPermission30 = false;
            //Only for allow all
            var allowAll = actionContext.ActionDescriptor.GetCustomAttributes<AllowAllAttribute>().Count > 0
                || actionContext.ActionDescriptor.GetCustomAttributes<System.Web.Http.AllowAnonymousAttribute>().Count > 0;
            // allowAll reads only the action's attributes, unlike AuthenticateAttribute, so
            // AllowAnonymous on a controller alone does not skip this check.
            if (UserPermissions != null)
            {
                // Each flag records whether the action itself carries the matching numbered
                // attribute. Attributes on the controller are not consulted.
                var useRolePermission1 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission1Attribute>().Count > 0;
                var useRolePermission2 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission2Attribute>().Count > 0;
                var useRolePermission3 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission3Attribute>().Count > 0;
                var useRolePermission4 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission4Attribute>().Count > 0;
                var useRolePermission5 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission5Attribute>().Count > 0;
                var useRolePermission6 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission6Attribute>().Count > 0;
                var useRolePermission7 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission7Attribute>().Count > 0;
                var useRolePermission8 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission8Attribute>().Count > 0;
                var useRolePermission9 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission9Attribute>().Count > 0;
                var useRolePermission10 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission10Attribute>().Count > 0;
                var useRolePermission11 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission11Attribute>().Count > 0;
                var useRolePermission12 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission12Attribute>().Count > 0;
                var useRolePermission13 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission13Attribute>().Count > 0;
                var useRolePermission14 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission14Attribute>().Count > 0;
                var useRolePermission15 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission15Attribute>().Count > 0;
                var useRolePermission16 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission16Attribute>().Count > 0;
                var useRolePermission17 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission17Attribute>().Count > 0;
                var useRolePermission18 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission18Attribute>().Count > 0;
                var useRolePermission19 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission19Attribute>().Count > 0;
                var useRolePermission20 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission20Attribute>().Count > 0;
                var useRolePermission21 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission21Attribute>().Count > 0;
                var useRolePermission22 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission22Attribute>().Count > 0;
                var useRolePermission23 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission23Attribute>().Count > 0;
                var useRolePermission24 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission24Attribute>().Count > 0;
                var useRolePermission25 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission25Attribute>().Count > 0;
                var useRolePermission26 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission26Attribute>().Count > 0;
                var useRolePermission27 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission27Attribute>().Count > 0;
                var useRolePermission28 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission28Attribute>().Count > 0;
                var useRolePermission29 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission29Attribute>().Count > 0;
                var useRolePermission30 =
                    actionContext.ActionDescriptor.GetCustomAttributes<UseRolePermission30Attribute>().Count > 0;

                // An id of zero or below, including the -1 used when no user is on the request,
                // skips the lookup and leaves hasPermission false.
                if (userId > 0)
                {
                    // Rights are looked up by user, controller name and HTTP method only, so the
                    // action name plays no part in the answer.
                    var permissions = UserPermissions.ValidateUserRolePermissions(userId,
                        actionContext.ControllerContext.ControllerDescriptor.ControllerName, actionContext.Request.Method);

                    // A null result is treated as no rights and leads to a denial.
                    if (permissions != null)
                    {
                        // Any one of the four rights grants access whatever the method, so a row
                        // with only Read set still lets a DELETE request through if the lookup
                        // returns it.
                        hasPermission = permissions.Create || permissions.Read || permissions.Update || permissions.Delete;
                    }
                }
            }

            // for allowall attribute
            if (!(allowAll || hasPermission || hasPermission1 || hasPermission2 || hasPermission3 || hasPermission4 || hasPermission5 || hasPermission6 || hasPermission7 || hasPermission8 || hasPermission9 || hasPermission10 || hasPermission11 || hasPermission12 || hasPermission13 || hasPermission14 || hasPermission15 || hasPermission16 || hasPermission17 || hasPermission18 || hasPermission19 || hasPermission20 || hasPermission21 || hasPermission22 || hasPermission23 || hasPermission24 || hasPermission25 || hasPermission26 || hasPermission27 || hasPermission28 || hasPermission29 || hasPermission30
                ))
            {
                // The code must be a numeric string here because int.Parse is used, unlike
                // Enum.Parse in AuthenticateAttribute. UnAuthorises is called once more for the
                // body.
                actionContext.Response = new HttpResponseMessage(
                    (HttpStatusCode)int.Parse(UserTransaction.UnAuthorises().Code));
                // ASCII encoding turns any non-ASCII characters in the serialized body into
                // question marks.
                actionContext.Response.Content = new ByteArrayContent(
                    Encoding.ASCII.GetBytes(
                        new Serializer().Serialize(UserTransaction.UnAuthorises())));
            }
        }
    }
}
