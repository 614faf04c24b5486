using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Invoice;
using BRARENEX.Web.Models.Setting;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// The members the invoice pages call as inherited: who is signed in, the choices of their
    /// filters (countries, time zones, currencies, invoice states), an item's discount, the PDF of
    /// an invoice and the licence check.
    /// </summary>
    public abstract partial class BaseController
    {
        private SettingsServiceClient settingsServiceClient;

        protected SettingsServiceClient _settingsServiceClient => settingsServiceClient ?? (settingsServiceClient = new SettingsServiceClient());

        protected int LoginUserId => CurrentUserId;

        protected int LoginUserRoleCode => CurrentUserRole;

        /// <summary>Whether the signed-in user is a full-time employee billed at its own rate: panel users are customers, never.</summary>
        protected bool LoginUserIsFTE => false;

        /// <summary>The lists of choices hold the active rows that are not deleted.</summary>
        protected bool IsActive => true;

        protected bool? IsDelete => false;

        /// <summary>Whether a user is signed in (the session holds an API token).</summary>
        protected bool IsUserAuthenticated()
        {
            return !string.IsNullOrEmpty(bearerToken);
        }

        protected bool CheckUserSession()
        {
            return IsUserAuthenticated();
        }

        /// <summary>The view, when the API answers that the panel's licence is valid; else the refusal (403).</summary>
        protected ActionResult CheckLicenseAndView(string viewName)
        {
            var license = _settingsServiceClient.GetPanelLicenseStatus();
            if (license.IsSuccessful)
            {
                return View(viewName);
            }
            Response.StatusCode = 403;
            return Content("The panel is not licensed (licence status " + license.Code + (string.IsNullOrEmpty(license.Message) ? "" : ": " + license.Message) + ").");
        }

        protected List<SelectListItem> GetSelectListItems<T, TValue>(IEnumerable<T> items, Func<T, string> text, Func<T, TValue> value)
        {
            return (items ?? Enumerable.Empty<T>()).Select(x => new SelectListItem { Text = text(x), Value = Convert.ToString(value(x)) }).ToList();
        }

        protected List<SelectListItem> GetItemList<T, TValue>(IEnumerable<T> items, Func<T, string> text, Func<T, TValue> value)
        {
            return GetSelectListItems(items, text, value);
        }

        protected List<SelectListItem> GetCountryList()
        {
            return GetSelectListItems(_settingsServiceClient.GetCountries().EntityList, x => x.CountryName, x => x.CountryId);
        }

        protected List<SelectListItem> GetStateList()
        {
            return GetSelectListItems(_settingsServiceClient.GetStates(IsActive, IsDelete ?? false).States, x => x.StateName, x => x.StateCode);
        }

        /// <summary>The cities to choose from: the API keeps none.</summary>
        protected List<SelectListItem> GetCityList()
        {
            return new List<SelectListItem>();
        }

        /// <summary>The name of a country by its code; the API keeps no states or cities, so theirs are empty.</summary>
        protected string GetLocationNameById(int id, CountryModel location)
        {
            return location.CountryCode == id && id != 0
                ? _settingsServiceClient.GetCountries().EntityList.FirstOrDefault(x => x.CountryId == id)?.CountryName ?? string.Empty
                : string.Empty;
        }

        protected List<SelectListItem> GetTimeZoneList()
        {
            return GetSelectListItems(TimeZoneInfo.GetSystemTimeZones(), x => x.DisplayName, x => x.Id);
        }

        protected List<SelectListItem> GetCurrencyList()
        {
            return GetSelectListItems(_settingsServiceClient.GetCurrencies(), x => x.Value, x => x.Key);
        }

        /// <summary>The invoice states to filter by: the open and paid ones, the cancelled and charged-back ones when asked, after "Select" or "All".</summary>
        protected List<SelectListItem> GetInvoiceStatusList(bool withSelect, bool withAll, bool withCancelled, bool withChargedBack)
        {
            var states = new[] { InvoiceStatus.Unpaid, InvoiceStatus.Paid }.Concat(withCancelled ? new[] { InvoiceStatus.Cancelled } : new InvoiceStatus[0])
                .Concat(withChargedBack ? new[] { InvoiceStatus.ChargedBack } : new InvoiceStatus[0]);
            var list = GetSelectListItems(states, x => x.ToString(), x => (byte)x);
            if (withAll) list.Insert(0, new SelectListItem { Text = "All", Value = "0" });
            if (withSelect) list.Insert(0, new SelectListItem { Text = "Select", Value = string.Empty });
            return list;
        }

        /// <summary>The due dates to filter by: past due, or due within some days.</summary>
        protected List<SelectListItem> GetInvoiceDueTypeList()
        {
            return GetSelectListItems(new[] { "Overdue", "Due" }, x => x, x => x);
        }

        protected IEnumerable<RoleCodes> GetResources()
        {
            return Enum.GetValues(typeof(RoleCodes)).Cast<RoleCodes>();
        }

        /// <summary>
        /// What an item's discount takes off its amount: a percentage ("%" or "Percentage") or a fixed
        /// value; the tax is what the item's payable amount holds above its amount.
        /// </summary>
        protected DiscountModel LoadDiscountedAmount(UnbilledUserInvoiceModel item)
        {
            var percent = item.DiscountType == "%" || item.DiscountType == "Percentage";
            var discount = Math.Round(percent ? item.Amount * item.DiscountValue / 100 : item.DiscountValue, 2);
            return new DiscountModel
            {
                DiscountValue = discount,
                PayableAmount = item.Amount - discount,
                TaxAmount = Math.Max(Convert.ToDecimal(item.AmountPayable) - item.Amount, 0)
            };
        }

        /// <summary>The invoice page's HTML as a PDF.</summary>
        protected byte[] ConvertStringToPdf(string html)
        {
            return new NReco.PdfGenerator.HtmlToPdfConverter().GeneratePdf(html ?? string.Empty);
        }
    }
}
