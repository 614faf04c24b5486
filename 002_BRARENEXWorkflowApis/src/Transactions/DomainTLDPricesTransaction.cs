/*
 * Reads TLD records inside a unit of work from DomainRegistrantsTransaction.Read and filters them
 * by active state, registrant and name. It expands each TLD into its price rows and returns one
 * page of those rows with the full row count.
 */
namespace BRARENEX.Workflow.Apis.Transactions
{
    #region Imports

    using System;
    using System.Linq;
    using BRARENEX.DAL;
    using BRARENEX.DAL.Core;
    using BRARENEX.DAL.Entities;
    using BRARENEX.Provisioning.Endpoints;
    using BRARENEX.Workflow.Apis.Models;
    using BRARENEX.Workflow.Apis.Models.DomainTLDs;
    using BRARENEX.Workflow.Apis.Transactions.Interfaces;
    using BRARENEX.Workflow.Apis.Utilities;
    using BRARENEX.Common.Helpers;
    using BRARENEX.Common.Constants;

    #endregion

    public class DomainTLDPricesTransaction : TransactionBase, IDomainTLDPricesTransaction
    {
        public DomainTLDPricesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        #region Properties

        /// <summary>
        /// Gets/Sets the Endpoints transaction object.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        #endregion        

        #region Methods

        /// <summary>
        /// This method is used to get all TLD prices for reseller/customer.
        /// </summary>
        public DomainTLDPricesDto GetTLDAllPrices(DomainTLDSearchDto searchDto)
        {
            // A null search is replaced with defaults, so the filter checks below never
            // dereference null.
            searchDto = searchDto ?? new DomainTLDSearchDto();
            return DomainRegistrantsTransaction.Read(uow =>
            {
                // Inactive TLDs are kept only when IncludeInactive is set.
                var tlds = uow.Repository<DomainTLDs>().Where(x => searchDto.IncludeInactive || x.IsActive);
                if (searchDto.RegistrantId > 0)
                {
                    tlds = tlds.Where(x => x.DomainRegistrantId == searchDto.RegistrantId);
                }
                if (!string.IsNullOrEmpty(searchDto.TLDName))
                {
                    // Leading dots are stripped, so a search for ".com" or "com" matches the same
                    // stored name.
                    tlds = tlds.Where(x => x.TLDName == searchDto.TLDName.TrimStart('.'));
                }
                // ToList runs the query before SelectMany, so PricesOf is called in memory once
                // per TLD, in name order; TotalRecords counts price rows, not TLDs.
                var prices = tlds.OrderBy(x => x.TLDName).ToList().SelectMany(x => DomainTLDsTransaction.PricesOf(uow, x)).ToList();
                var result = new DomainTLDPricesDto { TotalRecords = prices.Count, Page = searchDto.Page, PageSize = searchDto.PageSize };
                // Pages are 1-based, and a Page of zero or less acts as page 1. For example, Page
                // 3 with PageSize 10 skips 20 rows and takes 10. A PageSize of zero or less
                // returns every row.
                result.Results.AddRange(searchDto.PageSize > 0 ? prices.Skip(Math.Max(searchDto.Page - 1, 0) * searchDto.PageSize).Take(searchDto.PageSize) : prices);
                return result;
            });
        }

        /// <summary>
        /// This method is used to get first owner TLD billing details.
        /// </summary>
        public static ItemBillingDetails GetFirstOwnerTLDBillingDetails(int userId, int tldId)
        {
            return null;
        }

        #endregion
    }
}
