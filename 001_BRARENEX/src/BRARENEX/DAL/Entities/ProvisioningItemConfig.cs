using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// The script that provisions one item of a channel (ProvisioningItemConfigReposirtory).
    /// </summary>
    public class ProvisioningItemConfig : BusinessBaseObject
    {
        public int ProvisioningItemConfigId { get; set; }
        public int ChannelId { get; set; }
        public string ProvisioningModelItemId { get; set; }
        public int ServiceAccountId { get; set; }
        public string ScriptDefinition { get; set; }
        public bool IsActive { get; set; }
        public int CreatedBy { get; set; }
    }
}
