namespace BRARENEX.Workflow.Apis.Models.SkypeServerSettings
{
    /// <summary>The server that holds a server role: its address (ServerSettings), null when none does.</summary>
    public class ServerSettingsDto
    {
        public int ServerRoleId { get; set; }

        public string ServerSettings { get; set; }
    }
}
