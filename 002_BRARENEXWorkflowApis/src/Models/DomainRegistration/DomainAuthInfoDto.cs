/*
 * Holds a domain's id and name with its auth info value, the date it expires, and inherited status
 * fields.
 */
using System;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.DomainRegistration
{
    public class DomainAuthInfoDto : StatusDto
    {
        public int DomainId { get; set; }
        public string DomainName { get; set; }
        public string AuthInfo { get; set; }
        public DateTime AuthExpirationDate { get; set; }
    }
}
