/*
 * Exposes HTTP endpoints to list menu items and to list, add, read, update and delete custom
 * menus. Each action passes its input straight to the injected IMenuTransaction and returns 200 OK
 * with either the transaction's result or a fixed resource message. Rights checks, model
 * validation and auditing come from attributes, so the action bodies hold no checks of their own.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;

using AutoMapper;

using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.Base;
using BRARENEX.Workflow.Apis.Models.CustomMenu;
using BRARENEX.Workflow.Apis.Models.User;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// This prefix applies to every route below except GetAllMenuItems, whose "~/" route escapes
    /// it.
    /// </summary>
    [RoutePrefix("panel-conf/menu-items")]
    [ValidateRights]
    public class MenuItemsController : BaseController
    {
        #region Fields
        private readonly IMenuTransaction _menuTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        #endregion

        #region Constructors
        /// <summary>
        /// Both dependencies are stored as passed, with no null check here.
        /// </summary>
        public MenuItemsController(IMenuTransaction menuTransaction, IUserPermissionsTransaction userPermTransaction)
        {
            _menuTransaction = menuTransaction;
            _userPermTransaction = userPermTransaction;
        }
        #endregion

        #region Main
        /// <summary>
        /// The leading "~/" makes Web API ignore the RoutePrefix, so this action answers GET
        /// /menu-items rather than panel-conf/menu-items/menu-items; the search DTO is bound from
        /// the query string.
        /// </summary>
        [Route("~/menu-items")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllMenuItems([FromUri] MenuItemSearchDto input)
        {
            // Get all menu items
            var output = _menuTransaction.GetAllMenuItems(input);
            return Request.CreateResponse(HttpStatusCode.OK, output);
        }

        [Route("custom")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetAllCustomMenus([FromUri] CustomMenuSearchDto input)
        {
            // Get all custom menus
            var output = _menuTransaction.GetAllCustomMenus(input);
            return Request.CreateResponse(HttpStatusCode.OK, output);
        }

        /// <summary>
        /// The transaction call runs before the message is built, so if it throws, no success
        /// response is produced; update and delete keep the same order.
        /// </summary>
        [Route("custom")]
        [HttpPost]
        [ValidateModel]
        [Audit(AuditAction.CustomMenu, "AddCustomMenu", "", "input.DisplayName")]
        public HttpResponseMessage AddCustomMenu(CustomMenuDto input)
        {
            // Add custom menu
            _menuTransaction.AddCustomMenu(input);

            var output = new CommonResponse { Message = Resources.Messages.CustomMenuAdded };
            // Return success message
            return Request.CreateResponse(HttpStatusCode.OK, output);
        }

        /// <summary>
        /// The int:min(1) constraint stops ids of zero, negatives or non-numbers from matching this
        /// route, so for example PUT custom/0 never reaches the action.
        /// </summary>
        [Route("custom/{menuItemId:int:min(1)}")]
        [HttpPut]
        [ValidateModel]
        [Audit(AuditAction.CustomMenu, "UpdateCustomMenuItem", "menuItemId", "input.DisplayName")]
        public HttpResponseMessage UpdateCustomMenuItem(int menuItemId, CustomMenuDto input)
        {
            // Update custom menu 
            _menuTransaction.UpdateCustomMenuItem(menuItemId, input);

            var output = new CommonResponse { Message = Resources.Messages.CustomMenuUpdated };
            // Return success message
            return Request.CreateResponse(HttpStatusCode.OK, output);
        }

        /// <summary>
        /// The route name lets this detail URL be generated by name; no ValidateModel is needed
        /// because the only input is the constrained route id.
        /// </summary>
        [Route("custom/{menuItemId:int:min(1)}", Name = "GetCustomMenuDetails")]
        [HttpGet]
        public HttpResponseMessage GetCustomMenuDetails(int menuItemId)
        {
            // Get details of custom menu item
            var output = _menuTransaction.GetCustomMenuItemDetails(menuItemId);
            return Request.CreateResponse(HttpStatusCode.OK, output);
        }

        [Route("custom/{menuItemId:int:min(1)}")]
        [Audit(AuditAction.CustomMenu, "DeleteCustomMenu", "menuItemId", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteCustomMenu(int menuItemId)
        {
            // Delete the custom menu item
            _menuTransaction.DeleteCustomMenu(menuItemId);

            var output = new CommonResponse { Message = Resources.Messages.CustomMenuDeleted };
            return Request.CreateResponse(HttpStatusCode.OK, output);
        }
        #endregion
    }
}
