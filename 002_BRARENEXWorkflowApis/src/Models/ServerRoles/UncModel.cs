namespace BRARENEX.Workflow.Apis.Models.ServerRoles.Dtos
{
    /// <summary>A network shared path and the account it is reached with.</summary>
    public class UncModel
    {
        public string SharedNetworkPath { get; set; }
        public string SharedNetworkPathUser { get; set; }
        public string SharedNetworkPathPassword { get; set; }
    }
}
