/*
 * Serves the widget list under the widgets route, and the class-level ValidateRights filter
 * applies to its action. The injected widget transaction supplies the data, and the controller
 * only wraps it in the response envelope.
 */
using System.Net;
using Newtonsoft.Json;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.ApiLogic.Shared;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Extensions;
using BRARENEX.Workflow.Apis.Models.Virtualisation;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Provisioning.Endpoints;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.ViewModels.Apis;
using BRARENEX.Workflow.Apis.ViewModels.Virtualisation;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [ValidateRights]
    [RoutePrefix("widgets")]
    public class WidgetController : BaseController
    {
        private readonly IUserPermissionsTransaction userPermTransaction;
        /// <summary>
        /// Source of the widget data returned by GetAllWidgets.
        /// </summary>
        private readonly IWidgetTransaction widgetTransaction;

        public WidgetController(IUserPermissionsTransaction userPermTransaction, IWidgetTransaction widgetTransaction)
        {
            this.userPermTransaction = userPermTransaction;
            this.widgetTransaction = widgetTransaction;
        }

        [HttpGet]
        [Route("")]
        [ValidateModel]
        public HttpResponseMessage GetAllWidgets()
        {
            // Whatever GetAllWidgets returns is placed as the success envelope's value with status
            // OK. This action has no failure branch, so an empty result still answers OK.
            return Request.CreateResponse(HttpStatusCode.OK, ServerResponse.GetResponse(true, value: widgetTransaction.GetAllWidgets()));
        }
    }
}
