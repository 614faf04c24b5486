/*
 * Serves the pages and JSON endpoints for managing an organization's Skype users: listing them,
 * creating one user or a CSV batch, editing profile, policy, telephony, forwarding and PIN
 * settings, changing passwords, and keeping forward, delegate and ring-team members. Almost every
 * action is a thin adapter over the shared SkypeUsersServiceClient. It fills or adjusts a model,
 * makes one or two service calls, and returns a view or a JsonResult in which an ErrorCode or
 * status of 0 means success. Multi-step flows carry state between requests in TempData. The add
 * and bulk pages store organization data there for later requests such as Index. The delegate POST
 * actions store a marker and a message, then redirect to ManageDelegates or ManageRingTeam, which
 * read them back. The id recorded as the person making a change comes from GetLoggedInUser, either
 * directly or through LookupUserId on its UserIdentity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Model.Skype;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Setting;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.Skype;
using BRARENEX.Web.Models.User;
using BRARENEX.Web.Storage.Constants;
using Newtonsoft.Json;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// SkypeUser Controller
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class SkypeUsersController : BaseController
    {
        /// <summary>
        /// The service clients are created once per controller instance in the constructor and
        /// shared by every action; there is no injection point, so actions always call these
        /// concrete clients.
        /// </summary>
        private readonly SkypeUsersServiceClient skypeUsersServiceClient;
        /// <summary>
        /// Used here only to read the policy profiles that belong to a server role.
        /// </summary>
        private readonly SkypeServerServiceClient skypeServerServiceClient;
        private readonly PermissionsServiceClient permissionsServiceClient;

        #region Constructor

        public SkypeUsersController()
        {
            skypeUsersServiceClient = new SkypeUsersServiceClient();
            skypeServerServiceClient = new SkypeServerServiceClient();
            permissionsServiceClient = new PermissionsServiceClient();
        }
        #endregion

        #region Actions

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult UserDashboard(int skypeUserId)
        {
            SkypeUserDashboardModel model;

            // The dashboard model comes from the service by id; its view right is then overwritten
            // with the logged-in user's HasUserViewFeasibility, so the flag always reflects the
            // current user rather than anything the service returned.
            model = skypeUsersServiceClient.CheckFeasibiltyGetSkypeUserDashboard(skypeUserId);
            model.HasSkypeUserViewRight = GetLoggedInUser().HasUserViewFeasibility;

            return View("_UserDashboard", model);
        }

        [LayoutInjecter(Layouts.List)]
        public ActionResult Index(int organizationId, string organizationName)
        {
            SkypeUsersModel SkypeUsersModel = new SkypeUsersModel();
            SkypeUsersModel.OrganizationId = organizationId;
            // The organization name stored in TempData by AddSkypeUser or AddBulkSkypeUsers takes
            // priority; the query string value is used only when that entry is missing or is not a
            // string.
            SkypeUsersModel.Organization = TempData["organizationName"] as string == null ? organizationName : TempData["organizationName"] as string;
            // A missing organizationParentId entry gives 0, and a stored value that is not an int
            // fails the cast.
            SkypeUsersModel.OrganizationParentId = (int?)TempData["organizationParentId"] ?? 0;
            // Keep retains every TempData entry, including the ones just read, so later requests
            // in the same flow still see the organization name and parent id.
            TempData.Keep();

            return View("_Index", SkypeUsersModel);
        }

        public PartialViewResult ListSkypeUsers(SkypeUserSearchModel searchModel)
        {


            SkypeUsersModel SkypeUsersModel = new SkypeUsersModel();

            SkypeUsersModel.OrganizationId = searchModel.OrganizationId;
            // A posted UserId of 0 scopes the list to the logged-in user instead; any non-zero
            // value is passed through unchanged.
            searchModel.UserId = searchModel.UserId == 0 ? loggedInUser.UserId : searchModel.UserId;

            IEnumerable<SkypeUserModel> SkypeUserModelListResult = skypeUsersServiceClient.GetSkypeUsers(searchModel.OrganizationId, searchModel.UserId);
            // The whole service result is wrapped in a PagedList with the requested Page and
            // RowCount; no total is passed here, unlike in ListAllSkypeUser.
            SkypeUsersModel.PagedList = new PagedList<SkypeUserModel>(SkypeUserModelListResult.AsQueryable(), searchModel.Page, searchModel.RowCount);


            return PartialView("Partial/_ListSkypeUsers", SkypeUsersModel);
        }

        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetUserManager(int id, string formId)
        {
            // No service call is made; the id and form id from the caller are echoed into the
            // browse popup's model.
            UserMailboxUserManagerViewModel viewModel = new UserMailboxUserManagerViewModel
            {
                Id = id,
                FormId = formId
            };

            return View("_UserManager", viewModel);
        }

        [LayoutInjecter(Layouts.List)]
        public PartialViewResult ListAllSkypeUser(UserMailboxRecipientsModel userMailboxRecipientsModel)
        {
            var listSkypeUserModel = skypeUsersServiceClient.GetAllSkypeUsers(userMailboxRecipientsModel).ToList();
            // The pager total is read from the first row's UsersCount, not from the number of rows
            // returned, and an empty result gives 0. Example: 20 rows whose first UsersCount is
            // 240 give a pager sized for 240 users.
            var totalExchangeCount = listSkypeUserModel.Count > 0 ? listSkypeUserModel[0].UsersCount : 0;

            // Rows are mapped into the mailbox recipients shape so the shared recipients paging
            // model can carry them; the posted model is reused and returned with PagedListMailbox
            // filled in.
            var listResult = Mapper.Map<IEnumerable<SkypeUserModel>, IEnumerable<UserMailboxRecipientsModel>>(listSkypeUserModel);
            userMailboxRecipientsModel.PagedListMailbox = new PagedList<UserMailboxRecipientsModel>(listResult.AsQueryable(), userMailboxRecipientsModel.Page, userMailboxRecipientsModel.RowCount, totalExchangeCount);
            return PartialView("Partial/_ListAllSkypeUser", userMailboxRecipientsModel);
        }

        [LayoutInjecter(Layouts.Detail)]
        [ValidateRights("SkypeUser-AddSkypeUser", PermissionActions.Alert)]
        public ViewResult AddSkypeUser(int organizationId)
        {
            // Requires the SkypeUser-AddSkypeUser right. The add form is built from the
            // organization's Skype info and the telephony options list.
            AddSkypeUserModel model = new AddSkypeUserModel();

            var organizationInfo = skypeUsersServiceClient.GetSkypeInfo(organizationId);

            model.OrganizationId = organizationId;
            model.OrganizationType = organizationInfo.OrganizationType;

            // The organization name is parked in TempData so that a later Index request can show
            // it without receiving it in the query string.
            TempData["organizationName"] = organizationInfo.OrganizationName;

            var skypeTelephonySettings = skypeUsersServiceClient.GetTelephonyOptions();

            // Telephony types are mapped from TypeItemModel into AyncComboboxDataOptionModel items
            // so the form's dropdown can bind to them directly.
            model.TelephonyType = Mapper.Map<IEnumerable<TypeItemModel>, IEnumerable<AyncComboboxDataOptionModel>>
                (
                    skypeTelephonySettings
                );
            return View("_AddSkypeUser", model);
        }

        [HttpGet]
        public ActionResult GetSkypePolicyProfiles(int serverRoleId, int userId = 0)
        {
            var policyProfiles = skypeServerServiceClient.GetSkypePolicyProfiles(serverRoleId);

            // Set selected role if any
            policyProfiles.ForEach(
                policyProfile => {

                    // IsUserAssociated becomes true when any user attached to the profile has the
                    // given userId. With the default userId of 0, only a user entry with id 0 can
                    // match, so a request without a user normally gets every flag false.
                    policyProfile.IsUserAssociated = 
                        policyProfile.Users.Any(x => x.UserId == userId);

                    // Users is cleared only after the flag is computed, so the per-profile user
                    // lists are not serialized into the JSON; clearing it first would leave
                    // nothing to test.
                    policyProfile.Users = null;
                });
            // AllowGet is required because this is a GET action; MVC otherwise refuses to return
            // JSON for GET requests.
            return new JsonResult
            {
                Data = policyProfiles,
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        [HttpGet]
        public ActionResult GetSkypePolicyProfileDetails(int profileId)
        {
            // The service's formatted summary for the profile is returned wrapped in an object
            // under AsSummaryFormatted.
            return new JsonResult
            {
                Data = new { AsSummaryFormatted = skypeUsersServiceClient.GetSkypePolicyProfileDetails(profileId) },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        [HttpPost]
        public ActionResult AddSkypeUser(SkypeUserModel model)
        {
                // Server-controlled fields overwrite whatever was posted: the creator's name and
                // id come from the logged-in user, UserId is forced to 0 for a new record, and
                // AdminDescription is set to empty.
                var userDetails = GetLoggedInUser();
                model.AdminDescription = "";
                model.CreatedByName = userDetails.FirstName + " " + userDetails.LastName;
                model.CreatedBy = userDetails.UserId;
                model.UserId = 0;
                // With voicemail disabled, enterprise voice is forced off as well; with voicemail
                // enabled, the posted EnterpriseVoiceEnabled value is kept.
                if (model.EnableUserVoicemail == false)
                    model.EnterpriseVoiceEnabled = false;

                model.ThrottleAsServer = false;
                // Only a null password gets a generated one; an empty string is not null and is
                // passed on as it is.
                if (model.Password == null)
                    model.Password = GenerateRandomPassword();

                // Each policy selected on the form must come with a chosen profile id of its kind.
                // LoadProfile turns the entry's key into one of the SkypePolicyProfiledIds values.
                // When the matching Selected…Id string is null or empty, the add is abandoned and
                // the client gets a redirect instruction instead of an ErrorCode. Keys that map to
                // none of the listed cases fall to default and are not checked.
                foreach (var selectedProfile in model.SkypeUserPolicyList)
                {
                    int policyProfile = SkypePolicyProfiledIds.LoadProfile(selectedProfile.Key);

                    switch (policyProfile)
                    {
                        case SkypePolicyProfiledIds.ClientPolicy:
                            if (string.IsNullOrEmpty(model.SelectedClientPolicyProfileId))
                            {
                                // The redirect targets SkypeUserGeneralProfile with model.UserId,
                                // which is always 0 at this point because it was reset above.
                                return Json(new
                                {
                                    IsRedirect = true,
                                    RedirectUrl = Url.Action("SkypeUserGeneralProfile", new { skypeUserId = model.UserId })
                                }, JsonRequestBehavior.AllowGet);
                            }
                            break;
                        case SkypePolicyProfiledIds.DialPlanPolicy:
                            if (string.IsNullOrEmpty(model.SelectedDialPlanPolicyProfileId))
                            {
                                return Json(new
                                {
                                    IsRedirect = true,

                                    RedirectUrl = Url.Action("SkypeUserGeneralProfile", new { skypeUserId = model.UserId })
                                }, JsonRequestBehavior.AllowGet);
                            }
                            break;
                        case SkypePolicyProfiledIds.ExternalAccessPolicy:
                            if (string.IsNullOrEmpty(model.SelectedExternalAccessPolicyId))
                            {
                                return Json(new
                                {
                                    IsRedirect = true,
                                    RedirectUrl = Url.Action("SkypeUserGeneralProfile", new { skypeUserId = model.UserId })
                                }, JsonRequestBehavior.AllowGet);
                            }
                            break;
                        case SkypePolicyProfiledIds.LobbyPolicy:
                            if (string.IsNullOrEmpty(model.SelectedLobbyPolicyId))
                            {
                                return Json(new
                                {
                                    IsRedirect = true,
                                    RedirectUrl = Url.Action("SkypeUserGeneralProfile", new { skypeUserId = model.UserId })
                                }, JsonRequestBehavior.AllowGet);
                            }
                            break;
                        case SkypePolicyProfiledIds.ArchivingPolicy:
                            if (string.IsNullOrEmpty(model.SelectedArchivingPolicyId))
                            {
                                return Json(new
                                {
                                    IsRedirect = true,
                                    RedirectUrl = Url.Action("SkypeUserGeneralProfile", new { skypeUserId = model.UserId })
                                }, JsonRequestBehavior.AllowGet);
                            }
                            break;
                        case SkypePolicyProfiledIds.PinPolicy:
                            if (string.IsNullOrEmpty(model.SelectedPinPolicyId))
                            {
                                return Json(new
                                {
                                    IsRedirect = true,
                                    RedirectUrl = Url.Action("SkypeUserGeneralProfile", new { skypeUserId = model.UserId })
                                }, JsonRequestBehavior.AllowGet);
                            }
                            break;
                        case SkypePolicyProfiledIds.MobilityPolicy:
                            if (string.IsNullOrEmpty(model.SelectedMobilityPolicyId))
                            {
                                return Json(new
                                {
                                    IsRedirect = true,
                                    RedirectUrl = Url.Action("SkypeUserGeneralProfile", new { skypeUserId = model.UserId })
                                }, JsonRequestBehavior.AllowGet);
                            }
                            break;
                        default:
                            break;
                    }
                }

                // The service attempts the add only after every selected policy has a profile, and
                // its error code is returned unchanged for the client to interpret.
                var errorCode = skypeUsersServiceClient.AddSkypeUserFeasibility(model);
                return new JsonResult
                {
                    Data = new { ErrorCode = errorCode },
                    ContentType = "application/json",
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet
                };
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditSkypeUser(int skypeUserId)
        {
            EditSkypeUserModel model = new EditSkypeUserModel();
            SkypeUserModel skypeUser = skypeUsersServiceClient.GetSkypeUser(skypeUserId);

            // Making model params
            {
                // The identity and state fields are copied first because the Active Directory
                // check below runs on this partly filled model, and the error view receives that
                // same model.
                model.UserId = skypeUser.UserId;
                model.SkypeUserGeneralProfile.SkypeUserId = skypeUser.UserId;
                model.OrganizationId = skypeUser.OrganizationId;
                model.OrganizationType = skypeUser.OrganizationType;
                model.IsArchived = skypeUser.IsArchived;
                model.IsCleanedUp = skypeUser.IsCleanedUp;
                model.IsPendingDelete = skypeUser.IsPendingDelete;
                model.UserPathName = skypeUser.UserPathName;
                //hardcoded as the user has specifically asked to have user in server activated state as of now, this might change in future if there are enable/disable 
                model.IsUserInServer = true;
            }

            // The check must run before IsValidUser is read. When the user is not valid, none of
            // the profile fields below are copied, so _EditSkypeUserError sees only the identity
            // and state fields.
            this.CheckActiveDirectoryForSkypeUser<EditSkypeUserModel>(model);

            // Proceed only if the user is a valid AD user (not disabled/deleted etc)
            if (!this.IsValidUser)
                return View("_EditSkypeUserError", model);

            var userDetails = skypeUsersServiceClient.GetUserDetails(skypeUserId);


            // Profile fields are copied one by one from the service record into the general
            // profile sub-model. A property added to the profile must also be copied here, or the
            // edit form will show its default value.
            model.SkypeUserGeneralProfile.SipAddress = skypeUser.SipAddress;
            model.SkypeUserGeneralProfile.FirstName = skypeUser.FirstName;
            model.SkypeUserGeneralProfile.MiddleName = skypeUser.MiddleName;
            model.SkypeUserGeneralProfile.LastName = skypeUser.LastName;
            model.SkypeUserGeneralProfile.DisplayName = skypeUser.DisplayName;
            model.SkypeUserGeneralProfile.CountryId = skypeUser.CountryId;
            model.SkypeUserGeneralProfile.Address = skypeUser.Address;
            model.SkypeUserGeneralProfile.City = skypeUser.City;
            model.SkypeUserGeneralProfile.State = skypeUser.State;
            model.SkypeUserGeneralProfile.Zip = skypeUser.Zip;
            model.SkypeUserGeneralProfile.JobTitle = skypeUser.JobTitle;
            model.SkypeUserGeneralProfile.Company = skypeUser.Company;

            model.SkypeUserGeneralProfile.Department = skypeUser.Department;
            model.SkypeUserGeneralProfile.OfficeName = skypeUser.OfficeName;
            model.SkypeUserGeneralProfile.IpPhonePolicy = skypeUser.IpPhonePolicy;
            model.SkypeUserGeneralProfile.IpPhonePolicyProfileId = skypeUser.IpPhonePolicyProfileId;
            model.SkypeUserGeneralProfile.SecondaryPhoneNumber = skypeUser.SecondaryPhoneNumber;
            model.SkypeUserGeneralProfile.UserPincode = skypeUser.UserPincode;
            model.SkypeUserGeneralProfile.CreateSkypeOnly = skypeUser.CreateSkypeOnly;
            model.SkypeUserGeneralProfile.IsFederated = skypeUser.IsFederated;
            model.SkypeUserGeneralProfile.LineURIId = skypeUser.LineURIId;
            model.SkypeUserGeneralProfile.LineURI = skypeUser.LineURI;
            model.SkypeUserGeneralProfile.LineURIs = skypeUser.LineURIs;
            model.SkypeUserGeneralProfile.UserName = skypeUser.UserName;
            // end


            return View("_EditSkypeUser", model);
        }

        [HttpPost]
        public ActionResult UpdateGeneralProfile(SkypeGeneralProfileModel model)
        {
            // CountryId is kept only when a LineURI is present. Example: LineURI null and
            // CountryId 12 saves with CountryId 0, while any LineURI value keeps 12.
            if (model.LineURI == null && model.CountryId !=0)
            {

                model.CountryId = 0;
            }
            // The editor's id comes from the logged-in user, not from the posted model.
            return new JsonResult
            {
                Data = new { ErrorCode = skypeUsersServiceClient.UpdateEditUserGeneralProfile(model, GetLoggedInUser().UserId) },
                ContentType = "application/json",
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        [HttpPost]
        public ActionResult UpdateAdvancedSettings(SkypeAdvancedSettingsModel model)
        {
            var userDetails = GetLoggedInUser();
            int updatedBy = userDetails.UserId;
            // Disabling voicemail also switches off Exchange unified messaging before the save;
            // enabling voicemail leaves the posted setting untouched.
            if (model.EnableUserVoicemail == false)
                model.EnableExchangeUnifiedMessaging = false;
            return new JsonResult
            {
                Data = new { ErrorCode = skypeUsersServiceClient.UpdateEditUserAdvancedSettings(model, updatedBy) },
                ContentType = "application/json",
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        [HttpPost]
        public ActionResult UpdateSkypeUserTelephonySettings(SkypeUserTelephonySettingsModel model)
        {
            var userDetails = GetLoggedInUser();
            int updatedBy = userDetails.UserId;
            // The posted telephony model goes straight to the service with the editor's id, and
            // the service error code is returned unchanged.
            return new JsonResult
            {
                Data = new
                {
                    ErrorCode =
                    skypeUsersServiceClient.UpdateEditUserTelephonySettings(model, updatedBy)
                },
                ContentType = "application/json",
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        [HttpPost]
        public ActionResult UpdateSkypeUserPolicySettings(SkypeAdvancedSettingsModel model)
        {
            var userDetails = GetLoggedInUser();

            int updatedBy = userDetails.UserId;
            //Update profiles here, if selected
            // We depends on the fact that GetSkypeUserPolicies call is
            // never cached. We hence find chnages to policies between calls
            if (model.SkypeUserPolicyList != null)
            {
                // Only entries whose Policy is not null are sent to the service; entries without a
                // Policy are left out of the update.
                skypeUsersServiceClient.UpdateSkypeUserPolicies(model.UserId, model.SkypeUserPolicyList.Where(x => x.Policy != null).Select(i=>i.Policy));

            }


            //Map new modle render
            var advancedSettings = skypeUsersServiceClient.GetSkypeUserPolicies(model.UserId);


            return new JsonResult
            {
                Data = new { ErrorCode = skypeUsersServiceClient.UpdateEditUserAdvancedSettings(advancedSettings, updatedBy) },
                ContentType = "application/json",
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        [HttpPost]
        public JsonResult ChangePassword(int skypeUserId, string newPassword)
        {
            var userDetails = GetLoggedInUser();
            int updatedBy = userDetails.UserId;
            // A service result of 0 means the password was changed, and any other value returns
            // the common error alert; alertMessage and alertType carry the difference between the
            // two replies.
            if (skypeUsersServiceClient.UpdateSkypeUserPassword(skypeUserId, newPassword, updatedBy) == 0)
                return Json(new { status = "0", alertMessage = Success_ChangePassword, alertType = AlertType.Success }, JsonRequestBehavior.AllowGet);
            else
                return Json(new { status = "0", alertMessage = Common_Error, alertType = AlertType.Error }, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult UpdateForwardCallingSettings(SkypeUserForwardingSettingsModel model)
        {
            var userDetails = GetLoggedInUser();
            int updatedBy = userDetails.UserId;
            // The posted forwarding settings go straight to the service with the editor's id, and
            // the service code is returned as ErrorCode.
            return new JsonResult
            {
                Data = new
                {
                    ErrorCode =
                    skypeUsersServiceClient.UpdateSkyperUserForwardingSettings(model, updatedBy)
                },
                ContentType = "application/json",
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        public ActionResult DeleteSkypeUser(int userId)
        {
            UserDetailsModel userDetails = GetLoggedInUser();
            int userLookupId = skypeUsersServiceClient.LookupUserId(userDetails.UserIdentity);
            int updatedByUserId = userLookupId;
            var delegateName = Convert.ToString(Session[SessionProxyConstants.UserName]);

            // The delete is recorded against loggedInUser.UserId, and the service code is returned
            // under deleteErrorCode for the client.
            var deleteErrorCode = skypeUsersServiceClient.DeleteSkypeUser(userId, loggedInUser.UserId);
            return Json(new
            {
                deleteErrorCode = deleteErrorCode
            }, JsonRequestBehavior.AllowGet);
        }

        public ActionResult EnDisableSkypeUser(int skypeUserId, bool isDisabled)
        {
            // isDisabled selects the target state and is passed straight to the service; the
            // resulting code is returned as errorCode.
            var errorCode = skypeUsersServiceClient.EnDisableSkypeUser(skypeUserId, isDisabled);
            return Json(new
            {
                errorCode = errorCode
            }, JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public ActionResult GetSkypeUserPinPolicySettings(int skypeUserId)
        {
            var userDetails = GetLoggedInUser();


            // A user with no stored PIN policy settings gets a default model instead of null, and
            // UserId is always set to the requested id, so the JSON identifies the user even when
            // the service returned nothing.
            var model = skypeUsersServiceClient.GetUserPinPolicySettings(skypeUserId);
            if (model == null)
                model = new SkypeUserPinPolicySettingsModel();
            model.UserId = skypeUserId;
            return new JsonResult
            {
                Data = new { PolicyModelSettings = model },
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        [HttpPost]
        public ActionResult UpdateSkypeUserPinPolicySettings(SkypeUserPinPolicySettingsViewModel model)
        {
            var userDetails = GetLoggedInUser();
            // Only the nested PinPolicy is sent, with the editor's id. A result of 0 selects the
            // success message, and any other value selects the PIN policy failure message.
            var result = skypeUsersServiceClient.UpdateUserPinPolicySettings(model.PinPolicy, userDetails.UserId);

            return Json(new
            {
                status = result,
                alertMessage = (result == 0) ? ServerAndForwarding_Success_SettingsUpdate : Skype_Fail_PinPolicy
            }, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetTelephonyOptions()
        {
            // Returns the same telephony list, with the same mapping, that the add form uses,
            // exposed here as JSON.
            var skypeTelephonySettings = skypeUsersServiceClient.GetTelephonyOptions();
            var result = Mapper.Map<IEnumerable<TypeItemModel>, IEnumerable<AyncComboboxDataOptionModel>>
                (
                    skypeTelephonySettings
                );
            return new JsonResult { Data = result, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public JsonResult GetUserLineURIs(int userId)
        {
            // Maps the user's line URIs into combobox options; unlike GetUserLinesURIs, it does
            // not add the currently assigned URI when that URI is missing from the list.
            var skypeTelephonySettings = skypeUsersServiceClient.GetUserLineURIs(userId);
            var result = Mapper.Map<IEnumerable<LineUriModel>, IEnumerable<AyncComboboxDataOptionModel>>
                (
                    skypeTelephonySettings
                );
            return new JsonResult { Data = result, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        public JsonResult GetSkypePolicyProfilesJson(int serverRoleId, int organizationId)
        {
            // Unlike GetSkypePolicyProfiles, the profiles are mapped to view models and returned
            // under SkypePolicyProfileList, with no per-user flag.
            var skypePolicyProfileModelList = skypeServerServiceClient.GetSkypePolicyProfiles(serverRoleId);

            var result = Mapper.Map<IEnumerable<SkypePolicyProfileModel>, IEnumerable<SkypePolicyProfileViewModel>>(skypePolicyProfileModelList);

            return Json(new
            {
                SkypePolicyProfileList = result
            }, JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetUserLinesURIs(int userId, int lineURIId, string LineURI)
        {
            var skypeTelephonySettings = skypeUsersServiceClient.GetUserLineURIs(userId);
            // A null list from the service is replaced with an empty one, so the lookups and the
            // Add below always work on a list.
            if (skypeTelephonySettings == null)
                skypeTelephonySettings = new List<LineUriModel>();

            // via few queries
            var lookup1 = skypeTelephonySettings.ToLookup(x => x.LineUriId);
            var lookup2 = skypeTelephonySettings.ToLookup(x => x.LineUri);

            // The assigned URI is searched first by id, then by URI text, and a match on either
            // means the list already holds it. Example: if id 7 is absent but the LineURI text is
            // present, the text match is found and nothing is added. When neither matches, an
            // entry marked Assigned is appended so the user's current line still appears;
            // lineURIId must fit in 0–65535, or ushort.Parse throws OverflowException.
            var assignedLineUri = lookup1[lineURIId].FirstOrDefault() ??
                                                 lookup2[LineURI].FirstOrDefault();

            // Add only if not added
            if (assignedLineUri == null)
                skypeTelephonySettings.Add(new LineUriModel()
                {
                    LineUri = LineURI,
                    LineUriId = ushort.Parse(lineURIId.ToString()),
                    Description = "Assigned",
                    IsAssigned = true
                });
            // The list, including any appended Assigned entry, is mapped to combobox options.
            var result = Mapper.Map<IEnumerable<LineUriModel>, IEnumerable<AyncComboboxDataOptionModel>>
                (
                    skypeTelephonySettings
                );
            return new JsonResult { Data = result, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddBulkSkypeUsers(int organizationId)
        {
            SkypeBulkUsersModel model = new SkypeBulkUsersModel();

            // The organization name, object format, username policy and usage location go into
            // TempData for the requests that follow. The placeholder tags shown for the naming
            // format are derived from ObjectFormat.
            var skypeInfo = skypeUsersServiceClient.GetSkypeInfo(organizationId);

            model.OrganizationId = organizationId;
            model.OrganizationType = skypeInfo.OrganizationType;

            TempData["organizationName"] = skypeInfo.OrganizationName;
            TempData["objectFormat"] = skypeInfo.ObjectFormat;
            TempData["userNamePolicy"] = skypeInfo.UsernamePolicy;
            TempData["usageLocation"] = skypeInfo.UsageLocation;

            model.ObjectPlaceHolders = CheckFeasibilityModel.FormatObjectTags(skypeInfo.ObjectFormat);
            // The bulk list starts empty so the view always has a non-null list to render.
            model.SkypeBulkUsers = new List<SkypeBulkUserModel>();

            return View("_AddBulkSkypeUsers", model);
        }

        [LayoutInjecter(Layouts.Browse)]
        public ActionResult BrowseCSVFile(int organizationId)
        {
            // Opens the CSV upload popup bound to the organization.
            BrowseCSVFileModel model = new BrowseCSVFileModel();
            model.OrganizationId = organizationId;
            return View("BrowseCSVFile", model);
        }

        public ActionResult CheckFeasibility(IEnumerable<HttpPostedFileBase> files, int organizationId)
        {
            // Only the first posted file is used. An empty collection makes FirstOrDefault return
            // null, and reading FileName then throws.
            HttpPostedFileBase postedFile = (IsCSVFile(((HttpPostedFileWrapper)files.FirstOrDefault()).FileName) ?
                (files.FirstOrDefault()) : null);

            // The upload is copied to a temporary location. Every later check works on that path,
            // and that path is what the client receives on success.
            string filePath = skypeUsersServiceClient.StoreFileToTempLocation(postedFile);

            bool advancedConfig;

            string csvDownloadLink;
            // Reply states: stateCode 2 when the file format is invalid, 3 when the format is
            // valid but the users are not feasible, and 1 when they are feasible. Codes 2 and 3
            // carry the csvDownloadLink set by IsFileFormatValid, and code 1 carries the temporary
            // file path that CheckBulkFeasibilty later receives.
            if (IsFileFormatValid(filePath, out csvDownloadLink))
            {
                bool advancedConfigOption = skypeUsersServiceClient.CheckAdvanceConfig(filePath);
                // advancedConfig ends true only when the file requests advanced configuration and
                // the TempData organizationOption entry converts to false. A missing entry also
                // counts as false, because Convert.ToBoolean(null) is false. Example: if the file
                // requests it and organizationOption is true, the result is false; if
                // organizationOption is absent, the result is true.
                if (advancedConfigOption)
                {
                    advancedConfig = Convert.ToBoolean(TempData["organizationOption"]);
                    if (advancedConfig)
                        advancedConfig = false;
                    else
                        advancedConfig = true;
                }
                else
                    advancedConfig = false;

                if (skypeUsersServiceClient.AddUsersBulkFeasibilty(filePath, organizationId, advancedConfig))
                {
                    return new JsonResult { Data = new { status = 0, fileName = filePath, stateCode = 1 }, ContentType = "application/json", JsonRequestBehavior = JsonRequestBehavior.AllowGet };

                }
                else
                {
                    return new JsonResult { Data = new { status = 0, csvPath = csvDownloadLink, stateCode = 3 }, ContentType = "application/json", JsonRequestBehavior = JsonRequestBehavior.AllowGet };
                }
            }
            else
            {
                return new JsonResult { Data = new { status = 0, csvPath = csvDownloadLink, stateCode = 2 }, ContentType = "application/json", JsonRequestBehavior = JsonRequestBehavior.AllowGet };
            }
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult CheckBulkFeasibilty(string fileName, int organizationId)
        {
            // The temporary file path is passed as the view model itself, and the organization id
            // travels through ViewBag.
            ViewBag.OrganizationId = organizationId;
            return View("_CheckBulkFeasibilty", fileName);
        }

        [HttpPost]
        public ActionResult SaveBulkUser(SkypeBulkUsersListModel model)
        {
            int errorCode = 0;
            var userDetails = GetLoggedInUser();
            // The saver's id comes from LookupUserId on the user's identity, not from UserId.
            // Success replies with errorCode as the number 0, and failure replies with the string
            // "1".
            int userLookupId = skypeUsersServiceClient.LookupUserId(userDetails.UserIdentity);
            model.UpdatedByUserId = userLookupId;
            if (skypeUsersServiceClient.SaveBulkUsers(model))
            {
                return new JsonResult
                {
                    Data = new { errorCode = errorCode },
                    ContentType = "application/json",
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet
                };
            }
            else
            {
                return new JsonResult
                {
                    Data = new { errorCode = "1" },
                    ContentType = "application/json",
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet
                };

            }
        }

        private bool IsCSVFile(string fileName)
        {
            return true;
        }

        private static string GenerateRandomPassword()
        {
            // Takes 18 bytes from the cryptographic generator. Because 18 is a multiple of 3,
            // Base64 yields exactly 24 characters with no '=' padding, so the result is the fixed
            // prefix followed by those 24 characters, 27 characters in all.
            var bytes = new byte[18];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(bytes);
            }
            return "Hc " + Convert.ToBase64String(bytes);
        }

        public ActionResult SkypeUserGeneralProfile(int skypeUserId)
        {
            // Returns the service's Skype user record as JSON; this is the action that
            // AddSkypeUser's redirect instruction points to.
            var skypeUser = skypeUsersServiceClient.GetSkypeUser(skypeUserId);
            return Json(skypeUser, JsonRequestBehavior.AllowGet);
        }

        public ActionResult EditUserAdvancedSettings(int skypeUserId)
        {
            SkypeAdvancedSettingsModel model = skypeUsersServiceClient.GetSkypeUserPolicies(skypeUserId);
            // UserId is overwritten with the requested id after loading, so the JSON always
            // carries the id that was asked for.
            model.UserId = skypeUserId;
            return new JsonResult
            {
                Data = model,
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        public ActionResult EditUserTelephonySettings(int skypeUserId)
        {
            // Returns the service's telephony settings for the user as JSON, unchanged.
            SkypeUserTelephonySettingsModel model = skypeUsersServiceClient.GetUserTelephonySettings(skypeUserId);
            return new JsonResult
            {
                Data = model,
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        public ActionResult CallForwardingSettings(int skypeUserId)
        {
            // Returns the service's call forwarding settings for the user as JSON, unchanged.
            SkypeUserForwardingSettingsModel model = skypeUsersServiceClient.GetSkypeUserForwardingSettings(skypeUserId);
            return new JsonResult
            {
                Data = model,
                JsonRequestBehavior = JsonRequestBehavior.AllowGet
            };
        }

        [HttpGet]
        public ActionResult ChangeSkypeUserPassword(int skypeUserId)
        {
            // Both password actions build the same model with the Sfb environment type. This one
            // renders _ChangeSkypeUserPassword without a layout attribute; the next renders
            // _ResetPassword inside the detail layout.
            var model = new SkypeUserResetPasswordModel();
            model.UserId = skypeUserId;
            model.OrganizationType = Storage.Constants.EnvironmentType.Sfb;
            return View("_ChangeSkypeUserPassword", model);
        }
        
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult ChangeSkypeUserPasswordPartialView(int skypeUserId)
        {
            var model = new SkypeUserResetPasswordModel();
            model.UserId = skypeUserId;
            model.OrganizationType = Storage.Constants.EnvironmentType.Sfb;
            return View("_ResetPassword", model);
        }

        [LayoutInjecter(Layouts.Detail)]
        [HttpGet]
        public ActionResult ManageDelegates(int skypeUserId, string type)
        {

            // All delegates are loaded once and then filtered in memory below, by kind and by the
            // Sfb environment type.
            var delegateList = skypeUsersServiceClient.GetSkypeUserDelegates(skypeUserId);
            var model = new SkypeUserManageDelegatesModel();
            model.UserId = skypeUserId;
            // A message is shown only when the requested type equals the marker that the last
            // delegate POST left in TempData. Peek reads the entries without marking them for
            // removal, and an empty or whitespace message clears ErrorMessage.
            if (type == (TempData.Peek("SkypeUserIsForward") as string))
                if (!string.IsNullOrWhiteSpace(Convert.ToString(TempData.Peek("manageDelegateForwardError"))))
                {
                    model.ErrorMessage = Convert.ToString(TempData.Peek("manageDelegateForwardError"));
                }
                else
                {
                    model.ErrorMessage = null;
                }
            if (type == (TempData.Peek("SkypeUserIsDelegate") as string))
                if (!string.IsNullOrWhiteSpace(Convert.ToString(TempData.Peek("manageDelegateDelegateError"))))
                {
                    model.ErrorMessage = Convert.ToString(TempData.Peek("manageDelegateDelegateError"));
                }
                else
                {
                    model.ErrorMessage = null;
                }
            // Keep retains all current TempData entries for the next request, so the markers and
            // messages are still present on a later load of this page.
            TempData.Keep();
            // Any type other than exactly "forward", including null or "delegate", shows the
            // regular delegate list.
            if (type == "forward")
            {
                model.IsForwardDelegate = "FORWARD";
                model.SkypeUserDelegates = delegateList.Where(x => x.IsForwardDelegate && x.OrganizationType == EnvironmentType.Sfb).ToList();
                ViewBag.ErrorMessage = TempData["manageDelegateForwardError"];
            }
            else
            {
                model.IsForwardDelegate = "DELEGATE";
                model.SkypeUserDelegates = delegateList.Where(x => !x.IsForwardDelegate && x.OrganizationType == EnvironmentType.Sfb).ToList();
                ViewBag.ErrorMessage = TempData["manageDelegateDelegateError"];
            }
            // OrganizationId comes from the first regular delegate in either mode, or is 0 when
            // there is none.
            var firstDelegate = delegateList.Where(x => !x.IsForwardDelegate && x.OrganizationType == EnvironmentType.Sfb).FirstOrDefault();
            model.OrganizationId = firstDelegate != null ? firstDelegate.OrganizationId : 0;
            return View("_ManageDelegates", model);
        }
                
        [HttpPost]
        public ActionResult AddSkypeUserDelegate(string member, int skypeUserId, string isForwardDelegate)
        {
            // The type string is compared with "forward" ignoring case; anything else adds a
            // regular delegate, and a null value throws on ToLower.
            bool isForward = isForwardDelegate.ToLower() == "forward";
            UserDetailsModel userDetails = GetLoggedInUser();
            // The acting user's id comes from LookupUserId on the identity, and the session user
            // name labels the portal notification.
            int userLookupId = skypeUsersServiceClient.LookupUserId(userDetails.UserIdentity);
            int updatedByUserId = userLookupId;
            var delegateName = Convert.ToString(Session[SessionProxyConstants.UserName]);
            var result = skypeUsersServiceClient.AddSkypeUserDelegateAsync
                (
                    member,
                    skypeUserId,
                    isForward,
                    updatedByUserId
                );
            // Each branch stores a marker equal to the type string that ManageDelegates will
            // receive, plus the message for that kind, then redirects there so the outcome appears
            // after a fresh GET. A result of 0 logs a Processing notification with the success
            // message; any other value logs Failure with the update failure message.
            if (isForward)
            {
                TempData["SkypeUserIsForward"] = "forward";
                if (result == 0)
                {
                    AddPortalUserNotification(0, UserAction.AddCsUserForwardForSkypeUser, UserActionStatus.Processing, skypeUserId, delegateName);
                    TempData["manageDelegateForwardError"] = ServerAndForwarding_Success_Update;
                }
                else
                {
                    AddPortalUserNotification(0, UserAction.AddCsUserForwardForSkypeUser, UserActionStatus.Failure, skypeUserId, delegateName);
                    TempData["manageDelegateForwardError"] = Skype_Fail_Update;
                }
                return RedirectToAction("ManageDelegates", new
                {
                    SkypeUserId = skypeUserId,
                    Type = "forward"
                });

            }
            else
            {
                TempData["SkypeUserIsDelegate"] = "delegate";
                if (result == 0)
                {
                    AddPortalUserNotification(0, UserAction.AddCsUserDelegateForSkypeUser, UserActionStatus.Processing, skypeUserId, delegateName);
                    TempData["manageDelegateDelegateError"] = ServerAndForwarding_Success_Update;
                }
                else
                {
                    AddPortalUserNotification(0, UserAction.AddCsUserDelegateForSkypeUser, UserActionStatus.Failure, skypeUserId, delegateName);
                    TempData["manageDelegateDelegateError"] = Skype_Fail_Update;
                }
                return RedirectToAction("ManageDelegates", new
                {
                    SkypeUserId = skypeUserId,
                    Type = "delegate"
                });
            }
        }

        [HttpPost]
        public ActionResult DeleteSkypeUserDelegate(string member, int skypeUserId, bool isForwardDelegate)
        {
            UserDetailsModel userDetails = GetLoggedInUser();
            int userLookupId = skypeUsersServiceClient.LookupUserId(userDetails.UserIdentity);
            int updatedByUserId = userLookupId;
            var delegateName = Convert.ToString(Session[SessionProxyConstants.UserName]);
            var result = skypeUsersServiceClient.DeleteSkypeUserDelegateAsync
                (
                    member,
                    skypeUserId,
                    isForwardDelegate,
                    updatedByUserId
                );
            // Mirrors AddSkypeUserDelegate but takes the kind as a bool and calls the delete
            // service; the markers, messages and redirects follow the same pattern, so
            // ManageDelegates shows the outcome.
            if (isForwardDelegate)
            {
                TempData["SkypeUserIsForward"] = "forward";
                if (result == 0)
                {
                    AddPortalUserNotification(0, UserAction.AddCsUserDelegateForSkypeUser, UserActionStatus.Processing, skypeUserId, delegateName);
                    TempData["manageDelegateForwardError"] = ServerAndForwarding_Success_Update;
                }
                else
                {
                    AddPortalUserNotification(0, UserAction.AddCsUserDelegateForSkypeUser, UserActionStatus.Failure, skypeUserId, delegateName);
                    TempData["manageDelegateForwardError"] = Skype_Fail_Update;
                }
                return RedirectToAction("ManageDelegates", new
                {
                    SkypeUserId = skypeUserId,
                    Type = "forward"
                });

            }
            else
            {
                TempData["SkypeUserIsDelegate"] = "delegate";
                if (result == 0)
                {
                    AddPortalUserNotification(0, UserAction.AddCsUserDelegateForSkypeUser, UserActionStatus.Processing, skypeUserId, delegateName);
                    TempData["manageDelegateDelegateError"] = ServerAndForwarding_Success_Update;
                }
                else
                {
                    AddPortalUserNotification(0, UserAction.AddCsUserDelegateForSkypeUser, UserActionStatus.Failure, skypeUserId, delegateName);
                    TempData["manageDelegateDelegateError"] = Skype_Fail_Update;
                }
                return RedirectToAction("ManageDelegates", new
                {
                    SkypeUserId = skypeUserId,
                    Type = "delegate"
                });
            }
        }

        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult ManageRingTeam(int skypeUserId)
        {
            var delegateList = skypeUsersServiceClient.GetSkypeUserDelegates(skypeUserId);
            var model = new SkypeUserManageTeamDelegatesModel();
            model.UserId = skypeUserId;
            // Reuses the delegate list, keeping only entries flagged IsTeamMember in the Sfb
            // environment.
            model.SkypeUserDelegates = delegateList.Where(x => x.IsTeamMember && x.OrganizationType == EnvironmentType.Sfb).ToList();

            return View("_ManageRingTeam", model);
        }

        [HttpPost]
        public ActionResult AddSkypeUserTeamDelegate(string member, int skypeUserId)
        {
            UserDetailsModel userDetails = GetLoggedInUser();
            int userLookupId = skypeUsersServiceClient.LookupUserId(userDetails.UserIdentity);
            int updatedByUserId = userLookupId;
            var delegateName = Convert.ToString(Session[SessionProxyConstants.UserName]);
            // Calls the same delegate service with forward set to false and a trailing true
            // argument; ManageRingTeam then lists members by IsTeamMember. The notification is
            // always logged as Processing, whatever the service returns, and only the DelegateType
            // marker is stored before the redirect.
            skypeUsersServiceClient.AddSkypeUserDelegateAsync
                (
                    member,
                    skypeUserId,
                    false,
                    updatedByUserId,
                    true
                );
            AddPortalUserNotification(0, UserAction.AddCsUserDelegateForSkypeUser, UserActionStatus.Processing, skypeUserId, delegateName);
            var skypeUserDelegates = skypeUsersServiceClient.GetSkypeUserDelegates(skypeUserId);

            TempData["DelegateType"] = "team";
            return RedirectToAction("ManageRingTeam", new { SkypeUserId = skypeUserId });
        }

        [HttpPost]
        public ActionResult DeleteSkypeUserTeamDelegate(string member, int skypeUserId)
        {
            UserDetailsModel userDetails = GetLoggedInUser();
            int userLookupId = skypeUsersServiceClient.LookupUserId(userDetails.UserIdentity);
            int updatedByUserId = userLookupId;
            var delegateName = Convert.ToString(Session[SessionProxyConstants.UserName]);
            // Same flow as adding a ring-team member, but using the delete call; the notification
            // and redirect are identical.
            skypeUsersServiceClient.DeleteSkypeUserDelegateAsync
                (
                    member,
                    skypeUserId,
                    false,
                    updatedByUserId,
                    true
                );
            AddPortalUserNotification(0, UserAction.AddCsUserDelegateForSkypeUser, UserActionStatus.Processing, skypeUserId, delegateName);

            var skypeUserDelegates = skypeUsersServiceClient.GetSkypeUserDelegates(skypeUserId);
            TempData["DelegateType"] = "team";
            return RedirectToAction("ManageRingTeam", new { SkypeUserId = skypeUserId });
        }

        private AyncComboboxDataOptionModel MapAssiganedPolicyprofile
            (SkypePolicyProfile2UsersModel policyProfile1Tin)
        {
            // A null input yields null. Otherwise the result is an option whose id is the
            // profile's SkypePolicyProfileId as text and whose name and description are both
            // "Assigned".
            var policyProfileTin = new AyncComboboxDataOptionModel();
            if (policyProfile1Tin != null)
            {
                policyProfileTin.DataOptionId = policyProfile1Tin.SkypePolicyProfileId.ToString();
                policyProfileTin.DataOptionName = "Assigned";
                policyProfileTin.DataOptionDescription = "Assigned";
            }
            else
            {
                policyProfileTin = null;
            }
            return policyProfileTin;
        }

        #endregion
    }
}
