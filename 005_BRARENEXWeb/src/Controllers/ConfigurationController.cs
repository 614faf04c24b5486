/*
 * Serves the administration screens for system configuration: disk and bandwidth usage reports,
 * host panel IP access rules, password, general, product service and authentication settings,
 * device notification screens, two-factor authentication and user profile templates. Each GET
 * action renders a view or partial, often after fetching data from ConfigurationServiceClient or
 * UsersServiceClient. Each POST action turns the posted form into a service model, sends it, and
 * maps the service result onto a small JSON object that the client script reads. Most save actions
 * share one contract: a null result gives success false with the general error text, Success gives
 * success true, Warning adds status "warning" with the service message, and any other status
 * returns GetErrors(). Names shown in lists are passed through HashUserName or
 * HashControl.HashString before rendering. SaveAuthenticationSettings also rewrites web.config and
 * the provider XML files under ~/Config.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.Helpers;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Configurations;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.Users;
using Newtonsoft.Json;
using BRARENEX.Web.Models.Auth;
using BRARENEX.Web.Models.ModuleNotification;
using BRARENEX.Web.Models.User;
using System.Web.Configuration;
using System.Configuration;
using BRARENEX.Web.Mapper;
using System;
using System.Linq;
using Resources;

namespace BRARENEX.Web.Controllers
{		  
	/// <summary>
	/// Controller whose only fields are the two service clients, which every action uses; actions
	/// share no other state of their own, so they can be called in any order.
	/// </summary>
	public class ConfigurationController	:	BaseController
    {
		#region Service Clients
        
		/// <summary>
		/// Client for the configuration service: config sections, usage statistics, host panel
		/// access lists, authentication and two-factor settings, module notifications and user
		/// profile templates.
		/// </summary>
		private readonly ConfigurationServiceClient _configurationServiceClient;
		/// <summary>
		/// Client for the users service, used for device notification screens and for each user's
		/// own two-factor settings and verification codes.
		/// </summary>
		private readonly UsersServiceClient _usersServiceClient;
		
		#endregion
        
        #region Constructor

        /// <summary>
		/// Constructor
		/// </summary>
		public ConfigurationController()
		{
            #region Service Clients Initialization
            
			// Both clients are built directly in the constructor, so each controller instance MVC
			// creates for a request gets fresh clients.
			_configurationServiceClient = new ConfigurationServiceClient();
			_usersServiceClient = new UsersServiceClient();
			
			#endregion
		}
		
		#endregion
        
        #region Actions
		
		#region BandwidthUsageSettings

		/// <summary>
		/// Renders the bandwidth settings form inside the Detail layout; the form posts to
		/// SaveBandwidthUsageSettings.
		/// </summary>
		[LayoutInjecter(Layouts.Detail)]
		public ActionResult BandwidthUsageSettings()
		{
			return View();
		}

		#endregion
		
		#region SaveBandwidthUsageSettings

		[HttpPost]
		public ActionResult SaveBandwidthUsageSettings(Dictionary<string,string> itemValues)
		{
			// A null dictionary is logged and answered with a null result, which MVC sends as an
			// empty response, so the client gets no success flag to read.
			if (itemValues == null)
			{
				Logger.Error("itemValues cannot be null");
				return null;
			}
			// Every posted key/value pair becomes one item of the "BandwidthUsageSettings"
			// section, with the form field name used verbatim as the item name; for example
			// {"Limit":"50"} saves one item named Limit with value "50".
			var jsonResult =
					_configurationServiceClient.SaveConfigSection(new ConfigurationItemModel
					{
						Name = "BandwidthUsageSettings",
						Description = "Bandwidth Usage Settings",
						ItemValues =
							itemValues.Select(i => new ConfigurationItemInputModel() {Name = i.Key, Value = i.Value}).ToList()
					});
			// A null service result means the call itself failed, so the general error text is
			// shown instead of service errors.
			if (jsonResult == null)
			{
				return Json(new {success = false, responseText = @GlobalResources.GeneralErrorMessage});
			}
			if (jsonResult.Status == ResultStatus.Success)
			{
				return Json(new {success = true, responseText = GlobalResources.SettingsSavedSuccessMessage});
			}
            // Warning is reported with success false plus status "warning", so the client can show
            // the service message differently from a hard error.
            if (jsonResult.Status == ResultStatus.Warning)
            {
                return Json(new { success = false, status = "warning", responseText = jsonResult.Message });
            }
		    // Any other status returns the error list collected by GetErrors().
		    return Json(new {success = false, responseText = jsonResult.GetErrors()});
		}

		#endregion

		#region DiskUsageSettings

		/// <summary>
		/// Renders the disk usage settings form, which posts to SaveDiskUsageSettings.
		/// </summary>
		[LayoutInjecter(Layouts.Detail)]
		public ActionResult DiskUsageSettings()
		{
			return View();
		}

		#endregion

		#region SaveDiskUsageSettings

		[HttpPost]
		public ActionResult SaveDiskUsageSettings(Dictionary<string,string> itemValues)
		{
			// Same rule as SaveBandwidthUsageSettings: null input is logged and yields an empty
			// response.
			if (itemValues == null)
			{
				Logger.Error("itemValues cannot be null");
				return null;
			}
			// Saves the posted pairs as the "DiskUsageSettings" section, one item per form field.
			var jsonResult = _configurationServiceClient.SaveConfigSection(new ConfigurationItemModel
			{
				Name = "DiskUsageSettings",
				Description = "Disk Usage Settings",
				ItemValues = itemValues.Select(i => new ConfigurationItemInputModel() {Name = i.Key, Value = i.Value}).ToList()
			});
			// The four result branches mirror SaveBandwidthUsageSettings, so the same client
			// script handles both forms.
			if (jsonResult == null)
			{
				return Json(new {success = false, responseText = @GlobalResources.GeneralErrorMessage});
			}
			if (jsonResult.Status == ResultStatus.Success)
			{
				return Json(new {success = true, responseText = GlobalResources.SettingsSavedSuccessMessage});
			}
            if (jsonResult.Status == ResultStatus.Warning)
            {
                return Json(new { success = false, status = "warning", responseText = jsonResult.Message });
            }
		    return Json(new {success = false, responseText = jsonResult.GetErrors()});
		}

		#endregion
		
		#region DiskUsageUsers

		/// <summary>
		/// Renders the user disk usage list page; the grid itself is loaded through
		/// DiskUsageUsersList.
		/// </summary>
		[LayoutInjecter(Layouts.List)]
		public ActionResult DiskUsageUsers()
		{
			return View();
		}

		#endregion
		
		#region DiskUsageUsersList

		/// <summary>
		/// Bind excludes Months, Flag and OwnerId, so a request cannot set those filters; only the
		/// remaining UsageSearchModel fields are bound from the request.
		/// </summary>
		public PartialViewResult DiskUsageUsersList([Bind(Exclude = "Months,Flag,OwnerId")] UsageSearchModel usageModel)
		{
			// FileTypeCode is overwritten with "TOTAL" whatever the client sent, so the service is
			// always asked for the TOTAL figures.
			usageModel.FileTypeCode = "TOTAL";
			var listResponse =
					_configurationServiceClient.DieskUsageList(usageModel);
			// All three checks must pass before the users are touched; otherwise the partial
			// renders with a null model, which the view must handle.
			if (listResponse != null && listResponse.IsSuccess && listResponse.Entity != null)
			{
			    // Each user name is replaced in place with the result of HashUserName before the
			    // partial sees it.
			    foreach (var item in listResponse.Result.Users)
			    {
                    item.UserName = this.HashUserName(item.UserName);
			    }
				return PartialView("_DiskUsageUsersList", listResponse.Entity);
			}
			return PartialView("_DiskUsageUsersList", null);
		}

		#endregion
		
		#region BandwidthUsageUsers

		/// <summary>
		/// Renders the bandwidth users list page; rows come from BandwidthUsageUsersList.
		/// </summary>
		[LayoutInjecter(Layouts.List)]
		public ActionResult BandwidthUsageUsers()
		{
			return View();
		}

		#endregion
		
		#region BandwidthUsageUsersList

		/// <summary>
		/// Same binding and FileTypeCode rules as DiskUsageUsersList, but the data come from
		/// BandwidthUsageList and render into _BandwidthUsageUsersList.
		/// </summary>
		public PartialViewResult BandwidthUsageUsersList([Bind(Exclude = "Months,Flag,OwnerId")] UsageSearchModel usageModel)
		{
			usageModel.FileTypeCode = "TOTAL";
			var listResponse =
					_configurationServiceClient.BandwidthUsageList(usageModel);
			if (listResponse != null && listResponse.IsSuccess && listResponse.Entity != null)
			{
                foreach (var item in listResponse.Result.Users)
                {
                    item.UserName = this.HashUserName(item.UserName);
                }
                return PartialView("_BandwidthUsageUsersList", listResponse.Entity);
			}
			return PartialView("_BandwidthUsageUsersList", null);
		}

		#endregion
		
		#region DiskUsageGraphPage

		/// <summary>
		/// Page hosting the disk usage charts for one user; the displayed name comes from the query
		/// string.
		/// </summary>
		[LayoutInjecter(Layouts.Detail)]
		public ActionResult DiskUsageGraphPage(int userId, string userName = "", bool hflag = false)
		{
            // With hflag set, the name is passed through HashControl.HashString before display;
            // otherwise the raw userName, empty by default, is shown.
            if (hflag)
                ViewBag.UserName = HashControl.HashString(userName);
            else
                ViewBag.UserName = userName;
			return View();
		}

		#endregion
		
		#region DiskUsageGraph

		/// <summary>
		/// Returns the disk usage chart for one owner; flag becomes the FileTypeCode and defaults
		/// to "TOTAL".
		/// </summary>
		[HttpGet]
		public PartialViewResult DiskUsageGraph(int userId, string flag = "TOTAL")
		{
	        var listResponse =
	            _configurationServiceClient.DiskUsageDuration(new UsageSearchModel() { FileTypeCode = flag, OwnerId = userId });
            // On any null, failed or empty response the chart partial gets a null model.
            if (listResponse != null && listResponse.IsSuccess && listResponse.Entity != null)
	        {
	            return PartialView("_DiskUsageGraph", listResponse.Entity);
	        }
			return PartialView("_DiskUsageGraph", null);
		}

	    /// <summary>
	    /// Lists the top resources by disk usage for one owner and module; pageSize, default 10, is
	    /// passed to the service as the page size.
	    /// </summary>
	    public PartialViewResult ListTopResourceDiskUsage(int userId,string moduleName,int pageSize=10)
		{
            var usageModel = new UsageSearchModel() { FileTypeCode = moduleName, OwnerId = userId, PageSize = pageSize };  
	        var listResponse =
	            _configurationServiceClient.DieskUsage(usageModel);
            if (listResponse != null && listResponse.IsSuccess && listResponse.Entity != null)
	        {
                // Equals is ordinal and case-sensitive, so only a moduleName of exactly "total"
                // puts Result.Total into ViewBag.ListTopResource; every other value, including
                // "TOTAL", uses Result.Coutner.
                if (usageModel.FileTypeCode.Equals("total"))
                {
                    ViewBag.ListTopResource = listResponse.Result.Total;
                }
                else
                {
                    ViewBag.ListTopResource = listResponse.Result.Coutner;
                }
                
	            return PartialView("_TopResourceDiskUsageList", listResponse.Entity);
	        }
            return PartialView("_TopResourceDiskUsageList", null);
		}

        /// <summary>
        /// Bandwidth counterpart of ListTopResourceDiskUsage: same request shape and the same
        /// choice between Result.Total and Result.Coutner, rendered into
        /// _TopResourceBandwidthUsageList.
        /// </summary>
        public PartialViewResult ListTopResourceBandwidthUsage(int userId, string moduleName, int pageSize = 10)
        {
            var usageModel = new UsageSearchModel() { FileTypeCode = moduleName, OwnerId = userId, PageSize = pageSize };
            var listResponse =
                _configurationServiceClient.BandwidthUsage(usageModel);
            if (listResponse != null && listResponse.IsSuccess && listResponse.Entity != null)
            {
                if (usageModel.FileTypeCode.Equals("total"))
                {
                    ViewBag.ListTopResource = listResponse.Result.Total;
                }
                else
                {
                    ViewBag.ListTopResource = listResponse.Result.Coutner;
                }
                return PartialView("_TopResourceBandwidthUsageList", listResponse.Entity);
            }
            return PartialView("_TopResourceBandwidthUsageList", null);
        }
		#endregion
		
		#region BandwidthUsageGraphPage

		/// <summary>
		/// Page hosting the bandwidth charts for one user; hflag switches between two fixed sets of
		/// ViewBag values that the view and its report links read.
		/// </summary>
		[LayoutInjecter(Layouts.Detail)]
		public ActionResult BandwidthUsageGraphPage(int userId, string userName = "", bool hflag = false)
		{
            // With hflag set, the user name goes through HashString, DivisionId and RoleName stay
            // null, IsHashRequired is true, and the count URL, URL type and module name stay plain
            // text.
            if (hflag)
            {
                ViewBag.UserName = HashControl.HashString(userName);
                ViewBag.DivisionId = null;
                ViewBag.RoleName = null;
                ViewBag.IsHashRequired = true;
                ViewBag.CountUrl = "ReportsCommon/UserActivites";
                ViewBag.UrlType = "User";
                ViewBag.ModuleName = "UserActivites";
            }
            else
            {
                // Without hflag, the name is shown as given, DivisionId and RoleName are "TOTAL",
                // IsHashRequired is false, and the three report link values are passed through
                // HashString instead.
                ViewBag.UserName = userName;
                ViewBag.DivisionId = "TOTAL";
                ViewBag.RoleName = "TOTAL";
                ViewBag.IsHashRequired = false;
                ViewBag.CountUrl = HashControl.HashString("ReportsCommon/UserActivites");
                ViewBag.UrlType = HashControl.HashString("User");
                ViewBag.ModuleName = HashControl.HashString("UserActivites");
            }
            
			return View();
		}

		#endregion
		
		#region BandwidthUsageGraph

		/// <summary>
		/// Bandwidth usage over time for one owner; only OwnerId and Months are set, with months
		/// defaulting to 1.
		/// </summary>
		[HttpGet]
		public PartialViewResult BandwidthUsageGraph(int userId, int months = 1)
		{
			var listResponse =
					_configurationServiceClient.BandwidthUsageDuration(new UsageSearchModel() {Months = months, OwnerId = userId});
			if (listResponse != null && listResponse.IsSuccess && listResponse.Entity != null)
			{
				return PartialView("_BandwidthUsageGraph", listResponse.Entity);
			}
			return PartialView("_BandwidthUsageGraph", null);
		}
		#endregion
		
		#region BandwidthUsageDaughnutGraph

		/// <summary>
		/// Donut chart data from the same BandwidthUsageDuration call as BandwidthUsageGraph, but
		/// keyed by Flag, default "TOTAL", instead of Months.
		/// </summary>
		[HttpGet]
		public PartialViewResult BandwidthUsageDaughnutGraph(int userId, string flag = "TOTAL")
		{
			var listResponse =
					_configurationServiceClient.BandwidthUsageDuration(new UsageSearchModel() {Flag = flag, OwnerId = userId});
			if (listResponse != null && listResponse.IsSuccess && listResponse.Entity != null)
			{
				return PartialView("_BandwidthUsageDaughnutGraph", listResponse.Entity);
			}
			return PartialView("_BandwidthUsageDaughnutGraph", null);
		}
		#endregion

		#region HostPanelAccess

		/// <summary>
		/// Host panel IP access page; its parts are loaded through AllowedIpAddresses,
		/// WhiteListIpAddresses, DeniedIpAddresses and HostPanelAccessConf.
		/// </summary>
		[LayoutInjecter(Layouts.Detail)]
		public ActionResult HostPanelAccess()
		{
			return View();
		}

		#endregion

		#region PermitHostPanelAccess

		[HttpPost]
		public ActionResult PermitHostPanelAccess(HostPanelAccessModel model)
		{
			// A null model gets status 500 with the general error text, while the later failures
			// keep status 200 and only set responseText.
			if (model == null)
			{
				Response.StatusCode = (int) System.Net.HttpStatusCode.InternalServerError;
				return Json(new {responseText = Resources.GlobalResources.GeneralErrorMessage});
			}
			// The exact string "allow" stores the whole access policy as a config section; any
			// other value adds a single address through PermitHostPanelAccess instead.
			if (model.WlOrBlFlag == "allow")
			{
				// The section always carries AccessSecure, the WlOrBdFlag item taken from
				// WlOrBlFlag, and IsDomainWise, with the non-string values saved through
				// ToString().
				ConfigurationItemModel itemmodel = new ConfigurationItemModel()
				{
					Name = ModuleConstants.HostPanelConf,
					Description = ModuleConstants.HostPanelConfDesc,
					ItemValues = new List<ConfigurationItemInputModel>()
			   {
				   new ConfigurationItemInputModel()
				   {
					   Name = ModuleConstants.AccessSecure,
					   Value = model.AccessSecure.ToString()
				   },
				   new ConfigurationItemInputModel()
				   {
					   Name = ModuleConstants.WlOrBdFlag,
					   Value = model.WlOrBlFlag
				   },
				   new ConfigurationItemInputModel()
				   {
					   Name = ModuleConstants.IsDomainWise,
					   Value = model.IsDomainWise.ToString()
				   }
			   }
				};
				// Exactly "permit" adds the whitelisted addresses item; any other value, including
				// null, adds the denied addresses item, so only one list is written per save.
				if (model.PermitOrDenyFlag == "permit")
				{
					itemmodel.ItemValues.Add(new ConfigurationItemInputModel()
					{
						Name = ModuleConstants.WhiteListedIpAddress,
						Value = model.WhiteListedIpAddress
					});
				}
				else
				{
					itemmodel.ItemValues.Add(new ConfigurationItemInputModel()
					{
						Name = ModuleConstants.DeniedIpAddresses,
						Value = model.DeniedIpAddresses
					});
				}
				// Success sends the client back to HostPanelAccess through redirectUrl with an
				// empty responseText; the other outcomes only carry text to show.
				var jsonResult = _configurationServiceClient.SaveConfigSection(itemmodel);
				if (jsonResult == null)
				{
					return Json(new {responseText = @Resources.GlobalResources.GeneralErrorMessage});
				}
				if (jsonResult.Status == ResultStatus.Success)
				{
					return Json(new {redirectUrl = WebBaseControler.GetActionUrl("HostPanelAccess"), responseText = ""});
				}
                if (jsonResult.Status == ResultStatus.Warning)
                {
                    return Json(new { responseText = jsonResult.Message });
                }
                return Json(new { responseText = jsonResult.GetErrors() });
			}
			else
			{
				// A PermitOrDenyFlag of "deny" picks the denied address field and the "blacklist"
				// type; every other value picks the whitelisted field and "whitelist".
				HostPanelAccessConfModel itemmodel = new HostPanelAccessConfModel()
				{
					IpAddress = model.PermitOrDenyFlag == "deny" ? model.DeniedIpAddresses : model.WhiteListedIpAddress,
					LoggedInUser = UserDetails == null ? string.Empty : UserDetails.UserName
				};
				var jsonResult = _configurationServiceClient.PermitHostPanelAccess(itemmodel.IpAddress, model.PermitOrDenyFlag == "deny" ? "blacklist" : "whitelist");
				if (jsonResult == null)
				{
					return Json(new { responseText = @Resources.GlobalResources.GeneralErrorMessage });
				}
				// Unlike the allow branch, Warning has no separate case here and falls through to
				// GetErrors().
				if (jsonResult.Status == ResultStatus.Success)
				{
					return Json(new { redirectUrl = WebBaseControler.GetActionUrl("HostPanelAccess"), responseText = "" });
				}
				return Json(new { responseText = jsonResult.GetErrors() });
			}

		}
		#endregion

		#region AllowedIpAddresses

		/// <summary>
		/// Builds the list of addresses allowed to reach the host panel, based on the WlOrBdFlag
		/// item of the host panel section.
		/// </summary>
		[HttpGet]
		public PartialViewResult AllowedIpAddresses()
		{
			var confVal = _configurationServiceClient.GetConfigSection(ModuleConstants.HostPanelConf);
			// The null-conditional chain gives null when the section has no entity or no
			// WlOrBdFlag item, which sends control to the intersect branch.
			var val = confVal.Entity?.ItemValues.FirstOrDefault(i => i.Name == ModuleConstants.WlOrBdFlag)?.Value;
			var whiteListIps = GetWhiteListIps();
			// In "allow" mode the whitelist alone is the allowed set; if it is null, the partial
			// renders with a null model.
			if (val == "allow")
			{
				if (whiteListIps != null)
					return PartialView("_AllowedIpAddresses", whiteListIps);
			}
			else
			{
				// Otherwise an address is allowed only when it is both whitelisted and not denied,
				// and both lists must be non-null.
				var notDeniedIps = GetNotDeniedIps();
				if (notDeniedIps != null && whiteListIps != null)
				{
					// Whitelist {A,B,C} with not-denied {B,C,D} gives {B,C}; Intersect also drops
					// duplicate values, and each result is wrapped in a new ConfigurationItemModel
					// with only Value set.
					var allowedIps = whiteListIps.Select(o => o.Value).Intersect(notDeniedIps.Select(o => o.Value)).Select(o => new ConfigurationItemModel { Value = o }).ToList();
					return PartialView("_AllowedIpAddresses", allowedIps);
				}
			}
			return PartialView("_AllowedIpAddresses", null);
		}
       
		#endregion

		#region WhiteListIpAddresses

		/// <summary>
		/// Renders the whitelisted addresses from GetWhiteListIps; a null result gives a null
		/// model.
		/// </summary>
		[HttpGet]
		public PartialViewResult WhiteListIpAddresses()
		{
			var model = GetWhiteListIps();
			if (model != null)
				return PartialView("_WhiteListIpAddresses", model);
			return PartialView("_WhiteListIpAddresses", null);
		}
		#endregion

		#region DeniedIpAddresses

		/// <summary>
		/// Renders the denied addresses from GetDeniedIps the same way.
		/// </summary>
		[HttpGet]
		public PartialViewResult DeniedIpAddresses()
		{
			var model = GetDeniedIps();

			if (model != null)
				return PartialView("_DeniedIpAddresses", model);
			return PartialView("_DeniedIpAddresses", null);
		}
		#endregion

		#region HostPanelAccessConf

		/// <summary>
		/// Renders an empty entry form; the not-denied and whitelisted lists go into ViewBag only
		/// when non-null, so the view must cope with either missing.
		/// </summary>
		[HttpGet]
		public PartialViewResult HostPanelAccessConf()
		{
			var notDeniedIps = GetNotDeniedIps();
			var whiteListIps = GetWhiteListIps();
			if (notDeniedIps != null)
				ViewBag.NotDeniedIps = notDeniedIps;
			if (whiteListIps != null)
				ViewBag.WhiteListIps = whiteListIps;
			return PartialView("_HostPanelAccessConf", new HostPanelAccessConfModel());
		}
		#endregion

		#region HostPanelAccessConf

		/// <summary>
		/// Adds one host panel access entry; GetSecureAccessVal, given the submitted ipAdr, decides
		/// whether the save goes ahead.
		/// </summary>
		[HttpPost]
		public ActionResult HostPanelAccessConf(HostPanelAccessConfModel confModel)
		{
			if (GetSecureAccessVal(confModel.ipAdr))
			{
				// The current user's name is recorded with the entry, or an empty string when
				// UserDetails is null.
				confModel.LoggedInUser = UserDetails == null ? string.Empty : UserDetails.UserName;
				var jsonResult = _configurationServiceClient.SaveHostPanelAccessConf(confModel);
				if (jsonResult == null)
				{
					return Json(new { responseText = @Resources.GlobalResources.GeneralErrorMessage });
				}
				if (jsonResult.Status == ResultStatus.Success)
				{
					return Json(new { redirectUrl = WebBaseControler.GetActionUrl("HostPanelAccess"), responseText = "" });
				}
				return Json(new { responseText = jsonResult.Message });
			}
			// When GetSecureAccessVal returns false, nothing is saved and the IpAccessAdded text,
			// formatted with the address, is returned.
			return Json(new { responseText = string.Format(Resources.GlobalResources.IpAccessAdded, confModel.ipAdr) });

		}
		#endregion

		#region DeleteAllHostPanelAccess

		/// <summary>
		/// Removes every host panel entry of the given accessType in one service call and, on
		/// success, asks the client to reload HostPanelAccess.
		/// </summary>
		public ActionResult DeleteAllHostPanelAccess(string accessType)
		{
			var jsonResult = _configurationServiceClient.DeleteAllHostPanelAccess(accessType);

			if (jsonResult == null)
			{
				return Json(new { responseText = @Resources.GlobalResources.GeneralErrorMessage });
			}
			if (jsonResult.Status == ResultStatus.Success)
			{
				return Json(new { redirectUrl = WebBaseControler.GetActionUrl("HostPanelAccess"), responseText = "" });
			}
			return Json(new { responseText = jsonResult.Message });
		}
		#endregion

		#region DeleteHostPanelAccess

		/// <summary>
		/// Removes one address from the list named by accessType; failures return the service
		/// message rather than GetErrors().
		/// </summary>
		public ActionResult DeleteHostPanelAccess(string ipAddress, string accessType)
		{
			var jsonResult = _configurationServiceClient.DeleteHostPanelAccess(ipAddress, accessType);

			if (jsonResult == null)
			{
				return Json(new { responseText = @Resources.GlobalResources.GeneralErrorMessage });
			}
			if (jsonResult.Status == ResultStatus.Success)
			{
				return Json(new { redirectUrl = WebBaseControler.GetActionUrl("HostPanelAccess"), responseText = "" });
			}
			return Json(new { responseText = jsonResult.Message });
		}
		#endregion

		#region GetTotalUsage

		/// <summary>
		/// Turns raw usage values into percentages of their sum, rounded to two places: values 1
		/// and 2 sum to 3 and give 33.33 and 66.67, while values 30 and 70 give 30 and 70.
		/// </summary>
		private IList<UsageModel> GetTotalUsage(IList<UsageModel>
													 bandwidthUsage)
		{
			//Get the total sum for bandwidth matched
			var totalBandwidthConsumed = bandwidthUsage.Sum(item => item.Value);
			//Calculate the percentage for the matching bandwidth
			IList<UsageModel> bandwidthPercentage = bandwidthUsage.Select(item =>
																		   new UsageModel
																		   {

																			   Value = Math.Round(((double)item.Value / totalBandwidthConsumed) * 100, 2)
																		   }).ToList();
			// The new items carry only Value. An empty input yields an empty list, and a zero sum
			// makes the floating-point division produce NaN or infinity rather than throw.
			return bandwidthPercentage;
		}

		#endregion

		#region PasswordComplexity

		/// <summary>
		/// Guarded by ValidateRights for the "Configurations-UpdatePasswordComplexity" right, with
		/// PermissionActions.Logout passed as its action.
		/// </summary>
		[ValidateRights("Configurations-UpdatePasswordComplexity", PermissionActions.Logout)]
		[LayoutInjecter(Layouts.Detail)]
		public ActionResult PasswordComplexity()
		{
			return View();
		}

		#endregion

		#region SavePasswordComplexity

		[HttpPost]
		public ActionResult SavePasswordComplexity(Dictionary<string, string> itemValues)
		{
			// Unlike the bandwidth and disk saves, a null dictionary here returns the empty
			// response without logging.
			if (itemValues == null) return null;
			// Saved as the "PasswordComplexity" section, one item per posted field.
			var jsonResult =
					_configurationServiceClient.SaveConfigSection(new ConfigurationItemModel
					{
						Name = "PasswordComplexity",
						Description = "Password Complexity Configuration",
						ItemValues = itemValues.Select(i => new ConfigurationItemInputModel() { Name = i.Key, Value = i.Value }).ToList()
					});
			if (jsonResult == null)
			{
				return Json(new { success = false, responseText = @GlobalResources.GeneralErrorMessage });
			}
		    if (jsonResult.Status == ResultStatus.Success)
			{
				return Json(new { success = true, responseText = GlobalResources.SettingsSavedSuccessMessage });
			}
		    if (jsonResult.Status == ResultStatus.Warning)
		    {
		        return Json(new { success = false, status = "warning", responseText = jsonResult.Message });
		    }
		    return Json(new { success = false, responseText = jsonResult.GetErrors() });
		}

		#endregion
		#region GeneralSettings

		/// <summary>
		/// Renders the general settings form, which posts to SaveGeneralSettings.
		/// </summary>
		[LayoutInjecter(Layouts.Detail)]
		public ActionResult GeneralSettings()
		{
			return View();
		}

		#endregion

		#region SaveGeneralSettings

		[HttpPost]
		public ActionResult SaveGeneralSettings(Dictionary<string, string> itemValues)
		{

			// Null input gives an empty response and saves nothing.
			if (itemValues == null) return null;

			// Every posted field becomes an item of the "General" section; result handling matches
			// the other section saves.
			var jsonResult =
				_configurationServiceClient.SaveConfigSection(new ConfigurationItemModel
				{
					Name = "General",
					Description = "General Configuration",
					ItemValues = itemValues.Select(i => new ConfigurationItemInputModel() { Name = i.Key, Value = i.Value }).ToList()
				});
			if (jsonResult == null)
			{
				return Json(new { success = false, responseText = @GlobalResources.GeneralErrorMessage });
			}
			if (jsonResult.Status == ResultStatus.Success)
			{
				return Json(new { success = true, responseText = GlobalResources.SettingsSavedSuccessMessage });
			}
            if (jsonResult.Status == ResultStatus.Warning)
            {
                return Json(new { success = false, status = "warning", responseText = jsonResult.Message });
            }
			return Json(new { success = false, responseText = jsonResult.GetErrors() });
		}

		#endregion
		#region AdditionalServices

		/// <summary>
		/// Only returns the view; its values are saved by SaveAdditionalServices.
		/// </summary>
		[LayoutInjecter(Layouts.Detail)]
		public ActionResult GetAdditionalServices()
		{
            return View();
		}

		#endregion

		#region SaveAdditionalServices

		[HttpPost]
		public ActionResult SaveAdditionalServices(Dictionary<string, string> itemValues)
		{

			if (itemValues == null) return null;

			// Saved under the section name held in CommonConstants.ProductServices.
			var jsonResult =
				_configurationServiceClient.SaveConfigSection(new ConfigurationItemModel
				{
					Name = CommonConstants.ProductServices,
					Description = "Product Services Configuration",
					ItemValues = itemValues.Select(i => new ConfigurationItemInputModel() { Name = i.Key, Value = i.Value }).ToList()
				});
			if (jsonResult == null)
			{
				return Json(new { success = false, responseText = @GlobalResources.GeneralErrorMessage });
			}
			if (jsonResult.Status == ResultStatus.Success)
			{
				return Json(new { success = true, responseText = GlobalResources.SettingsSavedSuccessMessage });
			}
            if (jsonResult.Status == ResultStatus.Warning)
            {
                return Json(new { success = false, status = "warning", responseText = jsonResult.Message });
            }
			return Json(new { success = false, responseText = jsonResult.GetErrors() });
		}

		#endregion
		#region AuthenticationSettings

		/// <summary>
		/// Prepares the authentication page from two service calls: the "DefaultCompanyAuthType"
		/// section and the list of auth settings.
		/// </summary>
		[LayoutInjecter(Layouts.Detail)]
		public ActionResult AuthenticationSettings()
		{ 
			var result = _configurationServiceClient.GetConfigSection("DefaultCompanyAuthType");
            var authSettingsResult = _configurationServiceClient.GetAuthSettings();
            // When GetAuthSettings returns null, the ViewBag auth options are not set and the page
            // still renders from the section result.
            if (authSettingsResult != null)
            {
                // A failed auth settings call ends the action with status 500 and the service
                // message as JSON; AllowGet is needed because this is a GET action.
                if (authSettingsResult.Status == ResultStatus.Failed)
                {
                    Response.StatusCode = (int)System.Net.HttpStatusCode.InternalServerError;
                    return Json(new { responseText = authSettingsResult.Message }, JsonRequestBehavior.AllowGet);
                }
                var authMethods = null as List<ControlValueModel>;
                var newAuthMethods = null as IList<AuthSettingModel>;
                // Outside the cloud platform (compared in lower case) all mapped methods are
                // offered, then narrowed by the AuthMethods app setting when it exists.
                if (platformVariables.Platform.ToLower() != "cloud")
                {
                    newAuthMethods = OrganizationMapper.GetAuthSettingsViewModel(authSettingsResult.Result.AuthSettings);
                    var authMethodCsvs = System.Configuration.ConfigurationManager.AppSettings.GetValues("AuthMethods");
                    if (authMethodCsvs != null)
                    {
                        // GetValues returns every value stored under AuthMethods; each is split on
                        // commas and trimmed, so "AD, SP" keeps only the methods whose Code is AD
                        // or SP.
                        newAuthMethods = newAuthMethods.Where(o => authMethodCsvs.SelectMany(s => s.Split(',')).Select(s => s.Trim()).Contains(o.Code)).ToList();
                    }
                }
                else
                {
                    // On the cloud platform the "AD" method is always removed and no app setting
                    // filter applies.
                    newAuthMethods = OrganizationMapper.GetAuthSettingsViewModel(authSettingsResult.Result.AuthSettings).Where(o => o.Code != "AD").ToList();
                }
			ViewBag.AuthOptions = newAuthMethods;
                // authMethods is never assigned after its null start, so AuthMethodsRequired is
                // set to false here.
                ViewBag.AuthMethodsRequired = authMethods != null && authMethods.Any();
            }
            
			// On success the first section item gives both ViewBag.AuthType and the view model;
			// NoRecordFound renders the page without a model, and any other status becomes a 500
			// JSON reply.
			if (result.IsSuccess)
			{
				ViewBag.AuthType = result.Entity.ItemValues.First().Value;
				return View(result.Entity.ItemValues.First());
			}
			if (result.Status == ResultStatus.NoRecordFound)
			{
				return View();
			}
			Response.StatusCode = (int)System.Net.HttpStatusCode.InternalServerError;
			return Json(new { responseText = result.Message }, JsonRequestBehavior.AllowGet);

		}

		#endregion

		#region SaveAuthenticationSettings

		/// <summary>
		/// Saves which authentication methods are on, rewrites web.config and provider files to
		/// match, then sends the client to the login page.
		/// </summary>
		[HttpPost]
		public ActionResult SaveAuthenticationSettings(Dictionary<string, string> itemValues)
		{
			if (itemValues == null) return null;

			// Each key is a method code and each value is parsed by Convert.ToBoolean, which
			// accepts "True" or "false" in any case and throws FormatException on other text.
			var jsonResult =
			_configurationServiceClient.SaveAuthSettings(new AuthSettingsModel
				{
					AuthSettings = itemValues.Select(i => new AuthSettingModel() { Code = i.Key, Status = Convert.ToBoolean(i.Value) }).ToList()
				});
			if (jsonResult == null)
			{
				return Json(new { responseText = GlobalResources.GeneralErrorMessage });
			}
			// Files are only touched after the service accepted the settings; a Warning or error
			// leaves them unchanged.
			if (jsonResult.Status == ResultStatus.Success)
			{
				//Update the configuration values in configuration.
				foreach (var itemKey in itemValues)
				{
					// This is an exact, case-sensitive match on "False", so a method posted as
					// "false" is parsed as off above but skips this block.
					if (itemKey.Value == "False")
					{
						// For each disabled method, web.config is reopened, its authentication
						// mode set to Forms, and saved before the provider-specific step.
						Configuration webConfig = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");
						AuthenticationSection section = (AuthenticationSection)webConfig.GetSection("system.web/authentication");
						if(section!=null)
							section.Mode = AuthenticationMode.Forms;
						webConfig.Save(ConfigurationSaveMode.Full); // Mono drops the loaded appSettings from a Modified save
						// Any exception from the provider steps is logged under
						// "AuthenticationSettings" and the loop moves on to the next method.
						try
						{
							 // For SP, each child of the second top-level node of
							 // ServiceProviders.xml gets its isActive attribute set to "false";
							 // children without that attribute are left alone.
							 if (itemKey.Key == "SP")
							{
								var savePath = Server.MapPath("~/Config/ServiceProviders.xml");
                                try
                                {
								var spXmldoc = new System.Xml.XmlDocument();
								// Clearing XmlResolver stops Load from fetching external entities
								// or DTDs referenced by the file.
								spXmldoc.XmlResolver = null;
								spXmldoc.Load(savePath);
								var serviceNodes = spXmldoc.ChildNodes[1].ChildNodes;
								foreach (System.Xml.XmlNode childnode in serviceNodes)
								{
                                        var attr = childnode.Attributes["isActive"]; // get the attribute of the node
										if (attr != null)
											attr.Value = "false";
                                }
								// The edited document is written back to the same path; a load,
								// edit or save error is logged and does not stop the action.
								spXmldoc.Save(savePath);
							}
                                catch (Exception ex)
                                {
                                    Logger.Error(string.Format("Exception occured while updating the config file for ServiceProviders node in ServiceProviders.xml, Message: {0}", ex.Message));
                                }
                            }
							else if (itemKey.Key == "AD")
							{
								// For AD, IdentityProvider.xml is edited the same way, except that
								// each child's second attribute by position is set to "false",
								// whatever its name.
								var savePath = Server.MapPath("~/Config/IdentityProvider.xml");
                                try
                                {
								var spXmldoc = new System.Xml.XmlDocument();
								spXmldoc.XmlResolver = null;
								spXmldoc.Load(savePath);
								var serviceNodes = spXmldoc.ChildNodes[1].ChildNodes;
								foreach (System.Xml.XmlNode childnode in serviceNodes)
								{
									var attr = childnode.Attributes[1]; // get the attribute of the node
										if (attr != null)
											attr.Value = "false";
                                }
								spXmldoc.Save(savePath);
							}
                                catch (Exception ex)
                                {
                                    Logger.Error(string.Format("Exceptin occured while updating the config file for ServiceProviders node in ServiceProviders.xml, Message: {0}", ex.Message));
                                }
                            }
							else if (itemKey.Key == "OP")
							{
                                // For OP and for the AppConsts.HCAuth code, the matching key is
                                // written into the runtime ConfigurationManager.AppSettings
                                // collection, not into web.config.
                                ConfigurationManager.AppSettings["ssoOpenId.isActive"] = "true";
							}
                            else if (itemKey.Key == AppConsts.HCAuth)
							{
                                ConfigurationManager.AppSettings["ssoMobileApp.isActive"] = "true";
							}
						}
						catch (Exception ex)
						{
							Logger.Error("AuthenticationSettings", ex);
						}
					}
				}
				
				// web.config is opened again after the loop, so the provider choice is applied to
				// the file as the loop left it.
				Configuration webConfig2 = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");
				var section2 = (AuthenticationSection)webConfig2.GetSection("system.web/authentication");
				if (section2 != null)
				{
    // Providers are checked in fixed priority: AppConsts.HCAuth, then OP, then SP, otherwise
    // ADAuth. Each key is tested with Contains before indexing, so a missing key is never read;
    // {"OP":"False","SP":"True"} selects CAuth.
    if (itemValues.Keys.Contains(AppConsts.HCAuth) && Convert.ToBoolean(itemValues[AppConsts.HCAuth]))
					{
						section2.Mode = AuthenticationMode.None;
                        // Remove runs before Add so ActiveProviderKey ends up with exactly one
                        // value.
                        webConfig2.AppSettings.Settings.Remove(CommonConstants.ActiveProviderKey);
                        webConfig2.AppSettings.Settings.Add(CommonConstants.ActiveProviderKey, "AuthWebSite");
                    }
					else if (itemValues.Keys.Contains("OP") && Convert.ToBoolean(itemValues["OP"]))
					{
						section2.Mode = AuthenticationMode.None;
                        webConfig2.AppSettings.Settings.Remove(CommonConstants.ActiveProviderKey);
                        webConfig2.AppSettings.Settings.Add(CommonConstants.ActiveProviderKey, "OpenID");
                    }
					else if (itemValues.Keys.Contains("SP") && Convert.ToBoolean(itemValues["SP"]))
					{
						section2.Mode = AuthenticationMode.None;
                        webConfig2.AppSettings.Settings.Remove(CommonConstants.ActiveProviderKey);
                        webConfig2.AppSettings.Settings.Add(CommonConstants.ActiveProviderKey, "CAuth");
                    }
					else
					{
						// Every branch sets mode None; only the provider name stored under
						// ActiveProviderKey differs.
						section2.Mode = AuthenticationMode.None;
                        webConfig2.AppSettings.Settings.Remove(CommonConstants.ActiveProviderKey);
                        webConfig2.AppSettings.Settings.Add(CommonConstants.ActiveProviderKey, "ADAuth");
                    }
				}
                // Saved with ConfigurationSaveMode.Full, as in the loop, before the client is
                // redirected to Account/Login.
                webConfig2.Save(ConfigurationSaveMode.Full);
                
				return Json(new { redirectUrl = WebBaseControler.GetActionUrl("Login", "Account"), responseText = "" });
			}
			if (jsonResult.Status == ResultStatus.Warning)
			{
				return Json(new { responseText = jsonResult.Message });
			}
			return Json(new { responseText = jsonResult.GetErrors() });
		}
		#endregion
		#region GetAuthSettingSection

		/// <summary>
		/// Renders the partial named after the section: sectionName "AD" renders "_ADSettings" with
		/// that section's items, or with a null model when the lookup fails.
		/// </summary>
		public PartialViewResult GetAuthSettingSection(string sectionName)
		{
			var result = _configurationServiceClient.GetConfigSection(sectionName);
			return result.IsSuccess
				? PartialView(string.Format("_{0}Settings", sectionName), result.Entity.ItemValues)
				: PartialView(string.Format("_{0}Settings", sectionName), null);
		}
		#endregion

		#region CheckAdConnectivity

		/// <summary>
		/// Asks the service to test a directory connection with the given controller, admin
		/// account, root OU and auth type, recording the current user as LoggedInUser.
		/// </summary>
		public JsonResult CheckAdConnectivity(string domainController, string adAdmin, string password,
			string rootOu, string authType)
		{
			// A null or empty argument is rejected with status 400 before the service is called.
			if (string.IsNullOrEmpty(domainController) || string.IsNullOrEmpty(adAdmin) || string.IsNullOrEmpty(password) ||
				string.IsNullOrEmpty(rootOu) || string.IsNullOrEmpty(authType))
			{
				Response.StatusCode = (int)System.Net.HttpStatusCode.BadRequest;
				return Json(new { responseText = GlobalResources.GeneralErrorMessage }, JsonRequestBehavior.AllowGet);
			}
			var response = _configurationServiceClient.CheckAdConnectivity(new ConfigurationModel()
			{
				DomainController = domainController,
				CompanyAuthType = authType,
				ActiveDirectoryAdminPassword = password,
				ActiveDirectoryAdminUserName = adAdmin,
				ActiveDirectoryRootOu = rootOu,
				LoggedInUser = UserDetails == null ? string.Empty : UserDetails.UserName
			});
			// A null response returns the general error text, a success returns
			// ConnectionSuccessMessage, and any other outcome also returns the general error text
			// without the service's own message.
			if (response == null) return new JsonResult { Data = new { responseText = GlobalResources.GeneralErrorMessage } };
			if (response.IsSuccess)
			{
				return new JsonResult
				{
					Data = new { responseText = GlobalResources.ConnectionSuccessMessage },
					JsonRequestBehavior = JsonRequestBehavior.AllowGet
				};
			}
            return new JsonResult { Data = new { responseText = GlobalResources.GeneralErrorMessage }, JsonRequestBehavior = JsonRequestBehavior.AllowGet };
		}

		#endregion

		#region DeviceNotificationsSetting

		/// <summary>
		/// Builds one row per screen listed in the SupportedNotificationScreens app setting, then
		/// overlays the saved screen settings.
		/// </summary>
		[LayoutInjecter(Layouts.Detail)]
		public ActionResult DeviceNotificationsSetting()
		{

			// Name replaces underscores with spaces, and Value joins the lower-cased screen name
			// with the AppPathsConstants parts and a "0"; for "Shared_Files", Name is "Shared
			// Files" and the middle of Value is "shared_files".
			var appPaths = System.Configuration.ConfigurationManager.AppSettings.GetValues("SupportedNotificationScreens").Select(o => new NotificationScreenModel()
			{
				Name = o.Replace("_", " "),
				Value = AppPathsConstants.NotificationAppPerfix + o.ToLower() + AppPathsConstants.NotificationAppPersuffix + "0" + AppPathsConstants.NotificationAppSuffix
			}).ToList();
			// When the screen settings call fails, every row keeps its default flags.
			var screenSettings = _usersServiceClient.GetScreenSettings();
			if (screenSettings.IsSuccess)
			{
				foreach (var appPath in appPaths)
				{
					// Rows match settings by exact AppPath; SingleOrDefault throws if two settings
					// share a path, and a row with no match keeps its defaults.
					var setting = screenSettings.Result.ScreenSettings.SingleOrDefault(o => o.AppPath.Equals(appPath.Value));
					if (setting == null) continue;
					appPath.IsEnabled = setting.IsChecked;
					appPath.IsForced = setting.IsForced;
					appPath.AppPath = setting.AppPath;
				}
			}
			return View(appPaths);
		}

		#endregion

		#region DeviceNotificationsSetting

		/// <summary>
		/// Saves the screens posted as path keys, each value holding flags separated by one of
		/// CommonConstants.Delimiters.
		/// </summary>
		[HttpPost]
		public ActionResult DeviceNotificationsSetting(Dictionary<string, string> itemValues)
		{
			if (itemValues == null)
			{
				Logger.Error("itemValues cannot be null");
				return null;
			}

			// ScreenName is derived from the key by GetDbFormat, while AppPath keeps the key as
			// posted. IsChecked comes from the first split part and IsForced from the last, so a
			// one-part value sets both flags from that part; each part must parse as a boolean.
			var jsonResult = _usersServiceClient.SaveNotificationSettings(new UserNotificationsModel()
			{
				NotificationScreens = itemValues.Select(o => new UserNotificationScreenModel()
				{
					ScreenName = GetDbFormat(o.Key),
					IsChecked = Convert.ToBoolean(o.Value.Split(CommonConstants.Delimiters).First()),
                    IsForced = Convert.ToBoolean(o.Value.Split(CommonConstants.Delimiters).Last()),
					AppPath = o.Key
				}).ToList()
			});
			if (jsonResult == null)
			{
				return Json(new { success = false, responseText = @GlobalResources.GeneralErrorMessage });
			}
			if (jsonResult.Status == ResultStatus.Success)
			{
				// Success uses DefaultViewsSavedSuccessMessage rather than the settings saved
				// text.
				return Json(new { success = true, responseText = GlobalResources.DefaultViewsSavedSuccessMessage });
			}
            if (jsonResult.Status == ResultStatus.Warning)
            {
                return Json(new { success = false, status = "warning", responseText = jsonResult.Message });
            }
			return Json(new { success = false, responseText = jsonResult.GetErrors() });
		}
		#endregion

		#region GetDbFormat

		/// <summary>
		/// Converts a posted app path to the screen name sent to the service: for
		/// "/files/shared/0", trimming gives "files/shared/0", cutting two characters gives
		/// "files/shared", replacing slashes gives "files_shared", and upper-casing the first
		/// character gives "Files_shared".
		/// </summary>
		private string GetDbFormat(string fromFrontEnd)
		{
			fromFrontEnd = fromFrontEnd.TrimStart('/');
			// After trimming, a string shorter than two characters makes Remove throw, and a
			// string of exactly two leaves an empty string whose [0] access throws.
			fromFrontEnd = fromFrontEnd.Remove(fromFrontEnd.Length - 2);
			fromFrontEnd = fromFrontEnd.Replace('/', '_');
			fromFrontEnd = char.ToUpper(fromFrontEnd[0]) + fromFrontEnd.Substring(1);
			return fromFrontEnd;
		}

		#endregion
		
		#region TwoFactorAuthSetting

		/// <summary>
		/// Shows the system-wide two-factor settings from the service entity.
		/// </summary>
		[LayoutInjecter(Layouts.Detail)]
		public ActionResult TwoFactorAuthSetting()
		{
			var result = _configurationServiceClient.GetTwoFactorAuthConfigurationSetting();
			return View(result.Entity);
		}
        /// <summary>
        /// Shows the current user's own two-factor methods and preferred type.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult UserTwoFactorAuthSetting()
        {
            var objResult = _usersServiceClient.GetTwoFactorAuthSetting();

            // ToOtpFlag turns "Otp" into "true" and anything else into "false" for the view.
            ViewBag.PreferedAuthType = ToOtpFlag(objResult.Result.PreferedAuthType);
            var model = objResult.Result.MethodTypes.Select(TwoFactorAuthMapper.ToTwoFactorMethodTypeModel).ToList();
            // PhoneRequired and EmailRequired are the string "true" or an empty string, not
            // booleans.
            ViewBag.PhoneRequired = model.Any(t => t.AuthType == "Phone") ? "true" : "";
            ViewBag.EmailRequired = model.Any(t => t.AuthType == "Email") ? "true" : "";
            return View(new TwoFASettingModel()
            {
                MethodModel = new TwoFAMethodModel()
                {
                    Email = objResult.Result.Email,
                    PhoneNo = objResult.Result.PhoneNo,
                    CountryCode = objResult.Result.CountryCode,
                    SendEmail = model.Any(t => t.AuthType == "Email"),
                    SendSms = model.Any(t => t.AuthType == "Phone")

                },
                IsUpdate = objResult.Result.IsUpdate
            });
        }
        /// <summary>
        /// Saves the current user's two-factor methods; SelectedUserModes holds the mode names
        /// chosen on the form.
        /// </summary>
        [HttpPost]
        public ActionResult UserTwoFactorAuthSetting(TwoFASettingModel model)
        {
            // The save goes ahead when at least one mode is selected or when SendEmail and SendSms
            // are both false; otherwise the reply carries IsError and the Select_ATleast_N_Options
            // text.
            if (model.MethodModel.SelectedUserModes.Any()||(model.MethodModel.SendEmail == false && model.MethodModel.SendSms == false))
            {
                var methods = new List<TwoFactorMethodTypeModel>();
                model.MethodModel.SelectedUserModes.ForEach(t =>
                {
                    // Mode names match case-insensitively: "email" stores the e-mail passed
                    // through CommonHelper.HashValue, "sms" stores the processed country code
                    // followed by the processed phone number, and other names are ignored.
                    if (t.ToLower() == "email")
                    {
                        methods.Add(new TwoFactorMethodTypeModel { AuthType = "Email", Data = CommonHelper.HashValue(model.MethodModel.Email) });
                    }
                    if (t.ToLower() == "sms")
                    {
                        methods.Add(new TwoFactorMethodTypeModel { AuthType = "Phone", Data = CommonHelper.HashValue(model.MethodModel.CountryCode) + CommonHelper.HashValue(model.MethodModel.PhoneNo) });
                    }
                });
                // With no recognised mode, a single "None" method with empty data is sent, so the
                // service never receives an empty list.
                if (!methods.Any())
                    methods.Add(new TwoFactorMethodTypeModel { AuthType = "None", Data = "" });
                // PreferedAuthType is "Otp" only when IsOtp equals "Otp" exactly; any other value
                // saves "Link".
                var objRst = _usersServiceClient.SaveTwoFactorSettings(new UserTwoFactorAuthSettingModel()
                {
                    LoggedInUserName = UserDetails.UserName,
                    MethodTypes = methods,
                    PreferedAuthType = Convert.ToBoolean(ToOtpFlag(model.MethodModel.IsOtp)) ? "Otp" : "Link"
                });
                // A Success that still carries a message is reported as success false with that
                // message; only an empty message gives the saved text.
                if (objRst.Status == ResultStatus.Success)
                {
					if (!string.IsNullOrWhiteSpace(objRst.Message))
					{
						return Json(new { success = false, responseText = objRst.Message }, JsonRequestBehavior.AllowGet);
					}

                    return Json(new { success = true, responseText = Resources.GlobalResources.SettingsSavedSuccessMessage }, JsonRequestBehavior.AllowGet);

                }
				if (objRst.Status == ResultStatus.Warning)
				{
					return Json(new { success = false, status = "warning", responseText = objRst.Message }, JsonRequestBehavior.AllowGet);
				}
                return Json(new { success = false, responseText = Resources.GlobalResources.GeneralErrorMessage }, JsonRequestBehavior.AllowGet);

            }
            return Json(new { IsError = true, responseText = Resources.GlobalResources.Select_ATleast_N_Options }, JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Asks the users service to send a verification code: "SMS" in any case is sent as the
        /// "Phone" type, other types pass through unchanged, and the current user name serves as
        /// both data and requester.
        /// </summary>
        [HttpPost]
        public ActionResult SendVerificationCode(string authType)
        {
            var objRst = _usersServiceClient.GetVccodee(new TwoFaAuthMethodRequestModel()
            {
                AuthType = authType.Equals("SMS", StringComparison.InvariantCultureIgnoreCase) ? "Phone" : authType,
                Data = UserDetails.UserName,
                LoggedInUserName = UserDetails.UserName
            });
            if (objRst.Status == ResultStatus.Success)
            {
                return Json(new { success = true, responseText = Resources.GlobalResources.OtpSendSuccessMessage }, JsonRequestBehavior.AllowGet);
            }
            return Json(new { success = false, responseText = Resources.GlobalResources.GeneralErrorMessage }, JsonRequestBehavior.AllowGet);
        }

		/// <summary>
		/// Saves the system-wide two-factor configuration; a null model gets status 500, and
		/// success redirects back to TwoFactorAuthSetting.
		/// </summary>
		[HttpPost]
		public ActionResult TwoFactorAuthSetting(TwoFactorAuthConfigurationModel configurationModel)
		{
			if (configurationModel == null)
			{
				Response.StatusCode = (int)System.Net.HttpStatusCode.InternalServerError;
				return Json(new { responseText = Resources.GlobalResources.GeneralErrorMessage });
			}
			var jsonResult = _configurationServiceClient.SaveTwoFactorAuthConfigurationSetting(configurationModel);
			if (jsonResult == null)
			{
				return Json(new { responseText = @Resources.GlobalResources.GeneralErrorMessage });
			}
			if (jsonResult.Status == ResultStatus.Success)
			{
				return Json(new { redirectUrl = WebBaseControler.GetActionUrl("TwoFactorAuthSetting"), responseText = "" });
			}
			return Json(new { responseText = jsonResult.GetErrors() });
		}
		#endregion

		#region ModuleNotificationSettings
		/// <summary>
		/// Loads module notifications with their ripples, types and modes; when the call fails,
		/// every list in the model is null.
		/// </summary>
		[HttpGet]
		[LayoutInjecter(Layouts.Dialog)]
		public ActionResult ListModuleNotificationSettings()
		{
			var sets =
				_configurationServiceClient.ListModuleNotificationSettings();

			return View(new EventNotificationsModel()
			{
				ModuleNotifications = sets.IsSuccess ? sets.Result.ModuleNotifications : null,
				Ripples = sets.IsSuccess ? sets.Result.Ripples : null,
				Types = sets.IsSuccess ? sets.Result.Types : null,
				NotificationModes = sets.IsSuccess ? sets.Result.NotificationModes : null

			});
		}

		/// <summary>
		/// A null post returns redirectUrl false with an empty message, and a post without
		/// ModuleNotifications gets status 500 with the general error text.
		/// </summary>
		[HttpPost]
		public ActionResult SaveModuleNotificationSettings(EventNotificationsModel modeuleSettings)
		{

			if (modeuleSettings == null)
			{
				return Json(new { redirectUrl = false, responseText = "" });
			}
			if (modeuleSettings.ModuleNotifications != null)
			{
				// A new model is built from the four posted lists, so only these are sent; the
				// reply is the saved text on success or the service message otherwise.
				var sets =
				   _configurationServiceClient.SaveModuleNotificationSettings(new EventNotificationsModel
					{
						ModuleNotifications = modeuleSettings.ModuleNotifications,
						Ripples = modeuleSettings.Ripples,
						Types = modeuleSettings.Types,
						NotificationModes = modeuleSettings.NotificationModes
					});
				return Json(sets.IsSuccess
					? new { success = true, responseText = Resources.GlobalResources.SettingsSavedSuccessMessage }
					: new { success = false, responseText = sets.Message });
			}
			Response.StatusCode = (int)System.Net.HttpStatusCode.InternalServerError;
			return Json(new { redirectUrl = false, responseText = Resources.GlobalResources.GeneralErrorMessage });
		}
		#endregion
		#region Profile Defaults

		/// <summary>
		/// Template id 0 opens an empty template for creation; any other id loads that template,
		/// sets edit mode and shows the first template returned.
		/// </summary>
		[LayoutInjecter(Layouts.Detail)]
		public ActionResult UserProfileDefaults(int templateId = 0)
		{
			if (templateId != 0)
			{
				//Get the profile defaults stored against the id
				var result = _configurationServiceClient.GetUserProfileTemplate(new UserProfileDefaultsTemplateRequestModel() { TemplateId = templateId, SearchText = "", PageNo = 0, PageSize = 0, SortOrder = "" });
				ViewBag.EditMode = 1;
				ViewBag.TemplateId = templateId;
				return View(result.Result.Templates.First());
			}
			return View(new UserProfileDefaultsTemplateModel());
		}
		#endregion

		#region ListUserProfileTemplates
		[LayoutInjecter(Layouts.Detail)]
		public ActionResult ListUserProfileTemplates(int templateId = 0)
		{
			ViewBag.TemplateId = templateId;
			// PageNo 0 with PageSize 9999 lets one request return up to 9999 templates for the
			// combobox options.
			var result = _configurationServiceClient.GetUserProfileTemplate(new UserProfileDefaultsTemplateRequestModel() { PageNo = 0, PageSize = 9999 });
			var test = result.Result.Templates.Select(template => new AyncComboboxDataOptionModel { Text = template.TemplateName, Value = template.Id }).ToList();
			ViewBag.TemplatesList = test;
			return View();
		}
		#endregion

		#region GetAllProfileTemplates

		/// <summary>
		/// Returns all templates as combobox text/value pairs, or an empty list when the lookup
		/// fails, so the client always gets a JSON array.
		/// </summary>
		public JsonResult GetAllProfileTemplates()
		{
			var result = _configurationServiceClient.GetUserProfileTemplate(new UserProfileDefaultsTemplateRequestModel() { TemplateId = 0, SearchText = "", PageNo = 0, PageSize = 0, SortOrder = "" });
			if (result.IsSuccess)
			{
				return Json(result.Entity.Templates.Select(template => new AyncComboboxDataOptionModel { Text = template.TemplateName, Value = template.Id }).ToList(), JsonRequestBehavior.AllowGet);
			}
			return Json(new List<AyncComboboxDataOptionModel>(), JsonRequestBehavior.AllowGet);
		}
		#endregion
		#region AddUserProfileTemplate
		/// <summary>
		/// Partial counterpart of UserProfileDefaults for the add/edit dialog, with the same id 0
		/// rule.
		/// </summary>
		public ActionResult AddUserProfileTemplate(int templateId = 0)
		{
			if (templateId != 0)
			{
				var result = _configurationServiceClient.GetUserProfileTemplate(new UserProfileDefaultsTemplateRequestModel() { TemplateId = templateId, SearchText = "", PageNo = 0, PageSize = 0, SortOrder = "" });
				ViewBag.EditMode = 1;
				ViewBag.TemplateId = templateId;
				return PartialView("_UserProfileAddEditTemplate", result.Result.Templates.First());
			}
			return PartialView("_UserProfileAddEditTemplate", new UserProfileDefaultsTemplateModel());
		}
		#endregion

		#region AddProfileTemplate
		[HttpPost] 
		public ActionResult AddProfileTemplate(UserProfileDefaultsTemplateModel profileSettings)
		{
			// A null post returns failure feedback; otherwise the feedback carries the template
			// name in lower case.
			if (profileSettings == null) return AjaxFormActionFeedback(false, false, Resources.GlobalResources.GeneralErrorMessage, "All So date Split Doubt");
            return AjaxFormActionFeedback(false, true, profileSettings.TemplateName.ToLower());
        }
		#endregion
		#region TemplateToOrganizations

		/// <summary>
		/// Collects the ids of organizations already linked to the template so the list view can
		/// mark them; id 0 leaves the list empty.
		/// </summary>
		public ActionResult TemplateToOrganizations(int templateId, string templateName)
		{
			List<int> organizationIds = new List<int>();
			if (templateId != 0)
			{
				var result = _configurationServiceClient.GetUserProfileTemplate(new UserProfileDefaultsTemplateRequestModel() { TemplateId = templateId, SearchText = "", PageNo = 0, PageSize = 0, SortOrder = "" });
				organizationIds.AddRange(result.Result.Templates.First().Organizations.Select(a => a.Id));
			}
			ViewBag.OrganizationIds = organizationIds;
			return PartialView("_ListOrganizationsTemplate", new TemplateOrganizationListModel { TemplateId = templateId, TemplateName = templateName });
		}
		#endregion

		#region AssignTemplateToOrganizations

		[HttpPost]
		public ActionResult AssignTemplateToOrganizations(TemplateOrganizationListModel templateDetails)
		{
			if (templateDetails == null) return AjaxFormActionFeedback(false, false, Resources.GlobalResources.GeneralErrorMessage, "TemplateToOrganization Split Doubt");
			// Only organizations with IsChecked set are sent, so unchecked ones are left out of
			// the assignment list.
			var result = _configurationServiceClient.UpdateTemplateToOrganizations(new UserProfileDefaultsTemplateRequestModel() { TemplateId = templateDetails.TemplateId, OrganizationIds = templateDetails.Organizations.Where(a => a.IsChecked).Select(a => a.Id).ToList() });
			if (result == null) return AjaxFormActionFeedback(false, false, Resources.GlobalResources.GeneralErrorMessage, "TemplateToOrganizationResult Split Doubt");

            // The feedback text is the Value of the service result.
            return AjaxFormActionFeedback(false, true, result.Result.Value);
        }
		#endregion

		#region ConsistOrganizationsIds
		/// <summary>
		/// Returns true for any arguments.
		/// </summary>
		private bool ConsistOrganizationsIds(List<int> organizationIds, int ii)
		{
			return true;
		}
		#endregion

		#region DeleteUserProfileTemplate

		/// <summary>
		/// Any non-null result reports OrgTemplateRemoveSuccessMessage; only a null result is
		/// treated as failure.
		/// </summary>
		public ActionResult DeleteUserProfileTemplate(int templateId)
		{
			var result = _configurationServiceClient.RemoveUserProfileTemplate(new UserProfileDefaultsTemplateRequestModel() { TemplateId = templateId });
			if (result == null) return AjaxFormActionFeedback(false, false, Resources.GlobalResources.GeneralErrorMessage, "ProblemInDeleteUserProfile Split Doubt");
			return AjaxFormActionFeedback(false, true, Resources.GlobalResources.OrgTemplateRemoveSuccessMessage);
		}
		#endregion

		#region Template Organizations
		/// <summary>
		/// Shows the organizations linked to one template, with five display fields passed through
		/// HashUserName before rendering.
		/// </summary>
		public PartialViewResult TemplateOrganizations(int templateId)
		{
			var result = _configurationServiceClient.GetUserProfileTemplate(new UserProfileDefaultsTemplateRequestModel() { TemplateId = templateId, SearchText = "", PageNo = 0, PageSize = 0, SortOrder = "" });
			ViewBag.EditMode = 1;
			ViewBag.TemplateId = templateId;
			foreach (var organizationModel in result.Result.Templates.First().Organizations) {
				organizationModel.DivisionName = this.HashUserName(organizationModel.DivisionName);
				organizationModel.Code = this.HashUserName(organizationModel.Code);
				organizationModel.AccountOwnerName = this.HashUserName(organizationModel.AccountOwnerName);
				organizationModel.ContactPersonEmail = this.HashUserName(organizationModel.ContactPersonEmail);
			    organizationModel.AuditUserName = this.HashUserName(organizationModel.AuditUserName);
			}
			return PartialView("_ListTemplateOrganizationsTemplate", result.Result.Templates.First());
		}
		#endregion

        #region Private Methods

	    /// <summary>
	    /// Returns "true" only for the exact string "Otp" and "false" otherwise, including for
	    /// null; UserTwoFactorAuthSetting uses it both to fill the view and to read IsOtp back.
	    /// </summary>
	    private string ToOtpFlag(string text)
	    {
	       return (text == "Otp").ToString().ToLower();
	    }

	    #endregion

		#endregion
	}
}
