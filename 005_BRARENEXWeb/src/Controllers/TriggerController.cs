/*
 * Serves the trigger admin screens: the index and detail pages render full views, while listing,
 * tag, entity and action lookups return partial views or JSON for client-side calls. Every
 * operation goes through the one TriggerServiceClient made in the constructor, and the controller
 * only shapes input and output around it. Saving runs in a fixed order: model validation, then a
 * security check over the code, entity, actions and tags, and only then the add-or-update call.
 * Write actions answer with JSON carrying HasErrors and Errors, or Success.
 */
using BRARENEX.Web.Common.ServiceClients;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.Triggers;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// A read-only session lets ASP.NET run this controller's requests for one session side by side
    /// instead of one at a time, so actions can read session data but not store it.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class TriggerController : BaseController
    {
        #region Fields

        /// <summary>
        /// Made once per controller instance, and MVC builds a new controller for each request, so
        /// no client is shared between requests.
        /// </summary>
        private readonly TriggerServiceClient _triggerServiceClient;

        #endregion

        #region Ctors

        public TriggerController()
        {
            _triggerServiceClient = new TriggerServiceClient();
        }

        #endregion

        #region Index

        [LayoutInjecter(Layouts.List)]
        public ActionResult Index()
        {
            return View();
        }

        #endregion

        #region ListTriggers

        public PartialViewResult ListTriggers(TriggerSearchModel searchModel)
        {
            // The sort string joins the column and direction with a space, e.g. OrderBy "Name" and
            // OrderType "ASC" give "Name ASC".
            var triggerList = _triggerServiceClient.GetTriggerList(searchModel.Keyword, searchModel.PageIndex, searchModel.PageSize,
                                        searchModel.OrderBy + " " + searchModel.OrderType);


            var gridModel = new GridModel(triggerList);
            return PartialView("TriggerList", gridModel);
        }

        #endregion

        #region AddTrigger

        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddTrigger(int triggerId = 0)
        {
            var triggerModel = _triggerServiceClient.GetTriggerForEdit(triggerId);

            return View(triggerModel);
        }

        [HttpPost]
        public ActionResult AddTrigger(TriggerModel model, string[] tagitems = null)
        {
            if (!ModelState.IsValid)
            {
                // Flattens every field's errors into one string array so the client gets all
                // messages in a single response.
                var errors = ModelState.Keys.SelectMany(k => ModelState[k].Errors).Select(m => m.ErrorMessage).ToArray();
                return Json(new { HasErrors = true, Errors = errors });
            }
            // Splits the comma-separated ActionIds into an array, e.g. "3,7" becomes ["3","7"],
            // which the security check needs as separate items.
            var actionArray = new string[model.ActionIds.Split(',').Length];
            for (int i = 0; i < model.ActionIds.Split(',').Length; i++)
            {
                actionArray[i] = model.ActionIds.Split(',')[i];
            }
            // Runs before AddUpdateTrigger, so a request that fails the check never reaches the
            // save.
            if (!_triggerServiceClient.CheckSecurity(model.ValidationCode, model.EntityId, actionArray, tagitems))
            {
                return Json(new { HasErrors = true, Errors = "Invalid Security Code"});
            }
             
            var result = _triggerServiceClient.AddUpdateTrigger(model);

            // The service's own error flag and messages pass straight through to the client.
            return Json(new { HasErrors = result.HasErrors, Errors = result.ErrorMessages });
        }

        #endregion

        #region DeleteTrigger

        public ActionResult DeleteTrigger(int triggerId)
        {
            var result = _triggerServiceClient.DeleteTrigger(triggerId);

            if (result.HasErrors)
                return Json(new { HasErrors = true, Errors = result.ErrorMessages });

            // Without AllowGet, MVC returns this JSON only for non-GET requests.
            return Json(new { Success = true });
        }

        #endregion

        #region EnableDisableTrigger

        public ActionResult EnableDisableTrigger(int triggerId, bool isDisabled)
        {
            var result = _triggerServiceClient.EnableDisableTrigger(triggerId, isDisabled);

            if (result.HasErrors)
                return Json(new { HasErrors = true, Errors = result.ErrorMessages });

            return Json(new { Success = true });
        }

        #endregion

        #region GetTriggerTags

        [HttpGet]
        public ActionResult GetTriggerTags(int triggerEntityId)
        {
            // Passes 0 as the trigger id, unlike GetTriggerTagList below, which passes the
            // caller's trigger id.
            var triggerTags = _triggerServiceClient.GetTriggerTags(triggerEntityId, 0);
           return View(triggerTags);
        }

        #endregion

        #region GetTriggerTagList

        public JsonResult GetTriggerTagList(int triggerEntityId, int triggerId)
        {
            var triggerTagList = _triggerServiceClient.GetTriggerTags(triggerEntityId, triggerId);

            // AllowGet is required for MVC to return JSON to a GET request.
            return Json(triggerTagList, JsonRequestBehavior.AllowGet);
        }

        #endregion

        #region GetTriggerEntities
        public JsonResult GetTriggerEntities()
        {
            var triggerEntities = _triggerServiceClient.GetTriggerEntities();

            // Each entity becomes a combo box option with its id as value and its name as text.
            var comboBoxData = triggerEntities.Select(role => new AyncComboboxDataOptionModel
            {
                OptionValue = role.EntityId.ToString(),
                OptionText = role.EntityName.ToString()
            }).Distinct().ToList();

            var result = new { Success = true, ComboBoxData = comboBoxData };
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        #endregion

        #region GetTriggerActions
        public JsonResult GetTriggerActions(int triggerEntityId)
        {
            var triggerActions = _triggerServiceClient.GetTriggerActions(triggerEntityId);

            // Built the same way as the entity options, with action id as value and action name as
            // text, for the entity chosen by triggerEntityId.
            var comboBoxData = triggerActions.Select(role => new AyncComboboxDataOptionModel
            {
                OptionValue = role.ActionId.ToString(),
                OptionText = role.ActionName.ToString()
            }).Distinct().ToList();

            var result = new { Success = true, ComboBoxData = comboBoxData };
            return Json(result, JsonRequestBehavior.AllowGet);
        }
        #endregion

    }
}
