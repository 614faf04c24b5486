using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    /// <summary>
    ///   Class Ous object data transfer object.
    /// </summary>
    public class AdObjectsDto 
    {
        /// <summary>
        ///   Gets or sets AD objects.
        /// </summary>
        public IList<AdObjectDto> AdObjects { get; set; }

        /// <summary>AdObjects, OrganizationId and the deleting user under the names the first commit's Active Directory transaction uses.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public IList<AdObjectDto> Objects { get => AdObjects ?? (AdObjects = new List<AdObjectDto>()); set => AdObjects = value; }

        [Newtonsoft.Json.JsonIgnore]
        public int OrgId { get => OrganizationId; set => OrganizationId = value; }

        [Newtonsoft.Json.JsonIgnore]
        public int ApiUserId { get; set; }

        /// <summary>
        ///   Gets or sets object type.
        /// </summary>
        public string ObjectType { get; set; }

        /// <summary>
        ///   Gets or sets ou  path.
        /// </summary>
        public string OuPath { get; set; }

        /// <summary>
        ///   Gets or sets organization Id.
        /// </summary>
        public int OrganizationId { get; set; }

        /// <summary>
        ///   Gets or sets the group whose objects are deleted (all objects of the list when empty).
        /// </summary>
        public string ADGroupName { get; set; }
    }
}
