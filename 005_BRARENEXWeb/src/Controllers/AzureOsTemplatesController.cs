/*
 * Serves the pages that list, add, edit and delete Azure OS templates. Requests go to
 * MicrosoftAzureServiceClient, and edits also use ProvidersServiceClient for the image data. Index
 * renders the list page, and its grid loads rows through ListOsTemplates. Add and edit share the
 * AddOrEditOsTemplates view and both post back to the same AddOsTemplate action. Every write path
 * ends by storing a CustomMessage in TempData and redirecting to Index, so the outcome is shown on
 * the list page after the redirect.
 */
using System;
using System.Web.Mvc;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.Extensions;
using BRARENEX.Web.Common.ServiceClients;
using System.Runtime.CompilerServices;
using ModelCore = BRARENEX.Web.Models;
using ModelC = BRARENEX.Web.Models.CloudVirtualization;
using BRARENEX.Web.Common.JqGrid;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Common.Helpers;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// Read-only session access lets concurrent requests from the same session run without waiting
    /// on the exclusive session lock.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class AzureOsTemplatesController : BaseController
    {
        #region ServiceClientObject

        private readonly MicrosoftAzureServiceClient _microsoftAzureServiceClient;
        private readonly ProvidersServiceClient _providerServiceClient;

        #endregion
        #region Constructor

        /// <summary>
        /// Each controller instance creates its own pair of service clients.
        /// </summary>
        public AzureOsTemplatesController()
        {
            _microsoftAzureServiceClient = new MicrosoftAzureServiceClient();
            _providerServiceClient = new ProvidersServiceClient();
        }
        #endregion

        #region ActionResult

        [LayoutInjecter(Layouts.List)]
        public ActionResult Index()
        {
            return View();
        }

        public PartialViewResult ListOsTemplates(ModelC.CloudOsTemplateSearchModel osTemplate)
        {
            // The search model runs the grid query through the Azure client, and the resulting
            // model fills the _ListOsTemplates partial.
            return PartialView("_ListOsTemplates", osTemplate.CloudOsTemplateKendoProcessPreservingSearch(_microsoftAzureServiceClient));
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddOsTemplate()
        {
            return View("AddOrEditOsTemplates", new ModelC.CloudOsTemplateModel());

        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditOsTemplate(int osTemplateId)
        {
            var osTemplate = _microsoftAzureServiceClient.GetOsTemplateModelById(osTemplateId);
            // The stored ImagesXmlModel is passed through ReadAzureImages, and the view gets the
            // returned value in its place.
            osTemplate.ImagesXmlModel = _providerServiceClient.ReadAzureImages(osTemplate.ImagesXmlModel);
            return View("AddOrEditOsTemplates", osTemplate);
        }

        [HttpPost]
        public ActionResult AddOsTemplate(ModelC.CloudOsTemplateModel osTemplateModel)
        {
            var customMessageObject = new CustomMessage();
            if (ModelState.IsValid)
            {
                try
                {
                    // GetOsTemplateNameDetail throwing is taken to mean no template has this name,
                    // so any exception clears the flag. Returning normally means the name is
                    // already in use.
                    var nameExistStatus = true;
                    try
                    {
                        _microsoftAzureServiceClient.GetOsTemplateNameDetail(osTemplateModel.CloudOsTemplateName);
                    }
                    catch (Exception)
                    {
                        nameExistStatus = false;
                    }
                    // When editing, a name in use only counts as a conflict if it differs from the
                    // template's stored name. For example, resubmitting template 7 under its own
                    // name finds that name, the stored name matches, and the flag becomes false.
                    if (nameExistStatus && osTemplateModel.CloudOsTemplateId > 0)
                    {
                        nameExistStatus = _microsoftAzureServiceClient.GetOsTemplateModelById(osTemplateModel.CloudOsTemplateId).CloudOsTemplateName != osTemplateModel.CloudOsTemplateName;
                    }
                    if (nameExistStatus)
                    {
                        customMessageObject.Message = CoreMessages.AlreadyExists;
                        customMessageObject.IsError = true;
                        TempData[R.Default.CustomMessage] = customMessageObject;
                        return RedirectToAction("Index");
                    }


                    // Both branches make the same save call, and the result's Status chooses
                    // between the success text and the service's own message.
                    if (osTemplateModel.CloudOsTemplateId == 0)
                    {
                        var result = _microsoftAzureServiceClient.SaveAzureOSTemplate(osTemplateModel);
                        if (result.Status)
                        {
                            customMessageObject.Message = CoreMessages.SavedSuccessfully;
                        }
                        else
                        {
                            customMessageObject.IsError = true;
                            customMessageObject.Message = result.Message;
                        }

                        TempData[R.Default.CustomMessage] = customMessageObject;
                    }
                    else
                    {
                        var result = _microsoftAzureServiceClient.SaveAzureOSTemplate(osTemplateModel);
    
                        if (result.Status)
                        {
                            customMessageObject.Message = CoreMessages.SavedSuccessfully;
                        }
                        else
                        {
                            customMessageObject.IsError = true;
                            customMessageObject.Message = result.Message;
                        }
                          
                        TempData[R.Default.CustomMessage] = customMessageObject;
                    }
                    return RedirectToAction("Index");
                }
                catch (Exception exceptionObject)
                {
                    // Any failure in the name check or the save is handed to the error handler
                    // with the Azure client, then shown as a generic error on the list page.
                    ErrorHandler.CallExceptionMethods(exceptionObject, _microsoftAzureServiceClient);
                    customMessageObject.Message = CoreMessages.OperationNotCompletedSuccessfully;
                    customMessageObject.IsError = true;
                    TempData[R.Default.CustomMessage] = customMessageObject;
                    return RedirectToAction("Index");
                }
            }
            // With invalid model state, an edit redisplays the posted values, while an add starts
            // over with an empty model.
            if(osTemplateModel.CloudOsTemplateId>0)
            {
                return View("AddOrEditOsTemplates", osTemplateModel);
            }
            return View("AddOrEditOsTemplates",new ModelC.CloudOsTemplateModel());
        }

        public ActionResult DeleteOsTemplate(int osTemplateId)
        {
            // The delete result's Status alone decides both the message text and IsError.
            var result = _microsoftAzureServiceClient.DeleteOsTemplate(osTemplateId);
            var customMessageObject = new CustomMessage
            {
                Message = result.Status ? CoreMessages.DeletedSuccessfully : CoreMessages.OperationNotCompletedSuccessfully,
                IsError = !result.Status
            };
            TempData[R.Default.CustomMessage] = customMessageObject;
            return RedirectToAction("Index");
        }
        #endregion
    }
}
