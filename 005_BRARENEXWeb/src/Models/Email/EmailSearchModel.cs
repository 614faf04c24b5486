/*
 * Carries filter values for an email search on top of pagination state, and turns the chosen email
 * type into a localized caption for display.
 */
using static BRARENEX.Web.Common.Localizer;
using BRARENEX.Web.Models.Shared;
using System;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Models.Email
{
    public class EmailSearchModel : PaginationModel
    {
        public EmailSearchModel()
            : base()
        {
            // T is only set here, so EmailTypeDisplayName can look up captions on any instance.
            T = I().CreateCaptionProvider(this);
        }
        private CaptionDelegate T { get; set; }
        public int OwnerId { get; set; }
        public int EmailTemplateId { get; set; }
        public bool EmailStatus { get; set; }
        public string EMailSubject { get; set; }
        public string ToAddress { get; set; }
        public DateTime SentDate { get; set; }
        public int RetryCount { get; set; }
        public string EmailType { get; set; }
        public string EmailTypeDisplayName
        {
            get
            {
                if (EmailType != null)
                {
                    // The caption key wraps the type: "Invoice" becomes "EmailInvoiceDisplayName".
                    // An empty string also takes this branch.
                    return T("Email" + EmailType + "DisplayName").ToString();
                }
                else
                {
                    return T("----Select----").ToString();
                }
            }
        }
    }
}
