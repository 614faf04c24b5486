/*
 * Shows or hides third-party app configuration pages based on an app setting. The setting's key is
 * "showPage-" plus a value derived from the practice's product and company ids. Index and
 * UpdateClickInstallApp read that setting the same way, and only the exact text "False" switches
 * them to the update path. SaveSettings passes the posted "KeyValueIds" entry to SaveLocalString.
 */
namespace BRARENEX.Web.Controllers
{
    using System;
    using System.Text;
    using System.Web.Mvc;
    using System.Security.Cryptography;

    using AppUtilities = Common.Helpers.FinalConfig;
    using BRARENEX.Web.Common.ServiceClients;
    using Attributes.ActionFilter;
    using Common.Enums;
    using Models.ThirdPartyApps;
    using Models.Shared;

    public class ThirdPartyAppsConfController : BaseController
    {
        #region Private Fields
        private readonly DisplaySettingsServiceClient _displaySettingsService;
        #endregion

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult Index()
        {
            var status = AppSettingsReader.GetValue("showPage-" + ApplicationSettings.DecryptProductLicenseKey(PracticeSettings.s_ProductId, PracticeSettings.s_CompanyId, PracticeSettings.s_ProductId), typeof(string)); ;
            // Convert.ToString turns a null setting into an empty string, so a missing key also
            // shows the normal Index view.
            if (!string.IsNullOrEmpty(Convert.ToString(status)))
            {
                // false.ToString() is "False" and the comparison is case-sensitive, so a stored
                // "false" leads to the normal Index view.
                if (status.ToString() == false.ToString())
                {
                    return View("ThirdPartyAppsConfController/ThirdpartyconfLayout/UpdateClickInstallConfiguration");
                }
                else
                {
                    return View("ThirdPartyAppsConfController/Index");
                }
            }
            else
            {
                return View("ThirdPartyAppsConfController/Index");
            }
            
        }

        [HttpPost]
        public ActionResult SaveSettings(ClickAndInstallAppsModel input)
        {
            return Json(AppUtilities.SaveLocalString(true, input.ClickAndInstallAppsSettings["KeyValueIds"]));
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult UpdateClickApp()
        {
            return View("ThirdPartyAppsConfController/ThirdpartyconfLayout/ClickAndInstallSettings");
        }

        [HttpPost]
        public ActionResult UpdateClickInstallApp()
        {
            var status = AppSettingsReader.GetValue("showPage-" + ApplicationSettings.DecryptProductLicenseKey(PracticeSettings.s_ProductId, PracticeSettings.s_CompanyId, PracticeSettings.s_ProductId), typeof(string)); ;
            StringBuilder response = new StringBuilder();
            // A null setting becomes "" here, so it goes down the null branch.
            if (Convert.ToString(status) == false.ToString())
            {
                response.Append("/*|#|*/");
                response.Append(status.ToString());
                return Json(response.ToString(), JsonRequestBehavior.AllowGet);
            }
            else
            {
                // MVC treats a null action result as an empty response.
                return null;
            }
        }

    }
}
