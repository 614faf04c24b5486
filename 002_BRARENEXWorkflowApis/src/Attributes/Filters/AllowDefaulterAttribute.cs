namespace BRARENEX.Workflow.Apis.Attributes.Filters
{
    using System.Web.Http;
    using System.Web.Http.Controllers;
    using System.Web.Http.Filters;

    using BRARENEX.Common.Constants;

    /// <summary>
    /// The attribute <see cref="AllowDefaulterAttribute"/> used to allow OutStanding Antennas.
    /// </summary>
    public class AllowDefaulterAttribute : ActionFilterAttribute
    {
        #region Methods
        /// <summary>
        /// Called before the action is preprocessed.
        /// </summary>
        /// <param name="actionContext">The action context.</param>
        public override void OnActionExecuting(HttpActionContext actionContext)
        {
        }

        /// <summary>
        /// Called after the action has been executed.
        /// </summary>
        /// <param name="actionExecutedContext">The context of executed action.</param>
        public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
        }
        #endregion
    }
}
