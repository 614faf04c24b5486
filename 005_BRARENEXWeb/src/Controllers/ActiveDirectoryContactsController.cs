using System.Web.Mvc;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Controllers;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// Read-only session state lets requests from one session run at the same time, but no action
    /// here can write to the session.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class ActiveDirectoryContactsController : BaseController
    {
        private readonly ActiveDirectoryContactsServiceClient _activeDirectoryContactsServiceClient;

        #region Construction

        public ActiveDirectoryContactsController()
        {

        }
        #endregion

        #region Public

        /// <summary>
        /// subOuName defaults to an empty string, so callers may leave it out.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult Dashboard(int id, string subOuName = "")
        {

            return null;
        }

        /// <summary>
        /// fromSubOus and subOuName are optional query values that default to false and an empty
        /// string.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult Index(int organizationId, string organizationName, bool fromSubOus = false, string subOuName = "")
        {

            return null;
        }

        public PartialViewResult ListActiveDirectoryContacts(Models.ActiveDirectory.ActiveDirectoryObjectSearchModel searchModel)
        {

            return null;
        }

        /// <summary>
        /// The right is checked under the name "ActiveDirectoryObject-AddActiveDirectoryContact",
        /// with PermissionActions.Alert as the action to take on failure.
        /// </summary>
        [ValidateRights("ActiveDirectoryObject-AddActiveDirectoryContact", PermissionActions.Alert)]
        [LayoutInjecter(Layouts.Detail)]
        public ViewResult AddActiveDirectoryContact(int organizationId, string ouPath)
        {

            return null;
        }

        /// <summary>
        /// This overload shares its name with the GET form and is chosen by the HTTP verb, since
        /// the two take different parameters.
        /// </summary>
        [HttpPost]
        public ActionResult AddActiveDirectoryContact(Models.ActiveDirectory.ActiveDirectoryContactModel model)
        {

            return null;
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditActiveDirectoryUser(int id)
        {

            return null;
        }

        [HttpPost]
        public ActionResult UpdateGeneralProfile(Models.ActiveDirectory.EditActiveDirectoryContactModel model)
        {

            return null;
        }

        public ActionResult DeleteActiveDirectoryContact(int id)
        {

            return null;
        }

        public ActionResult ActiveDirectoryContactGeneralProfile(int contactId)
        {

            return null;
        }


        #endregion

        #region Helpers
        #endregion
    }
}
