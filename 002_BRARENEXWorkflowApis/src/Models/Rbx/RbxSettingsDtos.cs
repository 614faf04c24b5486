namespace BRARENEX.Workflow.Apis.Models.Rbx
{
    /// <summary>The DTOs IRbxTransaction names (it is called by nothing yet, so they carry no members).</summary>
    public class RbxSettingsDto
    {
    }

    public class RbxLoggingsDto
    {
    }
}
