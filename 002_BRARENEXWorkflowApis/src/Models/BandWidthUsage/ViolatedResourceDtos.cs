namespace BRARENEX.Workflow.Apis.Models.BandWidthUsage
{
    /// <summary>The DTOs IViolatedResourcesTransaction names (it is called by nothing yet, so they carry no members).</summary>
    public class ViolatedResourceDto
    {
    }

    public class ViolatedResourcesDto
    {
    }

    public class ViolatedResourcesSearchDto
    {
    }
}
