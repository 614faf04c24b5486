/*
 * Manages the TLDs that registrants sell and their prices through a unit of work, with reads run
 * inside Read and changes inside Write, each given a lambda over that unit of work. The public
 * DomainTLDDto overloads map to the provisioning DTO, call the matching overload and map the
 * result back. Add and update finish in one Write and then re-read the TLD through GetTLDById in a
 * separate Read, so callers get stored prices and the registrant name. Names pass through NameOf
 * before they are stored or compared on add, and prices are always replaced in full, never merged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRARENEX.Common.Helpers;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.ProvServiceExceptions;
using BRARENEX.Workflow.Apis.Models.DomainTLDs;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.DomainRegistrantsTransaction;
using TldPDto = BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto;
using PricePDto = BRARENEX.Common.Provisioning.Dtos.DomainTLDs.PriceDto;
using MigrateSummaryPDto = BRARENEX.Common.Provisioning.Dtos.DomainTLDs.MigrateSummaryPDto;
using PagedTlds = BRARENEX.Common.Provisioning.Dtos.DomainTLDs.PagedResultPDto<BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto>;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The TLDs that registrants sell (DomainTLDs, the name without its leading dot) and their
    /// prices by number of years (DomainTLDPrices).
    /// </summary>
    public partial class DomainTLDsTransaction : TransactionBase, IDomainTLDsTransaction
    {
        public DomainTLDsTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public DomainTLDsDto GetAllDomainTLDs(DomainTLDSearchDto searchDto)
        {
            // GetDomainTLDs always builds a DomainTLDsDto, so this cast of its result holds.
            return (DomainTLDsDto)GetDomainTLDs(searchDto);
        }

        public PagedTlds GetDomainTLDs(DomainTLDSearchDto searchDto)
        {
            // A null search is treated as a default-constructed one rather than failing.
            searchDto = searchDto ?? new DomainTLDSearchDto();
            return Read(uow =>
            {
                // When IncludeInactive is true every row passes; otherwise only active TLDs are
                // kept.
                var query = uow.Repository<DomainTLDs>().Where(x => searchDto.IncludeInactive || x.IsActive);
                // A RegistrantId of zero or less means no registrant filter.
                if (searchDto.RegistrantId > 0)
                {
                    query = query.Where(x => x.DomainRegistrantId == searchDto.RegistrantId);
                }
                if (!string.IsNullOrEmpty(searchDto.TLDName))
                {
                    // Only leading dots are removed here, while stored names are lowercased by
                    // NameOf, so ".COM" matches "com" only if the store compares
                    // case-insensitively.
                    query = query.Where(x => x.TLDName == searchDto.TLDName.TrimStart('.'));
                }
                // TotalRecords is counted before paging, so it covers the whole filtered set and
                // not just this page.
                var result = new DomainTLDsDto { TotalRecords = query.Count(), Page = searchDto.Page, PageSize = searchDto.PageSize };
                // Ordering by name keeps pages stable. The page is materialised with ToList before
                // ToDto runs, because ToDto issues its own repository queries for each row.
                // Registration counts are never loaded here.
                result.Results.AddRange(Page(query.OrderBy(x => x.TLDName), searchDto).ToList().Select(x => ToDto(uow, x, searchDto.IncludePrices, false)));
                return result;
            });
        }

        public DomainTLDDto AddTLD(DomainTLDDto tldDto)
        {
            var added = AddTLD(PropertyMappingHelper.Mapper<DomainTLDDto, TldPDto>().Map<TldPDto>(tldDto), ApisContext.UserId);
            return added == null ? null : PropertyMappingHelper.Mapper<TldPDto, DomainTLDDto>().Map<DomainTLDDto>(added);
        }

        /// <summary>Null when the registrant is not found or already sells the TLD.</summary>
        public TldPDto AddTLD(TldPDto tldDto, int apiUserId)
        {
            // The name is normalised once, outside the write; for example " .COM " becomes "com".
            var name = NameOf(tldDto.TLDName);
            var id = Write(uow =>
            {
                // Zero signals refusal: unknown registrant, blank name, or the same name already
                // sold by this registrant. The same name under a different registrant is allowed.
                if (uow.Repository<DomainRegistrants>().Get(tldDto.RegistrantId) == null || string.IsNullOrEmpty(name)
                    || uow.Repository<DomainTLDs>().Any(x => x.DomainRegistrantId == tldDto.RegistrantId && x.TLDName == name))
                {
                    return 0;
                }
                var tld = uow.Repository<DomainTLDs>().Add(new DomainTLDs
                {
                    TLDName = name,
                    Description = tldDto.Description,
                    DomainRegistrantId = tldDto.RegistrantId,
                    IsActive = tldDto.IsActive,
                    CreatedBy = apiUserId,
                    CreatedDate = DateTime.UtcNow
                });
                // Prices are added in the same Write as the TLD they belong to.
                SavePrices(uow, tld.Id, tldDto.Prices);
                return tld.Id;
            });
            // Re-reading the TLD returns its stored prices and registrant name rather than echoing
            // the input.
            return id == 0 ? null : GetTLDById(id, apiUserId);
        }

        public DomainTLDDto UpdateTLD(DomainTLDDto tldDto)
        {
            var updated = UpdateTLD(tldDto.Id, PropertyMappingHelper.Mapper<DomainTLDDto, TldPDto>().Map<TldPDto>(tldDto), ApisContext.UserId);
            return updated == null ? null : PropertyMappingHelper.Mapper<TldPDto, DomainTLDDto>().Map<DomainTLDDto>(updated);
        }

        /// <summary>Null when there is no such TLD; prices given replace the TLD's prices.</summary>
        public TldPDto UpdateTLD(int tldId, TldPDto tldDto, int apiUserId)
        {
            var found = Write(uow =>
            {
                var tld = uow.Repository<DomainTLDs>().Get(tldId);
                if (tld == null)
                {
                    return false;
                }
                // A blank or missing name keeps the current one; a given name is normalised as on
                // add.
                tld.TLDName = NameOf(tldDto.TLDName) ?? tld.TLDName;
                // Description and IsActive are always taken from the input, so a null description
                // clears the stored one.
                tld.Description = tldDto.Description;
                tld.IsActive = tldDto.IsActive;
                // A RegistrantId of zero or less keeps the current registrant.
                tld.DomainRegistrantId = tldDto.RegistrantId > 0 ? tldDto.RegistrantId : tld.DomainRegistrantId;
                uow.Repository<DomainTLDs>().Update(tld);
                // Null Prices leaves stored prices untouched, while an empty list deletes them all
                // and adds none.
                if (tldDto.Prices != null)
                {
                    foreach (var price in uow.Repository<DomainTLDPrices>().Where(x => x.DomainTLDsId == tldId).ToList())
                        uow.Repository<DomainTLDPrices>().Delete(price);
                    SavePrices(uow, tldId, tldDto.Prices);
                }
                return true;
            });
            return found ? GetTLDById(tldId, apiUserId) : null;
        }

        /// <summary>-1 when there is no such TLD; refused (PreconditionFailed) while domains are registered under it.</summary>
        public int DeleteTLD(int tldId, int apiUserId)
        {
            return Write(uow =>
            {
                var tld = uow.Repository<DomainTLDs>().Get(tldId);
                if (tld == null)
                {
                    return -1;
                }
                // This check runs before anything is deleted, so a TLD with registered domains
                // keeps its prices and row.
                if (uow.Repository<RegisteredDomains>().Any(x => x.DomainTLDsId == tldId))
                {
                    throw new PreconditionFailed("Domains are registered under " + tld.TLDName + ".");
                }
                // Prices reference the TLD by DomainTLDsId, so they are removed before the TLD
                // itself.
                foreach (var price in uow.Repository<DomainTLDPrices>().Where(x => x.DomainTLDsId == tldId).ToList())
                    uow.Repository<DomainTLDPrices>().Delete(price);
                uow.Repository<DomainTLDs>().Delete(tld);
                return tldId;
            });
        }

        public DomainTLDDto GetTLDDetails(int tldId, int userId = 0)
        {
            var tld = GetTLDById(tldId, userId);
            return tld == null ? null : PropertyMappingHelper.Mapper<TldPDto, DomainTLDDto>().Map<DomainTLDDto>(tld);
        }

        /// <summary>The TLD with its prices; with includeMigratedResources, the number of domains registered under it.</summary>
        public TldPDto GetTLDById(int tldId, int apiUserId, bool includeMigratedResources = false)
        {
            return Read(uow =>
            {
                var tld = uow.Repository<DomainTLDs>().Get(tldId);
                // Prices are always included; the registration count only on request.
                return tld == null ? null : ToDto(uow, tld, true, includeMigratedResources);
            });
        }

        /// <summary>Adds the TLDs of a file (lines "tld,years,price[,renew]") for the registrant domainRegId.</summary>
        public void MigrateTLDs(string fileName, int domainRegId, string domainRegistrar, int userId, int apiUserId)
        {
            // Each line is split on commas, and lines with fewer than three fields are skipped.
            // Lines are grouped by normalised name, so "com,1,9.99" and ".COM,2,18.50,renew"
            // become one TLD "com" with a 1-year price and a 2-year renew price. Each group is a
            // separate AddTLD and Write, so a TLD the registrant already sells is skipped (null
            // result). A parse error stops the loop and leaves earlier groups added.
            foreach (var tld in File.ReadAllLines(fileName).Select(l => l.Split(',')).Where(f => f.Length >= 3).GroupBy(f => NameOf(f[0])))
            {
                AddTLD(new TldPDto
                {
                    TLDName = tld.Key,
                    RegistrantId = domainRegId,
                    IsActive = true,
                    Prices = tld.Select(f => new PricePDto { Year = int.Parse(f[1]), Price = decimal.Parse(f[2], System.Globalization.CultureInfo.InvariantCulture), IsRenewPrice = f.Length > 3 && f[3].Trim() == "renew" }).ToList()
                }, apiUserId);
            }
        }

        /// <summary>Moves the TLDs of registrant registrantId, and the domains registered under them, to registrant domainRegId.</summary>
        public MigrateSummaryPDto MigrateTLDs(int registrantId, long domainRegId, MigrateDomainRegistrationResourcesDto input, int apiUserId)
        {
            // The target id is narrowed to int to match DomainRegistrantId.
            var target = (int)domainRegId;
            return Write(uow =>
            {
                // A missing target registrant is reported as UnauthorizedAccess and nothing is
                // changed.
                if (uow.Repository<DomainRegistrants>().Get(target) == null)
                {
                    return new MigrateSummaryPDto { Result = Enums.MigrateSummaryStatus.UnauthorizedAccess };
                }
                // A source registrant with no TLDs still yields Success with Migrated zero.
                var tlds = uow.Repository<DomainTLDs>().Where(x => x.DomainRegistrantId == registrantId).ToList();
                foreach (var tld in tlds)
                {
                    tld.DomainRegistrantId = target;
                    uow.Repository<DomainTLDs>().Update(tld);
                    // Domains under each TLD move with it in the same Write, so a domain keeps the
                    // registrant of its TLD.
                    foreach (var domain in uow.Repository<RegisteredDomains>().Where(x => x.DomainTLDsId == tld.Id).ToList())
                    {
                        domain.DomainRegistrantId = target;
                        uow.Repository<RegisteredDomains>().Update(domain);
                    }
                }
                // Migrated counts TLDs moved, not domains.
                return new MigrateSummaryPDto { Result = Enums.MigrateSummaryStatus.Success, Migrated = tlds.Count };
            });
        }

        private static string NameOf(string tldName)
        {
            // Null, empty or whitespace gives null; otherwise trims, strips leading dots and
            // lowercases, e.g. " ..Net " becomes "net".
            return string.IsNullOrWhiteSpace(tldName) ? null : tldName.Trim().TrimStart('.').ToLowerInvariant();
        }

        private static void SavePrices(UnitOfWork uow, int tldId, IEnumerable<PricePDto> prices)
        {
            // Null prices add nothing, and duplicate years are stored as given.
            foreach (var price in prices ?? Enumerable.Empty<PricePDto>())
            {
                uow.Repository<DomainTLDPrices>().Add(new DomainTLDPrices { DomainTLDsId = tldId, Year = price.Year, Price = price.Price, IsRenewPrice = price.IsRenewPrice });
            }
        }

        internal static List<PricePDto> PricesOf(UnitOfWork uow, DomainTLDs tld)
        {
            // Regular prices come before renew prices, each by year ascending. ToList runs the
            // query before the projection, which then builds DTOs in memory.
            return uow.Repository<DomainTLDPrices>().Where(x => x.DomainTLDsId == tld.Id).OrderBy(x => x.IsRenewPrice).ThenBy(x => x.Year).ToList()
                .Select(x => new PricePDto { Id = x.Id, TldId = tld.Id, TLDName = tld.TLDName, Year = x.Year, Price = x.Price, IsRenewPrice = x.IsRenewPrice }).ToList();
        }

        private static TldPDto ToDto(UnitOfWork uow, DomainTLDs tld, bool withPrices, bool withRegistrations)
        {
            // RegistrantName is null when the registrant row is missing. RegisteredDomains is zero
            // both when not requested and when none exist.
            return new TldPDto
            {
                Id = tld.Id,
                TLDName = tld.TLDName,
                Description = tld.Description,
                RegistrantId = tld.DomainRegistrantId,
                RegistrantName = uow.Repository<DomainRegistrants>().Get(tld.DomainRegistrantId)?.Name,
                IsActive = tld.IsActive,
                Prices = withPrices ? PricesOf(uow, tld) : null,
                RegisteredDomains = withRegistrations ? uow.Repository<RegisteredDomains>().Count(x => x.DomainTLDsId == tld.Id) : 0
            };
        }
    }
}
