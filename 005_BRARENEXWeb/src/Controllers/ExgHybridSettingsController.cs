namespace BRARENEX.Web.Controllers
{
    using System;
    using System.Web;
    using System.Linq;
    using System.Web.Mvc;
    using System.Collections.Generic;
    using System.Net.NetworkInformation;
    using System.Security.Cryptography;

    using BRARENEX.Web.Common.ServiceClients;
    using BRARENEX.Web.Attributes.ActionFilter;
    using Common.Enums;
    using Models.ThirdPartyApps;
    using BRARENEX.Web.Models.Shared;

    using AppUtilities = Common.Helpers.FinalConfig;


    public class ExgHybridSettingsController : BaseController
    {
        #region Private Fields

        private readonly DisplaySettingsServiceClient _displaySettingsService;

        #endregion

        public ExgHybridSettingsController()
        {
            _displaySettingsService = new DisplaySettingsServiceClient();
        }

        #region HTTP Actions

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult Index()
        {
            return View("ThirdPartyAppsConfController/ExgHybridSettings");
        }

        [HttpPost]
        public ActionResult SaveSettings(Dictionary<string, string> itemValues)
        {
            // Each posted pair becomes a module-free ThirdPartyApp item, saved as the API's Exchange
            // hybrid settings.
            var X = itemValues.Select(i => new ConfigurationItemInputModel
            {
                KeyName = i.Key,
                KeyValue = i.Value,
                Domain = DomainTypes.ThirdPartyApp,
                ApplicationId = (Int32)Applications.Common,
                ModuleId = 0  // Key is not associated with any module
            });

            _displaySettingsService.UpdateExchangeHybridSettings(X);

            // Echoes the value of the first enumerated pair. An empty dictionary makes
            // FirstOrDefault return null, so reading KeyValue throws.
            return Json(X.FirstOrDefault().KeyValue, JsonRequestBehavior.AllowGet);
        }

        #endregion
    }
}
