using System.Web.Mvc;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Controllers;
using System;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// Read-only session state lets several diagnostic partials for one session load at the same
    /// time, and none of them can write to the session.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class DiagnosticController : BaseController
    {
        private readonly DiagnosticServiceClient _diagnosticServiceClient;
        private readonly ControlServerServiceClient _controlServerServiceObject;

        #region Construction

        public DiagnosticController()
        {

        }
        #endregion

        #region Public

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult Index()
        {

            return null;
        }

        /// <summary>
        /// Only the general and task scheduler sections take a controlServerId. The other sections
        /// take no server argument.
        /// </summary>
        public PartialViewResult GeneralInfo(int controlServerId)
        {

            return null;
        }
        public PartialViewResult DatabaseInfo()
        {

            return null;
        }
        public PartialViewResult PortalAndApiInfo()
        {

            return null;
        }
        public PartialViewResult PrimaryServerInfo()
        {

            return null;
        }
        public PartialViewResult WinServiceInfo()
        {


            return null;
        }
        public PartialViewResult WcfServiceInfo()
        {

            return null;
        }
        public PartialViewResult HcPortInfo()
        {

            return null;
        }
        public PartialViewResult HcComInfo()
        {

            return null;
        }
        /// <summary>
        /// The action name is used as part of the URL, so renaming it changes the route that
        /// callers request.
        /// </summary>
        public PartialViewResult TaskSchedularInfo(int controlServerId)
        {

            return null;
        }
        public PartialViewResult ServerInfo()
        {

            return null;
        }

        #endregion

        #region Helpers
        #endregion
    }
}
