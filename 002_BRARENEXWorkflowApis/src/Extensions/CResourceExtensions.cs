/*
 * Turns catalogue resource entities into DTOs through the static AutoMapper mapper. The
 * single-item mapping then prefers the linked resource's friendly name, and both list mappings
 * treat a null list as empty.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.CResource;

namespace BRARENEX.Workflow.Apis.Extensions
{
    /// <summary>The catalogue resources as the first commit's CResourceTransaction answers them.</summary>
    public static class CResourceExtensions
    {
        public static CResourceDto ToCResourceDto(this CResourceResource resource)
        {
            var dto = AutoMapper.Mapper.Map<CResourceResource, CResourceDto>(resource);
            // If CResource or its FriendlyName is null, the name AutoMapper produced is kept.
            dto.FriendlyName = resource.CResource?.FriendlyName ?? dto.FriendlyName;
            return dto;
        }

        public static List<CResourceDto> ToCResourceDtoList(this List<CResourceResource> resources) =>
            (resources ?? new List<CResourceResource>()).Select(ToCResourceDto).ToList();

        public static List<CResourceResourceDto> ToCResourceResourceDtoList(this List<CResourceResource> resources) =>
            AutoMapper.Mapper.Map<List<CResourceResourceDto>>(resources ?? new List<CResourceResource>());
    }
}
