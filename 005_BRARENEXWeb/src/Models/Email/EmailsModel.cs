/*
 * Carries a list of email rows and a total record count alongside the inherited pagination
 * settings.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Models.Email
{
    public class EmailsModel : PaginationModel
    {
        public EmailsModel()
        {
        }
        public IList<EmailModel> Emails { get; set; }
        public int TotalRecords { get; set; }
    }
}
