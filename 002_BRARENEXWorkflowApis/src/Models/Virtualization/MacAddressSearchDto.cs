/*
 * Filters a MAC address search by virtual machine, server and optional organization, with paging
 * fields from PaginationDto.
 */
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Virtualization
{
    public class MacAddressSearchDto : PaginationDto
    {
        public int VirtualMachineId { get; set; }
        public int ServerId { get; set; }
        public int? OrganizationId { get; set; }
    }
}
