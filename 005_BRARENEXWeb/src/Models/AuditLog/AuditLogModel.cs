/*
 * Holds one audit log entry for display, with raw fields for the user, request, response and
 * acted-on object, and read-only properties that format the stored IP address and timestamps. The
 * raw fields are settable, while the derived ones are recomputed on every read.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Common;
using static BRARENEX.Web.Common.Localizer;
using BRARENEX.Web.Models.Shared;
using System;

namespace BRARENEX.Web.Models.AuditLog
{
    public class AuditLogModel: TemplateModel
    {
        public AuditLogModel()
        {
        }

        private CaptionDelegate T { get; set; }

        public int AuditLogId { get; set; }
        public int UserId { get; set; }
        public string ActionName { get; set; }
        public string ActionDesc { get; set; }
        public string RequestUri { get; set; }
        public string ActionObjectName { get; set; }
        public int ActionObjectId { get; set; }
        public string ActionObjectType { get; set; }
        public string HttpMethod { get; set; }
        public string HttpResponseCode { get; set; }
        public DateTime DateAdded { get; set; }
        public DateTime LastLoginTime { get; set; }
        public bool HFlag { get; set; }
        public string IPAddress { get; set; }
        public string SourceObjectName { get; set; }

        /// <summary>
        /// Has no setter: the value is worked out from IPAddress through DataUtils on each read, so
        /// changing IPAddress changes it.
        /// </summary>
        public string DisplayIPAddress { get { return DataUtils.GetNetworkAddress(IPAddress); } }


        /// <summary>
        /// Formatted from DateAdded each time it is read.
        /// </summary>
        public string DatePerformed { get { return DateTimeHandling.GetFormattedDateTime(DateAdded); } }

        /// <summary>
        /// Formatted from LastLoginTime each time it is read.
        /// </summary>
        public string NewDate { get { return DateTimeHandling.GetFormattedDateTime(LastLoginTime); } }

        public string UserName { get; set; }
        public string Response { get; set; }
        public string Request { get; set; }


    }
}
