namespace BRARENEX.Workflow.Apis.Models.ServerInfo
{
    /// <summary>The server-info query: the server's IP and the page of sessions.</summary>
    public class ServerInfoDto
    {
        public string ServerIp { get; set; }
        public int Limit { get; set; }
        public int Offset { get; set; }
    }
}
