using System.Collections.Generic;
using System.Web.Mvc;
using BRARENEX.Web.Constants.Global;
using BRARENEX.Web.Models.Exchange;

namespace BRARENEX.Web.Controllers
{
    public partial class ExchangeDistributionListController
    {
        /// <summary>
        /// The organization a page is opened for becomes the session's current organization, which the
        /// list actions read, and the signed-in user the one the Exchange log names.
        /// </summary>
        protected override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.ActionParameters.TryGetValue("organizationId", out var id) && id is int organizationId && organizationId > 0)
                Session[SessionKeys.CurrentOrganizationId] = organizationId;
            Session[SessionKeys.CurrentUserAccountId] = CurrentUserId;
            base.OnActionExecuting(filterContext);
        }

        /// <summary>Gives each recipient that has no address of its own its primary SMTP address, the id the pickers post.</summary>
        private static void UseridEmailAddress(IEnumerable<ExchangeMailboxModel> recipients)
        {
            foreach (var recipient in recipients)
                if (string.IsNullOrEmpty(recipient.EmailAddress))
                    recipient.EmailAddress = recipient.PrimarySmtpAddress;
        }
    }
}
