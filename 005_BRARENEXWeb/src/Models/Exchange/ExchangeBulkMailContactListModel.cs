using System.Collections.Generic;
using System.Web;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>
    /// Holds one bulk import run: the uploaded file name plus every parsed row in MailContacts.
    /// </summary>
    public class ExchangeBulkMailContactListModel : TemplateModel
    {
        public int OrganizationId { get; set; }
        public int ServerRoleId { get; set; }
        public string FileName { get; set; }
        public string MailboxDatabase { get; set; }

        public ExchangeBulkMailContactListModel()
        {
        }

        /// <summary>
        /// Not set by the constructor, so it is null until rows are assigned.
        /// </summary>
        public List<ExchangeBulkMailContactModel> MailContacts { get; set; }

        /// <summary>The file's contacts the API can add and those it refuses, the file's columns and what was wrong with it.</summary>
        public List<ExchangeBulkMailContactModel> ValidMailContacts { get; set; } = new List<ExchangeBulkMailContactModel>();

        public List<ExchangeBulkMailContactModel> InvalidMailContacts { get; set; } = new List<ExchangeBulkMailContactModel>();

        public int ColumnCount { get; set; }

        public string ErrorMessage { get; set; }
    }
}
