/*
 * Wraps a list of organizations and a TotalRecords count on top of the status fields from
 * StatusDto.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    public class OrganizationsDto: StatusDto
    {
        public IList<OrganizationDto> Organizations { get; set; }
        public int TotalRecords { set; get; }
    }
}
