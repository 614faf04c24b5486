using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.NatIpAddress
{
    /// <summary>One NAT mapping of a server: the external address its internal address is reached at.</summary>
    public class NatIpAddressDto : StatusDto
    {
        /// <summary>Null for a new mapping.</summary>
        public int? Id { get; set; }
        [Range(1, int.MaxValue)]
        public int ServerId { get; set; }
        public string ServerName { get; set; }
        [Required]
        public string InternalIpAddress { get; set; }
        [Required]
        public string ExternalIpAddress { get; set; }
    }

    public class NatIpAddressSearchDto : PaginationDto
    {
        public int ServerId { get; set; }
    }

    public class NatIpAddressesDto : StatusDto
    {
        public IList<NatIpAddressDto> NatIpAddresses { get; set; }
    }
}
