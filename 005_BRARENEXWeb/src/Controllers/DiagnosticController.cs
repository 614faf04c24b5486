/*
 * Builds the diagnostic page: Index renders the frame with a localized title, and each other
 * action returns one section as a partial view. Each section fetches its data from a different
 * call on the diagnostic service client. All sections go through Section, which runs the fetch and
 * renders the shared _DiagnosticItems partial. GeneralInfo and TaskSchedularInfo take a control
 * server id, and the other sections take no arguments.
 */
using System.Web.Mvc;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Controllers;
using System;
using BRARENEX.Web.Common;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Controllers
{
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class DiagnosticController : BaseController
    {
        /// <summary>
        /// All section actions share this client, which the constructor creates.
        /// </summary>
        private readonly DiagnosticServiceClient _diagnosticServiceClient;

        #region Construction

        public DiagnosticController()
        {
            _diagnosticServiceClient = new DiagnosticServiceClient();
        }
        #endregion

        #region Public

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult Index()
        {

            // Make("diagnostic") returns a lookup function, which is called here with the key
            // "Title".
            return View(new TemplateModel { Title = Localizer.Make("diagnostic")("Title") });
        }

        public PartialViewResult GeneralInfo(int controlServerId)
        {

            // The fetch is passed as a lambda so that Section runs it inside its try block;
            // calling it here would let request errors escape the handler.
            return Section(() => _diagnosticServiceClient.GetGeneralInfo(controlServerId));
        }
        public PartialViewResult DatabaseInfo()
        {

            return Section(() => _diagnosticServiceClient.GetDatabaseInfo());
        }
        public PartialViewResult PortalAndApiInfo()
        {

            return Section(() => _diagnosticServiceClient.GetPortalAndApiInfo());
        }
        public PartialViewResult PrimaryServerInfo()
        {

            return Section(() => _diagnosticServiceClient.GetPrimaryServerInfo());
        }
        public PartialViewResult WinServiceInfo()
        {


            return Section(() => _diagnosticServiceClient.GetWinServiceInfo());
        }
        public PartialViewResult WcfServiceInfo()
        {

            return Section(() => _diagnosticServiceClient.GetWcfServiceInfo());
        }
        public PartialViewResult HcPortInfo()
        {

            return Section(() => _diagnosticServiceClient.GethcPortInfo());
        }
        public PartialViewResult HcComInfo()
        {

            return Section(() => _diagnosticServiceClient.GetHcComInfo());
        }
        public PartialViewResult TaskSchedularInfo(int controlServerId)
        {

            // The control server id passes straight through to TaskInfo.
            return Section(() => _diagnosticServiceClient.TaskInfo(controlServerId));
        }
        public PartialViewResult ServerInfo()
        {

            return Section(() => _diagnosticServiceClient.GetServersInfo());
        }

        #endregion

        #region Helpers

        /// <summary>One section of the diagnostic page: what the API's diagnostic route answered.</summary>
        private PartialViewResult Section(Func<BRARENEX.Web.Models.Diagnostic.ListDiagnosticItemsModel> items)
        {
            // Only HttpRequestException becomes an error section, so any other exception from the
            // fetch propagates out of the action.
            BRARENEX.Web.Models.Diagnostic.ListDiagnosticItemsModel model;
            try
            {
                // A null answer becomes an empty model, so the partial always receives an
                // instance.
                model = items() ?? new BRARENEX.Web.Models.Diagnostic.ListDiagnosticItemsModel();
            }
            catch (System.Net.Http.HttpRequestException ex)
            {
                // A section the API answers with an error shows that error.
                model = new BRARENEX.Web.Models.Diagnostic.ListDiagnosticItemsModel();
                // The error appears as a single item whose Heading is the exception message.
                model.DiagnosticItems.Add(new BRARENEX.Web.Models.Diagnostic.DiagnosticItemsModel { Heading = ex.Message });
            }
            // Every section renders this same partial, whichever action called it.
            return PartialView("_DiagnosticItems", model);
        }
        #endregion
    }
}
