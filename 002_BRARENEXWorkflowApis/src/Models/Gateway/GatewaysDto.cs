/*
 * Wraps a list of GatewayDto items with a TotalRecords count, on top of the StatusDto members.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Gateway
{
    public class GatewaysDto : StatusDto
    {
        public IList<GatewayDto> Gateways { set; get; }
        public int TotalRecords { get; set; }
    }
}
