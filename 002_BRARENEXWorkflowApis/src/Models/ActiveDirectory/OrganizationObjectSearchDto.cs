/*
 * Holds the criteria for searching objects in one organization by OU path, type and name, with a
 * page size. Json.NET ignores Name, so only ObjectName is serialized.
 */
namespace BRARENEX.Workflow.Apis.Models.ActiveDirectory
{
    public class OrganizationObjectSearchDto
    {
        public int OrganizationId { get; set; }
        public string OuPath { get; set; }
        public string ObjectType { get; set; }
        public string ObjectName { get; set; }

        /// <summary>ObjectName under the name the single-object search uses.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Name { get => ObjectName; set => ObjectName = value; }
        public int PageSize { get; set; }
    }
}
