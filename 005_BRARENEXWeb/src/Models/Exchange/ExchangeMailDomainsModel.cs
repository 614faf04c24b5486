/*
 * Returns a page of mail domain rows for a grid, with TotalRecords carried beside the list and set
 * separately from the list's own count.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Model.Domain.Entities.Exchange;

 
namespace BRARENEX.Web.Models.Exchange
{
    public class ExchangeMailDomainsModel : PaginationModel
    {
        public ExchangeMailDomainsModel()
        {
        }

        public IList<ExchangeMailDomainModel> ExchangeMailDomains { get; set; }

        public int TotalRecords { get; set; }
    }    
}
