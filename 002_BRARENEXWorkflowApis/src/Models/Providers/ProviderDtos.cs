/*
 * Describes providers by id, name, role type and public flag, wraps them in a list that carries a
 * status, and takes a role type to search by.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Providers
{
    /// <summary>
    /// Each entry also derives from StatusDto, so it carries its own status.
    /// </summary>
    public class ProviderDto : StatusDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int RoleTypeId { get; set; }
        public bool IsPublic { get; set; }
    }

    public class ProvidersDto : StatusDto
    {
        public List<ProviderDto> Providers { get; set; }
    }

    /// <summary>The providers of one role type (0: of every role type).</summary>
    public class ProviderSearchDto
    {
        public int RoleTypeId { get; set; }
    }
}
