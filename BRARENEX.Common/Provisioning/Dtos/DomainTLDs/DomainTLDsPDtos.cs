// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.DomainTLDs, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.DomainTLDs
{
    [DataContract]
    public class DomainTLDDto
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public string TLDName { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public int RegistrantId { get; set; }
        [DataMember] public string RegistrantName { get; set; }
        [DataMember] public bool IsActive { get; set; }
        [DataMember] public List<PriceDto> Prices { get; set; }
        [DataMember] public int RegisteredDomains { get; set; }
    }

    [DataContract]
    public class PriceDto
    {
        [DataMember] public int Id { get; set; }
        [DataMember] public int TldId { get; set; }
        [DataMember] public string TLDName { get; set; }
        [DataMember] public int Year { get; set; }
        [DataMember] public decimal Price { get; set; }
        [DataMember] public bool IsRenewPrice { get; set; }
    }

    /// <summary>One page of results, with the paging that the response's X-Pagination header carries.</summary>
    [DataContract]
    public class PagedResultPDto<T>
    {
        [DataMember] public List<T> Results { get; set; } = new List<T>();
        [DataMember] public int TotalRecords { get; set; }
        [DataMember] public int Page { get; set; }
        [DataMember] public int PageSize { get; set; }
    }

    [DataContract]
    public class MigrateSummaryPDto
    {
        [DataMember] public BRARENEX.Common.Helpers.Enums.MigrateSummaryStatus Result { get; set; }
        [DataMember] public int Migrated { get; set; }
    }

}
