using System;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;

namespace BRARENEX.Workflow.Apis.Attributes.Filters
{
    /// <summary>
    /// A route called without a query string binds its [FromUri] search object as null: the action
    /// gets an empty one instead (as SkypeUserController makes for itself). Registered for every
    /// controller in WebApiConfig.
    /// </summary>
    public class EmptySearchAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            foreach (var parameter in actionContext.ActionDescriptor.GetParameters())
            {
                if (parameter.ParameterBinderAttribute is FromUriAttribute && parameter.ParameterType.IsClass && parameter.ParameterType.GetConstructor(Type.EmptyTypes) != null
                    && actionContext.ActionArguments.TryGetValue(parameter.ParameterName, out var value) && value == null)
                {
                    actionContext.ActionArguments[parameter.ParameterName] = Activator.CreateInstance(parameter.ParameterType);
                }
            }
        }
    }
}
