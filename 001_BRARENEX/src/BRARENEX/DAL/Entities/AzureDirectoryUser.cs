using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A user synchronised from a directory, by its SyncKey, and the connector it came through.
    /// </summary>
    public class AzureDirectoryUser : BusinessBaseObject
    {
        public int Id { get; set; }
        public string SyncKey { get; set; }
        public int AzureConnectorId { get; set; }
        public AzureConnector AzureConnector { get; set; }
    }
}
