using System.Linq;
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

        /// <summary>False, with a not-found answer, when the user does not reach the mailbox's organization.</summary>
        public static bool ValidateResourceAccess(this ExgMailboxDto mailbox, int apiUserId, out HttpResponseMessage response) =>
            !ExgConfigurationOpContext.Refuse(!Transactions.ExgMailboxTransaction.Reaches(apiUserId, mailbox.OrganizationId), HttpStatusCode.NotFound, "mailbox not found", out response);

        /// <summary>True, with a not-found answer naming what is missing, when the value is null.</summary>
        public static bool ClassNotFound(this object value, string name, out HttpResponseMessage response) =>
            ExgConfigurationOpContext.Refuse(value == null, HttpStatusCode.NotFound, name + " not found", out response);

        public static bool IsReferenceNotNull(this object value) => value != null;

        /// <summary>The bytes a hexadecimal string writes, two digits a byte.</summary>
        public static byte[] HexStringToByteArray(this string hex) =>
            Enumerable.Range(0, hex.Length / 2).Select(i => System.Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();

        /// <summary>The model state's errors, one a line.</summary>
        public static string FormatModelStateErrors(this System.Web.Http.ModelBinding.ModelStateDictionary modelState) =>
            string.Join(System.Environment.NewLine, modelState.GetErrorsList());

        /// <summary>False, with a not-found answer, when there is no mailbox or it has no organization.</summary>
        public static bool IsValidMailboxWithOrg(this ExgMailboxDto mailbox, out HttpResponseMessage response) =>
            !ExgConfigurationOpContext.Refuse(mailbox == null || mailbox.OrganizationId == 0, HttpStatusCode.NotFound, "mailbox not found", out response);
    }
}
