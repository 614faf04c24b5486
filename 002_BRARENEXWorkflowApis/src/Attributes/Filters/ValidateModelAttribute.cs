/*
 * Turns failed model binding into a 400 reply whose body is a StatusDto. Setting Response inside
 * OnActionExecuting is what keeps the action from running, so actions carrying this filter can
 * rely on their arguments being valid.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Attributes.Filters
{
    /// <summary>
    /// Answers 400 with the model-state errors before the action runs when the bound arguments are
    /// not valid.
    /// </summary>
    public class ValidateModelAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
            if (actionContext.ModelState.IsValid)
            {
                return;
            }
            // Lists every error of every model-state entry. An error with no message, such as a
            // conversion failure, contributes its exception's message instead, and null when it
            // has neither.
            actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.BadRequest, new StatusDto
            {
                Code = ((int)HttpStatusCode.BadRequest).ToString(),
                Success = false,
                Message = "The request is invalid.",
                Errors = actionContext.ModelState.Values.SelectMany(v => v.Errors)
                    .Select(e => string.IsNullOrEmpty(e.ErrorMessage) ? e.Exception?.Message : e.ErrorMessage).ToList()
            });
        }
    }
}
