using System;
using System.Linq;
using System.Web.Mvc;
using BRARENEX.Web.Controllers;
using BRARENEX.Web.Models.Invoice;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The web front end's invoice pages through InvoiceController and its InvoicesServiceClient,
    /// against the API's billing/Invoices routes (WebPageHarness).
    /// </summary>
    public class InvoicePagesTests : IDisposable
    {
        private readonly InvoicePage _page = WebPage.Create<InvoicePage>();
        private readonly FakeApi _api;

        public InvoicePagesTests()
        {
            _api = new FakeApi(_page, (route, body) =>
                route == "GET /billing/Invoices" ? (200, "{\"Invoices\":[{\"InvoiceId\":8,\"UserId\":3,\"UserName\":\"cust\",\"InvoiceDate\":\"2026-12-14T00:00:00\",\"Amount\":29.0,\"TaxAmount\":4.35,\"Total\":33.35,\"Status\":\"Unpaid\"},{\"InvoiceId\":7,\"UserId\":3,\"UserName\":\"cust\",\"InvoiceDate\":\"2026-12-13T00:00:00\",\"Amount\":5.0,\"TaxAmount\":0,\"Total\":5.0,\"Status\":\"Cancelled\"}],\"TotalRecords\":2}")
                : route == "GET /billing/Invoices/8" ? (200, "{\"InvoiceId\":8,\"UserId\":3,\"UserName\":\"cust\",\"InvoiceDate\":\"2026-12-14T00:00:00\",\"Amount\":29.0,\"TaxAmount\":4.35,\"Total\":33.35,\"PaidAmount\":0,\"Bal\":33.35,\"Status\":\"Unpaid\",\"Items\":[{\"InvoiceItemId\":21,\"InvoiceId\":8,\"Description\":\"Plan Basic\",\"Quantity\":1,\"UnitPrice\":20.0,\"Amount\":20.0,\"TaxAmount\":3.0,\"InvoiceItemStatus\":\"Active\"},{\"InvoiceItemId\":22,\"InvoiceId\":8,\"Description\":\"Add-on Backup\",\"Quantity\":1,\"UnitPrice\":9.0,\"Amount\":9.0,\"TaxAmount\":1.35,\"InvoiceItemStatus\":\"Active\"}]}")
                : route == "GET /panel-users/3" ? (200, "{\"UserId\":3,\"UserName\":\"cust\",\"FirstName\":\"Ann\",\"Surname\":\"Cust\"}")
                : route == "GET /billing/Invoices/invoiceitem-details/21" ? (200, "{\"InvoiceItemId\":21,\"InvoiceId\":8,\"UserId\":3,\"Description\":\"Plan Basic\",\"Amount\":20.0,\"TaxAmount\":3.0,\"InvoiceItemStatus\":\"Active\"}")
                : route == "PUT /billing/Invoices/invoiceitem-cancel" ? (200, "{\"InvoiceId\":8,\"Success\":true}")
                : route == "PUT /billing/Invoices/generate-manual-invoice-item" ? (400, "")
                : route == "GET /billing/Invoices/unbilled-users" ? (200, "{\"UnbilledUsers\":[{\"UserId\":3,\"UserName\":\"cust\",\"Amount\":33.35}],\"TotalRecords\":1}")
                : route == "GET /license/1" ? (200, "{\"StatusCode\":403,\"Message\":\"refused\"}")
                : ((int, string)?)null);
        }

        public void Dispose() => _api.Dispose();

        /// <summary>InvoiceController's actions in a signed-in session, made in the web domain.</summary>
        public class InvoicePage : WebPage
        {
            /// <summary>The invoices list: id, customer, status and figures of each invoice.</summary>
            public string InvoicesList(bool? includeCancelled)
            {
                var result = SignedIn(new InvoiceController()).InvoicesList(new InvoiceSearchModel { IsIncludeCancelled = includeCancelled });
                var list = (InvoiceSearchModel)result.Model;
                return result.ViewName + "\n" + string.Join("\n", list.InvoiceList.Select(x => $"{x.InvoiceId} {x.UserModel.FirstName} {x.StatusName} {x.Subtotal} {x.Tax} {x.GrandTotal}"));
            }

            /// <summary>One invoice: its customer, its items with their tax, its total and what is left to pay.</summary>
            public string Invoice(int invoiceId)
            {
                var result = (ViewResult)SignedIn(new InvoiceController()).GetInvoiceDetails(new InvoiceSearchModel { InvoiceId = invoiceId });
                var invoice = (InvoiceSearchModel)result.Model;
                return $"{result.ViewName} {invoice.InvoiceId} {invoice.UserModel.FullName}\n"
                    + string.Join("\n", invoice.InvoiceDetailModel.Select(x => $"{x.CId} {x.Description} {x.Amount} {x.TaxAmount}")) + $"\n{invoice.Total} {invoice.AmountPayable}";
            }

            /// <summary>Cancels an item; gives what the page answers (JSON).</summary>
            public string CancelItem(int itemId)
            {
                var result = (JsonResult)SignedIn(new InvoiceController()).CancelInvoiceItem(new InvoiceDetailModel { CId = itemId });
                return Newtonsoft.Json.JsonConvert.SerializeObject(result.Data);
            }

            /// <summary>Adds a manual item; gives what the page answers (JSON).</summary>
            public string AddManualItem()
            {
                var result = (JsonResult)SignedIn(new InvoiceController()).ManualInvoiceItem(new ManualInvoiceItemModel { UserId = 3, Description = "Setup", Amount = 12.5m });
                return Newtonsoft.Json.JsonConvert.SerializeObject(result.Data);
            }

            /// <summary>The customers who owe something and what each owes.</summary>
            public string UnbilledUsers()
            {
                var result = (ViewResult)SignedIn(new InvoiceController()).UnbilledUsersIndex(new InvoiceSearchModel());
                return result.ViewName + "\n" + string.Join("\n", ((InvoiceSearchModel)result.Model).UserList.Select(x => $"{x.UserModel.UserId} {x.UserModel.FullName} {x.GrandTotal}"));
            }

            /// <summary>The invoice page of an unlicensed panel: its status and what it says.</summary>
            public string Index(int invoiceId)
            {
                var controller = SignedIn(new InvoiceController());
                var result = (ContentResult)controller.Index(invoiceId);
                return controller.Response.StatusCode + " " + result.Content;
            }
        }

        [Fact]
        public void The_invoices_list_shows_each_invoice_with_its_tax_and_total_and_hides_cancelled_ones_unless_asked()
        {
            Assert.Equal("InvoicesList\n8 cust Unpaid 29.0 4.35 33.35", _page.InvoicesList(false));
            Assert.Equal("InvoicesList\n8 cust Unpaid 29.0 4.35 33.35\n7 cust Cancelled 5.0 0 5.0", _page.InvoicesList(true));
        }

        [Fact]
        public void An_invoice_shows_its_customer_and_its_items_with_their_tax()
        {
            Assert.Equal("InvoiceDetail 8 Ann Cust\n21 Plan Basic 20.0 3.0\n22 Add-on Backup 9.0 1.35\n33.35 33.35", _page.Invoice(8));
        }

        [Fact]
        public void An_item_is_cancelled_on_its_invoice_and_a_manual_item_the_api_refuses_answers_no_invoice()
        {
            Assert.Equal("{\"InvoiceId\":8}", _page.CancelItem(21));
            Assert.Equal("{\"InvoiceItemId\":21,\"InvoiceId\":8}", _api.Bodies("PUT").Single());

            Assert.Equal("{\"InvoiceId\":0}", _page.AddManualItem());
            Assert.Contains("\"Description\":\"Setup\"", _api.Bodies("PUT").Last());
        }

        [Fact]
        public void The_unbilled_users_page_lists_what_each_customer_owes()
        {
            Assert.Equal("UnbilledUsersList\n3 cust 33.35", _page.UnbilledUsers());
        }

        [Fact]
        public void The_invoice_page_is_refused_while_the_licence_service_refuses_the_panel()
        {
            Assert.Equal("403 The panel is not licensed (licence status 403: refused).", _page.Index(8));
        }
    }
}
