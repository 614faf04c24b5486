/*
 * Runs the Click third-party app's update workflow for a user: it reports whether an update is
 * available, records installed versions per user in UserAppConfiguration rows, starts an install
 * from cached update info, and checks the license serial against the activation service. The
 * public methods catch every exception and turn it into a failed ThirdPartyAppConfigDto or false,
 * while the private helpers throw and leave handling to their callers. Whenever
 * CheckClickAppUpdate adds a row after the first, it first deactivates the user's active rows, so
 * the new row becomes the newest one read on the next call. Instance state such as IsSilentMode,
 * InstallationStarted, _productVersion and _ip is read and set across these methods, so calls on
 * one instance affect each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.ClickAppService;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.ThirdPartyAppConfig;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    [ValidateRights]
    public partial class ThirdPartyAppTransaction : ServicesBaseTransaction, IThirdPartyAppTransaction
    {
        #region  Properties
        public IEndpointsTransaction Endpoints { get; set; }
        #endregion
        #region  Click App
        /// <summary>
        /// Only validates the user id and then returns a fixed Status 1 response for the Click app
        /// type; no version comparison happens here.
        /// </summary>
        public ThirdPartyAppConfigDto IsClickAppUpdateAvailable(int userId)
        {
            try
            {
                ThirdPartyAppConfigValidator.ValidateIsUpdateAvailableRequest(userId);
                
                return GetClickAppInvalidateResponse();
            }
            catch (Exception e)
            {

                // Any failure, including a validation failure, yields a FAILED_REQUEST response
                // with the formatted exception text and a FORCE update type, so callers get a DTO
                // rather than an exception.
                var errorMessage = FormatHelper.FormatException(e);
                return new ThirdPartyAppConfigDto
                {
                    Info = new List<string>
                    {
                        errorMessage
                    },
                    Status = (int)HttpStatus.FAILED_REQUEST,
                    UpdateDetails = new UpdateDetails()
                    {
                        UpdateType = Updatetype.FORCE
                    }

                };
            }
        }

        /// <summary>
        /// Compares the newest active stored version for the user with the installed Click version
        /// and records versions in UserAppConfiguration. Returns false on the first call for a
        /// user, when the stored version is empty, and on any exception.
        /// </summary>
        public bool CheckClickAppUpdate(int userId, bool isUpdated = false)
        {
            try
            {
                ThirdPartyAppConfigValidator.ValidateIsUpdateAvailableRequest(userId);

                bool isUpdate = false;

#pragma warning disable 219
                int totalCount = -1;
#pragma warning restore 219
                using (var scope = new UnitOfWork())
                {
                    // Only active, undeleted rows count, and ordering by Id descending makes the
                    // first element the most recently inserted row.
                    var UserAppConfigurationLog = scope.Repository<UserAppConfiguration>().Where(x => x.UserId == userId && x.Status && x.DeletionDate == null)
                        .OrderByDescending(x => x.Id).ToList();

                    totalCount = UserAppConfigurationLog.Count();

                    // On the first call for a user, a row holding the currently installed version
                    // is added so that later calls have something to compare against.
                    if (totalCount < 1)
                    {
                        var appconfigdto = new UserAppConfiguration   
                        {
                            IsUpdateCompleted = isUpdated,
                            UpdateDate = DateTimeHelper.SaUtcTimeNow(),
                            UserId = userId,
                            Version = ThirdPartyAppConfigHelper.GetClickAppInstalledVersion(),
                            Status = true,
                            CreationDate = DateTimeHelper.SaUtcTimeNow(),
                            LastChangedDate = DateTimeHelper.SaUtcTimeNow(),
                        };
                        scope.Repository<UserAppConfiguration>().AddOrUpdate(appconfigdto);
                        scope.SaveChanges(); // create version record for the first time with isupdated = false, instead of true
                        return false;
                    }
                    else
                    {
                        // Only the newest row's Version takes part in the comparison.
                        var clickAppDbInstalledVersion = UserAppConfigurationLog.FirstOrDefault().Version;
                        var version = ThirdPartyAppConfigHelper.GetClickAppInstalledVersion();
                        if (!string.IsNullOrEmpty(clickAppDbInstalledVersion))
                        {
                            // isUpdate is the negation of the helper's comparison of the stored
                            // version against the installed one. new Version throws on a malformed
                            // string such as "abc" or a bare "5", and the catch then makes the
                            // method return false.
                            isUpdate = !ThirdPartyAppConfigHelper.IsEqualOrGreaterThanVersion(new Version(clickAppDbInstalledVersion), new Version(
                                version));

                            //Check if the update is successfull
                            if (isUpdated && isUpdate) 
                            {
                                // Every active row is deactivated before the new row is inserted,
                                // so afterwards the inserted row is the only active one and the
                                // newest by Id.
                                foreach (var item in UserAppConfigurationLog)
                                {
                                    // Each row is fetched again by its id before it is changed
                                    // and saved.
                                    var record = scope.Repository<UserAppConfiguration>().FirstOrDefault(x => x.Id == item.Id);
                                    record.Status = false;
                                    record.LastChangedDate = DateTimeHelper.SaUtcTimeNow();
                                    record.IsUpdateCompleted = false;
                                    scope.Repository<UserAppConfiguration>().AddOrUpdate(record);
                                    // SaveChanges runs once per row, so a failure partway through
                                    // leaves the earlier rows deactivated and the new row is never
                                    // written.
                                    scope.SaveChanges();
                                }

                                // The completed row stores the installed version, so a later call
                                // compares the installed version against itself.
                                var appconfigdto = new UserAppConfiguration
                                {
                                    IsUpdateCompleted = true,
                                    UpdateDate = DateTimeHelper.SaUtcTimeNow(),
                                    UserId = userId,
                                    Version = version,
                                    Status = true,
                                    CreationDate = DateTimeHelper.SaUtcTimeNow(),
                                    LastChangedDate = DateTimeHelper.SaUtcTimeNow(),
                                };
                                scope.Repository<UserAppConfiguration>().AddOrUpdate(appconfigdto);
                                scope.SaveChanges();

                            }

                            // isUpdate is returned even when isUpdated is false, and in that case
                            // nothing is written.
                            return isUpdate;
                        }
                        else
                        {
                            // An empty stored version is replaced: all active rows are deactivated
                            // and a row with the installed version and IsUpdateCompleted false is
                            // added.
                            foreach (var item in UserAppConfigurationLog)
                            {
                                var record = scope.Repository<UserAppConfiguration>().FirstOrDefault(x => x.Id == item.Id);
                                record.Status = false;
                                record.LastChangedDate = DateTimeHelper.SaUtcTimeNow();
                                record.IsUpdateCompleted = false;
                                scope.Repository<UserAppConfiguration>().AddOrUpdate(record);
                                scope.SaveChanges();
                            }

                            var appconfigdto = new UserAppConfiguration
                            {
                                IsUpdateCompleted = false,
                                UpdateDate = DateTimeHelper.SaUtcTimeNow(),
                                UserId = userId,
                                Version = version,
                                Status = true,
                                CreationDate = DateTimeHelper.SaUtcTimeNow(),
                                LastChangedDate = DateTimeHelper.SaUtcTimeNow(),
                            };
                            scope.Repository<UserAppConfiguration>().AddOrUpdate(appconfigdto);
                            scope.SaveChanges();
                        }
                    }
                }
                // Reached only from the empty-version branch, where isUpdate is still false.
                return isUpdate;
            }
            catch (Exception e)
            {
                // A failure is reported as no update.
                return false;
            }
        }

        public ThirdPartyAppConfigDto UpdateClickApp(string installPath, bool isFirstInstallation = false)
        {
            try
            {
#pragma warning disable 219
                var result = 0;
#pragma warning restore 219
                UpdateInfo info = null;
                // A null or empty path returns the no-update response without touching the cache.
                if (!string.IsNullOrEmpty(installPath))
                {
                    // Runs before the cache lookup, so it happens even when no update info is
                    // cached.
                    CheckIsProgramOpened(isFirstInstallation);
                    // The update info must already be cached under
                    // HttpCacheKey.ClickAppUpdateInfo; without it the invalid response is
                    // returned.
                    if (ApiHelper.TryGetCachedEntity(HttpCacheKey.ClickAppUpdateInfo, out info))
                    {
                        // Silent mode is taken from the cached info before any install check runs.
                        IsSilentMode = info.IsSelentMode;
                        // An install is tried only when no product version is known or the cached
                        // version is strictly newer; an equal or older version gets the
                        // invalid-new response.
                        if (_productVersion == null ||
                           (_productVersion != null && info.ProductVersion > _productVersion))
                        {
                            result = CheckIsAnyInstallTaskAlreadyRunning();
                            // The result code is matched in order and the first match wins, so -2
                            // gives the wrong-email response; any code not listed falls through to
                            // the invalid-old response.
                            return result == 0 ? GetClickAppOldVersionStartedResponse() :
                              result == 1 ? GetClickAppOldVersionInstalledResponse() :
                                result == (int)HttpStatus.FAILED_REQUEST ? GetClickAppFailedResponse() :
                                result == (int)HttpStatus.VALLIDATION_ERROR ? GetClickAppTimeOutResponse() :
                                result == -1 ? GetClickAppIllegalOperationResponse() :
                                result == -2 ? GetClickAppWrongEmailResponse() :
                                result == -3 ? GetClickAppWrongPasswordsResponse() :
                                result == -4 ? GetClickAppInvalidOrExpiredSerialResponse() :
                                GetInvalidOldResponse();
                        }

                        return GetInvalidNewResponse();
                    }

                    return GetInvalidResponse();
                }

                return GetNoUpdateResponse();
            }
            catch (Exception e)
            {

                // Same failure response as IsClickAppUpdateAvailable, so callers never see the
                // exception.
                var errorMessage = FormatHelper.FormatException(e);
                return new ThirdPartyAppConfigDto
                {
                    Info = new List<string>
                    {
                        errorMessage
                    },
                    Status = (int)HttpStatus.FAILED_REQUEST,
                    UpdateDetails = new UpdateDetails()
                    {
                        UpdateType = Updatetype.FORCE
                    }

                };
            }
        }

        #region update info dto
        private ThirdPartyAppConfigDto GetClickAppInvalidateResponse()
        {
            return new ThirdPartyAppConfigDto
            {
                Status = 1,
                ThirdPartyAppType = ThirdPartyAppType.CLICK,

            };
        }
        #endregion

        #region start & end process
        /// <summary>
        /// Looks up the activation SOAP client for the current _ip and IsCloudUpdate setting and
        /// returns null when the helper reports a non-zero status.
        /// </summary>
        private ClickAppService.ActivationSoapClient GetClickAppService()
        {
            try
            {
                var task = LogByAsync($"Get Click App ServicePath", "Start");

                // Set before the lookup, so the flag stays true even when null is returned or the
                // helper throws.
                InstallationStarted = true;
                var response = ThirdPartyAppConfigHelper.GetClickAppService(_ip, IsCloudUpdate);
                // This early return skips waiting on the start log task.
                if (response.Status != 0)
                    return null;


                Task.WaitAll(task);
                return response.ActivationService;
            }
            finally
            {
                // The end entry is logged on every exit, including exceptions, and is not awaited.
                LogByAsync($"Get Click App ServicePath", "End");
            }
        }

        #endregion

        /// <summary>
        /// Returns 0 only when the serial is confirmed valid, unexpired and active; every other
        /// outcome throws with a message naming the reason. serial is what the service checks, and
        /// key is what the local activation code must equal.
        /// </summary>
        private short IsLicenseSerialExpired(string serial, string key, bool needsCheckLocalSerialKey = true, bool isForcedUpdate = true)
        {
            try
            {
                var task = LogByAsync($"Check Is License Serial Expired", "Start");

                var serviceResponse = ClickAppService.CheckIsSerialKeyExpiredOrInvalid(serial);
                if (serviceResponse != null && serviceResponse.IsSuccess)
                {
                    CheckIsCloudUpdateFlag();
                    // Configuration is logged only for non-forced updates.
                    if (!isForcedUpdate)
                        LogClickAppConfiguration();

                    // The local record is updated before the expiry, validity and activity checks
                    // below, so an expired serial is still saved with SerialIdExpired status and
                    // its new expiry date before the method throws.
                    if (needsCheckLocalSerialKey)
                    {
                        var localSerial = ClickAppService.GetActivationSerial();
                        // A missing local record, or one whose ActivationCode differs from key,
                        // fails with CLICK_AC_KEY_NOT_MATCH_SERIAL.
                        if (localSerial == null || localSerial.ActivationCode != key)
                        {
                            throw new Exception(ExceptionMessages.CLICK_AC_KEY_NOT_MATCH_SERIAL);
                        }

                        var countryCode = ClickAppService.GetClientsCountryCode();
                        localSerial.Status = serviceResponse.IsExpired ? SerialStatus.SerialIdExpired : SerialStatus.Valided;
                        localSerial.ExpiryDate = serviceResponse.ExpirationDate;
                        // An empty country code leaves the stored one unchanged.
                        if (!string.IsNullOrEmpty(countryCode))
                        {
                            localSerial.CountryCode = countryCode;
                        }

                        ClickAppService.UpdateActivationSerial(localSerial);
                    }

                    // The checks run in this order, so an expired serial reports expiry even if it
                    // is also invalid or inactive.
                    if (serviceResponse.IsExpired)
                    {
                        throw new Exception($"Your license serial is expired . Please contact Support.");
                    }

                    if (!serviceResponse.IsSerialValid)
                    {
                        throw new Exception($"Your license serial is invalid . Please contact Support.");
                    }

                    if (!serviceResponse.IsActive)
                    {
                        throw new Exception($"Your license is deactivated . Please contact Support.");
                    }
                }
                else
                {
                    // A missing response is logged as an undefined update and then ends in the
                    // server-error exception below.
                    if (serviceResponse == null)
                        ClickAppService.CreateUndefinedUpdateLog();

                    // The match on the service message is case-sensitive, and any other failure
                    // message also ends in the server-error exception.
                    if (serviceResponse != null && serviceResponse.ResponseMessage.Contains("instance does not exist"))
                    {
                        var localSerial = ClickAppService.GetActivationSerial();
                        if (localSerial == null)
                        {
                            var _clickAppService = ServiceLocator.ClickAppService;
                            if (_clickAppService.CheckInstallationExistence())
                            {
                                localSerial.Status = SerialStatus.NotValided;
                                localSerial.ExpiryDate = serviceResponse.ExpirationDate;
                                localSerial.ActivationCode = serial;
                                ClickAppService.UpdateActivationSerial(localSerial);
                            }
                            else
                            {
                                throw new Exception(ExceptionMessages.WRONG_SERIAL);
                            }
                        }
                        // A stored record that is not Valided is downgraded to NotValided and a
                        // Valided one is left as it is, but both paths still throw WRONG_SERIAL.
                        if (localSerial != null && localSerial.Status != SerialStatus.Valided)
                        {
                            localSerial.Status = SerialStatus.NotValided;
                            ClickAppService.UpdateActivationSerial(localSerial);
                        }
                        throw new Exception(ExceptionMessages.WRONG_SERIAL);
                    }
                    throw new Exception($"There is Server error, please try again.");
                }

                // The start log task is awaited only on the success path.
                Task.WaitAll(task);
                return 0;
            }
            finally
            {
                LogByAsync($"Check Is License Serial Expired", "End");
            }

        }
        #endregion


    }
}
