/*
 * Manages domain TLD records and their prices inside unit-of-work scopes. It covers paged listing,
 * adding a TLD with prices, updating a TLD and its prices with price history, deleting, and
 * reading full details, including transfer submissions and each price's recurring durations.
 * Before a price is mapped to an entity, its recurring durations are registered through
 * RecurringDurationTransaction. Unless PricingREQ is set, prices are then pushed through
 * AddDomainPriceSync, and the first non-OK status stops that loop. MigrateTLDs reads TLD rows from
 * the first sheet of an Excel file in a configured folder, stages them, and hands the staged rows
 * to AddTLDsPricesToEpp. Each operation method starts by replacing TransactionStatus, so the
 * status only describes the latest call.
 */
namespace BRARENEX.Workflow.Apis.Transactions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net;

    using DAL.Core;
    using Microsoft.Ajax.Utilities;

    using DAL.Entities;
    using Common.Constants;

    using Endpoints;
    using Interfaces;

    using PagedList;

    using Extensions;

    using Workflow.Common;
    using Workflow.Common.Enumerators;
    using Workflow.Common.Extensions;
    using Workflow.Common.Helpers;

    using Workflow.Shared;

    using Models;
    using Models.DomainTLDs;

    using AutoMapper;
    using Interfaces.Shared;

    using Shared;
    using Common.Helpers;
    using LinqToExcel;
    using System.Configuration;
    using System.IO;
    using Submissions;

    public partial class DomainTLDsTransaction : ServicesBaseTransaction, IDomainTLDsTransaction
    {
        // ReSharper disable once InconsistentNaming
        private IEndpointsTransaction _endpointsTransaction;


        #region EndPoints

        /// <summary>
        /// Lazily creates an EndpointsTransaction on the first get and keeps it for later calls. A
        /// value assigned through the setter is returned as is. Assigning null makes the next get
        /// build a fresh instance.
        /// </summary>
        public IEndpointsTransaction Endpoints
        {
            get
            {
                if (_endpointsTransaction == null)
                {
                    _endpointsTransaction = new EndpointsTransaction();
                }

                return _endpointsTransaction;
            }
            set { _endpointsTransaction = value; }
        }
        #endregion EndPoints

        /// <summary>
        /// Returns an empty DomainTLDsDto unless the repository's search result is a PagedList of
        /// DomainTLD, in which case that page is mapped onto the result.
        /// </summary>
        public DomainTLDsDto GetAllDomainTLDs(DomainTLDSearchDto searchDto)
        {
            var result = new DomainTLDsDto();
            using (var scope = UnitOfWorkScope.Create())
            {
                TransactionStatus = new TransactionStatusDto();
                using (var domainTLDsRepo = scope.CreateRepository<IDomainTLDsRepository>())
                {
                    var domainTLDs = domainTLDsRepo.GetDomainTLDs(searchDto);
                    // The type test guards the mapping: any other result shape leaves the result's
                    // default values in place.
                    if (domainTLDs is PagedList<DomainTLD>)
                    {
                        // The map between the paged list and the DTO is registered right before
                        // Map is called, so the mapping has a configuration for this pair of
                        // types.
                        Mapper.CreateMap<PagedList<DomainTLD>, DomainTLDsDto>();
                        Mapper.Map(domainTLDs as PagedList<DomainTLD>, result);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a new DomainTLD stamped with the API user and UTC time and adds it. For every
        /// supplied price, it registers recurring durations, maps and saves the price, and links
        /// the duration. When PricingREQ is false, it syncs each price. It returns only the
        /// reloaded Id, Tld and Description, not the prices.
        /// </summary>
        public DomainTLDDto AddTLD(DomainTLDDto tldDto)
        {
            var recurringDurTransaction = new RecurringDurationTransaction();
            var recurringDurRepo = new RecurringDurationsRepository();

            var result = new DomainTLDDto();

            // Registers the price's Recurrings as item recurring durations of type TLD and stores
            // the first returned record in ItemRecurring. If the call returns null, the
            // null-conditional leaves ItemRecurring null.
            var createDomainTLDPrice = new Action<DomainTLDPriceDto>(
                           priceDto =>
                           {
                               var itemRecurringReqDto = new ItemRecurringDurationRequestDto
                               {
                                   RecurringDurations = priceDto.Recurrings
                               };

                               var resultDurs = recurringDurTransaction.AddItemRecurringDurations(( int ) ItemTypeEnum.TLD, itemRecurringReqDto);

                               priceDto.ItemRecurring = resultDurs?.ItemRecurringDurations.FirstOrDefault();
                           });

            using (var scope = UnitOfWorkScope.Create())
            {
                TransactionStatus = new TransactionStatusDto();

                var tld = new DomainTLD
                {
                    CreatedAt = DateTime.UtcNow,
                    CreatedByUserId = ApiUser.UserId,
                    TLD = tldDto.Tld,
                    Description = tldDto.Description,
                    RegistrarId = tldDto.Registrar.Id
                };

                using (var tldRepo = scope.CreateRepository<IDomainTLDsRepository>())
                {
                    // The TLD is added to the repository first, so the price entities created
                    // below can reference it when the scope saves.
                    tldRepo.AddDomainTLD(tld);
                    var recurringDursResults = recurringDurRepo.GetRecurringDurations(new RecurringDurationRequestDto(), false);
                    if (tldDto.TLDPrices != null && tldDto.TLDPrices.Count > 0)
                    {
                        foreach (var price in tldDto.TLDPrices)
                        {
                            createDomainTLDPrice(price);

                            // The new TLD entity is attached to the DTO so the mapped price entity
                            // carries it into AddDomainTLDPrice.
                            price.TLD = tld;
                            // The customer-side registrar price is copied from the registrar cost,
                            // so a CostPrice of 8.50 becomes a RegistrarPrice of 8.50 before
                            // mapping.
                            price.CustomerCost.RegistrarPrice = price.RegistrarCost.CostPrice;
                            Mapper.CreateMap<DomainTLDPriceDto, DomainTLDPrice>();
                            var priceEntity = Mapper.Map(price, new DomainTLDPrice());
                            var priceResult = tldRepo.AddDomainTLDPrice(priceEntity);
                            // This save gives priceEntity its Id, which
                            // GetDomainTLDPriceRecurringDuration needs a few lines below.
                            scope.SaveChanges();

                            // When recurrings were supplied and the mapped entity has no Duration,
                            // the price is linked to the item recurring duration created by the
                            // lambda. Otherwise, when a DurationId is set and the repository finds
                            // a recurring duration for this price, the price's duration is updated
                            // from both ids.
                            if (price.Recurrings != null && priceEntity.Duration == null)
                            {
                                priceResult.ItemRecurringDuration = price.ItemRecurring;
                            }
                            else
                            {
                                if (priceEntity.DurationId != null)
                                {
                                    var recDurs = tldRepo.GetDomainTLDPriceRecurringDuration(priceEntity.Id);
                                    if (recDurs != null)
                                        tldRepo.UpdateDomainTLDPriceDuration(priceEntity.Id, ( int ) priceEntity.DurationId, recDurs.DurationId);
                                }
                            }

                            // Persists the recurring-duration link or the duration update made
                            // just above.
                            scope.SaveChanges();
                            
                            // Syncing happens per price, right after it is saved. A failed sync
                            // leaves its status in TransactionStatus and breaks the loop. Prices
                            // already saved stay saved, and later prices in the list are neither
                            // saved nor synced.
                            if (!tldDto.PricingREQ)
                            {
                                TransactionStatus = AddDomainPriceSync(price);
                                if (!TransactionStatus.ResponseCode.Equals(HttpStatusCode.OK))
                                    break;
                            }
                        }
                    }
                }

                // Reloads the TLD from the store before its values are copied into the result.
                scope.Refresh(tld);
                result.Id = tld.Id;
                result.Tld = tld.TLD;
                result.Description = tld.Description;
            }

            return result;
        }

        /// <summary>
        /// Loads the TLD by Id; when it is missing, sets NotFound with TLD_NOT_FOUND and returns at
        /// once. Otherwise it saves the new name and description, then handles each price. Prices
        /// with a positive Id that resolve to a stored price are versioned through price history.
        /// Prices without an Id are added as new. Sync to automation runs afterwards. The returned
        /// DTO is a new, unfilled instance, so the outcome is read from TransactionStatus.
        /// </summary>
        public DomainTLDDto UpdateTLD(DomainTLDDto tldDto)
        {
            var recurringDurTransaction = new RecurringDurationTransaction();
            var recurringDurRepo = new RecurringDurationsRepository();

            var result = new DomainTLDDto();

            // Like createDomainTLDPrice, but it keeps the returned record whose
            // RecurringDurationId matches the first entry of Recurrings. When records come back,
            // Recurrings therefore needs at least one entry.
            var updateDomainTLDPrice = new Action<DomainTLDPriceDto>(
                priceDto =>
                {
                    var itemRecurringReqDto = new ItemRecurringDurationRequestDto
                    {
                        RecurringDurations = priceDto.Recurrings
                    };

                    var resultDurs = recurringDurTransaction.AddItemRecurringDurations(( int ) ItemTypeEnum.TLD, itemRecurringReqDto);
                    priceDto.ItemRecurring = resultDurs?.ItemRecurringDurations.FirstOrDefault(f => f.RecurringDurationId == priceDto.Recurrings[0].RecurringDurationId);
                });

            // Same as the lambda in AddTLD: registers the price's Recurrings and keeps the first
            // returned item recurring duration.
            var createDomainTLDPrice = new Action<DomainTLDPriceDto>(
                priceDto =>
                {
                    var itemRecurringReqDto = new ItemRecurringDurationRequestDto
                    {
                        RecurringDurations = priceDto.Recurrings
                    };

                    var resultDurs = recurringDurTransaction.AddItemRecurringDurations(( int ) ItemTypeEnum.TLD, itemRecurringReqDto);
                    priceDto.ItemRecurring = resultDurs?.ItemRecurringDurations.FirstOrDefault();
                });
            
            using (var scope = UnitOfWorkScope.Create())
            {
                TransactionStatus = new TransactionStatusDto();

                using (var tldRepo = scope.CreateRepository<IDomainTLDsRepository>())
                {
                    var existingTLD = tldRepo.GetDomainTLDDetails(tldDto.Id);

                    if (existingTLD != null)
                    {
                        existingTLD.TLD = tldDto.Tld;
                        existingTLD.Description = tldDto.Description;

                        // The TLD's own field changes are saved before any price is touched.
                        scope.SaveChanges();

                        var recurringDursResults = recurringDurRepo.GetRecurringDurations(new RecurringDurationRequestDto(), false);
                        if (tldDto.TLDPrices != null && tldDto.TLDPrices.Count > 0)

                            foreach (var price in tldDto.TLDPrices)
                            {
                                // A positive Id marks a price that should already exist; zero or a
                                // negative Id sends the price to the add path at the end of the
                                // loop.
                                if (price.Id > 0)
                                {
                                    var tldPriceInQuestion = tldRepo.GetDomainTLDPriceDetails(price.Id);

                                    // For a stored price, a new price version is built from the
                                    // DTO and linked to the existing record through price history.
                                    if (tldPriceInQuestion != null)
                                    {
                                        // Update Existing TLD Price

                                        updateDomainTLDPrice(price);

                                        // Same copy as in AddTLD: the registrar cost becomes the
                                        // customer cost's registrar price before mapping.
                                        price.CustomerCost.RegistrarPrice = price.RegistrarCost.CostPrice;

                                        Mapper.CreateMap<DomainTLDPriceDto, DomainTLDPrice>();
                                        var priceEntity = Mapper.Map(price, new DomainTLDPrice());

                                        // Fills fields the mapping does not set: the currency code
                                        // from CurrencyType, DurationId from RecurringDurationId,
                                        // and the TLD id from the request.
                                        priceEntity.CurrencyCode = price.CurrencyType.Code;
                                        priceEntity.DurationId = price.RecurringDurationId;
                                        // Keeps every version pointing at the first price. Editing
                                        // price 12, which has no parent, gives parent 12. Editing
                                        // price 30, whose parent is 12, also gives parent 12.
                                        priceEntity.ParentPriceId =
                                                tldPriceInQuestion.ParentPriceId != null
                                                        ? ( int )tldPriceInQuestion.ParentPriceId
                                                        : tldPriceInQuestion.Id;
                                        priceEntity.TLDId = tldDto.Id;
                                        // Both the stored entity and the DTO get the same
                                        // modification time: EffectiveFrom when it is a valid
                                        // date, otherwise the current UTC time.
                                        tldPriceInQuestion.LastModifiedAt =
                                            price.LastModifiedAt = price.EffectiveFrom.IsValidDate() ? ( DateTime? )price.EffectiveFrom : DateTime.UtcNow;
                                        // The API user is recorded as modifier only when
                                        // EffectiveFrom is a valid date. Otherwise the stored
                                        // price keeps its previous modifier, and the DTO receives
                                        // that same value.
                                        tldPriceInQuestion.LastModifiedByUserId = price.LastModifiedByUserId = price.EffectiveFrom.IsValidDate() ? ApiUser.UserId : tldPriceInQuestion.LastModifiedByUserId;
                                        // The modification stamp is saved before the history call,
                                        // which receives both the stored price and the new entity.
                                        scope.SaveChanges();

                                        // The id returned by the history call replaces the Id on
                                        // both the stored entity and the DTO.
                                        int priceId = tldRepo.SaveDomainTlDPriceHistory(tldPriceInQuestion, price,
                                                                            false, false, priceEntity);
                                        tldPriceInQuestion.Id = priceId;
                                        scope.Refresh(priceId);
                                        // The DTO carries the returned price id from here on,
                                        // including into the sync step after the loop.
                                        price.Id = priceId;
                                    }
                                    else if (tldPriceInQuestion?.StandardRecurringDurationId > 0)
                                    {
                                        tldPriceInQuestion.LastModifiedAt = price.LastModifiedAt = DateTime.UtcNow;
                                        tldPriceInQuestion.LastModifiedByUserId = price.LastModifiedByUserId = ApiUser.UserId;
                                        scope.SaveChanges();

                                        createDomainTLDPrice(price);
                                        price.CustomerCost.RegistrarPrice = price.RegistrarCost.CostPrice;

                                        price.ParentPriceId = price.Id;

                                        // Create Special Recurring Duration
                                        Mapper.CreateMap<DomainTLDPriceDto, DomainTLDPrice>();
                                        var priceEntity = Mapper.Map(price, new DomainTLDPrice());

                                        priceEntity.ParentPriceId = price.Id;
                                        priceEntity.DurationId = price.RecurringDurationId;
                                        priceEntity.TLDId = tldDto.Id;

                                        scope.SaveChanges();

                                        var priceResult = tldRepo.AddDomainTLDPrice(priceEntity);
                                        // Every TLD with Recurring, will have an ItemReccuringDurationEntity!
                                        if (price.ItemRecurring != null)
                                            priceResult.ItemRecurringDuration = price.ItemRecurring;
                                        scope.SaveChanges();

                                        int priceId = tldRepo.SaveDomainTlDPriceHistory(priceEntity, price, false, false);
                                        priceEntity.Id = priceId;
                                        price.Id = priceId;
                                    }
                                    else if (tldPriceInQuestion != null)
                                    {
                                        tldPriceInQuestion.LastModifiedAt = price.LastModifiedAt = price.EffectiveFrom.IsValidDate() ? ( DateTime? )price.EffectiveFrom : DateTime.UtcNow;
                                        tldPriceInQuestion.LastModifiedByUserId = price.LastModifiedByUserId = price.EffectiveFrom.IsValidDate() ? ApiUser.UserId : tldPriceInQuestion.LastModifiedByUserId;

                                        scope.SaveChanges();
                                    }

                                }
                                else
                                {
                                    // New prices are registered for recurring durations and then
                                    // passed to the repository as the DTO itself, without
                                    // AutoMapper. The item recurring duration is linked only when
                                    // one came back.
                                    createDomainTLDPrice(price);
                                    var newPrice = tldRepo.AddDomainTLDPrice(price);
                                    if (price.ItemRecurring != null)
                                        newPrice.ItemRecurringDuration = price.ItemRecurring;
                                    scope.SaveChanges();
                                }
                            }
                    }
                    else
                    {
                        // With no stored TLD, nothing is changed, the status reports NotFound, and
                        // the empty result is returned before any sync.
                        TransactionStatus.ResponseCode = HttpStatusCode.NotFound;
                        TransactionStatus.AddErrorAndStatusMessage(ErrorMessages.TLD_NOT_FOUND);
                        Logger.Info("TLD Details Not Found");

                        return result;
                    }
                }

                // Sync runs after every price has been saved, and only for prices whose
                // RegistrarCost is not yet ProcessedInSystem. Each price in the list therefore
                // needs a RegistrarCost. The first non-OK status ends the loop and remains in
                // TransactionStatus.
                if (!tldDto.PricingREQ)
                {
                    // 1. Add Domain Price To Automation
                    var prices = tldDto.TLDPrices?.Where(p => p.RegistrarCost.ProcessedInSystem == false);
                    if (prices != null)
                        foreach (var price in prices)
                        {
                            TransactionStatus = AddDomainPriceSync(price);
                            if (!TransactionStatus.ResponseCode.Equals(HttpStatusCode.OK))
                                break;
                        }
                }
            }

            return result;
        }

        /// <summary>
        /// Passes the TLD id and the acting API user to the repository's delete inside its own
        /// unit-of-work scope, and returns a new StatusDto.
        /// </summary>
        public StatusDto DeleteTLD(int tldId, int apiUserId)
        {
            var result = new StatusDto();
            using (var scope = UnitOfWorkScope.Create())
            {
                TransactionStatus = new TransactionStatusDto();
                using (var tldRepo = scope.CreateRepository<IDomainTLDsRepository>())
                {
                    var tld = tldRepo.DeleteDomainTLD(tldId, apiUserId);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a DomainTLDDto from the stored TLD: registrar lookup, transfer submissions with
        /// customer, due amount and approval details, and prices with their recurring durations.
        /// When the repository finds no TLD, it sets NotFound with DOMAIN_TLD_NOT_FOUND and returns
        /// an empty DTO. The userId is passed to the repository lookup and to the price
        /// calculation.
        /// </summary>
        public DomainTLDDto GetTLDDetails(int tldId, int userId = 0)
        {

            // ReSharper disable once InconsistentNaming
            var _itemTransaction = new ItemsTransaction();
            var _submissionTransaction = new SubmissionsTransaction();
            // ReSharper restore InconsistentNaming

            var flippedSubmissionStatuses = FlipValues(SharedCoreLookups.GetProductStatuses(), false);

            ItemsRequestDto _gridDto = new ItemsRequestDto();

            // Currency formats are fetched once, before the scope, and reused for every submission
            // below.
            var currencies = _itemTransaction.FetchCurrencyFormat();

            var tld = new DomainTLDDto();
            using (var scope = UnitOfWorkScope.Create())
            {
                TransactionStatus = new TransactionStatusDto();
                using (var tldsRepo = scope.CreateRepository<IDomainTLDsRepository>())
                {
                    var tldDetails = tldsRepo.GetDomainTLDDetails(tldId, userId);

                    if (tldDetails != null)
                    {
                        tld.Id = tldDetails.Id;
                        tld.Tld = tldDetails.TLD;
                        tld.Description = tldDetails.Description;
                        tld.TotalResults = tldDetails.TotalResults;
                        tld.Registrar = new LookupDto
                        {
                            Id = tldDetails.Registrar.Id,
                            Name = tldDetails.Registrar.Name
                        };

                        // A Submissions list is created whenever the transfer collection exists,
                        // so a TLD with no transfers gets an empty list rather than null.
                        if (tldDetails.Submissions_TLDTransfers != null)
                        {
                            tld.Submissions = new Workflow.Apis.Models.Submissions.TLDSubmissionsDto();
                            tld.Submissions.Submissions = new List<TLDSubmissionDto>();

                            if (tldDetails.Submissions_TLDTransfers.Count > 0)
                            {
                                // One request object is shared by all submissions. Domains is
                                // replaced on every pass, but ItemStatuses is not reset, so each
                                // pass adds to the statuses gathered earlier.
                                _gridDto = new ItemsRequestDto();
                                foreach (var submission in tldDetails.Submissions_TLDTransfers)
                                {
                                    var _submissionDto = new TLDSubmissionDto
                                    {
                                        Id = submission.Id,
                                        DomainName = submission.Domain,
                                        Status = SharedCoreLookups.GetProductDisplayStatusName(submission.Status),
                                        ToRegistrar = new ToRegistrarDto
                                        {
                                            Id = submission.ToRegistrarId,
                                            Name = submission.ToDomainRegistrar.Name
                                        },
                                        CreatedByUserId = submission.CreatedByUserId,
                                        AgentLevel = submission.UserGroupAtCreation
                                    };

                                    _gridDto.Domains = new List<DomainItemsFromDb>();

                                    // Pending, auth-info, processed and transfer-from-registrar
                                    // submissions add their domain and status to the search
                                    // filter, load the billing customer from the transfer details,
                                    // and mark billing active. NSR-processing, successful and
                                    // awaiting-other-registrar submissions get only the creator's
                                    // company name. Any other status leaves Customer unset and the
                                    // domain filter empty.
                                    switch (submission.Status)
                                    {
                                        case (int)ProductSubmissionStatusesEnum.Pending:
                                        case (int)ProductSubmissionStatusesEnum.PendingWithAuthInfo:
                                        case (int)ProductSubmissionStatusesEnum.Processed:
                                        case (int)ProductSubmissionStatusesEnum.TransferFromOtherRegistrar:
                                            _gridDto.Domains.Add(new DomainItemsFromDb
                                            {
                                                Id = submission.DomainId,
                                                Name = submission.Domain
                                            });

                                            // The status display name is turned back into a status
                                            // value through the flipped lookup built at the start
                                            // of the method.
                                            _gridDto.ItemStatuses.Add(flippedSubmissionStatuses[SharedCoreLookups.GetProductDisplayStatusName(submission.Status)]);
                                            _submissionDto.Customer = new CustomerDto();

                                            var submissionDetails = _submissionTransaction.GetTLDTransferDetails(submission.Id);

                                            _submissionDto.Customer.ApplyCustomersMultiple(submissionDetails.Submission.Billing);

                                            _submissionDto.BillingActivated = true;

                                            break;
                                        case (int)ProductSubmissionStatusesEnum.ProcessingWithNSR:
                                        case (int)ProductSubmissionStatusesEnum.ProcessedWithSuccess:
                                        case (int)ProductSubmissionStatusesEnum.PendingOtherRegistrarApproval:
                                            _submissionDto.Customer = new CustomerDto
                                            {
                                                CompanyName = _itemTransaction.GetCompanyName(submission.CreatedByUserId)
                                            };

                                            break;
                                    }

                                    // At most five domains are requested, and only the first
                                    // result is used below, to pick the currency.
                                    _gridDto.PageSize = 5;

                                    // The search runs with the filters set above. For statuses
                                    // outside the first switch group, the domain list is empty.
                                    var _searchResults = _itemTransaction.SearchDomains(_gridDto);

                                    // The amount due is the annual TLD price that GetDomainPrice
                                    // returns for the requesting user and this submission's id.
                                    _submissionDto.DueAmountNow = new PriceDto
                                    {
                                        AdjustedPrice = _itemTransaction.GetDomainPrice(userId, submission.Id,
                                            (int)ItemTypeEnum.TLD, SubmissionPeriodTypesEnum.Annually)
                                    };

                                    // The currency format is stored as "code_symbol" and split on
                                    // the underscore; an empty search result leaves no currency set.
                                    var firstSearchResult = _searchResults?.SearchResults?.FirstOrDefault();
                                    if (firstSearchResult != null)
                                    {
                                        // A stored value of "USD_$" yields Code "USD" and Symbol
                                        // "$". A value without an underscore has no second part,
                                        // and reading curr[1] would throw.
                                        var curr = currencies[firstSearchResult.CustomerPrice.Currency].Split('_');
                                        _submissionDto.DueAmountNow.Currency = new CurrencyDto
                                        {
                                            Code = curr[0],
                                            Symbol = curr[1]
                                        };
                                    }

                                    DateTime? lastStatusChange;

                                    // GetLastChangeAt returns the registrar approval status and
                                    // passes the time of that change out through the out
                                    // parameter.
                                    _submissionDto.RegistrarsApprovalStatusLastChange = GetLastChangeAt(submission.Id, out lastStatusChange);
                                    _submissionDto.RegistrarsApprovalStatusLastChangeDate = lastStatusChange;

                                    tld.Submissions.Submissions.Add(_submissionDto);
                                }
                            }
                        }

                        // Prices are mapped only when the navigation collection exists; each
                        // mapped price then gets its own recurring duration records.
                        if (tldDetails.TLDsPrice != null)
                        {
                            Mapper.CreateMap<DomainTLDPrice, DomainTLDPriceDto>();
                            tld.TLDPrices = Mapper.Map(tldDetails.TLDsPrice, new List<DomainTLDPriceDto>());

                            foreach (var price in tld.TLDPrices)
                            {

                                var itemRecurringReqDto = new ItemRecurringDurationRequestDto
                                {
                                    ItemType = ( int )ItemTypeEnum.TLD,
                                    ItemPriceId = price.Id
                                };

                                // Records are requested by item type TLD and the price's Id. A
                                // null result makes the loop below throw InvalidOperationException
                                // instead of returning partial data.
                                var resultRecords = ( Workflow.Common.Extensions.PagedList<ItemRecurringDurations> )_itemTransaction.GetItemRecurringDurationRecords(false, itemRecurringReqDto);

                                foreach (var rrd in resultRecords ?? throw new InvalidOperationException())
                                {
                                    // Both navigation properties are cleared so the mapper does
                                    // not follow them into the related entity and price objects.
                                    rrd.Entity = null;
                                    rrd.DomainTLDPrice = null;
                                }

                                Mapper.CreateMap<ItemRecurringDurations, ItemRecurringDurationDto>();
                                price.RecurringDurations = Mapper.Map(resultRecords, new List<ItemRecurringDurationDto>());
                            }
                        }
                    }
                    else
                    {
                        TransactionStatus.ResponseCode = HttpStatusCode.NotFound;
                        TransactionStatus.AddErrorAndStatusMessage(ErrorMessages.DOMAIN_TLD_NOT_FOUND);
                    }
                }
            }

            return tld;
        }


        /// <summary>
        /// Resolves the automation endpoint and the migration folder from configuration, confirms
        /// the file lies inside that folder, and reads the first worksheet into staging rows
        /// stamped with the registrar, API user and UTC time. The rows are saved, read back through
        /// GetTLDMigrations, and passed with the registrar and user ids to AddTLDsPricesToEpp.
        /// TransactionStatus carries the endpoint id, form name and web account id to that step.
        /// </summary>
        public void MigrateTLDs(string fileName, int domainRegId, string domainRegistrar, int userId, int apiUserId)
        {
            var endpoint = Endpoints.GetEndpointByName(StringConstants.AUTOMATIONSYSTEM_NAME);

            // The endpoint settings must provide FormName and WebAccountId, which are read when
            // the status is built.
            var eppSettings = endpoint.Settings;

            var filePath = ConfigurationManager.AppSettings["TLDsMigrationPath"];

            // Forward slashes become the platform separator, and doubled separators are collapsed
            // once. On Windows, "C:/Imports//TLDs/" becomes "C:\Imports\TLDs\".
            filePath = filePath.Replace("/", Path.DirectorySeparatorChar.ToString())
                .Replace($"{Path.DirectorySeparatorChar}{Path.DirectorySeparatorChar}", $"{Path.DirectorySeparatorChar}");

            var baseFolder = filePath;

            // The file name is appended without adding a separator, so the configured path must
            // end with one for the file to sit inside the folder.
            filePath = $"{filePath}{fileName}";

            // Rejects names that resolve outside the folder, such as "..\other.xlsx", before any
            // file is opened.
            if (!IsWithinFolder(baseFolder, filePath))
            {
                throw new ArgumentException("The file name must refer to a file inside the migration folder.", nameof(fileName));
            }

            var excel = new ExcelQueryFactory(filePath);
            // The trimmed cell text loses its first character, so " .com " becomes "com".
            excel.AddTransformation<TLD>(x => x.Domain_Name, cellvalue =>
                {
                    var val = cellvalue.ValueS.Trim();
                    return val.Substring(1, val.Length - 1);
                });

            // Keeps the text before the first "Y", so "2Years" becomes "2". A cell without a
            // capital Y makes IndexOf return -1, and Substring then throws.
            excel.AddTransformation<TLD>(x => x.NoOfYears, cellvalue =>
            {
                var val = cellvalue.ValueS.Trim();
                return val.Substring(0, val.IndexOf("Y", StringComparison.Ordinal));
            });

            // Only the first worksheet is read. Every row gets the same UTC timestamp captured
            // when its mapping runs.
            var stagingList = excel.Worksheet<TLD>(0)
                .Select(l => l.MapToStagingTLDMigration(domainRegId, apiUserId, DateTime.UtcNow))
                .ToList();

            using (var scope = UnitOfWorkScope.Create())
            {
                using (var stagingRepo = scope.CreateRepository<IStagingTLDMigrationRepository>())
                {
                    TransactionStatus = new TransactionStatusDto
                    {
                        EndPointId = endpoint.Id,
                        FormName = eppSettings["FormName"],
                        WebAccountId = eppSettings["WebAccountId"]
                    };

                    // The staged rows are saved first, so GetTLDMigrations reads them back from
                    // the store with their stored values.
                    stagingRepo.Save(stagingList);
                    scope.SaveChanges();
                    var tldImports = stagingRepo.GetTLDMigrations();

                    AddTLDsPricesToEpp(tldImports, domainRegId, domainRegistrar, userId, apiUserId);
                }
            }
        }

        /// <summary>
        /// Resolves both paths to full form, so ".." segments are applied before comparing. An
        /// empty folder means the current directory.
        /// </summary>
        private static bool IsWithinFolder(string folder, string path)
        {
            var root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." + Path.DirectorySeparatorChar : folder);
            var full = Path.GetFullPath(path);
            // The file must be strictly longer than the root and start with it, ignoring case.
            // "C:\Mig\a.xlsx" passes under "C:\Mig\". "C:\Mig\..\a.xlsx" resolves to "C:\a.xlsx"
            // and fails, and the folder itself fails the length test.
            return full.Length > root.Length && full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
