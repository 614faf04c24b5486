/*
 * Serves the pages that list, add, save and delete MAC address records through
 * MacAddressServiceClient. Index renders the list page, and its grid is filled by
 * ListMacAddresses. AddMacAddress shows an empty AddOrEditMacAddress form that posts to
 * SaveMacAddress. Saves and deletes end by putting a CustomMessage in TempData and redirecting to
 * Index, where the message is shown.
 */
#region Includes

using System.Web.Mvc;
using BRARENEX.Web.Common.ServiceClients;
using System.Collections.Generic;
using System;
using BRARENEX.Common.Constants;
using BRARENEX.Web.Attributes.ActionFilter;
using System.Runtime.CompilerServices;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Common.Enums;
using HelperC = BRARENEX.Web.Common.Helpers;
using ModelC = BRARENEX.Web.Models.Virtualization;
#endregion

namespace BRARENEX.Web.Controllers
{
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class MacAddressController : BaseController
    {
        #region ServiceClientObject

        private readonly MacAddressServiceClient _macAddressServiceClient;

        #endregion
        #region Constructor

        public MacAddressController()
        {
            _macAddressServiceClient = new MacAddressServiceClient();
        }

        #endregion

        #region ActionResult

        [LayoutInjecter(Layouts.List)]
        public ActionResult Index()
        {
            return View();
        }

        public PartialViewResult ListMacAddresses(ModelC.MacAddressSearchModel mapAddressSearchDetail)
        {
            // The search model queries the service client, and the result fills the
            // _ListMacAddresses partial.
            return PartialView("_ListMacAddresses", mapAddressSearchDetail.MapAddressKendoProcessPreservingSearch(_macAddressServiceClient));
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddMacAddress()
        {
            return View("AddOrEditMacAddress",new ModelC.MacAddressModel());
        }        

        [HttpPost]
        public ActionResult SaveMacAddress(ModelC.MacAddressModel model)
        {
            var customMessageObject = new CustomMessage();
            try
            {
                if (ModelState.IsValid)
                {
                    // The existence check receives the name, the record id and all six hex parts.
                    // Any match stops with AlreadyExists before anything is written.
                    if (_macAddressServiceClient.IstMacAddressAlreadyExists(model.MapAddressName, model.MapAddressId,
                        model.MapAddressHex1,model.MapAddressHex2,model.MapAddressHex3,model.MapAddressHex4,
                        model.MapAddressHex5,model.MapAddressHex6))
                    {
                        customMessageObject.Message = CoreMessages.AlreadyExists;
                        customMessageObject.IsError = true;
                        TempData[R.Default.CustomMessage] = customMessageObject;
                        return RedirectToAction("Index");
                    }

                    // Both branches make the same SaveMacAddress call. The id only selects the
                    // message: 0 gives SavedSuccessfully and any other id gives
                    // UpdatedSuccessfully.
                    if (model.MapAddressId == 0)
                    {
                        _macAddressServiceClient.SaveMacAddress(model);
                        customMessageObject.Message = CoreMessages.SavedSuccessfully;
                        TempData[R.Default.CustomMessage] = customMessageObject;
                    }
                    else
                    {
                        _macAddressServiceClient.SaveMacAddress(model); 
                        customMessageObject.Message = CoreMessages.UpdatedSuccessfully;
                        TempData[R.Default.CustomMessage] = customMessageObject;
                    }
                    return RedirectToAction("Index");
                }
                // Invalid input returns the form with the posted values instead of redirecting.
                return View("AddOrEditMacAddress", model);
            }
            catch(Exception exceptionObject)
            {
                // A failure in the check or the save goes to the shared error handler with this
                // client, and a generic failure message is shown after the redirect.
                HelperC.ErrorHandler.CallExceptionMethods(exceptionObject, _macAddressServiceClient);
                customMessageObject.Message = CoreMessages.OperationNotCompletedSuccessfully;
                TempData[R.Default.CustomMessage] = customMessageObject;
                return RedirectToAction("Index");
            }
        }

        public ActionResult DeleteMacAddress(int macAddressId)
        {
            // DeleteMacAddress returns a bool here, which alone chooses the message text.
            var result = _macAddressServiceClient.DeleteMacAddress(macAddressId) ;
            var customMessageObject = new CustomMessage();
            customMessageObject.Message = result ? CoreMessages.DeletedSuccessfully : CoreMessages.OperationNotCompletedSuccessfully;
            TempData[R.Default.CustomMessage] = customMessageObject;
            return RedirectToAction("Index");
        }

        #endregion
    }
}
