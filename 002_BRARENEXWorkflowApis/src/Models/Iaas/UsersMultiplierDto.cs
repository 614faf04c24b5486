using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Iaas
{
    /// <summary>The factor a user's prices are multiplied by (1: list prices).</summary>
    public class UsersMultiplierDto : StatusDto
    {
        public int UserId { get; set; }
        public decimal Multiplier { get; set; }
    }
}
