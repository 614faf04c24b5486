namespace BRARENEX.Workflow.Apis.Models.SharePointServer
{
    /// <summary>The DTOs ISharePointConfTransaction names (it is called by nothing yet, so they carry no members).</summary>
    public class SharePointUserWebApplicationSearchDto
    {
    }

    public class SharePointUserWebApplicationListDto
    {
    }

    public class AssignSharePointWebApplicationDto
    {
    }
}
