/*
 * Holds one page of an organization's mail contacts and the total count, using PaginationModel for
 * paging.
 */
using System.Collections.Generic;
using System.Web;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExchangeMailContactsModel : PaginationModel
    {
        public ExchangeMailContactsModel()
        {
        }

        public IList<ExchangeMailContactModel> ContactsList { get; set; }
        /// <summary>
        /// Stays 0 until the count is set.
        /// </summary>
        public int TotalRecords { get; set; } = 0;
        public int OrganizationId { get; set; }
    }
}
