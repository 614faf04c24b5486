/*
 * Holds a list of MAC address records with a total record count and inherited status fields.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Virtualization
{
    public class MacAddressesDto : StatusDto
    {
        public IList<MacAddressDto> MacAddresses { get; set; }
        public int TotalRecords { get; set; }
    }
}
