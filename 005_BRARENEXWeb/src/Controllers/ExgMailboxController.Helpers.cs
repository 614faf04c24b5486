using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Mvc;

namespace BRARENEX.Web.Controllers
{
    public partial class ExgMailboxController : BaseController
    {
        /// <summary>The answer for a mailbox that is not found.</summary>
        private ActionResult AreYouLost() => HttpNotFound("The mailbox is not found");

        /// <summary>Marks a hint as learned by the session's user.</summary>
        private void didYouKnow(Common.Caching.OnBoarding hint) => Session["OnBoarding." + hint] = true;

        /// <summary>An upload's request carries the session cookie, from which ASP.NET has already taken the session.</summary>
        private void SetForeignSessionByCookies(HttpCookieCollection cookies)
        {
        }

        /// <summary>A PST file can be imported when it is one (its name ends in .pst).</summary>
        private bool feasibilityOfPstImport(string fileName) => !string.IsNullOrWhiteSpace(fileName) && Path.GetExtension(fileName).ToLowerInvariant() == ".pst";

        /// <summary>The bulk check of a CSV file uploaded to the ExchangeCsvPath folder.</summary>
        private bool feasibilityOfBulkMailboxes(string fileName, int organizationId)
        {
            var path = Path.Combine(Server.MapPath(ConfigurationManager.AppSettings["ExchangeCsvPath"] ?? "~/App_Data"), Path.GetFileName(fileName ?? ""));
            return System.IO.File.Exists(path) && feasibilityOfBulkMailboxes(System.IO.File.ReadAllText(path));
        }
    }
}
