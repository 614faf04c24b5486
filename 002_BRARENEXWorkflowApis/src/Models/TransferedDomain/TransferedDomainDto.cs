/*
 * Request and result shapes for domain transfers. The record holds the domain name, registrant,
 * auth code, term in years and status. There is also a paged search per user and a list with a
 * total count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.TransferedDomain
{
    /// <summary>A domain transferred in from another registrar with its transfer secret.</summary>
    public class TransferedDomainDto : StatusDto
    {
        public int Id { get; set; }

        [Required]
        public string DomainName { get; set; }

        /// <summary>
        /// Range(1, int.MaxValue) makes model validation reject 0 and negative values, so an unset
        /// registrant fails.
        /// </summary>
        [Range(1, int.MaxValue)]
        public int RegistrantId { get; set; }

        public string AuthInfo { get; set; }

        /// <summary>
        /// Defaults to one year when the body leaves the field out.
        /// </summary>
        public int Years { get; set; } = 1;

        public string Status { get; set; }

        public int UserId { get; set; }

        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Serializers that honour IgnoreDataMember, Newtonsoft.Json among them, skip this
        /// property. It neither comes from nor goes to the JSON body and has to be set in code. The
        /// same applies to the search type's ApiUserId.
        /// </summary>
        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    public class TransferedDomainSearchDto : PaginationDto
    {
        public int UserId { get; set; }

        [IgnoreDataMember]
        public int ApiUserId { get; set; }
    }

    public class TransferedDomainsDto : StatusDto
    {
        public List<TransferedDomainDto> TransferedDomains { get; set; }

        public int TotalRecords { get; set; }
    }
}
