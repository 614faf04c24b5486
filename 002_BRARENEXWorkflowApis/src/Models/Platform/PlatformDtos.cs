/*
 * Lists platforms as id and name pairs; PlatformsDto wraps them together with a status from
 * StatusDto.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Platform
{
    public class PlatformDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class PlatformsDto : StatusDto
    {
        public List<PlatformDto> Platforms { get; set; }
    }
}
