/*
 * TLDs sold through a registrant with their prices, a TLD search, and TLD migration input. Range
 * checks keep RegistrantId at 1 or more, Year between 1 and 10, and Price not below 0.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;
using PagedTLDs = BRARENEX.Common.Provisioning.Dtos.DomainTLDs.PagedResultPDto<BRARENEX.Common.Provisioning.Dtos.DomainTLDs.DomainTLDDto>;
using PagedPrices = BRARENEX.Common.Provisioning.Dtos.DomainTLDs.PagedResultPDto<BRARENEX.Common.Provisioning.Dtos.DomainTLDs.PriceDto>;

namespace BRARENEX.Workflow.Apis.Models.DomainTLDs
{
    /// <summary>A TLD sold through a registrant, with its prices by number of years.</summary>
    public class DomainTLDDto
    {
        public int Id { get; set; }

        [Required]
        public string TLDName { get; set; }

        public string Description { get; set; }

        [Range(1, int.MaxValue)]
        public int RegistrantId { get; set; }

        public string RegistrantName { get; set; }

        /// <summary>
        /// Defaults to true, so a new TLD is active unless the body says otherwise.
        /// </summary>
        public bool IsActive { get; set; } = true;

        public List<PriceDto> Prices { get; set; }

        public int RegisteredDomains { get; set; }
    }

    public class PriceDto
    {
        public int Id { get; set; }

        public int TldId { get; set; }

        public string TLDName { get; set; }

        [Range(1, 10)]
        public int Year { get; set; }

        [Range(0, double.MaxValue)]
        public decimal Price { get; set; }

        /// <summary>
        /// Lets one TLD list two prices for the same Year, one with the flag set and one without.
        /// </summary>
        public bool IsRenewPrice { get; set; }
    }

    public class DomainTLDSearchDto : PaginationDto
    {
        [IgnoreDataMember]
        public int ApiUserId { get; set; }

        public int RegistrantId { get; set; }

        public string TLDName { get; set; }

        /// <summary>
        /// Defaults to false, unlike the registrant search, so inactive TLDs are left out unless
        /// asked for.
        /// </summary>
        public bool IncludeInactive { get; set; }

        public bool IncludePrices { get; set; }
    }

    /// <summary>
    /// Both page types derive from the Common provisioning PagedResultPDto closed over that
    /// library's own DomainTLDDto and PriceDto, not the classes of the same name declared above.
    /// </summary>
    public class DomainTLDsDto : PagedTLDs
    {
    }

    public class DomainTLDPricesDto : PagedPrices
    {
    }

    public class MigrateTLDDto
    {
        public string TLDName { get; set; }

        public IList<MigrateTLDPricesDto> Prices { get; set; }
    }
}
