/*
 * Holds the outcome of a quota check on top of the shared status fields. It carries lists of
 * violating resources, the first violation's component and resource with their allowed and current
 * quantities, and the application involved. The response type nests such a report inside a second
 * status, whose own success and message are separate from the report's. StatusDto's conversion to
 * an HTTP response serializes the runtime type, so these fields go out with the status.
 */
namespace BRARENEX.Workflow.Apis.Models.Shared
{
    using System.Collections.Generic;

    public class ResourceQtyViolationReportDto : StatusDto
    {
        public List<ResourceQtyViolationDto> ViolatedResources { get; set; }

        // A quota violation as CResourceTransaction reports it (FillQuotaViolationReport).
        public const string DefaultMessage = "The quantities asked for exceed the quota.";
        public const string DefaultCustomError = "QuotaViolation";
        public List<ResourceQtyViolationDto> ViolationReports { get; set; }
        public string CustomErrorEvent { get; set; }

        // The first violation TransactionBase.IsQuotaOk finds ("Inventory", "Quota" or
        // "ResourceNameMismatch" in Type).
        public string Type { get; set; }
        public string ComponentName { get; set; }
        public string ComponentValue { get; set; }
        public string ResourceName { get; set; }
        public string ResourceValue { get; set; }
        public int ProductQtyAllowed { get; set; }
        public int ResourceQtyAllowed { get; set; }
        /// <summary>
        /// The current quantities are held as text, unlike the allowed ones above, so comparing the
        /// two needs parsing first.
        /// </summary>
        public string ProductQtyCurrent { get; set; }
        public string ResourceQtyCurrent { get; set; }
        public string ApplicationName { get; set; }
        public string FriendlyName { get; set; }
        public string Provider { get; set; }
        public string FQDN { get; set; }
    }

    public class QuotaViolationResponseDto : StatusDto
    {
        public ResourceQtyViolationReportDto ViolationReport { get; set; }
    }
}
