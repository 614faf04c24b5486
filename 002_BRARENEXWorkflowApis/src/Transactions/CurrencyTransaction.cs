/*
 * Reads and writes the panel's currencies and answers whether a user may manage them. Lookups and
 * lists skip soft-deleted rows. The list filters, counts and then pages, and AddOrUpdateCurrency
 * chooses between insert and update from CurrencyId. Only host users are authorized. Each method
 * runs inside its own UnitOfWorkScope.
 */
using System;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.BillingConfig;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The currencies of the panel (Currency table); the host keeps them.</summary>
    public class CurrencyTransaction : TransactionBase, ICurrencyTransaction
    {
        public CurrencyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public CurrencyDto GetCurrencyById(int currencyId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var currency = new UnitOfWork().Repository<Currency>().Where(x => x.CurrencyId == currencyId && !x.IsDeleted).FirstOrDefault();
                scope.Complete();
                // A missing or deleted currency gives a DTO with Code 404 and Success left unset,
                // not null.
                return currency == null ? new CurrencyDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "currency not found" } : ToDto(currency);
            }
        }

        public CurrenciesDto GetCurrencyList(CurrencySearchDto currency)
        {
            // A null search lists every live currency.
            currency = currency ?? new CurrencySearchDto();
            using (var scope = new UnitOfWorkScope())
            {
                var query = new UnitOfWork().Repository<Currency>().Where(x => !x.IsDeleted);
                if (!string.IsNullOrEmpty(currency.CurrencyCode))
                {
                    query = query.Where(x => x.CurrencyCode == currency.CurrencyCode);
                }
                if (currency.IsActivated.HasValue)
                {
                    // A null IsActivated counts as false, so a filter of false also matches rows
                    // where it was never set.
                    query = query.Where(x => (x.IsActivated ?? false) == currency.IsActivated.Value);
                }
                // The count is taken before paging, so TotalRecords is the full number of matches,
                // not the page size.
                var total = query.Count();
                query = query.OrderBy(x => x.CurrencyCode);
                if (currency.PageSize > 0)
                {
                    // Page is 1-based and values below 1 give the first page. For example, Page 3
                    // with PageSize 20 skips 40 rows and takes 20. A PageSize of 0 or less returns
                    // all rows.
                    query = query.Skip(Math.Max(currency.Page - 1, 0) * currency.PageSize).Take(currency.PageSize);
                }
                var currencies = query.ToList();
                scope.Complete();
                return new CurrenciesDto { Currencies = currencies.Select(ToDto).ToList(), TotalRecords = total, Code = ((int)HttpStatusCode.OK).ToString(), Success = true };
            }
        }

        /// <summary>Adds the currency, or changes the one CurrencyId names.</summary>
        public StatusDto AddOrUpdateCurrency(CurrencyDto currency, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var currencies = new UnitOfWork().Repository<Currency>();
                // A CurrencyId of 0 or less always creates a new row. A positive id that matches
                // no row gives NotFound.
                var row = currency.CurrencyId > 0 ? currencies.Where(x => x.CurrencyId == currency.CurrencyId).FirstOrDefault() : new Currency();
                if (row == null)
                {
                    return new StatusDto { Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "currency not found" };
                }
                row.CurrencyCode = currency.CurrencyCode;
                row.CurrencyName = currency.CurrencyName;
                row.DisplaySymbol = currency.DisplaySymbol;
                row.IsActivated = currency.IsActivated;
                // The row's own CurrencyId decides whether it is updated or added, so a new row,
                // whose CurrencyId is not above 0, is added.
                if (row.CurrencyId > 0)
                {
                    currencies.Update(row);
                }
                else
                {
                    currencies.Add(row);
                }
                scope.Complete();
                return new StatusDto { Code = ((int)HttpStatusCode.OK).ToString(), Success = true, Message = "currency saved" };
            }
        }

        public CurrencyAuthorizationDto HasAcccessToCurrency(int ownerId, int currencyId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                // The answer depends only on whether ownerId is a host user, so a host may manage
                // every currency.
                var host = new UnitOfWork().Repository<User>().Any(u => u.Id == ownerId && u.IsHost == true);
                scope.Complete();
                return new CurrencyAuthorizationDto { IsAuthorized = host };
            }
        }

        private static CurrencyDto ToDto(Currency currency)
        {
            return new CurrencyDto
            {
                CurrencyId = currency.CurrencyId,
                CurrencyCode = currency.CurrencyCode,
                CurrencyName = currency.CurrencyName,
                DisplaySymbol = currency.DisplaySymbol,
                IsActivated = currency.IsActivated ?? false,
                Code = ((int)HttpStatusCode.OK).ToString(),
                Success = true
            };
        }
    }
}
