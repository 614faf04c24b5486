namespace BRARENEX.Workflow.Apis.Models.Office365
{
    /// <summary>The DTOs IOffice365SharePointUserTransaction names (it is called by nothing yet, so they carry no members).</summary>
    public class Office365SharePointUserDto
    {
    }

    public class Office365SharePointUserSearchDto
    {
    }
}
