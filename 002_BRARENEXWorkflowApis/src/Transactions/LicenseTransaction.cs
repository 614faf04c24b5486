using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Models.License;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Net;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The licences of the servers, asked of the licence service through IEndpointsTransaction's
    /// licence endpoint. A server is identified by its id and IP; the panel holds no key of its own.
    /// </summary>
    public partial class LicenseTransaction : TransactionBase, ILicenseTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public LicenseTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public LicenseDto SetLicenseKey(LicenseDto licenseDto)
        {
            var serverDto = _serversTransaction.GetServerDetails(licenseDto.ServerId, true);
            if (serverDto != null)
            {
                if (string.IsNullOrEmpty(licenseDto.Guid))
                {
                    licenseDto.Guid = Guid.NewGuid().ToString();
                }
                licenseDto.ServerGuid = serverDto.Ip;
                var license = Endpoints.LicenseEndpoint.GenerateLicenseKey(licenseDto);
                if (license.StatusCode == 200)
                {
                    licenseDto = license;
                    licenseDto.Message = "License key generated";
                    licenseDto.Status = 1;
                }
                else
                {
                    licenseDto.Status = 0;
                    licenseDto.Message = license.Message;
                    licenseDto.StatusCode = license.StatusCode;
                }
            }
            else
            {
                licenseDto.Message = "Server Information not found";
                licenseDto.Status = 0;
            }
            return licenseDto;
        }

        public LicenseDto ActivateLicenseKey(LicenseDto licenseDto)
        {
            var serverInfo = _serversTransaction.GetServerDetails(licenseDto.ServerId, true);
            if (serverInfo == null)
            {
                return new LicenseDto { Message = "Server Information not found", Status = 0 };
            }
            if (string.IsNullOrEmpty(licenseDto.Guid))
            {
                licenseDto.Guid = Guid.NewGuid().ToString();
            }
            licenseDto.ServerGuid = serverInfo.Ip;
            var license = Endpoints.LicenseEndpoint.ActivateLicense(licenseDto);
            licenseDto.StatusCode = license.StatusCode;
            licenseDto.Message = license.Message;
            if (license.StatusCode == 200)
            {
                licenseDto.ExpirationDate = license.ExpirationDate;
                licenseDto.Features = license.Features;
            }
            return licenseDto;
        }

        public StatusDto DeActivateLicenseKey(string serverGuid, string serverIP)
        {
            var licenseDto = Endpoints.LicenseEndpoint.DeactivateLicense(new LicenseDto { Guid = serverGuid, ServerGuid = serverIP });
            return new StatusDto { Success = licenseDto.StatusCode == (int)HttpCodes.Success, StatusCode = (HttpStatusCode)licenseDto.StatusCode, Message = licenseDto.Message };
        }

        private LicenseDto GetLicenseStatus(string licenseGuid)
        {
            return Endpoints.LicenseEndpoint.GetLicenseStatus(licenseGuid);
        }

        public LicenseDto GetLicenseDetail(ServerDto severInfo)
        {
            var licenseDto = severInfo == null ? new LicenseDto() : GetLicenseStatus(severInfo.Ip);
            if (severInfo == null)
            {
                licenseDto.StatusCode = 0;
            }
            return licenseDto;
        }

        public StatusDto CheckServerLisenceStatus(CheckLicenseDto checkLicenseDto)
        {
            var license = Endpoints.LicenseEndpoint.CheckServerLicenseStatus(checkLicenseDto.ServerGuid, checkLicenseDto.ServerGuid);
            return new StatusDto { Success = license?.StatusCode == 200, StatusCode = (HttpStatusCode)(license?.StatusCode ?? 0), Message = license?.Message };
        }

        public StatusDto UpgradeLicense(string serverIp, string serverGuid)
        {
            var statusDto = new StatusDto();
            if (string.IsNullOrEmpty(serverGuid))
            {
                statusDto.Message = "Server details not found";
                statusDto.StatusCode = HttpStatusCode.NotFound;
                return statusDto;
            }
            var license = Endpoints.LicenseEndpoint.UpgradeLicense(new LicenseDto { ServerGuid = serverIp, Guid = serverGuid, Type = 1 });
            statusDto.Success = license?.StatusCode == 200;
            statusDto.StatusCode = (HttpStatusCode)(license?.StatusCode ?? 0);
            statusDto.Message = license?.Message;
            return statusDto;
        }

        #region Click & Install Apps Feature

        public ClickAppStatusDto GetClickAndInstallAppsStatus()
        {
            return Endpoints.LicenseEndpoint.GetClickAndInstallAppsStatus(null);
        }

        /// <summary>The panel keeps a product's use by organization: the organization's id (0 when none has the name).</summary>
        public int GetResourceSubscriptionId(string exchangeOrgKey, string resource) =>
            new BRARENEX.DAL.Core.UnitOfWork().Repository<BRARENEX.DAL.Entities.Organization>().Where(x => x.SystemName == exchangeOrgKey).Select(x => x.Id).FirstOrDefault();

        /// <summary>The licence service counts the use itself; the panel writes it to its log.</summary>
        public void IncrementResourceUtilizationCounter(int subscriptionId, int action, string details, string resource, int count) =>
            BRARENEX.Common.Logging.Logger.Info("Licence use: " + resource + " +" + count + " for subscription " + subscriptionId);

        #endregion
    }
}
