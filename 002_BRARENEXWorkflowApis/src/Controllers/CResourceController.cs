namespace BRARENEX.Workflow.Apis.Controllers
{
    #region Using Directives

    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Web.Http;

    using Attributes.Filters;
    using Models.CResource;
    using Transactions.Interfaces;

    #endregion

    /// <summary>
    /// A controller for handling cResources related requests.    
    /// </summary>
    [RoutePrefix("composite-resources")]
    [ValidateRights]
    public class CResourceController : BaseController
    {
        #region Private Members

        /// <summary>
        /// Variable to hold an object of type ICResourceTransaction
        /// </summary>
        private readonly ICResourceTransaction _iCResourceTransaction;

        /// <summary>
        /// Variable to hold an object of type IUserPermissionsTransaction.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermTransaction;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor to inject the dependencies to this controller.
        /// </summary>
        /// <param name="icResourceTransaction">Instance of ICResourceTransaction to use.</param>
        /// <param name="userPermTransaction">Instance of IUserPermissionsTransaction to use.</param>
        public CResourceController(ICResourceTransaction icResourceTransaction, IUserPermissionsTransaction userPermTransaction)
        {
            // Both transactions are kept for the life of the controller; only the resource
            // transaction is called by the actions shown here.
            _iCResourceTransaction = icResourceTransaction;
            _userPermTransaction = userPermTransaction;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds a new cResource record to database.
        /// </summary>        
        /// <param name="input">Instance of CResourceDto which consist of data stored in one cResource record.</param>
        /// <returns>Returns a newly created cResource record.</returns>
        [Route("")]
        [HttpPost]
        [ValidateModel]
        [Audit("CResource", "AddCResource", "", "input.DisplayName")]
        public HttpResponseMessage AddCResource(CResourceDto input)
        {
            // The caller is passed with the input so the transaction can act on that user's
            // behalf; a null result means nothing was created and is reported as 409.
            var cResource = _iCResourceTransaction.AddCResource(ApiUser, input);

            // If null is returned from transaction, that means the cResource could not be created.
            return cResource == null
                ? Request.CreateResponse(HttpStatusCode.Conflict)
                : Request.CreateResponse(HttpStatusCode.OK, cResource);
        }

        /// <summary>
        /// Modifies an existing cResource record.
        /// </summary>        
        /// <param name="cResourceId">Id of the cResource record to retrieve.</param>
        /// <param name="input">Instance of UpdateCResourceDto which consist of data stored in one cResource record.</param>
        /// <returns>Returns newly updated ciResource record</returns>
        [Route("{cResourceId:int:min(1)}")]
        [HttpPut]
        [ValidateModel]
        [Audit("CResource", "UpdateCResource", "cResourceId", "input.DisplayName")]
        public HttpResponseMessage UpdateCResource(int cResourceId, UpdateCResourceDto input)
        {
            // The id comes from the route and is at least 1, so ids of zero or below never reach
            // the transaction and fall outside this route.
            var cResource = _iCResourceTransaction.UpdateCResource(ApiUser, cResourceId, input);

            // If null is returned from transaction, that means provided cResource is not found or user doesn't have rights to update it.
            return cResource == null
                ? Request.CreateResponse(HttpStatusCode.Conflict)
                : Request.CreateResponse(HttpStatusCode.OK, cResource);
        }

        /// <summary>
        /// Deletes an existing cResource record from database.
        /// </summary>        
        /// <param name="cResourceId">Id of the cResource record to delete.</param>
        /// <returns>Returns 200 if the record is deleted, else returns 409.</returns>
        [Route("{cResourceId:int:min(1)}")]
        [HttpDelete]
        [Audit("CResource", "DeleteCResource", "cResourceId", "")]
        public HttpResponseMessage DeleteCResource(int cResourceId)
        {
            // Every status other than OK from the transaction, including not found, is turned into
            // 409, so clients cannot tell the reasons apart.
            var response = _iCResourceTransaction.DeleteCResource(ApiUser, cResourceId);
            // Only HttpStatusCode.OK counts as success; any other code the transaction returns is
            // not passed through.
            return response == HttpStatusCode.OK
                ? Request.CreateResponse(HttpStatusCode.OK)
                : Request.CreateResponse(HttpStatusCode.Conflict);
        }

        /// <summary>
        /// Returns cResource with given id.
        /// </summary>        
        /// <param name="cResourceId">Id of the cResource record to retrieve.</param>
        /// <returns>Returns cResource with given id.</returns>
        [Route("{cResourceId:int:min(0)}", Name = "GetCResourceDetails")]
        [HttpGet]
        public HttpResponseMessage GetCResourceDetails(int cResourceId)
        {
            // If null is returned from transaction, that means provided cResource is not found or user doesn't have rights to view it.
            var cResource = _iCResourceTransaction.GetCResourceDetail(ApiUser, cResourceId);
            // Unlike update and delete, this route accepts an id of 0, so a zero id reaches the
            // transaction and its answer decides between 409 and 200.
            return cResource == null
                ? Request.CreateResponse(HttpStatusCode.Conflict)
                : Request.CreateResponse(HttpStatusCode.OK, cResource);
        }

        /// <summary>
        /// Returns list of all cResources from database.
        /// </summary>                
        /// <param name="searchDto">Instance of CResource search object which contains the properties needed to search records.</param>
        /// <returns>Returns list of all composite resources from database.</returns>
        [Route("")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllCResources([FromUri] CResourceSearchDto searchDto)
        {
            // The search object is bound from the query string and checked by ValidateModel; the
            // list is always returned with 200, even when it is empty.
            return Request.CreateResponse(HttpStatusCode.OK, _iCResourceTransaction.GetAllCResources(ApiUser, searchDto));
        }

        #endregion
    }
}
