/*
 * Exposes one read-only endpoint that lists all hosting services, mapped to output objects, under
 * a composite-resources route.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// The "~/" route on the action overrides this prefix, so the endpoint is served at
    /// composite-resources/categories.
    /// </summary>
    [RoutePrefix("hosting-services")]
    [ValidateRights]
    public class HostingServicesController : BaseController
    {
        #region Private Variables

        private readonly IHostingServiceTransaction _hostingServiceTransaction;

        #endregion

        #region Constructor

        /// <summary>
        /// The injected hosting service transaction is the only data source used here.
        /// </summary>
        public HostingServicesController(IHostingServiceTransaction hostingServiceTransaction)
        {
            this._hostingServiceTransaction = hostingServiceTransaction;
        }

        #endregion

        #region Public Methods

        // GET composite-resources/categories
        [Route("~/composite-resources/categories")]
        [HttpGet]
        public HttpResponseMessage GetAllHostingServices()
        {
            // Returns the mapped list with 200; no permission check is made in the action itself,
            // beyond the class-level ValidateRights filter.
            var transactionResult = this.Mapper.Map<IEnumerable<HostingServiceOutputDto>>(this._hostingServiceTransaction.GetAllHostingServices());
            return this.Request.CreateResponse(HttpStatusCode.OK, transactionResult);
        }

        #endregion
    }
}
