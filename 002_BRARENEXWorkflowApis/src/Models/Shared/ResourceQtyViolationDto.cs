/*
 * Describes resources whose quantities break a limit: each resource entry holds its desired,
 * allocated, sold, used and remaining counts, an optional single level of sub-resources with the
 * same counts, and the users it touches. Lists marked to ignore nulls are left out of the JSON
 * when unset, and IsComposite is worked out from SubResources rather than stored.
 */
namespace BRARENEX.Workflow.Apis.Models.Shared
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Newtonsoft.Json;

    public class ResourceQtyViolationDto
    {
        public int ResourceId { get; set; }
        public string ResourceDisplayName { get; set; }
        public int DesiredQty { get; set; }
        public int AllocatedQty { get; set; }
        public int SoldQty { get; set; }
        public int UsedQty { get; set; }
        public int RemainingQty { get; set; }

        /// <summary>
        /// Reads true only when SubResources holds at least one entry, so both null and an empty
        /// list give false. The empty setter throws away any value assigned to it, and the result
        /// always follows SubResources.
        /// </summary>
        [IgnoreDataMember]
        public bool IsComposite
        {
            get
            {
                return this.SubResources != null && this.SubResources.Count > 0;
            }

            set
            {
            }
        }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<SubResourceQtyViolationDto> SubResources { get; set; }

        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public List<ResourceQtyViolationAffacteesDto> AffactedUsers { get; set; }

        // A violation of a quota violation report (CResourceTransaction.ToViolation).
        public int Quantity { get; set; }
        public int AvailableQuantity { get; set; }
        public string ResourceComponentType { get; set; }
        public string ViolationType { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public IEnumerable<ResourceQtyViolationAffacteesDto> Affectees { get; set; }
    }

    /// <summary>
    /// Carries the same counts as its parent entry but has no SubResources of its own, so nesting
    /// stops at one level.
    /// </summary>
    public class SubResourceQtyViolationDto
    {
        public int ResourceId { get; set; }
        public string ResourceDisplayName { get; set; }
        public int DesiredQty { get; set; }
        public int AllocatedQty { get; set; }
        public int SoldQty { get; set; }
        public int UsedQty { get; set; }
        public int RemainingQty { get; set; }
    }

    public class ResourceQtyViolationAffacteesDto
    {
        public int UserId { get; set; }
        public string UserName { get; set; }

        /// <summary>
        /// The resource's id and display name are marked to be ignored by serialization, unlike
        /// ResourceTitle and ResourceTypeTitle below.
        /// </summary>
        [IgnoreDataMember]
        public int ResourceId { get; set; }

        [IgnoreDataMember]
        public string ResourceDisplayName { get; set; }
        public int DesiredQty { get; set; }
        public int AllocatedQty { get; set; }
        public int SoldQty { get; set; }
        public int UsedQty { get; set; }
        public string ResourceTitle { get; set; }
        public string ResourceTypeTitle { get; set; }
    }
}
