/*
 * Exposes HTTP endpoints under sharepoint/sites to add, read, list and delete SharePoint sites and
 * subsites, and to read a site's roles and stats. Each action turns route, query or body values
 * into a DTO, makes one call to the site transaction, and returns that result as the response
 * body. For most actions the status code is taken from the result's HttpStatus; the two list
 * actions always answer 200. Dependencies are injected through the constructor and kept in
 * readonly fields. The ValidateRights attribute covers every action, and the four write actions
 * also carry an Audit attribute.
 */
#region

using System.Net.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.SharePoint;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Models.ServerResourcesReport;

#endregion

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Every id segment below is constrained with int:min(1), so a request with an id of zero, a
    /// negative id or a non-numeric id matches no route here.
    /// </summary>
    [RoutePrefix("sharepoint/sites")]
    [ValidateRights]
    public class SharePointSiteController : BaseController
    {
        #region Constructor

        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly ISharePointSiteTransaction _sharePointSiteTransaction;
        private readonly IOrganizationTransaction _organizationTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly IServerResourcesReportTransaction _serverResourceTransaction;
        private readonly ISharePointServerTransaction _sharePointServerTransaction;
        private readonly IEmailHelperTransaction _emailHelperTransaction;



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sharePointSiteTransaction"></param>
        /// <param name="userPermTransaction"></param>
        /// <param name="organizationTransaction"></param>
        /// <param name="serverResourceTransaction"></param>
        /// <param name="serversTransaction"></param>
        /// <param name="sharePointServerTransaction"></param>
        /// <param name="emailHelperTransaction"></param>
        public SharePointSiteController(ISharePointSiteTransaction sharePointSiteTransaction, IUserPermissionsTransaction userPermTransaction, IOrganizationTransaction organizationTransaction, IServerResourcesReportTransaction serverResourceTransaction, IServersTransaction serversTransaction, ISharePointServerTransaction sharePointServerTransaction, IEmailHelperTransaction emailHelperTransaction)
        {
            // Stores each injected instance as given, with no null checks, so a null dependency
            // only shows up when an action calls it.
            _sharePointSiteTransaction = sharePointSiteTransaction;
        _userPermTransaction = userPermTransaction;
            _organizationTransaction = organizationTransaction;
            _serverResourceTransaction = serverResourceTransaction;
            _serversTransaction = serversTransaction;
            _sharePointServerTransaction = sharePointServerTransaction;
            _emailHelperTransaction = emailHelperTransaction;
        }

        #endregion


        #region Add

        /// <summary>
        /// Add new sharePoint site
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        [Audit("SharePointSite", "AddSharePointSite")]
        [HttpPost]
        [ValidateModel]
        [Route("")]
        public HttpResponseMessage AddSharePointSite(SharePointSiteDto input)
        {
            // The transaction result carries its own HttpStatus, so a failed add reaches the
            // client with the code the transaction chose, and the same object is the body. The
            // second argument is passed as null.
            var site = _sharePointSiteTransaction.AddSharePointSite(input, null);
            return Request.CreateResponse(site.HttpStatus, site);
        }

        #endregion

        #region Get Details

        /// <summary>
        /// Get sharePoint site details
        /// </summary>
        /// <param name="sharePointSiteId"></param>
        /// <returns></returns>
        [Route("{sharePointSiteId:int:min(1)}", Name = "GetSharePointSiteDetails")]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetSharePointSiteDetails(int sharePointSiteId)
        {
            // As with add, the status code comes from the returned object rather than being fixed
            // at 200, so a missing site is reported with whatever status the transaction sets.
            var site = _sharePointSiteTransaction.GetSharePointSiteDetails(sharePointSiteId);
            return Request.CreateResponse(site.HttpStatus, site);
        }

        #endregion

        #region Get all

        /// <summary>
        /// Get all sharePoint sites
        /// </summary>
        /// <param name="searchDto"></param>
        /// <returns></returns>
        [HttpGet]
        [Route("")]
        [ValidateModel]
        public HttpResponseMessage GetAllSharePointSites([FromUri] SharePointSiteSearchDto searchDto)
        {
            // When the request has no query string, Web API can bind searchDto as null, so a
            // default search object is substituted before the call. The response is 200 whatever
            // the transaction returns, including an empty list.
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, _sharePointSiteTransaction.GetAllSharePointSites(searchDto ?? new SharePointSiteSearchDto()));
        }

        #endregion

        #region Get all subsites

        /// <summary>
        /// Get all sharePoint sub sites
        /// </summary>
        /// <param name="searchDto"></param>
        /// <returns></returns>
        [Route("{sharePointSiteId:int:min(1)}/subsites")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetAllSharePointSubSites([FromUri] SharePointSiteSearchDto searchDto, int sharePointSiteId)
        {
            // Only the parent id from the route reaches the transaction, and the response is
            // always 200 whatever the result holds.
            return Request.CreateResponse(System.Net.HttpStatusCode.OK, _sharePointSiteTransaction.GetAllSharePointSubSites(sharePointSiteId));
        }

        #endregion

        #region Add subsite

        /// <summary>
        /// Add new share point sub site
        /// </summary>
        /// <param name="input"></param>
        /// <param name="sharePointSiteId"></param>
        /// <returns></returns>
        [Audit("SharePointSite", "AddSharePointSubSite", "sharePointSiteId")]
        [ValidateModel]
        [System.Web.Http.HttpPost]
        [Route("{sharePointSiteId:int:min(1)}/subsites")]
        public HttpResponseMessage AddSharePointSubSite(SharePointSubSiteDto input, int sharePointSiteId)
        {
            // The route id overwrites any ParentSiteId sent in the body, so the subsite is always
            // created under the site named in the URL. This assignment must come before the
            // transaction call to take effect.
            input.ParentSiteId = sharePointSiteId;
            var site = _sharePointSiteTransaction.AddSharePointSubSite(input);
            return Request.CreateResponse(site.HttpStatus, site);
        }

        #endregion

        #region Get roles

        /// <summary>
        /// Get all server roles
        /// </summary>
        /// <returns></returns>
        [ValidateModel]
        [Route("{sharePointSiteId:int:min(1)}/roles")]
        [HttpGet]
        public HttpResponseMessage GetAllSharePointSiteRoles(int sharePointSiteId)
        {
            // The transaction takes a full site DTO, so the route id is wrapped in one with only
            // SiteId set. Its other properties keep their defaults.
            var roles = _sharePointSiteTransaction.GetSharePointSiteRoles(new SharePointSiteDto { SiteId = sharePointSiteId });
            return Request.CreateResponse(roles.HttpStatus, roles);
        }

        #endregion

        #region Delete

        /// <summary>
        /// Delete a sharePoint site
        /// </summary>
        /// <param name="sharePointSiteId"></param>
        /// <returns></returns>
        [Route("{sharePointSiteId:int:min(1)}", Name = "DeleteSharePointSite")]
        [HttpDelete]
        [Audit("SharePointSite", "DeleteSharePointSite", "sharePointSiteId")]
        public HttpResponseMessage DeleteSharePointSite(int sharePointSiteId)
        {
            // ApiUserId comes from BaseController and is sent along with the site id, so the
            // transaction receives the identity of the caller that requested the delete.
            var status = _sharePointSiteTransaction.DeleteSharePointSite(new SharePointSiteDeleteDto { SiteId = sharePointSiteId, ApiUserId = ApiUserId });
            return Request.CreateResponse(status.HttpStatus, status);
        }

        #endregion

        #region DeleteSubSite

        /// <summary>
        /// Delete a sharePoint sub site
        /// </summary>
        /// <param name="sharePointSubSiteId"></param>
        /// <returns></returns>
        [Route("{sharePointSubSiteId:int:min(1)}/subsites", Name = "DeleteSharePointSubSite")]
        [Audit("SharePointSite", "DeleteSharePointSubSite", "sharePointSubSiteId")]
        [System.Web.Http.HttpDelete]
        public HttpResponseMessage DeleteSharePointSubSite(int sharePointSubSiteId)
        {
            // Here the route segment is the subsite's own id, not its parent's, even though GET
            // and POST on the same template read it as the parent id. The delete goes through the
            // same transaction method as a top-level site, with the subsite id placed in SiteId.
            var status = _sharePointSiteTransaction.DeleteSharePointSite(new SharePointSiteDeleteDto { SiteId = sharePointSubSiteId, ApiUserId = ApiUserId });
            return Request.CreateResponse(status.HttpStatus, status);
        }

        #endregion

        #region Get site Stats

        /// <summary>
        /// Get the sharePoint site stats
        /// </summary>
        /// <param name="sharePointSiteId"></param>
        /// <returns></returns>
        [ValidateModel]
        [Route("{sharePointSiteId:int:min(1)}/stats")]
        [System.Web.Http.HttpGet]
        public HttpResponseMessage GetSharePointSiteStats(int sharePointSiteId)
        {
            // Follows the roles pattern: the id is wrapped in a site DTO with only SiteId set, and
            // the response status is taken from the returned stats object.
            var stats = _sharePointSiteTransaction.GetSharePointSiteStats(new SharePointSiteDto { SiteId = sharePointSiteId });
            return Request.CreateResponse(stats.HttpStatus, stats);
        }

        #endregion
    }
}
