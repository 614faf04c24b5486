/*
 * Serves the domain registration pages and their AJAX endpoints. Each action forwards the request
 * to one of three service clients and reads the returned APIOperationResult, either as one object
 * or as a data set with a total count. GET actions build a view model and render a partial view.
 * POST actions check OperationFailed, then answer with JSON carrying a status flag and a message.
 * On failure the message is every error message joined by ", ". On success it is a localized
 * resource text, sometimes with a follow-up URL. Write operations stamp
 * LanguageService.CultureCode onto their input first, so the backend can localize its replies.
 */
using BRARENEX.Common.Constants;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.RegisteredDomains;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Common.Helpers;
using Newtonsoft.Json;
using BRARENEX.Web.Common;
using BRARENEX.Web.Common.Exceptions;
using BRARENEX.Web.Models.Common;
using BRARENEX.Web.Models.DomainRegistrants;
using BRARENEX.Web.Models.DomainTLDs;
using BRARENEX.Web.Models.GandiContact;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Views.Shared;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// With read-only session state, actions can read the session but cannot change it. Concurrent
    /// requests from the same session are therefore not serialized against one another.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
	public class DomainRegistrationController : BaseController
	{
                /// <summary>
                /// Nearly every action talks to this client: lookups, updates, contacts, imports
                /// and authorization-info checks for registered domains.
                /// </summary>
                private readonly DomainRegistrationServiceClient domainRegistrationServiceClient;
        /// <summary>
        /// Used to list registrants, always with EntityId 1, and to resolve a single registrant
        /// when a contact is copied from one.
        /// </summary>
        private readonly DomainRegistrantServiceClient domainRegistrantServiceClient;
        /// <summary>
        /// Handles TLD lookups and pricing. RegisterDomain's POST also submits registrations
        /// through this client rather than through the registration client.
        /// </summary>
        private readonly DomainTLDServiceClient domainTldServiceClient;
        /// <summary>
        /// MVC builds a controller for each request, so every request gets fresh instances of the
        /// three clients.
        /// </summary>
        public DomainRegistrationController()
		{
			this.domainRegistrationServiceClient = new DomainRegistrationServiceClient();
            this.domainRegistrantServiceClient = new DomainRegistrantServiceClient();
            this.domainTldServiceClient = new DomainTLDServiceClient();
		}

		[LayoutInjecter(Layouts.List)]
		public ActionResult Index()
		{
			return View();
		}

		#region List
		/// <summary>
		/// Feeds the list grid. Page and Pages are fixed at 1 and 0 here, while TotalCount comes
		/// from the backend's data set.
		/// </summary>
		public PartialViewResult ListDomainRegistration(RegisteredDomainSearchModel searchModel)
		{
            APIOperationResult lookupResult = this.domainRegistrationServiceClient.GetRegisteredDomains(searchModel);

            var results = lookupResult.GetDataSetResult<RegisteredDomainModel>();
			var model = new RegisteredDomainsModel
			{
                TotalCount = results.TotalCount,
                RegisteredDomains = results.DataList,
                ValidationResult = lookupResult.ValidationResults,
                Page = 1,
                Pages = 0
            };
			// The model is handed to lookupResult.SetResponse rather than passed to PartialView,
			// and the view is chosen by name.
			lookupResult.SetResponse(model);
			
			return PartialView("List");
		}
		#endregion

		[LayoutInjecter(Layouts.Detail)]
		public ActionResult CheckDomain()
		{         
            return PartialView();
		}

        /// <summary>
        /// This JSON contract differs from the rest of the controller. It uses StatusCode (0
        /// success, 1 failure) and a capital-M Message instead of status/message.
        /// </summary>
        [HttpPost]
        public ActionResult CheckDomain(CheckDomainModel inputModel)
        {
            APIOperationResult lookupResult = this.domainRegistrationServiceClient.CheckRegisteredDomain(inputModel);

            // On failure the error messages are concatenated with no separator, so "A" and "B"
            // become "AB".
            if (lookupResult.OperationFailed())
            {
                // AllowGet is required for any JSON result that may be returned on a GET request;
                // without it MVC rejects the response.
                return Json(new { StatusCode = 1, Message = string.Join("", lookupResult.ErrorList.Select(x => x.Message)) }, JsonRequestBehavior.AllowGet);
            }

            // The TLD search is normalized to a leading dot: "com" becomes ".com", and ".com" is
            // left alone. TopLevelDomain must not be null, since StartsWith is called on it
            // directly. The outcome of this second call is not checked for failure.
            APIOperationResult topLevelDomainResult = this.domainTldServiceClient.GetAllTLDs(
                new DomainTLDSearchModel()
                {
                    TopLevelDomain = inputModel.TopLevelDomain.StartsWith(".") ? inputModel.TopLevelDomain : "." + inputModel.TopLevelDomain
                }
            );

            var topLevelDomainModel = topLevelDomainResult.GetDataSetResult<DomainTLDModel>();
            // TopLevelDomains is always an array in the response. It falls back to an empty list
            // when DataList is null or has no items.
            return Json(new
            {
                StatusCode = 0,
                result = lookupResult.GetSingleObjectResult<DomainRegistrationModel>(),
                TopLevelDomains = topLevelDomainModel.DataList != null && topLevelDomainModel.DataList.Any() ? topLevelDomainModel.DataList : new List<DomainTLDModel>()
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Prefills the registration form with the ids and TLD carried over from the domain check.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult RegisterDomain(int domainRegId, string topLevelDomain, string secondLevelDomain, int tldId)
        {
            // Registrants are always listed with EntityId 1.
            APIOperationResult lookupResult = this.domainRegistrantServiceClient.GetAllRegistrants(new DomainRegistrantSearchModel() { EntityId = 1 });
            DomainRegistrantsModel domainRegistrantsModel = lookupResult.GetDataSetResult<DomainRegistrantModel>();

            // BillRegistrantId is the first registrant flagged IsDefault. If DataList is null or
            // no registrant is flagged, the null-coalescing operator supplies a new
            // DomainRegistrantModel, and its RegistrantId is used as-is.
            return View(new RegisteredDomainModel()
            {
                DomainRegId = domainRegId,
                TLDId = tldId,
                BillRegistrantId = (domainRegistrantsModel.DataList?.FirstOrDefault(m => m.IsDefault) ?? new DomainRegistrantModel()).RegistrantId,
                TopLevelDomain = topLevelDomain
            });
        }

        /// <summary>
        /// The JSON reply uses status/message. When status is true and url is present, the domain
        /// came from an existing registration record.
        /// </summary>
        [HttpPost]
        public ActionResult RegisterDomain(RegisteredDomainModel inputModel)
        {
            // Model-binding errors never reach the backend. Every error message from every field
            // is joined with ", ", so errors "Name required" and "Email invalid" give "Name
            // required, Email invalid".
            if (!ModelState.IsValid)
            {
                ValidationResultList validationResult = new ValidationResultList();
                foreach (var item in ModelState.Where(i => i.Value.Errors.Count > 0).SelectMany(i => i.Value.Errors))
                {
                    validationResult.AddValidationResult(item.ErrorMessage, "");
                }

                return Json(new { status = false, message = string.Join(", ", validationResult.Select(p => p.ResultMessage)) }, JsonRequestBehavior.AllowGet);
            }

            APIOperationResult lookupResult;
            // Registration period is always one, whatever the form posted, and the culture code
            // comes from the current request.
            inputModel.RegistrationPeriod = 1;
            inputModel.CultureCode = LanguageService.CultureCode;
            // A non-empty EPPCode routes the request to DomainRegistrationEPP. A null or empty
            // code routes it to DomainRegistration. Both calls go through the TLD client.
            if (!String.IsNullOrEmpty(inputModel.EPPCode))
            {
                lookupResult = this.domainTldServiceClient.DomainRegistrationEPP(inputModel);
            }
            else
            {
                lookupResult = this.domainTldServiceClient.DomainRegistration(inputModel);
            }

            if (lookupResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", lookupResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            // SetResponse is called with a BlankModel before GetMessage reads the success text, so
            // the same order holds in both branches below.
            lookupResult.SetResponse(new BlankModel());
            // A positive DomainRegId adds a url to the Store controller's RegisteredDomains action
            // for the client to follow. Zero or negative ids get only the message.
            if (inputModel.DomainRegId > 0)
            {
                return Json(
                    new
                    {
                        status = true,
                        url = Url.Action("RegisteredDomains", "Store"),
                        message = lookupResult.GetMessage(BackendResourceList.RegistrationSuccess)
                    }, JsonRequestBehavior.AllowGet);
            }
            else
            {
                return Json(
                    new
                    {
                        status = true,
                        message = lookupResult.GetMessage(BackendResourceList.RegistrationSuccess),
                    }, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Loads the domain so the form can show the domain name and current EPP code next to the
        /// field for the new one.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult ChangePassword(int registrationId)
        {
            APIOperationResult lookupResult = this.domainRegistrationServiceClient.GetDomainInfo(new DomainRegisterModel { DomainRegistrationId = registrationId });

            var result = lookupResult.GetSingleObjectResult<DomainRegistrationModel>();
            return PartialView(new DomainChangePasswordModel()
            {
                DomainName = result.DomainName,
                RegistrationId = result.DomainRegistrationId,
                CurrentEppCode = result.EPPCode
            });
        }

        [HttpPost]
        public ActionResult ChangePassword(DomainChangePasswordModel inputModel)
        {
            APIOperationResult lookupResult;

            // The service receives the domain name, the new EPP code and the registration id
            // together. The current code shown in the GET view is not sent back.
            lookupResult = this.domainRegistrationServiceClient.ChangePassword(new DomainRegisterModel { Domain = inputModel.DomainName, NewEppCode = inputModel.NewEppCode, DomainRegistrationId = inputModel.RegistrationId });

            if (lookupResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", lookupResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, message = lookupResult.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Copies all thirteen name-server slots from the domain info, empty ones included, so the
        /// form shows every existing entry.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult ChangeNameServers(int registrationId)
        {
            APIOperationResult lookupResult = this.domainRegistrationServiceClient.GetDomainInfo(new DomainRegisterModel { DomainRegistrationId = registrationId });

            var result = lookupResult.GetSingleObjectResult<DomainRegistrationModel>();
            return PartialView(new DomainNameServerModel()
            {
                DomainName = result.DomainName,
                RegistrationId = result.DomainRegistrationId,
                NameServer1 = result.NameServer1,
                NameServer2 = result.NameServer2,
                NameServer3 = result.NameServer3,
                NameServer4 = result.NameServer4,
                NameServer5 = result.NameServer5,
                NameServer6 = result.NameServer6,
                NameServer7 = result.NameServer7,
                NameServer8 = result.NameServer8,
                NameServer9 = result.NameServer9,
                NameServer10 = result.NameServer10,
                NameServer11 = result.NameServer11,
                NameServer12 = result.NameServer12,
                NameServer13 = result.NameServer13,
            });
        }

        [HttpPost]
        public ActionResult ChangeNameServers(DomainNameServerModel inputModel)
        {
            APIOperationResult lookupResult;

            // The posted model goes to the service as-is after the culture code is set. The slots
            // are not reordered or compacted here.
            inputModel.CultureCode = LanguageService.CultureCode;
            lookupResult = this.domainRegistrationServiceClient.ChangeDomainNameServers(inputModel);

            if (lookupResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", lookupResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, message = lookupResult.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// lockStatus is the domain's current state as the client sees it, and the action requests
        /// the opposite state.
        /// </summary>
        [HttpPost]
        public ActionResult ChangeDomainStatus(int registrationId, string lockStatus = "")
        {
            // The comparison is exact and case-sensitive. "locked" becomes "unlocked". Anything
            // else, including the default "", "Locked" or "unlocked", becomes "locked".
            lockStatus = (lockStatus == "locked") ? "unlocked" : "locked";

            APIOperationResult lookupResult;

            lookupResult = this.domainRegistrationServiceClient.UpdateDomainLockStatus(new DomainRegisterModel { DomainRegistrationId = registrationId, LockStatus = lockStatus, CultureCode = LanguageService.CultureCode });

            if (lookupResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", lookupResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, message = lookupResult.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Sends the domain's EPP code by e-mail through the service. The only input is the
        /// registration id, and the reply follows the status/message JSON shape.
        /// </summary>
        [HttpPost]
        public ActionResult EmailEPPCode(int registrationId)
        {

            APIOperationResult lookupResult;

            lookupResult = this.domainRegistrationServiceClient.EmailEPPCode(new DomainRegisterModel { DomainRegistrationId = registrationId });

            if (lookupResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", lookupResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, message = lookupResult.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// This action has no verb attribute, so MVC routes both GET and POST requests to it.
        /// </summary>
        public ActionResult DeleteRegisteredDomain(int registrationId)
        {

            APIOperationResult lookupResult;

            lookupResult = this.domainRegistrationServiceClient.DomainDelete(new DomainRegisterModel { DomainRegistrationId = registrationId, CultureCode = LanguageService.CultureCode });

            if (lookupResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", lookupResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, message = lookupResult.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Period is prefilled from the domain's current registration period, so submitting the
        /// form unchanged renews for that same period.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult RenewDomain(int registrationId)
        {
            APIOperationResult lookupResult = this.domainRegistrationServiceClient.GetDomainInfo(new DomainRegisterModel { DomainRegistrationId = registrationId });

            var result = lookupResult.GetSingleObjectResult<DomainRegistrationModel>();

            // Only the name, id and period are carried into the form. CultureCode is added later,
            // in the POST action.
            DomainRenewModel renewData = new DomainRenewModel()
            {
                DomainName = result.DomainName,
                RegistrationId = result.DomainRegistrationId,
                Period = result.Period
            };

            return PartialView(renewData);
        }

        [HttpPost]
        public ActionResult RenewDomain(DomainRenewModel inputModel)
        {
            APIOperationResult lookupResult;

            inputModel.CultureCode = LanguageService.CultureCode;
            lookupResult = this.domainRegistrationServiceClient.DomainRenew(inputModel);

            if (lookupResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", lookupResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, message = lookupResult.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Renders the WHOIS data returned for the registration directly as the view model, with no
        /// mapping step.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult GetWhoIsDetails(int registrationId)
        {
            APIOperationResult lookupResult = this.domainRegistrationServiceClient.GetWhoisDetails(new DomainRegistrationContactModel { DomainRegistrationId = registrationId });

            return PartialView(lookupResult.GetSingleObjectResult<DomainRegisterContactsModel>());
        }

        /// <summary>
        /// tldId defaults to 0 and is passed straight through. The contacts lookup supplies only
        /// the domain name and registration id.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult ChangeContacts(int registrationId, int tldId = 0)
        {
            APIOperationResult lookupResult = this.domainRegistrationServiceClient.GetDomainContacts(new DomainRegistrationContactModel { DomainRegistrationId = registrationId });

            var result = lookupResult.GetSingleObjectResult<DomainRegisterContactsModel>();

            // RegistrationId from the contacts result becomes DomainRegistrationId on the form
            // model.
            return PartialView(new DomainChangeContactModel()
            {
                DomainName = result.DomainName,
                DomainRegistrationId = result.RegistrationId,
                TLDId = tldId
            });
        }

        /// <summary>
        /// RegistrantContact, AdministrativeContact, TechnicalContact and BillContact share one
        /// pattern. Each sets the culture code, calls its own contact-change method on the service
        /// and answers with status/message JSON.
        /// </summary>
        [HttpPost]
        public ActionResult RegistrantContact(DomainContactModel inputModel)
        {
            inputModel.CultureCode = LanguageService.CultureCode;
            APIOperationResult lookupResult = this.domainRegistrationServiceClient.ChangeRegistrantContact(inputModel);

            if (lookupResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", lookupResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, message = lookupResult.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult AdministrativeContact(DomainContactModel inputModel)
        {
            inputModel.CultureCode = LanguageService.CultureCode;
            APIOperationResult lookupResult = this.domainRegistrationServiceClient.ChangeAdministrativeContact(inputModel);

            if (lookupResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", lookupResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, message = lookupResult.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult TechnicalContact(DomainContactModel inputModel)
        {
            inputModel.CultureCode = LanguageService.CultureCode;
            APIOperationResult lookupResult = this.domainRegistrationServiceClient.ChangeTechnicalContact(inputModel);

            if (lookupResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", lookupResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, message = lookupResult.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public ActionResult BillContact(DomainContactModel inputModel)
        {
            inputModel.CultureCode = LanguageService.CultureCode;
            APIOperationResult lookupResult = this.domainRegistrationServiceClient.ChangeBillingContact(inputModel);

            if (lookupResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", lookupResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, message = lookupResult.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The TLD choices are limited to the domain formats returned by
        /// DomainNameHelper.GetDomainRegistraionTLDs.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddDomain()
        {
            // The TLD call's result is not checked for failure. Whatever DataList holds, null
            // included, becomes the form's Tlds.
            APIOperationResult tldResult = this.domainTldServiceClient.GetDomainTldsResources(new DomainTLDSearchModel {DomainFormats = DomainNameHelper.GetDomainRegistraionTLDs() });
            var tlds = tldResult.GetDataSetResult<DomainTLDModel>();

            return PartialView(new AddDomainModel
            {
                Tlds = tlds.DataList
            });
        }

        /// <summary>
        /// On success the JSON carries a url to Index so the client can return to the list.
        /// </summary>
        [HttpPost]
        public ActionResult AddDomain(AddDomainModel inputModel)
        {
            // When the contact comes from an existing registrant, that registrant is fetched and
            // its Admin handle replaces any RegistrantId the form posted.
            if (inputModel.IsContactFromRegistrant)
            {
                APIOperationResult lookupResult = this.domainRegistrantServiceClient.GetDomainRegistrant(new DomainRegistrantIdModel { DomainRegistrantId = inputModel.DomainRegistrantId });
                var getRegistrant = lookupResult.GetSingleObjectResult<DomainRegistrantModel>();
                // getRegistrant and its Admin must both be non-null here, because the handle is
                // read with no null check.
                inputModel.RegistrantId = getRegistrant.Admin.GandiHandle;
            }
            inputModel.CultureCode = LanguageService.CultureCode;
            APIOperationResult lookupResult1 = this.domainRegistrationServiceClient.AddDomain(inputModel);

            if (lookupResult1.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", lookupResult1.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }


            return Json(new { status = true, url = Url.Action("Index"), message = lookupResult1.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Supplies options for an async combobox. Each TLD's ExtendedAttribute1 is both the
        /// display text and the value.
        /// </summary>
        public JsonResult GetRegistrantTLDsName()
        {
            DomainRegistrantsModel domainRegistrantsModel =
                this.domainRegistrantServiceClient
                    .GetAllRegistrants(new DomainRegistrantSearchModel() { EntityId = 1 })
                    .GetDataSetResult<DomainRegistrantModel>();

            APIOperationResult tldResult = this.domainTldServiceClient.GetDomainTldsResources(new DomainTLDSearchModel { DomainFormats = DomainNameHelper.GetDomainRegistraionTLDs() });
            // Select runs lazily over DataList, so the projection is enumerated during JSON
            // serialization. DataList must not be null, or Select throws.
            var tlds = tldResult.GetDataSetResult<DomainTLDModel>()
                .DataList.Select(x => new AyncComboboxDataOptionModel
                {
                    Text = x.ExtendedAttribute1,
                    Value = x.ExtendedAttribute1
                });

            return this.Json(new
            {
                status = false,
                ExtendedAttribute1Options = tlds
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the registration price, tax and price with tax for one TLD, all read from the
        /// TLD's info record.
        /// </summary>
        public JsonResult GetTLDPricing(int tldId)
        {
            APIOperationResult tldResult = this.domainTldServiceClient.GetDomainTldInfo(new DomainTLDIdModel { DomainTLDId = tldId });
            var tldInfo = tldResult.GetSingleObjectResult<DomainTLDModel>();
            return this.Json(new
            {
                Price = tldInfo.RegistrationPriceWithTax,
                PriceTax = tldInfo.RegistrationTax,
                PriceBeforeTax = tldInfo.RegistrationPrice
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Unlike GetTLDPricing, this reads the TLD's price list and picks the row whose
        /// ExtendedAttribute1 is "registration" in any letter case.
        /// </summary>
        public JsonResult GetTldAllPrices(int tldId)
        {
            APIOperationResult tldResult = this.domainTldServiceClient.GetDomainTldPricing(new DomainTLDSearchModel { DomainTLDId = tldId });
            var tldPriceInfo = tldResult.GetDataSetResult<DomainTLDPriceModel>();
            // ToLower makes the match case-insensitive, so "Registration" and "REGISTRATION" both
            // match. A row with a null ExtendedAttribute1 throws, and DataList must not be null.
            var registrationPriceInfo =
                tldPriceInfo.DataList.FirstOrDefault(a => a.ExtendedAttribute1.ToLower() == "registration");
            if (registrationPriceInfo != null)
            {
                var data = new
                {
                    Price = registrationPriceInfo.PriceWithTax,
                    PriceTax = registrationPriceInfo.Tax,
                    PriceBeforeTax = registrationPriceInfo.Price
                };
                return this.Json(data, JsonRequestBehavior.AllowGet);
            }
            else
            {
                // With no registration row, all three figures are sent as the string "0" instead
                // of the row's values.
                var data = new
                {
                    Price = "0",
                    PriceTax = "0",
                    PriceBeforeTax = "0"
                };
                return this.Json(data, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Shows the authorization-info form for a domain. Only the registration id and domain name
        /// are filled in.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        [HttpGet]
        public ActionResult AuthInfo(int registrationId)
        {
            APIOperationResult lookupResult = this.domainRegistrationServiceClient.GetDomainInfo(new DomainRegistrationContactModel { DomainRegistrationId = registrationId });

            var model = lookupResult.GetSingleObjectResult<DomainRegistrationModel>();
            var inputModel = new DomainAuthInfoModel() { RegistrationId = registrationId, DomainName = model.DomainName };

            return PartialView(inputModel);
        }

        /// <summary>
        /// Asks the service to reset the domain's authorization info. It needs only the
        /// registration id and replies with status/message JSON.
        /// </summary>
        [HttpPost]
        public JsonResult ResetAuthInfo(int registrationId)
        {
            APIOperationResult resetResult = this.domainRegistrationServiceClient.ResetDomainAuthInfo(new DomainRegistrationContactModel { DomainRegistrationId = registrationId });

            if (resetResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", resetResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, message = resetResult.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the same model as AuthInfo and renders the "AuthInfo" view by name, so both
        /// actions share one form.
        /// </summary>
        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult VerifyAuthInfo(int registrationId)
        {
            APIOperationResult lookupResult = this.domainRegistrationServiceClient.GetDomainInfo(new DomainRegistrationContactModel { DomainRegistrationId = registrationId });

            var model = lookupResult.GetSingleObjectResult<DomainRegistrationModel>();
            var inputModel = new DomainAuthInfoModel() { RegistrationId = registrationId, DomainName = model.DomainName };

            return PartialView("AuthInfo", inputModel);
        }

        /// <summary>
        /// Sends the typed AuthInfo with the registration id for the service to verify. A failed
        /// check comes back as status false with the service's error messages.
        /// </summary>
        [HttpPost]
        public ActionResult VerifyAuthInfo(DomainAuthInfoModel input)
        {
            APIOperationResult resetResult = this.domainRegistrationServiceClient.VerifyDomainAuthInfo(new DomainRegistrationContactModel { DomainRegistrationId = input.RegistrationId, AuthInfo = input.AuthInfo });

            if (resetResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", resetResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, message = resetResult.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }

        #region List Gandi Contact
        /// <summary>
        /// The registrant name serves as the contact Handle. The dropdown holds the TLDs found for
        /// that registrant, each valued by its DomainTLDId as a string.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult ContactsIndex(string registrantName, int tldId = 0)
        {
            APIOperationResult closetResult = this.domainRegistrationServiceClient.GetDomainTldsByRegistrantName(new DomainTLDSearchModel { RegistrantName = registrantName });
            DomainTLDsModel closets = closetResult.GetDataSetResult<DomainTLDModel>();
            var selectListItems = new List<SelectListItem>();

            // DataList must not be null, since foreach reads it directly. An empty list leaves the
            // dropdown with no items.
            foreach (var item in closets.DataList)
            {
                var selectListItem = new SelectListItem
                {
                    Text = item.ExtendedAttribute1,
                    Value = item.DomainTLDId.ToString()
                };
                selectListItems.Add(selectListItem);
            }
            // The view reads the dropdown items from ViewBag.GandiClosetsList, not from the model.
            ViewBag.GandiClosetsList = selectListItems;
            return View(new DomainContactSearchModel() { Tld = tldId, Handle = registrantName });
        }

        /// <summary>
        /// Mirrors ListDomainRegistration for contacts: paging is fixed at 1 and 0, and the model
        /// goes through SetResponse.
        /// </summary>
        public PartialViewResult ListGandiContacts(DomainContactSearchModel searchModel)
        {
            APIOperationResult lookupResult = this.domainRegistrationServiceClient.GetAllGandiContacts(searchModel);

            var results = lookupResult.GetDataSetResult<DomainContactModel>();
            var model = new DomainContactsModel
            {
                TotalCount = results.TotalCount,
                DomainContacts = results.DataList,
                ValidationResult = lookupResult.ValidationResults,
                Page = 1,
                Pages = 0
            };
            lookupResult.SetResponse(model);

            return PartialView("ListGandiContact");
        }

        /// <summary>
        /// Returns contact options for a registrant and TLD, together with the registrant list for
        /// EntityId 1.
        /// </summary>
        public JsonResult GetAllContacts(string registrantName, int tldId, string domainName = "")
        {
            DomainRegistrantsModel domainRegistrantsModel =
                this.domainRegistrantServiceClient
                    .GetAllRegistrants(new DomainRegistrantSearchModel() { EntityId = 1 })
                    .GetDataSetResult<DomainRegistrantModel>();

            // The condition is true exactly when domainName is non-empty, whatever tldId is. Then
            // tldId is replaced by the id looked up from the domain. For example, tldId 5 with
            // domainName "example.com" searches under the looked-up id, not 5.
            if ((tldId == 0 && !string.IsNullOrEmpty(domainName)) || !string.IsNullOrEmpty(domainName))
            {
                APIOperationResult getDomainInfoResult = domainRegistrationServiceClient.GetUserDomainTldId(new DomainRegisterCheckModel { Domain = domainName});
                DomainTLDModel getTld = getDomainInfoResult.GetSingleObjectResult<DomainTLDModel>();
                tldId = getTld.DomainTLDId;
            }

            // Handle carries the registrant name and Tld the resolved TLD id, the same mapping
            // ContactsIndex uses.
            APIOperationResult contactsResult = this.domainRegistrationServiceClient.GetAllGandiContacts(new DomainContactSearchModel() { Handle = registrantName, Tld = tldId });
            var clients = contactsResult.GetDataSetResult<DomainContactModel>();

            return this.Json(new
            {
                status = false,
                ContactOptions = clients.DataList,
                RegistrantList = domainRegistrantsModel.DataList
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The new-contact form gets the registrant name as RegistrantAccount, plus all registrants
        /// with EntityId 1 so one can be chosen as the contact source.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddGandiContact(string registrantName)
        {
            APIOperationResult lookupResult = this.domainRegistrantServiceClient.GetAllRegistrants(new DomainRegistrantSearchModel() { EntityId = 1 });
            DomainRegistrantsModel domainRegistrantsModel = lookupResult.GetDataSetResult<DomainRegistrantModel>();

            return PartialView(new DomainContactModel()
            {
                RegistrantAccount = registrantName,
                DomainRegistrants = domainRegistrantsModel.DataList
            });
        }

        [HttpPost]
        public ActionResult AddGandiContact(DomainContactModel inputModel)
        {
            // Same substitution as AddDomain: choosing a registrant replaces RegistrantId with
            // that registrant's Admin handle, which must be non-null.
            if (inputModel.IsContactFromRegistrant)
            {
                APIOperationResult lookupResult = this.domainRegistrantServiceClient.GetDomainRegistrant(new DomainRegistrantIdModel { DomainRegistrantId = inputModel.DomainRegistrantId });
                var getRegistrant = lookupResult.GetSingleObjectResult<DomainRegistrantModel>();
                inputModel.RegistrantId = getRegistrant.Admin.GandiHandle;
            }

            inputModel.CultureCode = LanguageService.CultureCode;

            APIOperationResult lookupResult1 = this.domainRegistrationServiceClient.AddGandiContact(inputModel);

            if (lookupResult1.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", lookupResult1.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            // The returned url goes back to ContactsIndex, using RegistrantAccount and Tld so the
            // list reopens on the same registrant and TLD.
            return Json(new { status = true, url = Url.Action("ContactsIndex", new { registrantName = inputModel.RegistrantAccount, tldId = inputModel.Tld }), message = lookupResult1.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Fetches one contact by its handle, the registrant name and the TLD, then decorates it
        /// for the edit form.
        /// </summary>
        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult UpdateGandiContact(string handle, string registrantName, int tldId = 0)
        {
            APIOperationResult lookupResult = this.domainRegistrantServiceClient.GetAllRegistrants(new DomainRegistrantSearchModel() { EntityId = 1 });
            DomainRegistrantsModel domainRegistrantsModel = lookupResult.GetDataSetResult<DomainRegistrantModel>();

            APIOperationResult contactResult = this.domainRegistrationServiceClient.GetGandiContact(new DomainContactSearchModel() { Handle = registrantName, Tld = tldId, ContactId = handle });

            DomainContactModel contact = contactResult.GetSingleObjectResult<DomainContactModel>();
            // IsClient, RegistrantAccount and DomainRegistrants are set after the fetch, so the
            // contact result must not be null.
            contact.IsClient = true;
            contact.RegistrantAccount = registrantName;
            contact.DomainRegistrants = domainRegistrantsModel.DataList;

            return PartialView(contact);
        }

        /// <summary>
        /// Like DeleteRegisteredDomain, this has no verb attribute. Its success text uses
        /// DeletedSuccess rather than RegistrationSuccess.
        /// </summary>
        public ActionResult DeleteGandiContact(string handle, string registrantName, int tldId = 0)
        {
            APIOperationResult contactResult = this.domainRegistrationServiceClient.DeleteGandiContact(new DomainContactModel() { Handle = registrantName, Tld = tldId, ContactId = handle });
            if (contactResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", contactResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, message = contactResult.GetMessage(BackendResourceList.DeletedSuccess) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Wraps the country select list from Countries in a result property for the client
        /// dropdown.
        /// </summary>
        public JsonResult GandiCountries()
        {
            Countries countriesList = new Countries();
            List<SelectListItem> countryListItems = countriesList.LoadCountrySelectList();
            return Json(new
            {           
                result = countryListItems
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Returns the state select list for a country code, wrapped in a result property.
        /// </summary>
        public JsonResult GandiStates(string countryCode)
        {
            State states = new State();
            List<SelectListItem> countryStateListItems = states.LoadStatesFromCountryCode(countryCode);
            return Json(new
            {
                result = countryStateListItems
            }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Builds the same TLD dropdown as ContactsIndex, here placed on the model so the target
        /// TLD for the copy can be picked.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult CopyContact(string registrantName, string contactId, int tldId)
        {
            APIOperationResult closetResult = this.domainRegistrationServiceClient.GetDomainTldsByRegistrantName(new DomainTLDSearchModel { RegistrantName = registrantName });
            DomainTLDsModel closets = closetResult.GetDataSetResult<DomainTLDModel>();
            var selectListItems = new List<SelectListItem>();

            foreach (var item in closets.DataList)
            {
                var selectListItem = new SelectListItem
                {
                    Text = item.ExtendedAttribute1,
                    Value = item.DomainTLDId.ToString()
                };
                selectListItems.Add(selectListItem);
            }

            return PartialView(new CopyContactModel()
            {
                Tld = tldId,
                Handle = registrantName,
                TldSelectListItems = selectListItems,
                ContactId = contactId
            });
        }

        /// <summary>
        /// After a successful copy, the url reopens ContactsIndex for the posted Handle and Tld.
        /// </summary>
        [HttpPost]
        public ActionResult CopyContact(CopyContactModel input)
        {
            APIOperationResult lookupResult = this.domainRegistrationServiceClient.CopyGandiContact(input);

            if (lookupResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", lookupResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, url = Url.Action("ContactsIndex", new { registrantName = input.Handle, tldId = input.Tld }), message = lookupResult.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }
        #endregion

        [LayoutInjecter(Layouts.Detail)]
        [HttpGet]
        public ActionResult ImportDomains()
        {
            return PartialView();
        }

        /// <summary>
        /// Serves an import form posted with an action and the import data.
        /// </summary>
        [HttpPost]
        public ActionResult ImportDomains(ImportDomainsModel input)
        {
            APIOperationResult lookupResult;

            // A new model is built for the service: Action is copied, and the posted Import field
            // is sent as RecordsData.
            lookupResult = this.domainRegistrationServiceClient.ImportDomains(new ImportDomainsModel { Action = input.Action, RecordsData = input.Import });

            if (lookupResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", lookupResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, message = lookupResult.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }

        [LayoutInjecter(Layouts.Detail)]
        [HttpGet]
        public ActionResult ImportContacts()
        {
            return View();
        }

        /// <summary>
        /// Imports contacts for the posted registrant.
        /// </summary>
        [HttpPost]
        public ActionResult ImportContacts(ImportDomainsModel input)
        {
            APIOperationResult lookupResult;

            // Import maps to RecordsData as in ImportDomains, and Registrant is passed through. No
            // Action is sent here.
            lookupResult = this.domainRegistrationServiceClient.ImportGandiContact(new ImportDomainsModel { RecordsData = input.Import, Registrant = input.Registrant });

            if (lookupResult.OperationFailed())
            {
                return Json(new { status = false, message = string.Join(", ", lookupResult.ErrorList.Select(p => p.Message)) }, JsonRequestBehavior.AllowGet);
            }

            return Json(new { status = true, message = lookupResult.GetMessage(BackendResourceList.RegistrationSuccess) }, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Access goes through ValidateRights with the "WebsiteIO-Upload" right and
        /// PermissionActions.Logout. The file browser opens with the configured store path and
        /// transfer direction.
        /// </summary>
        [ValidateRights("WebsiteIO-Upload", PermissionActions.Logout)]
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult UploadDomainRegistrationFiles()
        {
            // FileTransferDirection.APIToBrowser is given to ParseTo as the default for the
            // direction setting. Uploads post back to UploadFiles on this controller.
            var model = new ClientUploadModel
            {
                RootFileStorePath =
                    DefaultSettingService.GetSettingValue(
                        SettingConstants.KeyWebsiteIOContentFileUploadStorePath),
                FileTypes = ".csv,.txt,.xls,.xlsx,.xml,.pdf,.jpg,.zip,.rar,.png,.gif,.bmp,.doc,.docx,.doc,.html,.htm,.ppt,.pptx",
                FileUploadPath = Url.Action("UploadFiles", "DomainRegistration"),
                FileUploadDirection =
                    DefaultSettingService.GetSettingValue(
                        SettingConstants.KeyWebsiteIOContentFileUploadStoreDirection)
                        .ParseTo(FileTransferDirection.APIToBrowser)
            };

            // A back link is offered only when the referrer URL contains "DomainRegistration". The
            // match is case-sensitive.
            if (Request.UrlReferrer != null && Request.UrlReferrer.ToString().Contains("DomainRegistration"))
            {
                model.TargetBackUrl = Request.UrlReferrer.ToString();
            }

            return View("Browse", model);       
        }

        /// <summary>
        /// Uploads the posted files through APIFileTransferHelper to tempPath, using the configured
        /// transfer direction.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult UploadFiles(string tempPath, IEnumerable<HttpPostedFileBase> files)
        {
            // A null or empty tempPath falls back to the configured upload store path.
            if (string.IsNullOrEmpty(tempPath))
            {
                tempPath = DefaultSettingService.GetSettingValue(SettingConstants.KeyWebsiteIOContentFileUploadStorePath);
            }

            APIOperationResult operationResult =
                APIFileTransferHelper.Instance.UploadFiles(tempPath, files,
                    DefaultSettingService.GetSettingValue(SettingConstants.KeyWebsiteIOContentFileUploadStoreDirection)
                        .ParseTo(FileTransferDirection.APIToBrowser));

            // StatusCode is -1 on failure and 0 on success. On failure only the first error's
            // message is returned, so ErrorList must have at least one entry whenever the
            // operation failed.
            return Json(new
            {
                StatusCode = operationResult.OperationFailed() ? -1 : 0,
                Message = operationResult.OperationFailed()
                    ? operationResult.ErrorList[0].Message
                    : BrowserResourceManager.GetLocalResource(BackendResourceList.UploadFileSuccess)
            }, JsonRequestBehavior.AllowGet);
        }
    }
}
