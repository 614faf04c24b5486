using System.Net;
using System.Net.Http;
using BRARENEX.Workflow.Apis.Commands.Infrastructure;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Organization;

namespace BRARENEX.Workflow.Apis.Extensions
{
    /// <summary>The checks the mailbox jobs make on what they read before they act on it.</summary>
    public static class ValidationExtensions
    {
        /// <summary>False, with a not-found answer naming what is missing, when the value is null.</summary>
        public static bool ValidateNotNullObject(this object value, string name, out HttpResponseMessage response) =>
            !ExgConfigurationOpContext.Refuse(value == null, HttpStatusCode.NotFound, name.Trim() + " not found", out response);

        public static bool ValidateNotNullObject(this object value, string name, string message, out HttpResponseMessage response) =>
            !ExgConfigurationOpContext.Refuse(value == null, HttpStatusCode.NotFound, name.Trim() + " " + message, out response);

        /// <summary>False, with a not-found answer, when the organization is none or the user does not reach it.</summary>
        public static bool IsValidOrganization(this OrganizationDto organization, int apiUserId, out HttpResponseMessage response) =>
            !ExgConfigurationOpContext.Refuse(organization == null || !organization.Success || !Transactions.ExgMailboxTransaction.Reaches(apiUserId, organization.OrganizationId), HttpStatusCode.NotFound, "organization not found", out response);

        /// <summary>True, with a not-found answer, when there is no mailbox or it has no organization.</summary>
        public static bool IsValidMailboxWithOrg(this ExgMailboxDto mailbox, out HttpResponseMessage response) =>
            ExgConfigurationOpContext.Refuse(mailbox == null || mailbox.OrganizationId == 0, HttpStatusCode.NotFound, "mailbox not found", out response);
    }
}
