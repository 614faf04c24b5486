/*
 * Manages a server's license lifecycle between the locally stored server records and a remote
 * license endpoint: generating, activating, deactivating, checking and upgrading keys, flagging
 * group reassignments and reporting Office 365 SKUs. Most operations load a server record through
 * ServerInfoTransaction and derive the license guid with GetLicenseGuid, passing the server's
 * IsLicensedGuidChanged flag by ref. They then call the matching method on
 * Endpoints.LicenseEndpoint and write the outcome back through ServerInfoTransaction or directly
 * through DbContext. Both collaborators are created lazily on first read and can be replaced
 * through their setters before any operation runs. Outcomes are returned as DTOs carrying a status
 * code and message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.DAL.Core;
using BRARENEX.Provisioning.Endpoints;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.License;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.WebFormApp_Start;
using Newtonsoft.Json;
using System.Net;
using BRARENEX.DAL.Entities;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class LicenseTransaction : TransactionBase, ILicenseTransaction
    {
        private IServerInfoTransaction _serverInfoTransaction;
        private IEndpointsTransaction _endpoints;
        public IServerInfoTransaction ServerInfoTransaction
        {
            // The first read creates and caches a ServerInfoTransaction, so every later call on
            // this instance shares it; a value assigned through the setter is used instead.
            get => _serverInfoTransaction ?? (_serverInfoTransaction = new ServerInfoTransaction());
            set => _serverInfoTransaction = value;
        }

        public IEndpointsTransaction Endpoints
        {
            // The endpoint wrapper is lazily created and cached the same way as
            // ServerInfoTransaction.
            get => _endpoints ?? (_endpoints = new EndpointsTransaction());
            set => _endpoints = value;
        }

        /// <summary>
        /// Returns the caller's DTO, changed in one of three ways: the endpoint's license with
        /// Status 1 on HTTP 200; Status 0 with the endpoint's exception, message and code
        /// otherwise; or Status 0 with "Server Information not found" when no server matches.
        /// </summary>
        public LicenseDto SetLicenseKey(LicenseDto licenseDto)
        {
            // GroupKey takes precedence over ServerId. For example, a null GroupKey with ServerId
            // 7 looks the server up by the text "7".
            var serverDto = ServerInfoTransaction.GetServerInformation(licenseDto.GroupKey ?? licenseDto.ServerId.ToString(), true);
            if (serverDto != null)
            {
                // A fresh guid is generated only when the caller supplied none, so GetLicenseGuid
                // never receives an empty value.
                if (string.IsNullOrEmpty(licenseDto.Guid))
                {
                    licenseDto.Guid = Guid.NewGuid().ToString();
                }
                // The flag is passed by ref so GetLicenseGuid can change it on serverDto; that
                // change reaches storage only in the success branch, where serverDto is saved.
                licenseDto.Guid = GetLicenseGuid(licenseDto.Guid, serverDto.IPAddress, ref serverDto.IsLicensedGuidChanged);
                licenseDto.hashGid = serverDto.ApiKey;
                var license = Endpoints.LicenseEndpoint.GenerateLicenseKey(licenseDto);
                if (license.StatusCode == 200)
                {
                    // On 200 the endpoint's license object replaces the caller's DTO entirely, so
                    // Guid and hashGid set above survive only if the endpoint returns them.
                    licenseDto = license.License;
                    // A null IsClickAndInstallAppsEnabled counts as false.
                    serverDto.IsClickAndInstallLicense = licenseDto.IsClickAndInstallAppsEnabled != null &&
                                                         (bool)licenseDto.IsClickAndInstallAppsEnabled;
                    ServerInfoTransaction.SaveServerInformation(serverDto, false);
                    licenseDto.Message = "License key generated";
                    licenseDto.HardwareId = serverDto.HardwareId;
                    licenseDto.Status = 1;
                }
                else
                {
                    licenseDto.Status = 0;
                    licenseDto.Exception = license.Exception;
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

        /// <summary>
        /// Activates the server's license and, on HTTP 200, stores the blocked state, key,
        /// features, expiry and fingerprint data. On a fingerprint mismatch it clears the server
        /// guid and retries recursively. A server that cannot be found gets a new DTO with "Server
        /// Information not found" instead of the caller's.
        /// </summary>
        public LicenseDto ActivateLicenseKey(LicenseDto licenseDto)
        {
            var licDto = new LicenseDto();
            var serverInfo = ServerInfoTransaction.GetServerInformation(licenseDto.GroupKey ?? licenseDto.ServerId.ToString(), true);
            if (serverInfo != null)
            {
                if (string.IsNullOrEmpty(licenseDto.Guid))
                {
                    licenseDto.Guid = Guid.NewGuid().ToString();
                }
                licenseDto.Guid = GetLicenseGuid(licenseDto.Guid, serverInfo.IPAddress, ref serverInfo.IsLicensedGuidChanged);
                // The request carries the stored server guid, group guid, password and
                // click-and-install flag, and is marked as a server license.
                licenseDto.ServerGuid = serverInfo.ServerGuid;
                licenseDto.GroupGuid = serverInfo.GroupGuid;
                licenseDto.IsClickAndInstallAppsEnabled = serverInfo.IsClickAndInstallLicense;
                licenseDto.Password = serverInfo.ServerPassword;
                licenseDto.serverLicense = true;
                var license = Endpoints.LicenseEndpoint.ActivateLicense(licenseDto);

                if (license.StatusCode == 200)
                {
                    // HardwareId is overwritten with fixed text plus the IP address, and this
                    // value is persisted by the save at the end of this branch.
                    serverInfo.HardwareId = "Licensing error-" + serverInfo.IPAddress;
                    var licenseKey = license.Key;
                    var serverSyncData = new ServerSyncDataDto
                    {
                        ServerId = serverInfo.Id,
                        LicenseKey = licenseKey,
                        LicensedFeatures = JsonConvert.SerializeObject(license.Features),
                        LastModifiedDate = DateTime.UtcNow,
                        ExpirationDate = license.ExpireDate,
                        IsDisabled = (license.IsBlocked == 0),
                        StatusCode = license.StatusCode,
                        Message = license.Message
                    };
                    // The three record updates run inside ApiExtensions.Execute; its ApiResult is
                    // examined only to fill serverSyncData.
                    ApiResult syncResult = ApiExtensions.Execute(() =>
                    {
                        // An IsBlocked value of 1 means blocked; any other value is stored as not
                        // blocked.
                        ServerInfoTransaction.UpdateLicenseStatus(serverInfo.Id, (license.IsBlocked == 1));
                        ServerInfoTransaction.UpdateLicenseKey(serverInfo.Id, licenseKey);
                        ServerInfoTransaction.UpdateLicenseFeatures(serverInfo.Id, license.Features);
                    });

                    // A failed update is recorded only on serverSyncData, so licenseDto still
                    // reports the endpoint's 200 and message.
                    if ((!syncResult.Success))
                    {
                        serverSyncData.StatusCode = 0;
                        serverSyncData.Message = syncResult.Message;
                    }
                    licenseDto.ExpirationDate = license.ExpireDate;
                    licenseDto.StatusCode = license.StatusCode;
                    licenseDto.Message = license.Message;
                    licenseDto.Features = license.Features;

                    // The endpoint's fingerprint and match percentage are kept on the server
                    // record together with the rewritten HardwareId.
                    serverInfo.FingerPrintData = license.FingerPrint;
                    serverInfo.FingerPrintMatchedPercentage = license.TotalMatch;

                    ServerInfoTransaction.SaveServerInformation(serverInfo, false);
                }
                else
                {
                    licenseDto.StatusCode = license.StatusCode;
                    licenseDto.Message = license.Message;
                    // Each pass clears ServerGuid, saves the record and calls ActivateLicenseKey
                    // again with the same DTO; that call reloads the server and sends the now
                    // empty guid. The loop ends when the retry returns another code, or it breaks
                    // with code 0 and "Invalid server" when the save yields no record or an Id of
                    // 0.
                    while (licenseDto.StatusCode == (int)HttpCodes.FingerPrintNotMatched)
                    {
                        serverInfo.ServerGuid = string.Empty;
                        var update = ServerInfoTransaction.SaveServerInformation(serverInfo, false);
                        if (update != null && update.Id > 0)
                        {
                            licenseDto = ActivateLicenseKey(licenseDto);
                        }
                        else
                        {
                            licenseDto.StatusCode = 0;
                            licenseDto.Message = "Invalid server";
                            break;
                        }
                    }
                }
            }
            else
            {
                licDto.Message = "Server Information not found";
                licDto.Status = 0;
                return licDto;
            }
            return licenseDto;
        }

        /// <summary>
        /// Deactivates the license of the server found by serverGuid and deletes that server
        /// record, then removes its workflow website when the endpoint answered Success or
        /// NotFound. It returns the endpoint's code and message; code 0 with the sync message if
        /// deleting the record fails; or code 0 with "Invalid server" when no server matches.
        /// </summary>
        public StatusDto DeActivateLicenseKey(string serverGuid, string serverIP)
        {
            var serverDto = ServerInfoTransaction.GetServerInformation(serverGuid);
            if (serverDto != null)
            {
                var guid = GetLicenseGuid(serverDto.LicenseGuid, serverDto.IPAddress,
                    ref serverDto.IsLicensedGuidChanged);
                LicenseDto licenseDto = new LicenseDto();
                // The instance created on the previous line is replaced by the endpoint's result.
                licenseDto = Endpoints.LicenseEndpoint.DeactivateLicense(new LicenseDto()
                {
                    Guid = guid,
                    GroupGuid = serverDto.GroupGuid,
                    Password = serverDto.ServerPassword,
                    IsClickAndInstallAppsEnabled = serverDto.IsClickAndInstallLicense,
                    ServerGuid = serverDto.ServerGuid, 
                });
                var status = new StatusDto();
                // The server record is deleted whatever the endpoint answered, so deactivation
                // removes the local record even when the remote call failed.
                var syncResult = ApiExtensions.Execute(() =>
                {
                    status = ServerInfoTransaction.DeleteServer(serverDto.Id);

                });
                if (syncResult.Success)
                {
                    bool isConfigWebsiteExists = false;
                    // Website cleanup runs for Success and also for NotFound, so a license the
                    // endpoint no longer knows still leads to removal.
                    if (licenseDto != null && licenseDto.StatusCode == (int)HttpCodes.Success || licenseDto.StatusCode == (int)HttpCodes.NotFound)
                    {
                        string ip = WebHelper.GetWorkStationIp();
                        // When the caller's IP is this workstation's IP, the workflow website is
                        // deleted locally by id, and the config website by name only if it exists.
                        if (!string.IsNullOrEmpty(ip) && ip == serverIP)
                        {
                            WebHelper.DeleteWebsite(serverDto.WorkflowWebSiteId);
                            isConfigWebsiteExists = WebHelper.IsWebsiteAlreadyExists(WebConfigurations.Default.ConfigWebsiteName);
                            if (isConfigWebsiteExists)
                            {
                                WebHelper.DeleteWebsite(WebConfigurations.Default.ConfigWebsiteName);
                            }
                        }
                        else
                        {
                            // The anonymous type is reassigned with an identical shape; id stays 2
                            // unless the server lists a website with Id 2, in which case it
                            // becomes 1.
                            var type = new
                            {
                                id = 2
                            };

                            if (serverDto.WebSites.Exists(s => s.Id == 2))
                            {
                                type = new
                                {
                                    id = 1
                                };
                            }

                            // With id 1 and WorkflowWebSiteId 5 the path ends in
                            // "deletewebforms-website/5/1"; with id 2 it ends in
                            // "delete-website/5/2".
                            var deleteApi = $"http://{serverDto.IPAddress}/workflow/api/v1.0/process/delete{(type.id == 1 ? "webforms" : "")}-website/{serverDto.WorkflowWebSiteId}/{type.id}";
                            try
                            {
                                var request =
                                    System.Net.WebRequest.Create(deleteApi) as System.Net.HttpWebRequest;
                                // The response is disposed unread, and every failure of the remote
                                // delete is swallowed, so it never changes the returned status.
                                request.Method = "Delete";
                                request.KeepAlive = false;
                                using (System.Net.WebResponse resp = request.GetResponse()) { }
                            }
                            catch (Exception)
                            {
                                // ignored
                            }
                        }
                    }
                    // The endpoint's integer code is cast directly to HttpStatusCode.
                    return new StatusDto { StatusCode = (HttpStatusCode)licenseDto.StatusCode, Message = licenseDto.Message };
                }
                else
                {
                    return new StatusDto { StatusCode = 0, Message = syncResult.Message };
                }
            }
            else
            {
                return new StatusDto { StatusCode = 0, Message = "Invalid server" };
            }
        }

        private LicenseDto GetLicenseStatus(string licenseGuid)
        {
            return Endpoints.LicenseEndpoint.GetLicenseStatus(licenseGuid);
        }

        /// <summary>
        /// Fetches the license status for the server's LicenseGuid and resets IsLicensedGuidChanged
        /// on the stored Server with the same GroupGuid. StatusCode is set to 0 when the guid from
        /// GetLicenseGuid differs from the endpoint's Guid. A null server yields an empty DTO with
        /// StatusCode 0.
        /// </summary>
        public LicenseDto GetLicenseDetail(ServerDto severInfo)
        {
            var licenseDto = severInfo == null ? new LicenseDto() : GetLicenseStatus(severInfo.LicenseGuid);

            if (severInfo != null)
            {
                // The guid is derived from the passed DTO before the stored flag is reset, so the
                // reset does not influence this comparison value.
                var newLicenseKeyGuid = GetLicenseGuid(severInfo.LicenseGuid, severInfo.IPAddress,
                    ref severInfo.IsLicensedGuidChanged);

                var syncResult = ApiExtensions.Execute(() =>
                {
                    // Only the first Server row with that GroupGuid is reset, and the outcome of
                    // Execute does not affect the returned DTO.
                    var server = DbContext.Repository<Server>().FirstOrDefault(s => s.GroupGuid == severInfo.GroupGuid);
                    if (server != null)
                    {
                        {
                            server.IsLicensedGuidChanged = false;
                            DbContext.Repository<Server>().Update(server);
                            DbContext.SaveChanges();
                        }
                    }
                });

                if (newLicenseKeyGuid != licenseDto.Guid)
                {
                    if (licenseDto != null)
                        licenseDto.StatusCode = 0;
                }
            }
            else
            {
                if (licenseDto != null)
                    licenseDto.StatusCode = 0;
            }

            return licenseDto;
        }

        /// <summary>
        /// Asks the endpoint for the server's license status, maps the code onto the result, and
        /// updates IsActive and ServerMessage before saving the server. A missing server returns
        /// code 0 and "Server not found" without saving anything.
        /// </summary>
        public StatusDto CheckServerLisenceStatus(CheckLicenseDto checkLicenseDto)
        {
            StatusDto statusDto = new StatusDto();
            var serverInfo = ServerInfoTransaction.GetServerInformationByGroupGuid(checkLicenseDto.ServerGroupGuid);
            if (serverInfo != null)
            {
                var newLicenseKeyGuid = GetLicenseGuid(serverInfo.LicenseGuid, serverInfo.IPAddress,
                    ref serverInfo.IsLicensedGuidChanged);
                var license = Endpoints.LicenseEndpoint.CheckServerLicenseStatus(serverInfo.ServerGuid, newLicenseKeyGuid);
                if (license != null)
                {
                    // 400 and 404 mark the server inactive. Codes outside these four leave
                    // StatusCode at its default of 0 and IsActive unchanged, which is also the
                    // result when license is null.
                    switch (license.StatusCode)
                    {
                        case 200:
                            statusDto.StatusCode = (HttpStatusCode)200;
                            break;
                        case 400:
                            statusDto.StatusCode = (HttpStatusCode)400;
                            serverInfo.IsActive = false;
                            break;
                        case 404:
                            statusDto.StatusCode = (HttpStatusCode)404;
                            serverInfo.IsActive = false;
                            break;
                        case 405:
                            statusDto.StatusCode = (HttpStatusCode)405;
                            break;
                    }
                }
                statusDto.Message = license?.Message;
                
                statusDto.Guid = serverInfo.ServerGuid;
                if (checkLicenseDto.ServerStatus != null)
                {
                    // ServerStatus is formatted to text and parsed back, so it must render as an
                    // integer such as 200.
                    int serverStatus = int.Parse($"{checkLicenseDto.ServerStatus}");
                    // Suppose the caller reports 200 but the endpoint returned 404 with an empty
                    // FingerPrintStatus and Message "x"; the stored message becomes "x". When the
                    // two codes agree, the caller's own message is kept.
                    if (serverStatus != (int)statusDto.StatusCode)
                    {
                        serverInfo.ServerMessage = license != null && license.FingerPrintStatus != "" ? license.FingerPrintStatus : license != null && license.Message != null ? license.Message : statusDto.Message;
                    }
                    else
                    {
                        serverInfo.ServerMessage = checkLicenseDto.ServerMessage;
                    }
                }
                else
                {
                    serverInfo.ServerMessage = statusDto.Message;
                }
                ServerInfoTransaction.SaveServerInformation(serverInfo);
            }
            else
            {
                statusDto.StatusCode = 0;
                statusDto.Message = "Server not found";
            }

            return statusDto;
        }


        /// <summary>
        /// When the guid differs from the stored one, it is stored and IsLicensedGuidChanged is set
        /// and saved. Otherwise the flag is cleared directly on the first Server row whose Ip
        /// matches, and the loaded DTO is not saved.
        /// </summary>
        private void SaveServerLicenseGuid(string guid, string serverIp, List<int> serverIds)
        {
            var serverInfo = ServerInfoTransaction.GetServerInformation(serverIp);
            if (serverInfo != null)
            {
                if (guid != serverInfo.LicenseGuid)
                {
                    serverInfo.LicenseGuid = guid;
                    serverInfo.IsLicensedGuidChanged = true;
                    ServerInfoTransaction.SaveServerInformation(serverInfo, false);
                }
                else
                {
                    serverInfo.IsLicensedGuidChanged = false;
                    var syncResult = ApiExtensions.Execute(() =>
                    {
                        var server = DbContext.Repository<Server>().FirstOrDefault(s => s.Ip == serverIp);
                        if (server != null)
                        {
                            {
                                server.IsLicensedGuidChanged = false;
                                DbContext.Repository<Server>().Update(server);
                                DbContext.SaveChanges();
                            }
                        }
                    });

                }
            }
        }

        /// <summary>
        /// Upgrades the server's license only when its license was created no more than 30 days
        /// ago. An empty serverGuid returns NotFound, an unknown IP returns 0 with "Server not
        /// found", and an older or undated license returns InvalidPage with "Invalid server".
        /// </summary>
        public StatusDto UpgradeLicense(string serverIp, string serverGuid)
        {
            var statusDto = new StatusDto();
            // Every upgrade request is sent with type 1.
            int type = 1;
            bool allowUpgrade = false;
            if (string.IsNullOrEmpty(serverGuid))
            {
                statusDto.Message = "Server details not found";
                statusDto.StatusCode = (HttpStatusCode)HttpCodes.NotFound;
                return statusDto;
            }
            var serverInfo = ServerInfoTransaction.GetServerInformation(serverIp);

            if (serverInfo != null)
            {
                var newLicenseKeyGuid = GetLicenseGuid(serverInfo.LicenseGuid, serverIp,
                    ref serverInfo.IsLicensedGuidChanged);
                var createdDate = this.GetLicenseCreatedDate(newLicenseKeyGuid, false);
                // Days truncates, so a license created 30 days and 23 hours ago gives 30 and is
                // allowed, while 31 days is refused. A missing created date gives 0 here but is
                // refused by the null check.
                int day = createdDate.HasValue ? DateTime.UtcNow.Subtract(createdDate.Value).Days : 0;
                if (createdDate != null && day <= 30)
                {
                    allowUpgrade = true;
                }
                if (allowUpgrade)
                {
                    var license = Endpoints.LicenseEndpoint.UpgradeLicense(new LicenseDto
                    {
                        ServerGuid = serverInfo.ServerGuid,
                        GroupGuid = serverInfo.GroupGuid,
                        Guid = newLicenseKeyGuid,
                        Type = type,
                        Password = serverInfo.ServerPassword,
                        IsClickAndInstallAppsEnabled = serverInfo.IsClickAndInstallLicense
                    });

                    if (license != null)
                    {
                        // Both 200 and 400 store the guid the endpoint returned; 404 and 405 store
                        // nothing. A null result gives code 0 and a null message.
                        switch (license.StatusCode)
                        {
                            case 200:
                                statusDto.StatusCode = (HttpStatusCode)200;
                                this.SaveServerLicenseGuid(license.Guid, serverIp, null);
                                break;
                            case 400:
                                statusDto.StatusCode = (HttpStatusCode)400;
                                this.SaveServerLicenseGuid(license.Guid, serverIp, null);
                                break;
                            case 404:
                                statusDto.StatusCode = (HttpStatusCode)404;
                                break;
                            case 405:
                                statusDto.StatusCode = (HttpStatusCode)405;
                                break;
                        }
                    }
                    else
                    {
                        statusDto.StatusCode = 0;
                    }
                    statusDto.Message = license?.Message;
                }
                else
                {
                    statusDto.Message = "Invalid server";
                    statusDto.StatusCode = (HttpStatusCode)HttpCodes.InvalidPage;
                }
            }
            else
            {
                statusDto.StatusCode = 0;
                statusDto.Message = "Server not found";
            }
            return statusDto;
        }

        #region Click & Install Apps Feature

        public ClickAppStatusDto GetClickAndInstallAppsStatus()
        {
            // The server returned by the parameterless lookup is passed straight to the endpoint,
            // which decides the status.
            var serverInfo = ServerInfoTransaction.GetServerInformation();
            return Endpoints.LicenseEndpoint.GetClickAndInstallAppsStatus(serverInfo);
        }

        /// <summary>
        /// Blocking sets LicenseStatus true and turns off click-and-install, and unblocking
        /// reverses both. A missing server still returns Success, and any exception returns
        /// NotFound with the exception message.
        /// </summary>
        public StatusDto UpdateLicenseStatus(int serverId, bool isBlocked)
        {
            try
            {
                // The using block disposes the object that DbContext returned on entry once the
                // update completes.
                using (var unitOfWork = DbContext)
                {
                    var server = DbContext.Repository<Server>().FirstOrDefault(s => s.Id == serverId);
                    if (server != null)
                    {
                        server.LicenseStatus = isBlocked;
                        server.IsClickAndInstallLicense = !isBlocked;
                        DbContext.Repository<Server>().Update(server);
                        DbContext.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                return new StatusDto { StatusCode = (HttpStatusCode)HttpCodes.NotFound, Message = ex.Message };
            }
            return new StatusDto { StatusCode = (HttpStatusCode)HttpCodes.Success };
        }

        #endregion

        /// <summary>
        /// When a server group changes, this flags IsLicensedGuidChanged on servers of the new
        /// group that are not in serverIds, and on every server of the previous group. Nothing
        /// changes when the previous guid is empty, when it equals the new one, or when the new
        /// group has no servers. It always returns true, whatever Execute reports.
        /// </summary>
        public bool UpdateGroupLicenseGuid(List<int> serverIds, string groupGuidId, string preGroupGuidId)
        {
            var syncResult = ApiExtensions.Execute(() =>
            {
                var groupServers = DbContext.Repository<Server>().Where(s => s.GroupId == groupGuidId).ToList();
                if (groupServers.Any() && !string.IsNullOrEmpty(preGroupGuidId) && groupGuidId != preGroupGuidId)
                {
                    // serverIds must be non-null whenever the group actually changes, because it
                    // is searched here.
                    var newServers = groupServers.Where(s => !serverIds.Contains(s.Id)).ToList();
                    if (newServers.Any())
                    {
                        newServers.ForEach(s =>
                        {
                            s.IsLicensedGuidChanged = true;
                            DbContext.Repository<Server>().Update(s);
                            // Each flagged server is saved individually, so servers saved before a
                            // failure keep their change.
                            DbContext.SaveChanges();
                        });
                    }

                    var oldServers = DbContext.Repository<Server>().Where(s => s.GroupId == preGroupGuidId).ToList();
                    if (oldServers.Any())
                    {
                        oldServers.ForEach(s =>
                        {
                            s.IsLicensedGuidChanged = true;
                            DbContext.Repository<Server>().Update(s);
                            DbContext.SaveChanges();
                        });
                    }

                }
            });

            return true;
        }

        /// <summary>The licence SKUs the Office 365 organizations' tenants list on the stand-in.</summary>
        public Models.Organization.O365LicensesSyncDto FetchAndSyncLicensesFromOffice365(List<Plan> plans) =>
            new Models.Organization.O365LicensesSyncDto { Skus = GetLicenseDetails(0).Select(x => x.Id).ToList() };

        /// <summary>The SKUs fetched that no subscription of the panel records yet are reported.</summary>
        public StatusDto UpdateLicensesFromOffice365(Models.Organization.O365LicensesSyncDto licenses)
        {
            // The known SKUs are the distinct ProductId values of stored Office 365 subscriptions.
            // For example, 5 fetched SKUs of which 2 are unknown give "5 licence SKU(s), 2 not
            // subscribed".
            var known = GetSkuMappings(0).Select(x => x.SkuId).ToList();
            // The result always reports Success, and licenses.Skus must be non-null.
            return new StatusDto { Status = "Success", Success = true, Message = licenses.Skus.Count + " licence SKU(s), " + licenses.Skus.Count(x => !known.Contains(x)) + " not subscribed" };
        }

        /// <summary>The SKUs (products) the panel's Office 365 subscriptions record.</summary>
        public List<Models.Organization.O365SkuDto> GetSkuMappings(int resourceTypeId) =>
            new UnitOfWork().Repository<O365Subscription>().Select(x => x.ProductId).Distinct().ToList().Select(x => new Models.Organization.O365SkuDto { Id = x, SkuId = x }).ToList();

        /// <summary>The licences the tenants of the Office 365 organizations list.</summary>
        public List<Models.Organization.O365SkuDto> GetLicenseDetails(int resourceTypeId) =>
            new UnitOfWork().Repository<Organization>().Where(x => x.OrganizationType == OrganizationTransaction.Office365).ToList()
                .SelectMany(org => Office365Tenant.List(Endpoints, org, BRARENEX.Common.Provisioning.Dtos.Office365.Office365Kinds.License)).Select(x => x.Name).Distinct()
                .Select(x => new Models.Organization.O365SkuDto { Id = x, SkuId = x }).ToList();
    }
}
