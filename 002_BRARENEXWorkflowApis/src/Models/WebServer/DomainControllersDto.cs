/*
 * Holds a list of DomainControllerDto entries alongside the members inherited from StatusDto.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.WebServer
{
    public class DomainControllersDto : StatusDto
    {
        public IList<DomainControllerDto> DomainControllersList { get; set; }
    }
}
