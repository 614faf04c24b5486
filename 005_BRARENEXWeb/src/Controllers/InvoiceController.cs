/*
 * Serves the invoicing screens: it shows invoices and their items, cancels or charges back whole
 * invoices or single items, lists invoices and unbilled users, builds unbilled-item previews, adds
 * manual items, and renders or emails invoices as PDF. Each action first checks the caller with
 * IsUserAuthenticated or CheckUserSession and returns null when that check fails, which MVC turns
 * into an empty response. Data comes from three service clients created per controller instance,
 * and lookup lists such as countries, states, cities, time zones and currencies come from
 * inherited helpers. The index actions build the filter dropdowns and render a full view, and the
 * matching list actions render the same view name as a partial that carries the rows. The unbilled
 * actions work out hours, line totals, tax and the payable amount in the controller from raw task
 * rows. The class runs with read-only session state, so session values can be read here but
 * changes to them are not saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Models;
using BRARENEX.Web.Models.Invoice;
using BRARENEX.Web.Models.Setting;
using BRARENEX.Web.ServiceControllers;
using System.Web;
using Newtonsoft.Json;
using BRARENEX.Models.Invoice;
using BRARENEX.Models.Task;
using System.Threading.Tasks;

namespace BRARENEX.Web.Controllers
{
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public partial class InvoiceController : BaseController
    {
        /// <summary>
        /// Invoice service client shared by every action of this instance; it handles reads,
        /// cancels, charge-backs, manual items and sending invoice emails.
        /// </summary>
        private readonly Common.ServiceClients.InvoicesServiceClient _invoicesServiceClient;
        /// <summary>
        /// User service client, used to load the customer header for invoices and the team-lead
        /// dropdown.
        /// </summary>
        private readonly Common.ServiceClients.UsersServiceClient _usersServiceClient;
        /// <summary>
        /// Report service client; it is created with the others but no action here calls it.
        /// </summary>
        private readonly Common.ServiceClients.ReportServiceClient _reportServiceClient;

        /// <summary>
        /// MVC builds a new controller for each request, so these clients live for a single request
        /// and are never shared between requests.
        /// </summary>
        public InvoiceController()
        {
            _invoicesServiceClient = new Common.ServiceClients.InvoicesServiceClient();
            _usersServiceClient = new Common.ServiceClients.UsersServiceClient();
            _reportServiceClient = new Common.ServiceClients.ReportServiceClient();
        }

        #region Generate Invoice

        /// <summary>
        /// method is used to render invoice index view
        /// </summary>
        /// <returns></returns>
        [LayoutInjecter(Layouts.List)]
        public ActionResult Index(int invoiceid)
        {
            // The invoice id reaches the view only through ViewBag.CId; CheckLicenseAndView
            // decides whether the "Index" view is actually rendered.
            ViewBag.CId = invoiceid;

            return CheckLicenseAndView("Index");
        }

        /// <summary>
        /// method is used to cancel an invoice
        /// </summary>
        /// <param name="invoiceid"></param>
        /// <returns></returns>
        public ActionResult CancelInvoice(int invoiceid)
        {
            // Sends the service a bare Invoice that holds only the id and an audit stamp of the
            // current user and UTC time, then redirects to GetInvoiceDetails so the invoice is
            // shown again after the change. If that reload finds no items, the redirect ends in an
            // empty response.
            if (IsUserAuthenticated())
            {
                var entity = new Invoice() { InvoiceId = invoiceid, UpdatedBy = LoginUserId, UpdatedOn = DateTime.UtcNow };

                _invoicesServiceClient.DeleteInvoice(entity);

                return RedirectToAction("GetInvoiceDetails", "Invoice", new { invoiceId = invoiceid });
            }

            return null;
        }

        /// <summary>
        /// Same flow as CancelInvoice, but calls ChargeBackInvoice with the same id and audit stamp
        /// before redirecting back to the invoice details.
        /// </summary>
        public ActionResult ChargeBackInvoice(int invoiceid)
        {
            if (IsUserAuthenticated())
            {
                var entity = new Invoice() { InvoiceId = invoiceid, UpdatedBy = LoginUserId, UpdatedOn = DateTime.UtcNow };

                _invoicesServiceClient.ChargeBackInvoice(entity);

                return RedirectToAction("GetInvoiceDetails", "Invoice", new { invoiceId = invoiceid });
            }

            return null;
        }

        /// <summary>
        /// model.CId carries the invoice item id here, not an invoice id. The service returns the
        /// owning invoice id, which is sent back as JSON { InvoiceId }. AllowGet lets the JSON go
        /// back to GET requests as well as POSTs.
        /// </summary>
        public ActionResult CancelInvoiceItem(InvoiceDetailModel model)
        {
            if (IsUserAuthenticated())
            {
                var entity = new InvoiceItem() { InvoiceItemId = model.CId, UpdatedBy = LoginUserId, UpdatedOn = DateTime.UtcNow };
                var invoiceId = _invoicesServiceClient.DeleteInvoiceItem(entity);

                return Json(new { InvoiceId = invoiceId }, JsonRequestBehavior.AllowGet);
            }

            return null;
        }

        /// <summary>
        /// Mirrors CancelInvoiceItem but calls ChargeBackInvoiceItem, and returns the owning
        /// invoice id as JSON in the same way.
        /// </summary>
        public ActionResult ChargeBackInvoiceItem(InvoiceDetailModel model)
        {
            if (IsUserAuthenticated())
            {
                var entity = new InvoiceItem() { InvoiceItemId = model.CId, UpdatedBy = LoginUserId, UpdatedOn = DateTime.UtcNow };
                var invoiceId = _invoicesServiceClient.ChargeBackInvoiceItem(entity);

                return Json(new { InvoiceId = invoiceId }, JsonRequestBehavior.AllowGet);
            }

            return null;
        }

        [LayoutInjecter(Layouts.Detail)]
        public ActionResult GetInvoiceDetails(InvoiceSearchModel invoiceListSearch)
        {
            // Loads every item row of the invoice in one call. The invoice header (customer,
            // totals, dates) is taken from the first row, and the grid gets one entry per row.
            if (IsUserAuthenticated())
            {
                var model = _invoicesServiceClient.GetInvoiceItemByInvoice(new Invoice { InvoiceId = invoiceListSearch.InvoiceId });

                var invoiceModel = new InvoiceSearchModel
                {
                    UserModel = new UserDetailModel(),
                    InvoiceDetailModel = new List<InvoiceDetailModel>(),
                    CountryList = GetCountryList(),
                    StateList = GetStateList(),
                    CityList = GetCityList()
                };

                // An invoice with no item rows produces an empty response instead of an empty
                // detail page.
                if (model.Result.Count > 0)
                {
                    int userId = model.Result.First().UserId;
                    // One CountryModel lookup key is built from the first row's country and reused
                    // for every row's country name. State and city keys are built fresh for each
                    // row inside the projection.
                    int countryCode = model.Result.First().CountryCode; ;
                    var country = new CountryModel { CountryCode = countryCode, IsActive = IsActive, IsDeleted = IsDelete };

                    // When the first row has UserId 0, the customer block and the header fields
                    // (InvoiceId, Total, AmountPayable, Notes and dates) keep their defaults, but
                    // the item rows are still mapped and shown.
                    if (userId != 0)
                    {
                        var user = _usersServiceClient.GetUserById(userId);

                        invoiceModel.UserModel.UserId = user.UserId;
                        invoiceModel.UserModel.FirstName = user.FirstName;
                        invoiceModel.UserModel.LastName = user.LastName;
                        // A null LastName becomes an empty string, so "Ann" with no last name
                        // gives "Ann " with a trailing space rather than "Ann null".
                        invoiceModel.UserModel.FullName = invoiceModel.UserModel.FirstName + " " + (invoiceModel.UserModel.LastName == null ? "" : invoiceModel.UserModel.LastName);
                        invoiceModel.UserModel.TimeZone = user.TimeZone;
                        invoiceModel.UserModel.Email = user.Email;
                        invoiceModel.UserModel.CompanyName = user.CompanyName;
                        invoiceModel.UserModel.Country = user.Country;
                        invoiceModel.UserModel.City = user.City;
                        invoiceModel.UserModel.State = user.State;
                        invoiceModel.UserModel.ZipCode = user.ZipCode;
                        invoiceModel.UserModel.Address = user.Address;
                        invoiceModel.UserModel.ContactNo = user.ContactNo;
                        invoiceModel.UserModel.CompanyAdminId = user.CompanyAdminId;
                        invoiceModel.UserModel.CountryCode = user.CountryCode;
                        invoiceModel.UserModel.StateCode = user.StateCode;
                        invoiceModel.UserModel.CityCode = user.CityCode;
                        invoiceModel.UserModel.OrderNo = user.OrderNo;
                        invoiceModel.UserModel.ProjectCode = user.ProjectCode;

                        invoiceModel.InvoiceId = model.Result.First().InvoiceId;
                        invoiceModel.Total = model.Result.First().Total;
                        invoiceModel.AmountPayable = model.Result.First().AmountPayable;
                        invoiceModel.Notes = model.Result.First().Notes;
                        invoiceModel.InvoiceDate = model.Result.First().InvoiceDate;
                        invoiceModel.FromDate = model.Result.First().FromDate;
                        invoiceModel.ToDate = model.Result.First().ToDate;
                    }

                    // Minutes is turned from a minute count into an hh:mm string, so 90 becomes
                    // "01:30". Country, state and city names are resolved with GetLocationNameById
                    // using the IsActive and IsDelete filters.
                    invoiceModel.InvoiceDetailModel = model.Result.Select(x => new InvoiceDetailModel()
                    {
                        CId = x.InvoiceItemId,
                        InvoiceNo = x.InvoiceNo,
                        IsChargeBack = x.IsChargeBack,
                        IsConsolidated = x.IsConsolidated,
                        IsCancel = x.IsCancel,
                        ItemType = x.ItemType,
                        AttendanceId=x.AttendanceId,
                        ResourceType = x.ResourceType,
                        CountryCode = x.CountryCode,
                        StateCode = x.StateCode,
                        CityCode = x.CityCode,
                        Amount = x.Amount,
                        AmountPayable = x.AmountPayable,
                        TaxAmount = x.TaxAmount,
                        Item = x.Item,
                        SubItem = x.SubItem,
                        ItemDate = x.ItemDate,
                        Month = x.Month,
                        ResourceName = x.ResourceName,
                        Description = x.Description,
                        FromDate = x.FromDate,
                        EntryType = x.EntryType,
                        ToDate = x.ToDate,
                        Rate = x.Rate,
                        ResourceId = x.ResourceId,
                        Hours = x.HoursSpend,
                        Minutes = TimeSpan.FromMinutes(x.MinutesSpend).ToString(@"hh\:mm"),
                        CountryName = GetLocationNameById(x.CountryCode, country),
                        StateName = GetLocationNameById(x.StateCode, new CountryModel { StateCode = x.StateCode, IsActive = IsActive, IsDeleted = IsDelete }),
                        CityName = GetLocationNameById(x.CityCode, new CountryModel { CityCode = x.CityCode, IsActive = IsActive, IsDeleted = IsDelete }),
                    }).ToList();

                    // The view is named in Models.Shared, so a new detail view has to be
                    // registered there and not just passed as a literal.
                    return View(Models.Shared.InvoiceDetailView, invoiceModel);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// method is used to convert an html div into PDF
        /// </summary>
        /// <param name="content"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateInput(false)]
        [IgnoreAntiForgeryValidation]
        public FileContentResult GeneratePDF(object content, string fileName)
        {
            // ValidateInput(false) lets the posted HTML markup through request validation; without
            // it MVC would reject the content before this action runs.
            if (IsUserAuthenticated())
            {
                // The file name arrives URL-encoded and its spaces are removed just before the
                // file is returned. For example "Invoice%2012.pdf" decodes to "Invoice 12.pdf" and
                // is downloaded as "Invoice12.pdf".
                fileName = Server.UrlDecode(fileName);
                // The two configured strings are placed before and after the posted content, so
                // the HTML fragment from the page becomes a complete document for the converter.
                string min = ConfigurationManager.WkhtmltopdfMin;
                string max = ConfigurationManager.WkhtmltopdfMax;

                // parse the html into a pdf  
                var htmlToPdf = new NReco.PdfGenerator.HtmlToPdfConverter();

                // Every PDF is landscape A3; changing these values changes the layout of all
                // generated invoices at once.
                htmlToPdf.Orientation = NReco.PdfGenerator.PageOrientation.Landscape;
                htmlToPdf.Size = NReco.PdfGenerator.PageSize.A3;

                // GeneratePdf returns the whole document as a byte array in memory, which File
                // then streams back with the application/pdf content type.
                var pdfBytes = htmlToPdf?.GeneratePdf(min + content + max);

                // send the pdf document as a result
                return File(pdfBytes, "application/pdf", fileName.Replace(" ", ""));
            }

            return null;
        }

        /// <summary>
        /// Method is used to render user Invoice Items
        /// </summary>
        /// <param name="invoiceListSearch"></param>
        /// <returns></returns>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult UnbilledInvoiceItems(InvoiceSearchModel invoiceListSearch)
        {
            // CheckUserSession guards this action, while the cancel and PDF actions use
            // IsUserAuthenticated.
            if (CheckUserSession())
            {
                // Asks the service for unbilled task rows within the requested range and invoice
                // date, scoped to the logged-in user.
                var model = _invoicesServiceClient.GetUnbilledUserTasks(new Invoice { FromDate = invoiceListSearch.FromDate, ToDate = invoiceListSearch.ToDate, InvoiceDate = invoiceListSearch.InvoiceDate, UserId = LoginUserId });

                // The user dropdown keeps one row per distinct Name (the first row of each group),
                // so two users sharing a name show up as a single entry.
                var invoiceModel = new InvoiceSearchModel
                {
                    UserModel = new UserDetailModel(),
                    InvoiceDetailModel = new List<InvoiceDetailModel>(),
                    CountryList = GetCountryList(),
                    StateList = GetStateList(),
                    CityList = GetCityList(),
                    UserList = GetSelectListItems(model.Result.GroupBy(x => x.Name).Select(y => y.FirstOrDefault()).ToList(), z => z.Name, z => z.UserId),
                    LoggedInUserId = LoginUserId,
                    LoggedInRoleId = LoginUserRoleCode,
                    InvoiceDate = invoiceListSearch.InvoiceDate
                };

                // With no rows the view still renders, showing only the lookup lists and an empty
                // item grid.
                if (model.Result.Any())
                {
                    // The customer header comes from the first row's UserId, so the header shows a
                    // single user even when several users' rows are present.
                    var invoice = model.Result.First();
                    int userId = invoice.UserId;

                    var user = _usersServiceClient.GetUserById(userId);

                    invoiceModel.UserModel.UserId = user.UserId;
                    invoiceModel.UserModel.FirstName = user.FirstName;
                    invoiceModel.UserModel.LastName = user.LastName;
                    invoiceModel.UserModel.FullName = invoiceModel.UserModel.FirstName + " " + (invoiceModel.UserModel.LastName == null ? "" : invoiceModel.UserModel.LastName);
                    invoiceModel.UserModel.Email = user.Email;

                    invoiceModel.FromDate = invoiceListSearch.FromDate;
                    invoiceModel.ToDate = invoiceListSearch.ToDate;

                    // CId is set to the AttendanceId, so later item actions receive the attendance
                    // id through CId. Rates, dates and discount fields are copied unchanged, and
                    // the amounts are worked out below.
                    invoiceModel.InvoiceDetailModel = model.Result.Select(x => new InvoiceDetailModel()
                    {
                        AttendanceId = x.AttendanceId,
                        CId = x.AttendanceId,
                        ItemName = x.TaskDescription,
                        ResourceType = x.ResourceType,
                        EmpHourlyRate = x.EmployeeHourlyRate,
                        ClientHourlyRate = x.ClientHourlyRate,
                        ExpenseAmount = x.ExpenseAmount,
                        OtherCurrencyExpenseRate = x.OtherCurrencyExpenseRate,
                        OtherCurrencyHourlyRate = x.OtherCurrencyHourlyRate,
                        StartDate = x.StartDateTime,
                        CountryCode = x.UserCountryCode,
                        StateCode = x.UserStateCode,
                        CityCode = x.UserCityCode,
                        EndDate = x.EndDateTime,
                        ResourceRole = x.RoleType,
                        ResourceId = x.ResourceId,
                        TaskDate = x.TaskDate,
                        Notes = x.Notes,
                        DailyRecapExtension = x.DailyRecapExtension,
                        EntryType = x.EntryType,
                        PromoCode = x.PromoCode,
                        DiscountType = x.DiscountType,
                        DiscountValue = x.DiscountValue,
                        DiscountedAmountPayable = x.AmountPayable
                    }).ToList();

                    // Subtotal counts only EntryType 1 or 2 rows with a non-zero EmpHourlyRate.
                    // The hours are rounded to two places before the multiply: at 40 an hour,
                    // 1h20m gives 1.33 hours and 53.20, while the per-row Total below uses
                    // unrounded hours and gives 53.33.
                    invoiceModel.Subtotal = invoiceModel.InvoiceDetailModel.Where(i => (i.EntryType == 1 || i.EntryType == 2)).Sum(i => ((i.EmpHourlyRate != 0) ? (i.EmpHourlyRate * Math.Round(Convert.ToDecimal(TimeSpan.FromMilliseconds(i.EndDate.Subtract(i.StartDate).TotalMilliseconds).TotalHours), 2)) : 0));

                    invoiceModel.InvoiceDetailModel.ForEach(x =>
                    {
                        // Maps the first entry of ResourceRole onto Sales or Management and treats
                        // anything else as Developers. ResourceRole must have at least one entry,
                        // or indexing [0] throws.
                        x.RoleType = x.ResourceRole.ToArray()[0] == RoleTypes.Sales.ToString() ? RoleTypes.Sales.ToString() : x.ResourceRole.ToArray()[0] == RoleTypes.Management.ToString() ? RoleTypes.Management.ToString() : RoleTypes.Developers.ToString();

                        // Hours and Minutes are the hour and minute parts of the span, so 09:00 to
                        // 11:30 gives Hours 2 and Minutes 30.
                        TimeSpan difference = x.EndDate.Subtract(x.StartDate);
                        x.Hours = difference.Hours;
                        x.Minutes = difference.Minutes;
                        // TotalHours is zero when the employee rate is zero and the row is not
                        // EntryType 2. Otherwise it is the hours to one decimal: 2h30m gives
                        // 150/60 = 2.5.
                        x.TotalHours = (!((x.EmpHourlyRate == 0) && (x.EntryType != 2))) ? Math.Round((((x.Hours * 60) + x.Minutes) / 60.0), 1) : 0;
                        // For a row that passes the same rate test and has EntryType other than 0,
                        // the total is rate times exact hours, rounded to two places. FTE rows use
                        // EmpHourlyRate and every other resource type uses ClientHourlyRate. For
                        // example, a non-FTE row at 50 an hour for 1h45m gives 1.75 × 50 = 87.50,
                        // and a zero rate gives 0.
                        x.Total = ((!((x.EmpHourlyRate == 0) && (x.EntryType != 2))) && x.EntryType != 0) ? ((x.ResourceType == ResourceTypes.FTE.ToString()) ? ((x.EmpHourlyRate != 0) ? Math.Round(x.EmpHourlyRate * Convert.ToDecimal(TimeSpan.FromMilliseconds(x.EndDate.Subtract(x.StartDate).TotalMilliseconds).TotalHours), 2) : 0) : ((x.ClientHourlyRate != 0) ? decimal.Round(x.ClientHourlyRate * Convert.ToDecimal(TimeSpan.FromMilliseconds(x.EndDate.Subtract(x.StartDate).TotalMilliseconds).TotalHours), 2) : 0)) : 0;

                        // Expense rows replace the time-based total with the flat ExpenseAmount,
                        // whatever their duration.
                        if (x.EntryType == (int)EntryTypes.Expense)
                        {
                            x.Total = x.ExpenseAmount;
                            x.ExpenseType = model.Result.FirstOrDefault(y => y.AttendanceId == x.AttendanceId && x.EntryType == 1 && y.ExpenseType != 0)?.ExpenseType;
                        }
                        else if (x.EntryType == (int)EntryTypes.JobBonus)
                        {
                            x.Total = ((x.ResourceType == ResourceTypes.FTE.ToString()) ? ((x.EmpHourlyRate != 0) ? Math.Round(x.EmpHourlyRate, 2) : 0) : ((x.ClientHourlyRate != 0) ? decimal.Round(x.ClientHourlyRate, 2) : 0));
                        }

                        // Convert.ToDecimal turns a null TaxAmount into 0, so missing tax adds
                        // nothing to the running sum.
                        x.Tax = Convert.ToDecimal(x.TaxAmount);

                        // Tax is accumulated on the page model while iterating, so each row has to
                        // be visited exactly once to keep the tax total right.
                        invoiceModel.Tax += x.Tax;
                    });

                    // The grand total is the sum of the per-row totals computed above, rounded to
                    // two places; Subtotal is not used in it.
                    invoiceModel.Total = Math.Round(invoiceModel.InvoiceDetailModel.Sum(i => i.Total), 2);
                    // AmountPayable is kept as a string built with the current culture's number
                    // formatting, so any view that parses it has to expect that format.
                    invoiceModel.AmountPayable = Math.Round((invoiceModel.Total), 2).ToString() ?? "0";
                   
                   // When the customer has a company name, it replaces FirstName for display.
                   // FullName has already been built and still holds the person's name.
                   if(invoiceModel.UserModel.CompanyName != null)
                    {
                        invoiceModel.UserModel.FirstName = invoiceModel.UserModel.CompanyName;
                       
                    }
                }

                // The view renders even when there are no rows, so the page is never an empty
                // response for a logged-in session.
                return View(Models.Shared.UnbilledInvoiceItemsView, invoiceModel);
            }

            return null;
        }

        /// <summary>
        /// Method is used to render my unbilled Invoice Items
        /// </summary>
        /// <param name="invoiceListSearch"></param>
        /// <returns></returns>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult MyUnbilledInvoiceItems(InvoiceSearchModel invoiceListSearch)
        {
            // Works like UnbilledInvoiceItems but calls GetUnbilledMyTasks and shows no customer
            // header. It also passes IsFTE and filters rows by resource type before working out
            // the totals.
            if (CheckUserSession())
            {
                // The query uses the same date fields and the logged-in user id as the user-level
                // preview, but goes through the "my tasks" service call.
                var model = _invoicesServiceClient.GetUnbilledMyTasks(new Invoice { FromDate = invoiceListSearch.FromDate, ToDate = invoiceListSearch.ToDate, InvoiceDate = invoiceListSearch.InvoiceDate, UserId = LoginUserId });

                // IsFTE comes from the logged-in user, so the view can tell whether the current
                // user is FTE.
                var invoiceModel = new InvoiceSearchModel
                {
                    InvoiceDetailModel = new List<InvoiceDetailModel>(),
                    CountryList = GetCountryList(),
                    StateList = GetStateList(),
                    CityList = GetCityList(),
                    UserList = GetSelectListItems(model.Result.GroupBy(x => x.Name).Select(y => y.FirstOrDefault()).ToList(), z => z.Name, z => z.UserId),
                    LoggedInUserId = LoginUserId,
                    LoggedInRoleId = LoginUserRoleCode,
                    IsFTE = LoginUserIsFTE,
                    InvoiceDate = invoiceListSearch.InvoiceDate
                };

                // FromDate and ToDate are echoed back only when rows exist; otherwise the model
                // keeps its defaults.
                if (model.Result.Any())
                {
                    invoiceModel.FromDate = invoiceListSearch.FromDate;
                    invoiceModel.ToDate = invoiceListSearch.ToDate;

                    // The list is set to empty before the AddRange calls below, which only ever
                    // append.
                    invoiceModel.InvoiceDetailModel = new List<InvoiceDetailModel>();

                    // This projection also copies UserId and keeps CId equal to AttendanceId. The
                    // rows stay in a working list so they can be filtered before they reach the
                    // model.
                    var myInvoiceDetail = model.Result.Select(x => new InvoiceDetailModel()
                    {
                        UserId = x.UserId,
                        AttendanceId = x.AttendanceId,
                        CId = x.AttendanceId,
                        ItemName = x.TaskDescription,
                        ResourceType = x.ResourceType,
                        EmpHourlyRate = x.EmployeeHourlyRate,
                        ClientHourlyRate = x.ClientHourlyRate,
                        ExpenseAmount = x.ExpenseAmount,
                        OtherCurrencyExpenseRate = x.OtherCurrencyExpenseRate,
                        OtherCurrencyHourlyRate = x.OtherCurrencyHourlyRate,
                        StartDate = x.StartDateTime,
                        CountryCode = x.UserCountryCode,
                        StateCode = x.UserStateCode,
                        CityCode = x.UserCityCode,
                        EndDate = x.EndDateTime,
                        ResourceRole = x.RoleType,
                        ResourceId = x.ResourceId,
                        TaskDate = x.TaskDate,
                        Notes = x.Notes,
                        DailyRecapExtension = x.DailyRecapExtension,
                        EntryType = x.EntryType,
                        PromoCode = x.PromoCode,
                        DiscountType = x.DiscountType,
                        DiscountValue = x.DiscountValue,
                        DiscountedAmountPayable = x.AmountPayable
                    }).ToList();

                    // tIns holds the rows whose ResourceType is "Team"; each row is compared
                    // against them by TaskId and AttendanceId.
                    if (myInvoiceDetail.Count > 0)
                    {
                        var tIns = myInvoiceDetail.FindAll(y => y.ResourceType == "Team");

                        // Adds the rows whose TaskId and AttendanceId match a Team row whose CId
                        // equals the row's TaskId, leaving out EntryType 1 rows.
                        invoiceModel.InvoiceDetailModel.AddRange(myInvoiceDetail.FindAll(x => x.TaskId == tIns.Find(y => x.TaskId == y.CId)?.CId && x.AttendanceId == tIns.Find(y => x.TaskId == y.CId)?.AttendanceId && x.EntryType != 1));
                        // Adds the rows whose TaskId and AttendanceId both differ from those of
                        // the matching Team row. A row that meets neither of the two conditions is
                        // left out.
                        invoiceModel.InvoiceDetailModel.AddRange(myInvoiceDetail.FindAll(x => x.TaskId != tIns.Find(y => x.TaskId == y.CId)?.CId && x.AttendanceId != tIns.Find(y => x.TaskId == y.CId)?.AttendanceId));
                        // After the two passes, every row with ResourceType "Resource" is dropped,
                        // whichever pass added it.
                        invoiceModel.InvoiceDetailModel.RemoveAll(x => x.ResourceType == "Resource");
                    }

                    // The same per-row rules as in UnbilledInvoiceItems apply here: role mapping,
                    // hour split, rate-based total, expense and job-bonus overrides, and tax
                    // accumulation. A change to the billing rules has to be made in both places.
                    invoiceModel.InvoiceDetailModel.ForEach(x =>
                    {
                        x.RoleType = x.ResourceRole.ToArray()[0] == RoleTypes.Sales.ToString() ? RoleTypes.Sales.ToString() : x.ResourceRole.ToArray()[0] == RoleTypes.Management.ToString() ? RoleTypes.Management.ToString() : RoleTypes.Developers.ToString();

                        TimeSpan difference = x.EndDate.Subtract(x.StartDate);
                        x.Hours = difference.Hours;
                        x.Minutes = difference.Minutes;
                        x.TotalHours = (!((x.EmpHourlyRate == 0) && (x.EntryType != 2))) ? Math.Round((((x.Hours * 60) + x.Minutes) / 60.0), 1) : 0;
                        x.Total = ((!((x.EmpHourlyRate == 0) && (x.EntryType != 2))) && x.EntryType != 0) ? ((x.ResourceType == ResourceTypes.FTE.ToString()) ? ((x.EmpHourlyRate != 0) ? Math.Round(x.EmpHourlyRate * Convert.ToDecimal(TimeSpan.FromMilliseconds(x.EndDate.Subtract(x.StartDate).TotalMilliseconds).TotalHours), 2) : 0) : ((x.ClientHourlyRate != 0) ? decimal.Round(x.ClientHourlyRate * Convert.ToDecimal(TimeSpan.FromMilliseconds(x.EndDate.Subtract(x.StartDate).TotalMilliseconds).TotalHours), 2) : 0)) : 0;

                        if (x.EntryType == (int)EntryTypes.Expense)
                        {
                            x.Total = x.ExpenseAmount;
                            x.ExpenseType = model.Result.FirstOrDefault(y => y.AttendanceId == x.AttendanceId && x.EntryType == 1 && y.ExpenseType != 0)?.ExpenseType;
                        }
                        else if (x.EntryType == (int)EntryTypes.JobBonus)
                        {
                            x.Total = ((x.ResourceType == ResourceTypes.FTE.ToString()) ? ((x.EmpHourlyRate != 0) ? Math.Round(x.EmpHourlyRate, 2) : 0) : ((x.ClientHourlyRate != 0) ? decimal.Round(x.ClientHourlyRate, 2) : 0));
                        }

                        x.Tax = Convert.ToDecimal(x.TaxAmount);

                        invoiceModel.Tax += x.Tax;
                    });

                    // Total and AmountPayable are worked out as in UnbilledInvoiceItems, but no
                    // Subtotal is set here.
                    invoiceModel.Total = Math.Round(invoiceModel.InvoiceDetailModel.Sum(i => i.Total), 2);
                    invoiceModel.AmountPayable = Math.Round((invoiceModel.Total), 2).ToString() ?? "0";
                }

                // The view renders even when filtering leaves no rows.
                return View(Models.Shared.MyUnbilledInvoiceItemsView, invoiceModel);
            }

            return null;
        }

        /// <summary>
        /// Method is used to render Invoices
        /// </summary>
        /// <returns></returns>
        [LayoutInjecter(Layouts.List)]
        public ActionResult InvoicesListIndex(InvoiceSearchModel invoiceListSearch)
        {
            // Renders the invoice list shell with filters; the invoice rows themselves come from
            // InvoicesList, which renders the same view name as a partial.
            if (CheckUserSession())
            {
                // Reading TempData marks the value for removal after this request, so a message
                // stored by a previous redirect is shown once through ViewBag.Result.
                if (TempData["Result"] != null)
                {
                    ViewBag.Result = TempData["Result"];
                }

                // Billing cycles come from GetMultipleBillingCycleByCompany, and each one carries
                // its owner's full name as UserModel.FirstName for the dropdown.
                var model = _invoicesServiceClient.GetMultipleBillingCycleByCompany();
                var modelAll = new InvoiceSearchModel()
                {
                    MultipleBillingCycle = new List<MultipleBillingCycleModel>(),
                    TeamLead = new List<SelectListItem>(),
                    CountryList = GetCountryList()
                };

                modelAll.MultipleBillingCycle = model.Result.Select(x => new MultipleBillingCycleModel()
                {
                    BillingCycleId = x.BillingCycleId,
                    BillingCycleName = x.BillingCycleName,
                    UserModel = new UserDetailModel { FirstName = x.FullName, UserId = x.UserId },

                }).ToList();
                modelAll.TimeZoneList = GetTimeZoneList();
                modelAll.CurrencyList = GetCurrencyList();
                // The four flags are passed straight through to GetInvoiceStatusList and choose
                // which statuses the filter offers. The same arguments are used in every list
                // action here.
                modelAll.InvoiceStatusList = GetInvoiceStatusList(false, false, true,false);
                modelAll.BillingDueTypes = GetInvoiceDueTypeList();
                modelAll.InvoiceDetailModel = new List<InvoiceDetailModel>();
                modelAll.StateList = GetStateList();
                modelAll.CityList = GetCityList();
                // The incoming filter values are echoed back so the rendered form keeps what the
                // user last chose.
                modelAll.InvoiceDateType = invoiceListSearch.InvoiceDateType;
                modelAll.InvoiceFilterDateType = invoiceListSearch.InvoiceFilterDateType;
                modelAll.IsIncludeCancelled = invoiceListSearch.IsIncludeCancelled;
                // StatusId is narrowed to a byte, so the status ids have to fit in 0 to 255.
                modelAll.StatusId = (byte)invoiceListSearch.StatusId;
                modelAll.SearchText = invoiceListSearch.SearchText;
                modelAll.FromDate = invoiceListSearch.FromDate;
                modelAll.ToDate = invoiceListSearch.ToDate;
                var getUserTeamLeads = _usersServiceClient.GetUserTeamLeadsDd();
                // Team leads are turned into select items by Name and IdStr, so their values are
                // strings and not numeric ids.
                modelAll.TeamLead = GetItemList(getUserTeamLeads.ddItemsList, z => z.Name, z => z.IdStr);

                return View(Models.Shared.InvoicesListView, modelAll);
            }

            return null;
        }

        /// <summary>
        /// method is used get all invoice
        /// </summary>
        /// <param name="invoiceListSearch"></param>
        /// <returns></returns>
        public PartialViewResult InvoicesList(InvoiceSearchModel invoiceListSearch)
        {
            // Produces the paged, filtered rows for the list view as a partial. The service does
            // the filtering, sorting and paging, and the controller only maps the rows.
            if (CheckUserSession())
            {
                int userId = LoginUserId;
                int roleCode = LoginUserRoleCode;
                // This flag is passed to the service as it arrives, null included.
                // isNotSendInvoice is always false for this list.
                bool? isIncludeCancalledInvoice = invoiceListSearch.IsIncludeCancelled;
                bool? isNotSendInvoice = false;
                // Totals are rounded to two places with banker's rounding, and a missing value
                // becomes 0. For example 12.345 becomes 12.34 and 12.355 becomes 12.36.
                decimal? minTotal = Math.Round(Convert.ToDecimal(invoiceListSearch.MinTotal), 2);
                decimal? maxTotal = Math.Round(Convert.ToDecimal(invoiceListSearch.MaxTotal), 2);
                string billingDueDateType = invoiceListSearch.BillingDueDateType;
                int? withInDueDate = invoiceListSearch.DueWithIn;
                int? dueInDays = invoiceListSearch.DueInDays;

                // Paging, search, sort, user, billing cycle and invoice-date filters go inside the
                // InvoiceModel, while the cancel flag, caller id, amount range and due-date
                // filters are separate arguments.
                var model = _invoicesServiceClient.GetRecentInvoices(new InvoiceModel { PageIndex = invoiceListSearch.PageIndex, PageSize = invoiceListSearch.PageSize, SearchText = invoiceListSearch.SearchText, IsCount = invoiceListSearch.IsCount, FilterValue = invoiceListSearch.FilterValue, Export = invoiceListSearch.ExportFlag, SortBy = invoiceListSearch.SortBy, SortOrder = invoiceListSearch.SortOrder, UserId = invoiceListSearch.UserId, BillingCycleId = invoiceListSearch.BillingCycleId, InvoiceDateType = invoiceListSearch.InvoiceDateType, FromDate = invoiceListSearch.FromDate, ToDate = invoiceListSearch.ToDate }, isIncludeCancalledInvoice, userId, isNotSendInvoice, minTotal, maxTotal, billingDueDateType, withInDueDate, dueInDays);
                // The client dropdown keeps the first row for each distinct FirstName, labelled by
                // ClientName. The twelve export columns all start unselected and are ordered by
                // display name. SortOrder falls back to Models.Shared.AscOrder when none is given.
                var invoicesModel = new InvoiceSearchModel
                {
                    InvoiceList = new List<InvoiceSearchModel>(),
                    Search = invoiceListSearch.SearchText,
                    PageIndex = invoiceListSearch.PageIndex,
                    PageSize = invoiceListSearch.PageSize,
                    RoleCode = roleCode,
                    TeamLead = GetItemList(_usersServiceClient.GetUserTeamLeadsDd().ddItemsList, z => z.Name, z => z.IdStr),
                    ClientList = GetSelectListItems(model.Result.GroupBy(x => x.FirstName).Select(y => y.FirstOrDefault()).ToList(), z => z.ClientName, z => z.UserId),
                    SortBy = invoiceListSearch.SortBy,
                    SortOrder = invoiceListSearch.SortOrder == null ? Models.Shared.AscOrder : invoiceListSearch.SortOrder,
                    IsSortReverse = invoiceListSearch.IsSortReverse,
                    InvoiceDateType = invoiceListSearch.InvoiceDateType,
                    CountryList = GetCountryList(),
                    StateList = GetStateList(),
                    CityList = GetCityList(),
                    InvoiceFilterDateType = invoiceListSearch.InvoiceFilterDateType,
                    StatusId = (byte)invoiceListSearch.StatusId,
                    InvoiceFilter = invoiceListSearch.InvoiceFilter,
                    FromDate = invoiceListSearch.FromDate,
                    ToDate = invoiceListSearch.ToDate,
                    InvoiceStatusList = GetInvoiceStatusList(false, false, true, false),
                    TimeZoneList = GetTimeZoneList(),
                    CurrencyList = GetCurrencyList(),
                    MultipleBillingCycle = new List<MultipleBillingCycleModel>(),
                    BillingDueTypes = GetInvoiceDueTypeList(),
                    IsIncludeCancelled =invoiceListSearch.IsIncludeCancelled != null? invoiceListSearch.IsIncludeCancelled:false,
                    CloneCompanyId = invoiceListSearch.CloneCompanyId,
					ExcelColumns = new List<InvoiceExportColumns>{
					new InvoiceExportColumns{ColumnName="Amount",ColumnDisplayName="Amount",ColumnType=1,IsSelected=false},
					new InvoiceExportColumns{ColumnName="Client",ColumnDisplayName="Client",ColumnType=0,IsSelected=false},
					new InvoiceExportColumns{ColumnName="InvoiceDueDate",ColumnDisplayName="Due Date",ColumnType=8,IsSelected=false},
					new InvoiceExportColumns{ColumnName="FromDate",ColumnDisplayName="From Date",ColumnType=8,IsSelected=false},
					new InvoiceExportColumns{ColumnName="InvoiceDate",ColumnDisplayName="Invoice Date",ColumnType=8,IsSelected=false},
					new InvoiceExportColumns{ColumnName="InvoiceId",ColumnDisplayName="Invoice ID",ColumnType=1,IsSelected=false},
					new InvoiceExportColumns{ColumnName="PaymentDate",ColumnDisplayName="Payment Date",ColumnType=8,IsSelected=false},
					new InvoiceExportColumns{ColumnName="Status",ColumnDisplayName="Status",ColumnType=0,IsSelected=false},
					new InvoiceExportColumns{ColumnName="Subtotal",ColumnDisplayName="Subtotal",ColumnType=1,IsSelected=false},
					new InvoiceExportColumns{ColumnName="Tax",ColumnDisplayName="Tax",ColumnType=1,IsSelected=false},
					new InvoiceExportColumns{ColumnName="ToDate",ColumnDisplayName="To Date",ColumnType=8,IsSelected=false},
					new InvoiceExportColumns{ColumnName="TotalBeforeTax",ColumnDisplayName="Total Before Tax",ColumnType=1,IsSelected=false}
					}
                };

                if (model.Result.Count > 0)
                {
                    // TotalCount travels on every mapped row, so the view reads the total match
                    // count from the rows and not from a field on the page model.
                    invoicesModel.InvoiceList = model.Result.Select(x => new InvoiceSearchModel()
                    {
                        InvoiceDueDate = x.InvoiceDueDate,
                        FromDate = x.FromDate,
                        ToDate = x.ToDate,
                        InvoiceDate = x.InvoiceDate,
                        InvoiceId = x.InvoiceId,
                        PaymentDate = x.PaymentDate,
                        StatusId = x.StatusId,
                        StatusName = x.StatusName,
                        InvoiceTotalBeforeTax = x.TotalBeforeTax,
                        InvoiceTotal = x.Total,
                        Tax = x.Tax,
                        GrandTotal = x.TotalWithTax,
                        UserModel = new UserDetailModel { FirstName = x.FirstName, UserId = x.UserId, CompanyName = x.CompanyName },
                        Subtotal = x.Subtotal,
                        TotalCount = x.TotalCount
                    }).ToList();

                    // When rows exist, the incoming flag, which may be null, replaces the false
                    // default set above, so the view has to handle a null IsIncludeCancelled.
                    invoicesModel.IsIncludeCancelled = isIncludeCancalledInvoice;
                }

                // This is a partial of the same view used by InvoicesListIndex, so both actions
                // have to keep producing the same model shape.
                return PartialView(Models.Shared.InvoicesListView, invoicesModel);
            }

            return null;
        }

        /// <summary>
        /// Method is used to render Invoices
        /// </summary>
        /// <returns></returns>
        [LayoutInjecter(Layouts.List)]
        public ActionResult MyInvoicesIndex(InvoiceSearchModel invoiceListSearch)
        {
            // Matches InvoicesListIndex step for step, but renders MyInvoicesListView.
            if (CheckUserSession())
            {
                if (TempData["Result"] != null)
                { 
                    ViewBag.Result = TempData["Result"];
                }

                var model = _invoicesServiceClient.GetMultipleBillingCycleByCompany();
                var modelAll = new InvoiceSearchModel()
                {
                    MultipleBillingCycle = new List<MultipleBillingCycleModel>(),
                    TeamLead = new List<SelectListItem>(),
                    CountryList = GetCountryList()
                };

                modelAll.MultipleBillingCycle = model.Result.Select(x => new MultipleBillingCycleModel()
                {
                    BillingCycleId = x.BillingCycleId,
                    BillingCycleName = x.BillingCycleName,
                    UserModel = new UserDetailModel { FirstName = x.FullName, UserId = x.UserId },

                }).ToList();
                modelAll.TimeZoneList = GetTimeZoneList();
                modelAll.CurrencyList = GetCurrencyList();
                modelAll.InvoiceStatusList = GetInvoiceStatusList(false, false, true, false);
                modelAll.BillingDueTypes = GetInvoiceDueTypeList();
                modelAll.InvoiceDetailModel = new List<InvoiceDetailModel>();
                modelAll.StateList = GetStateList();
                modelAll.CityList = GetCityList();
                modelAll.InvoiceDateType = invoiceListSearch.InvoiceDateType;
                modelAll.InvoiceFilterDateType = invoiceListSearch.InvoiceFilterDateType;
                modelAll.IsIncludeCancelled = invoiceListSearch.IsIncludeCancelled;
                modelAll.StatusId = (byte)invoiceListSearch.StatusId;
                modelAll.SearchText = invoiceListSearch.SearchText;
                modelAll.FromDate = invoiceListSearch.FromDate;
                modelAll.ToDate = invoiceListSearch.ToDate;
                var getUserTeamLeads = _usersServiceClient.GetUserTeamLeadsDd();
                modelAll.TeamLead = GetItemList(getUserTeamLeads.ddItemsList, z => z.Name, z => z.IdStr);

                // The shell renders without rows; MyInvoicesList supplies them as a partial of the
                // same view.
                return View(Models.Shared.MyInvoicesListView, modelAll);
            }

            return null;
        }

        /// <summary>
        /// method is used get all invoice
        /// </summary>
        /// <param name="invoiceListSearch"></param>
        /// <returns></returns>
        public PartialViewResult MyInvoicesList(InvoiceSearchModel invoiceListSearch)
        {
            // Follows InvoicesList, but the service request leaves out FromDate and ToDate, and
            // the model has no TeamLead dropdown.
            if (CheckUserSession())
            {
                int userId = LoginUserId;
                int roleCode = LoginUserRoleCode;
                bool? isIncludeCancalledInvoice = invoiceListSearch.IsIncludeCancelled;
                bool? isNotSendInvoice = false;
                decimal? minTotal = Math.Round(Convert.ToDecimal(invoiceListSearch.MinTotal), 2);
                decimal? maxTotal = Math.Round(Convert.ToDecimal(invoiceListSearch.MaxTotal), 2);
                string billingDueDateType = invoiceListSearch.BillingDueDateType;
                int? withInDueDate = invoiceListSearch.DueWithIn;
                int? dueInDays = invoiceListSearch.DueInDays;

                // FromDate and ToDate are left out of this InvoiceModel, so the service does not
                // filter these rows by date range, even though the dates are echoed back to the
                // view below.
                var model = _invoicesServiceClient.GetRecentInvoices(new InvoiceModel { PageIndex = invoiceListSearch.PageIndex, PageSize = invoiceListSearch.PageSize, SearchText = invoiceListSearch.SearchText, IsCount = invoiceListSearch.IsCount, FilterValue = invoiceListSearch.FilterValue, Export = invoiceListSearch.ExportFlag, SortBy = invoiceListSearch.SortBy, SortOrder = invoiceListSearch.SortOrder, UserId = invoiceListSearch.UserId, BillingCycleId = invoiceListSearch.BillingCycleId, InvoiceDateType = invoiceListSearch.InvoiceDateType }, isIncludeCancalledInvoice, userId, isNotSendInvoice, minTotal, maxTotal, billingDueDateType, withInDueDate, dueInDays);
                // Built the same way as in InvoicesList: first-row-per-FirstName client list,
                // ascending default sort, twelve unselected export columns, and a false default
                // for the cancel flag.
                var invoicesModel = new InvoiceSearchModel
                {
                    InvoiceList = new List<InvoiceSearchModel>(),
                    Search = invoiceListSearch.SearchText,
                    PageIndex = invoiceListSearch.PageIndex,
                    PageSize = invoiceListSearch.PageSize,
                    RoleCode = roleCode,
                    ClientList = GetSelectListItems(model.Result.GroupBy(x => x.FirstName).Select(y => y.FirstOrDefault()).ToList(), z => z.ClientName, z => z.UserId),
                    SortBy = invoiceListSearch.SortBy,
                    SortOrder = invoiceListSearch.SortOrder == null ? Models.Shared.AscOrder : invoiceListSearch.SortOrder,
                    IsSortReverse = invoiceListSearch.IsSortReverse,
                    InvoiceDateType = invoiceListSearch.InvoiceDateType,
                    CountryList = GetCountryList(),
                    StateList = GetStateList(),
                    CityList = GetCityList(),
                    InvoiceFilterDateType = invoiceListSearch.InvoiceFilterDateType,
                    StatusId = (byte)invoiceListSearch.StatusId,
                    InvoiceFilter = invoiceListSearch.InvoiceFilter,
                    FromDate = invoiceListSearch.FromDate,
                    ToDate = invoiceListSearch.ToDate,
                    InvoiceStatusList = GetInvoiceStatusList(false, false, true, false),
                    TimeZoneList = GetTimeZoneList(),
                    CurrencyList = GetCurrencyList(),
                    MultipleBillingCycle = new List<MultipleBillingCycleModel>(),
                    BillingDueTypes = GetInvoiceDueTypeList(),
                    IsIncludeCancelled = invoiceListSearch.IsIncludeCancelled != null ? invoiceListSearch.IsIncludeCancelled : false,
                    CloneCompanyId = invoiceListSearch.CloneCompanyId,
                    ExcelColumns = new List<InvoiceExportColumns>{
                    new InvoiceExportColumns{ColumnName="Amount",ColumnDisplayName="Amount",ColumnType=1,IsSelected=false},
                    new InvoiceExportColumns{ColumnName="Client",ColumnDisplayName="Client",ColumnType=0,IsSelected=false},
                    new InvoiceExportColumns{ColumnName="InvoiceDueDate",ColumnDisplayName="Due Date",ColumnType=8,IsSelected=false},
                    new InvoiceExportColumns{ColumnName="FromDate",ColumnDisplayName="From Date",ColumnType=8,IsSelected=false},
                    new InvoiceExportColumns{ColumnName="InvoiceDate",ColumnDisplayName="Invoice Date",ColumnType=8,IsSelected=false},
                    new InvoiceExportColumns{ColumnName="InvoiceId",ColumnDisplayName="Invoice ID",ColumnType=1,IsSelected=false},
                    new InvoiceExportColumns{ColumnName="PaymentDate",ColumnDisplayName="Payment Date",ColumnType=8,IsSelected=false},
                    new InvoiceExportColumns{ColumnName="Status",ColumnDisplayName="Status",ColumnType=0,IsSelected=false},
                    new InvoiceExportColumns{ColumnName="Subtotal",ColumnDisplayName="Subtotal",ColumnType=1,IsSelected=false},
                    new InvoiceExportColumns{ColumnName="Tax",ColumnDisplayName="Tax",ColumnType=1,IsSelected=false},
                    new InvoiceExportColumns{ColumnName="ToDate",ColumnDisplayName="To Date",ColumnType=8,IsSelected=false},
                    new InvoiceExportColumns{ColumnName="TotalBeforeTax",ColumnDisplayName="Total Before Tax",ColumnType=1,IsSelected=false}
                    }
                };

                if (model.Result.Count > 0)
                {
                    invoicesModel.InvoiceList = model.Result.Select(x => new InvoiceSearchModel()
                    {
                        InvoiceDueDate = x.InvoiceDueDate,
                        FromDate = x.FromDate,
                        ToDate = x.ToDate,
                        InvoiceDate = x.InvoiceDate,
                        InvoiceId = x.InvoiceId,
                        PaymentDate = x.PaymentDate,
                        StatusId = x.StatusId,
                        StatusName = x.StatusName,
                        InvoiceTotalBeforeTax = x.TotalBeforeTax,
                        InvoiceTotal = x.Total,
                        Tax = x.Tax,
                        GrandTotal = x.TotalWithTax,
                        UserModel = new UserDetailModel { FirstName = x.FirstName, UserId = x.UserId, CompanyName = x.CompanyName },
                        Subtotal = x.Subtotal,
                        TotalCount = x.TotalCount
                    }).ToList();

                    invoicesModel.IsIncludeCancelled = isIncludeCancalledInvoice;
                }

                // When rows exist, IsIncludeCancelled is overwritten with the raw flag here too,
                // before the partial is rendered.
                return PartialView(Models.Shared.MyInvoicesListView, invoicesModel);
            }

            return null;
        }

        /// <summary>
        /// method is used to render unbilled users
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult UnbilledUsersIndex(InvoiceSearchModel user)
        {
            // This index loads its rows straight away, unlike the invoice list indexes, and guards
            // with IsUserAuthenticated rather than CheckUserSession.
            if (IsUserAuthenticated())
            {
                if (TempData["Result"] != null)
                {
                    ViewBag.Result = TempData["Result"];
                }

                // Convert.ToInt32 turns a null BillingCycleId into 0 before the query. The query
                // also carries ToDate, InvoiceDate and the caller's id, but not FromDate.
                var model = _invoicesServiceClient.GetUnbilledUsers(new Invoice { BillingCycleId = (Convert.ToInt32(user.BillingCycleId)), ToDate = user.ToDate, InvoiceDate = user.InvoiceDate }, LoginUserId);
                // SortOrder defaults to Models.Shared.DscOrder here. Sorting below is controlled
                // only by SortBy and IsSortReverse, not by SortOrder.
                var userModel = new InvoiceSearchModel
                {
                    UserList = new List<InvoiceSearchModel>(),
                    InvoiceDate = user.InvoiceDate,
                    SortBy = user.SortBy,
                    SortOrder = user.SortOrder == null ? Models.Shared.DscOrder : user.SortOrder,
                    IsSortReverse = user.IsSortReverse
                };

                if (model.Result.Count > 0)
                {
                    // Each row's FromDate, ToDate and InvoiceDate come from the request and not
                    // from the service. The service supplies the user, the three rate totals,
                    // TotalRate as GrandTotal, TaskDate and the billing cycle.
                    userModel.UserList = model.Result.Select(x => new InvoiceSearchModel()
                    {
                        UserModel = new UserDetailModel { UserId = x.UserId, FullName = x.FullName, CompanyName = x.CompanyName },
                        TeamRate = x.TeamRate,
                        ResourceRate = x.ResourceRate,
                        ExpenseRate = x.ExpenseRate,
                        GrandTotal = x.TotalRate,
                        Date = x.TaskDate,
                        FromDate = user.FromDate,
                        ToDate = user.ToDate,
                        BillingCycleId = x.BillingCycleId,
                        InvoiceDate = user.InvoiceDate
                    }).ToList();

                    // Only the three known SortBy values reorder the list; any other value, null
                    // included, keeps the order the service returned.
                    switch (userModel.SortBy)
                    {
                        case Models.Shared.SortByUserName:
                            // Sorting by user name orders by FullName, ascending or descending
                            // depending on IsSortReverse.
                            userModel.UserList = userModel.IsSortReverse ? userModel.UserList.OrderByDescending(x => x.UserModel.FullName).ThenByDescending(x => x.UserModel.FullName).ToList() : userModel.UserList.OrderBy(x => x.UserModel.FullName).ThenBy(x => x.UserModel.FullName).ToList();
                            break;
                        case Models.Shared.SortByCompanyName:
                            // Orders by CompanyName and then by FullName within each company, both
                            // ascending or both descending.
                            userModel.UserList = userModel.IsSortReverse ? userModel.UserList.OrderByDescending(x => x.UserModel.CompanyName).ThenByDescending(x => x.UserModel.FullName).ToList() : userModel.UserList.OrderBy(x => x.UserModel.CompanyName).ThenBy(x => x.UserModel.FullName).ToList();
                            break;
                        case Models.Shared.SortByTotal:
                            // Orders by GrandTotal and then CompanyName in the chosen direction;
                            // FullName is always ascending as the last tie-breaker.
                            userModel.UserList = userModel.IsSortReverse ? userModel.UserList.OrderByDescending(x => x.GrandTotal).ThenByDescending(x => x.UserModel.CompanyName).ThenBy(x => x.UserModel.FullName).ToList() : userModel.UserList.OrderBy(x => x.GrandTotal).ThenBy(x => x.UserModel.CompanyName).ThenBy(x => x.UserModel.FullName).ToList();
                            break;
                    }
                }

                // The sorted list is rendered as a full page through UnbilledUsersListView.
                return View(Models.Shared.UnbilledUsersListView, userModel);
            }

            return null;
        }

        /// <summary>
        /// method is used get unbilled users
        /// </summary>
        /// <param name="invoiceSearchModel"></param>
        /// <returns></returns>
        public PartialViewResult UnbilledUsersList(InvoiceSearchModel invoiceSearchModel)
        {
            // Same query, mapping and sorting as UnbilledUsersIndex, but rendered as a partial and
            // carrying search and paging values back to the view.
            if (CheckUserSession())
            {
                // A missing billing cycle becomes 0 here as well; ToDate and InvoiceDate are the
                // filters the service receives.
                var model = _invoicesServiceClient.GetUnbilledUsers(new Invoice { BillingCycleId = (Convert.ToInt32(invoiceSearchModel.BillingCycleId)), ToDate = invoiceSearchModel.ToDate, InvoiceDate = invoiceSearchModel.InvoiceDate }, LoginUserId);
                var userModel = new InvoiceSearchModel
                {
                    UserList = new List<InvoiceSearchModel>(),
                    Search = invoiceSearchModel.SearchText,
                    PageIndex = invoiceSearchModel.PageIndex,
                    PageSize = invoiceSearchModel.PageSize,
                    InvoiceDate = invoiceSearchModel.InvoiceDate,
                    SortBy = invoiceSearchModel.SortBy,
                    SortOrder = invoiceSearchModel.SortOrder == null ? Models.Shared.DscOrder : invoiceSearchModel.SortOrder,
                    IsSortReverse = invoiceSearchModel.IsSortReverse
                };

                if (model.Result.Count > 0)
                {
                    userModel.UserList = model.Result.Select(x => new InvoiceSearchModel()
                    {
                        UserModel = new UserDetailModel { UserId = x.UserId, FullName = x.FullName, CompanyName = x.CompanyName },
                        TeamRate = x.TeamRate,
                        ResourceRate = x.ResourceRate,
                        ExpenseRate = x.ExpenseRate,
                        GrandTotal = x.TotalRate,
                        Date = x.TaskDate,
                        FromDate = invoiceSearchModel.FromDate,
                        ToDate = invoiceSearchModel.ToDate,
                        BillingCycleId = x.BillingCycleId,
                        InvoiceDate = invoiceSearchModel.InvoiceDate
                    }).ToList();

                    // The sort rules match UnbilledUsersIndex exactly, and any other SortBy value
                    // keeps the service order.
                    switch (userModel.SortBy)
                    {
                        case Models.Shared.SortByUserName:
                            userModel.UserList = userModel.IsSortReverse ? userModel.UserList.OrderByDescending(x => x.UserModel.FullName).ThenByDescending(x => x.UserModel.FullName).ToList() : userModel.UserList.OrderBy(x => x.UserModel.FullName).ThenBy(x => x.UserModel.FullName).ToList();
                            break;
                        case Models.Shared.SortByCompanyName:
                            userModel.UserList = userModel.IsSortReverse ? userModel.UserList.OrderByDescending(x => x.UserModel.CompanyName).ThenByDescending(x => x.UserModel.FullName).ToList() : userModel.UserList.OrderBy(x => x.UserModel.CompanyName).ThenBy(x => x.UserModel.FullName).ToList();
                            break;
                        case Models.Shared.SortByTotal:
                            userModel.UserList = userModel.IsSortReverse ? userModel.UserList.OrderByDescending(x => x.GrandTotal).ThenByDescending(x => x.UserModel.CompanyName).ThenBy(x => x.UserModel.FullName).ToList() : userModel.UserList.OrderBy(x => x.GrandTotal).ThenBy(x => x.UserModel.CompanyName).ThenBy(x => x.UserModel.FullName).ToList();
                            break;
                    }
                }

                // Paging values are only echoed back; this action does no paging of its own, so
                // every matching user is rendered.
                return PartialView(Models.Shared.UnbilledUsersListView, userModel);
            }

            return null;
        }

        /// <summary>
        /// Method is to Generate Manual Invoice Item
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult GenerateManualInvoiceItem(int userId)
        {
            // Prepares the form for adding a manual invoice item for one user. It prefills the
            // user's location, a single empty item row and the selectable resource roles.
            if (IsUserAuthenticated())
            {
                var manualInvoiceItem = new List<ManualInvoiceItemModel>();

                // The user's country, state and city codes prefill both the user block and the
                // invoice-level location fields.
                var users = _usersServiceClient.GetUserById(userId);

                // InvoiceDate defaults to the current UTC time, and StateList is replaced further
                // down.
                var invoiceModel = new InvoiceSearchModel
                {
                    UserModel = new UserDetailModel { UserId = users.UserId, FirstName = users.FirstName, LastName = users.LastName, CountryCode = users.CountryCode, StateCode = users.StateCode, CityCode = users.CityCode },
                    InvoiceDate = DateTime.UtcNow,
                    ResourceRoles = new List<ResourceRolesModel>(),
                    CountryCode = users.CountryCode,
                    StateCode = users.StateCode,
                    CityCode = users.CityCode,
                    CountryList = GetCountryList(),
                    StateList = GetStateList(),
                    CityList = GetCityList()
                };

                // One blank ManualInvoiceItemModel is added, so the form always opens with exactly
                // one item row.
                ManualInvoiceItemModel newmanualInvoicemodel = new ManualInvoiceItemModel();
                manualInvoiceItem.Add(newmanualInvoicemodel);
                invoiceModel.ManualInvoiceItems = manualInvoiceItem;

                // IsDelete is nullable here and a null value is passed as false. The states from
                // this call replace the StateList set above.
                var statelst = _settingsServiceClient.GetStates(IsActive, IsDelete ?? false);
                StateModel stateModel = new StateModel();

                // When the service returns no states, StateList gets StateModel's own default
                // State value instead of a list from the service.
                if (statelst.States.Any())
                {
                    stateModel.State = GetSelectListItems(statelst.States, x => x.StateName, x => x.StateCode);
                }

                invoiceModel.StateList = stateModel.State;

                // Each resource name must match a RoleCodes member, ignoring case. Enum.Parse
                // throws an ArgumentException for any name that does not, so every resource needs
                // a matching RoleCodes entry.
                var resources = GetResources(); ;

                foreach (var resource in resources)
                {
                    // The role's display name is the resource text, and its value is the matching
                    // RoleCodes number.
                    invoiceModel.ResourceRoles.Add(new ResourceRolesModel()
                    {
                        RoleName = resource.ToString(),
                        RoleValue = (int)(RoleCodes)Enum.Parse(typeof(RoleCodes), resource.ToString(), true)
                    });
                }

                // The view name comes from Models.Shared, like the other detail views.
                return View(Models.Shared.GenerateManualInvoiceItem, invoiceModel);
            }

            return null;
        }


        /// <summary>
        /// method is used to add a manual invoice item
        /// </summary>
        /// <param name="manualInvoiceItem"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult ManualInvoiceItem(ManualInvoiceItemModel manualInvoiceItem)
        {
            // The posted model is converted with ToEntity and saved with the caller's id. The
            // service returns the invoice id, which is sent back as JSON { InvoiceId }.
            if (IsUserAuthenticated())
            {
                var invoiceId = _invoicesServiceClient.AddInvoiceManualItem(manualInvoiceItem.ToEntity(), LoginUserId);

                return Json(new { InvoiceId = invoiceId }, JsonRequestBehavior.AllowGet);
            }

            return null;
        }

        /// <summary>
        /// Method is used to render user Invoice Items
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult GetInvoiceItemDetails(InvoiceDetailModel searchModel)
        {
            // Loads one invoice item by the id passed in CId, together with its discount figures,
            // for the item detail page.
            if (CheckUserSession())
            {
                // The service receives the item id in Invoice.Id, not in InvoiceId.
                var model = _invoicesServiceClient.GetInvoiceItemDetail(new Invoice { Id = searchModel.CId });

                var invoiceModel = new InvoiceSearchModel
                {
                    InvoiceItemDetailsModel = new UnbilledUserInvoiceModel(),
                    InvoiceDetailModel = new List<InvoiceDetailModel>()
                };

                // An empty result gives an empty response, the same as a failed session check.
                if (model.Result.Count > 0)
                {
                    var result = model.Result.First();
                    // The user is loaded only when the item has no TaskId; for task-linked items
                    // UserModel stays null, and the view has to allow for that.
                    if (result.TaskId == 0)
                    {
                        int userId = result.UserId;

                        var user = _usersServiceClient.GetUserById(userId);
                        invoiceModel.UserModel = new UserDetailModel
                        {
                            UserId = user.UserId,
                            FirstName = user.FirstName,
                            LastName = user.LastName,
                            FullName = user.FirstName + " " + (user.LastName == null ? "" : user.LastName),
                            TimeZone = user.TimeZone,
                            Email = user.Email
                        };
                    }
                    // A ResourceType of 0 becomes a null TaskType, and any other value becomes its
                    // number as a string. TaskDate takes the item's InvoiceDate.
                    invoiceModel.InvoiceItemDetailsModel = new UnbilledUserInvoiceModel()
                    {
                        StartDate = result.StartDate,
                        EndDate = result.EndDate,
                        Task = result.TaskDetail,
                        Notes = result.Notes,
                        TaskType = result.ResourceType == 0 ? null : Convert.ToString(result.ResourceType),
                        CountryCode = result.CountryCode,
                        StateCode = result.StateCode,
                        CityCode = result.CityCode,
                        AmountPayable = result.AmountPayable,
                        Amount = result.Amount,
                        TaskDate = result.InvoiceDate,
                        HourlyRate = result.HourlyRate,
                        EntryType = result.EntryType,
                        RoleType = result.RoleType,
                        ExpenseRate = result.ExpenseAmount,
                        ExpenseSubType = result.ExpenseSubType,
                        OtherCurrencyExpenseAmount = result.OtherCurrencyExpenseAmount,
                        InvoiceItemId = result.InvoiceItemId,
                        InvoiceId = result.InvoiceId,
                        CurrencyType = result.CurrencyType,
                        OtherCurrencyHourlyRate = result.OtherCurrencyHourlyRate,
                        PromoCode = result.PromoCode,
                        DiscountType = result.DiscountType,
                        DiscountValue = result.DiscountValue,
                        DiscountedAmountPayable = result.AmountPayable,
                        TaskId = result.TaskId
                    };

                    // DiscountedAmountPayable is first copied from AmountPayable and then replaced
                    // with the discount result: tax plus payable amount, as a double. With a tax
                    // of 5 and a payable of 100 it becomes 105.0.
                    DiscountModel discountModel = LoadDiscountedAmount(invoiceModel.InvoiceItemDetailsModel);
                    invoiceModel.InvoiceItemDetailsModel.Discount = discountModel.DiscountValue;
                    invoiceModel.InvoiceItemDetailsModel.DiscountedAmountPayable = Convert.ToDouble(discountModel.TaxAmount + discountModel.PayableAmount);

                    // Only the item ids are mapped into the grid list; every other field comes
                    // from InvoiceItemDetailsModel.
                    invoiceModel.InvoiceDetailModel = model.Result.Select(x => new InvoiceDetailModel()
                    {
                        CId = x.InvoiceItemId
                    }).ToList();

                    return View(Models.Shared.InvoiceItemDetailView, invoiceModel);
                }

                // Returned when the item lookup finds nothing; a failed session check below also
                // yields an empty response.
                return null;
            }

            return null;
        }

        /// <summary>
        /// Method is to Send invoice Email
        /// </summary>
        /// <param name="sendEmailToUserId"></param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult SendInvoiceEmail(int sendEmailToUserId)
        {
            // GET overload that opens the email dialog with the configured defaults and the target
            // id filled in.
            if (CheckUserSession())
            {
                var invoiceModel = new SendInvoiceEmailModel();
                // The defaults come from configuration, and only SendEmailToUserId is changed
                // afterwards, so the dialog always opens with the configured sender, subject and
                // body.
                invoiceModel = SendInvoiceEmailModelDefault();
                invoiceModel.SendEmailToUserId = sendEmailToUserId;
                // Rendered as a partial, so the caller places it inside the current page.
                return PartialView(Models.Shared.SendInvoiceEmailView, invoiceModel);
            }

            return null;
        }

        /// <summary>
        /// Fills the configured sender address, subject and body, and sets the target id to 0 and
        /// the email to empty; both are overwritten before use.
        /// </summary>
        private static SendInvoiceEmailModel SendInvoiceEmailModelDefault()
        {
            return new SendInvoiceEmailModel
            {
                SenderEmail = ConfigurationManager.DefaultSenderEmail,
                EmailSubject = ConfigurationManager.DefaultPaymentAlertSubject,
                EmailBody = ConfigurationManager.DefaultPaymentAlertBody,
                SendEmailToUserId = 0,
                SendEmailToUserEmail = string.Empty
            };
        }

        /// <summary>
        /// Method is to Send invoice Email on clicking Send button
        /// </summary>
        /// <param name="invoicePdfContent"></param>
        /// <param name="emailSubject"></param>
        /// <param name="emailBody"></param>
        /// <param name="sendEmailToUserId"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateInput(false)]
        [IgnoreAntiForgeryValidation]
        public ActionResult SendInvoiceEmail(string invoicePdfContent, string emailSubject, string emailBody, int sendEmailToUserId)
        {
            // Looks up the invoice, copies its first item's details into an Invoice, turns the
            // posted HTML into PDF bytes and asks the service to send the email.
            if (IsUserAuthenticated())
            {
                // The posted sendEmailToUserId is passed to the service as InvoiceId, and the
                // invoice's UserId then becomes SendEmailTo.
                var lstUser = _invoicesServiceClient.GetInvoiceItemByInvoice(new Invoice { InvoiceId = sendEmailToUserId });
                var invoice = new Invoice();

                // When no items are found, the Invoice stays at its defaults, apart from nothing,
                // and the email is still sent with the PDF.
                if (lstUser != null && lstUser.Result.Any())
                {
                    var model = lstUser.Result.First();

                    invoice.InvoiceId = sendEmailToUserId;
                    invoice.SendEmailTo = model.UserId;
                    invoice.EmailSubject = emailSubject;
                    invoice.EmailBody = emailBody;
                    invoice.InvoiceDate = model.InvoiceDate;
                    invoice.UserFullName = model.UserFullName;
                    invoice.FromDate = model.FromDate;
                    invoice.ToDate = model.ToDate;
                    invoice.ItemType = model.ItemType;
                    invoice.ResourceType = model.ResourceType;
                    invoice.ResourceName = model.ResourceName;
                    invoice.Description = model.Description;
                    invoice.TaskDetail = model.TaskDetail;
                    invoice.HourlyRate = model.HourlyRate;
                }

                // The posted markup goes through ConvertStringToPdf and is attached as bytes;
                // ValidateInput(false) on this action is what lets the HTML through request
                // validation.
                var fileBytes = ConvertStringToPdf(invoicePdfContent);

                // The caller's id goes with the request to the service, along with the Invoice and
                // the PDF bytes.
                _invoicesServiceClient.SendInvoiceEmail(invoice, fileBytes, LoginUserId);

                // The reply always reports success with the message "Success". Status is
                // ResultType.Success converted to bool, which is true when its underlying value is
                // non-zero.
                return Json(new { Result = new { Status = Convert.ToBoolean(ResultType.Success), Message = "Success" } });
            }

            return null;
        }

        #endregion
    }
}
