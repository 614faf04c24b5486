/*
 * Lookup types for hosting services: a filter flag, one service record, and a collection type that
 * is itself a list of records.
 */
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.User
{
    /// <summary>The hosting services (composite-resource categories), active ones only unless IncludeInactive.</summary>
    public class HostingServiceSearchDto
    {
        public bool IncludeInactive { get; set; }
    }

    public class HostingServiceDto
    {
        public int HostingServiceId { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public bool IsActive { get; set; }
    }

    /// <summary>
    /// Derives from List&lt;HostingServiceDto&gt;, so it serializes as a bare JSON array with no
    /// status or count wrapper.
    /// </summary>
    public class HostingServicesDto : List<HostingServiceDto>
    {
    }
}
