using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Web;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.ClickAppService;
using BRARENEX.Workflow.Apis.Models.ThirdPartyAppConfig;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    // The members of the ClickApp's update that ThirdPartyAppTransaction's first-commit file calls:
    // the installation's state, the install's checks and the answers it gives.
    public partial class ThirdPartyAppTransaction
    {
        /// <summary>The installed ClickApp's version (appSetting ClickAppVersion); null when none is known.</summary>
        private readonly Version _productVersion;

        public ThirdPartyAppTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
            Version.TryParse(ThirdPartyAppConfigHelper.GetClickAppInstalledVersion() ?? "", out _productVersion);
        }

        /// <summary>This server's address as the request reached it.</summary>
        private string _ip => HttpContext.Current?.Request.ServerVariables["LOCAL_ADDR"];

        public bool InstallationStarted { get; set; }
        public bool IsSilentMode { get; set; }
        /// <summary>True when this server holds no activated ClickApp installation of its own.</summary>
        public bool IsCloudUpdate { get; set; }

        /// <summary>The ClickApp's activation on this server.</summary>
        public ClickAppActivationService ClickAppService => ServiceLocator.ClickAppService;

        /// <summary>Refuses to update the ClickApp while its program runs on this server.</summary>
        private void CheckIsProgramOpened(bool isFirstInstallation)
        {
            if (!isFirstInstallation && Process.GetProcessesByName("ClickApp").Length > 0)
            {
                throw new Exception("Close the ClickApp before it is updated.");
            }
        }

        /// <summary>
        /// Starts the ClickApp's install once the activation service accepts this installation's
        /// serial: 0 when it started, -4 when the serial is refused, FAILED_REQUEST when the service
        /// cannot be reached.
        /// </summary>
        private int CheckIsAnyInstallTaskAlreadyRunning()
        {
            var activationService = GetClickAppService();
            if (activationService == null)
            {
                return (int)HttpStatus.FAILED_REQUEST;
            }
            var serial = ClickAppService.GetActivationSerial();
            var answer = activationService.ValidateSSUP(serial?.ActivationCode, Environment.MachineName, _productVersion?.ToString(), new Random().Next().ToString());
            return serial != null && answer.IsSuccess ? 0 : -4;
        }

        private void CheckIsCloudUpdateFlag()
        {
            IsCloudUpdate = !ClickAppService.CheckInstallationExistence();
        }

        private void LogClickAppConfiguration()
        {
            Logger.Info("ClickApp " + _productVersion + " at " + _ip + ": cloud update " + IsCloudUpdate + ", silent " + IsSilentMode);
        }

        private static ThirdPartyAppConfigDto ClickAppResponse(int status, string info)
        {
            return new ThirdPartyAppConfigDto { Status = status, Info = new List<string> { info }, ThirdPartyAppType = ThirdPartyAppType.CLICK };
        }

        private ThirdPartyAppConfigDto GetClickAppOldVersionStartedResponse() => ClickAppResponse(0, "The ClickApp's update has started.");
        private ThirdPartyAppConfigDto GetClickAppOldVersionInstalledResponse() => ClickAppResponse(0, "The ClickApp's update is installed.");
        private ThirdPartyAppConfigDto GetClickAppFailedResponse() => ClickAppResponse((int)HttpStatus.FAILED_REQUEST, "The ClickApp's update failed.");
        private ThirdPartyAppConfigDto GetClickAppTimeOutResponse() => ClickAppResponse((int)HttpStatus.VALLIDATION_ERROR, "The ClickApp's update timed out.");
        private ThirdPartyAppConfigDto GetClickAppIllegalOperationResponse() => ClickAppResponse((int)HttpStatus.FAILED_REQUEST, "The ClickApp's update is not allowed.");
        private ThirdPartyAppConfigDto GetClickAppWrongEmailResponse() => ClickAppResponse((int)HttpStatus.FAILED_REQUEST, "The ClickApp's account e-mail is wrong.");
        private ThirdPartyAppConfigDto GetClickAppWrongPasswordsResponse() => ClickAppResponse((int)HttpStatus.FAILED_REQUEST, "The ClickApp's account password is wrong.");
        private ThirdPartyAppConfigDto GetClickAppInvalidOrExpiredSerialResponse() => ClickAppResponse((int)HttpStatus.FAILED_REQUEST, "The licence serial is invalid or expired: the activation service refuses it.");
        private ThirdPartyAppConfigDto GetInvalidOldResponse() => ClickAppResponse((int)HttpStatus.FAILED_REQUEST, "The ClickApp's update gave an unknown result.");
        private ThirdPartyAppConfigDto GetInvalidNewResponse() => ClickAppResponse(1, "The installed ClickApp is not older than the update.");
        private ThirdPartyAppConfigDto GetInvalidResponse() => ClickAppResponse(1, "No update of the ClickApp is available.");
        private ThirdPartyAppConfigDto GetNoUpdateResponse() => ClickAppResponse(1, "No install path was given: nothing is updated.");
    }
}
