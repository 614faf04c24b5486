/*
 * Serves the "permission-category" HTTP routes for listing permission categories and bulk-updating
 * permissions. Each action hands its input and the caller's ApiUserId to the permission category
 * transaction and wraps the outcome with the base controller's CreateResponse. An update is
 * followed by a refresh of the caller's own permissions through the user permissions transaction.
 */
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.PermissionCategory;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Common.Constants;
using System.Net;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [ValidateRights]
    [RoutePrefix("permission-category")]
    public class PermissionCategoryController : BaseController
    {
        #region Fields

        /// <summary>
        /// In this controller, only UpdatePermissions uses this, to refresh the caller's
        /// permissions after a change.
        /// </summary>
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IPermissionCategoryTransaction _permissionCategoryTransaction;

        #endregion

        #region Constructor  

        public PermissionCategoryController(IPermissionCategoryTransaction permissionCategoryTransaction, IUserPermissionsTransaction userPermTransaction)
        {
            _permissionCategoryTransaction = permissionCategoryTransaction;
            _userPermTransaction = userPermTransaction;
        }

        #endregion

        #region Fetch All Permission Category

        /// <summary>
        /// Fetch all permission category
        /// </summary>
        /// <param name="searchDto">Search criteria</param>
        /// <returns>List of all permission category</returns>
        [ValidateModel]
        [HttpGet]
        [Route("")]
        public HttpResponseMessage GetAllPermisssionCategories([FromUri]PermissionCategorySearchDto searchDto)
        {
            // The search criteria arrive from the query string and pass through ValidateModel
            // before this call runs.
            return CreateResponse(() => _permissionCategoryTransaction.GetAllPermisssionCategories(searchDto, ApiUserId));
        }

        #endregion

        #region Update Permissions

        /// <summary>
        /// Update Permissions
        /// </summary>
        /// <param name="userRoleId">userRoleId</param>
        /// <param name="input">permission category dto</param>
        /// <returns>Result</returns>
        [ValidateModel]
        [HttpPut]
        [Route("{userRoleId:int:min(1)}")]
        [Route("")]
        [Audit("PermissionCategory", "UpdatePermissions", "userRoleId", "input.CategoryName")]
        public HttpResponseMessage UpdatePermissions(int userRoleId, PermissionCategoryDto input)
        {
            // The update runs before the refresh, so the refreshed permissions include the change.
            // If the update throws, the refresh is skipped and the 200 success code is not
            // returned. Note that userRoleId is not passed to the transaction; the input body
            // carries the permissions to store.
            return CreateResponse(() =>
            {
                #region Update Permissions


                //Update permissions in bulk
                _permissionCategoryTransaction.UpdatePermissions(input, ApiUserId);

                #endregion

                #region Refresh the permissions of user's logged In

                //Refresh the user's permission's in session
                _userPermTransaction.Refresh(ApiUserId);

                #endregion

                //Returning the response
                return CreateResponse(HttpStatusCode.OK, GlobalConstants.ApiReturnCodes._200Success);
            });
        }

        #endregion
    }
}
