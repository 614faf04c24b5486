/*
 * Keeps the invoice pages' view names, sort keys and sort orders as string constants in a private
 * nested Models.Shared class. The controller's actions therefore name each view or sort value in
 * one place, and a misspelled constant name fails to compile instead of pointing at a missing
 * view. Nothing outside InvoiceController can reach these constants.
 */
namespace BRARENEX.Web.Controllers
{
    /// <summary>The names the invoice pages read as Models.Shared: their views, sort keys and orders.</summary>
    public partial class InvoiceController
    {
        /// <summary>
        /// Inside InvoiceController, the simple name Models finds this nested class before any
        /// namespace called Models. Code in the controller that means the BRARENEX.Web.Models
        /// namespace must qualify it fully.
        /// </summary>
        private static class Models
        {
            public static class Shared
            {
                public const string InvoicesListView = "InvoicesList";
                public const string MyInvoicesListView = "MyInvoicesList";
                public const string InvoiceDetailView = "InvoiceDetail";
                public const string InvoiceItemDetailView = "InvoiceItemDetail";
                public const string UnbilledInvoiceItemsView = "UnbilledInvoiceItems";
                public const string MyUnbilledInvoiceItemsView = "MyUnbilledInvoiceItems";
                public const string UnbilledUsersListView = "UnbilledUsersList";
                public const string GenerateManualInvoiceItem = "GenerateManualInvoiceItem";
                public const string SendInvoiceEmailView = "_SendInvoiceEmail";
                public const string SortByUserName = "UserName";
                public const string SortByCompanyName = "CompanyName";
                public const string SortByTotal = "Total";
                public const string AscOrder = "asc";
                public const string DscOrder = "desc";
            }
        }
    }
}
