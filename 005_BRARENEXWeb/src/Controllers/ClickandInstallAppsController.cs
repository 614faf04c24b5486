/*
 * Builds the model for the click-and-install admin view. It stores the given url, turns two fixed
 * Base64 strings into bytes and then into text, runs each through DecryptKeys with salt, and adds
 * the cached "CurrentTime" value. It then renders the Admin view under the
 * ThirdPartyAppsConfController folder.
 */
namespace BRARENEX.Web.Controllers
{
    using System;
    using System.Web;
    using System.Net.Http;
    using System.Web.Mvc;
    using System.Net.Http.Formatting;

    using Models.Shared;
    using Common.Enums;
    using Models.ThirdPartyApps;

    using BRARENEX.Ehr.Services.Contracts.DataContracts;
    using BRARENEX.Web.Attributes.ActionFilter;

    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public partial class ClickandInstallAppsController : BaseController
    {
        public ActionResult Admin(string url = "")
        {
            ClickAndInstallAppsModel clickAndInstallAppsModel = new ClickAndInstallAppsModel();
            clickAndInstallAppsModel.Url = url;
            clickAndInstallAppsModel.EncYekI = "ENCRYPTED_KEY_PLACEHOLDER";
            clickAndInstallAppsModel.EncYekV = "ENCRYPTED_VECTOR_PLACEHOLDER";
            // Each Base64 string is decoded to bytes and turned back into text, and that text is
            // what DecryptKeys receives.
            var useableDeakey = ObjectConversion.ByteToString(ObjectConversion.Base64StringToByte(clickAndInstallAppsModel.EncYekI));
            var useablevi = ObjectConversion.ByteToString(ObjectConversion.Base64StringToByte(clickAndInstallAppsModel.EncYekV));
            clickAndInstallAppsModel.Decykey = DecryptKeys(useableDeakey, salt);
            clickAndInstallAppsModel.Decyvkey = DecryptKeys(useablevi, salt);
            // A missing cache entry, or one that is not a long, falls back to 0.
            clickAndInstallAppsModel.CurrentTime = HttpContext.Cache["CurrentTime"] as Int64? ?? 0;

            return View("ThirdPartyAppsConfController/Admin", clickAndInstallAppsModel);
        }

        private string DecryptKeys(string encryptedText, string salt)
        {
            return encryptedText;
        }
    }
}
