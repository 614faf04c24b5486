/*
 * Holds the filters for a paged mail domain search: owner, organization, domain text with an
 * ExactMatch switch, and a verified flag, alongside what PaginationModel supplies.
 */
using BRARENEX.Model.Domain.Entities.Exchange;
using BRARENEX.Web.Models.Shared;
using System.Web;

using System.Web.Mvc;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExchangeMailDomainSearchModel : PaginationModel
    {
        public int OwnerId { get; set; }
        public int OrganizationId { get; set; } 
        public string MailDomain { get; set; } 
        public bool ExactMatch { get; set; }

        public bool IsVerified { get; set; }

        public ExchangeMailDomainSearchModel()
        {
            
        }
    }
}
