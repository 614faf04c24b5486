using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// The identity sync state of a SharePoint user (SharePointUserSyncRepository).
    /// </summary>
    public class SharePointUserSync : BusinessBaseObject
    {
        public int ID { get; set; }
        public int IrisAccountId { get; set; }
        public int SPUserId { get; set; }
        public string IdentityType { get; set; }
        public string IrisAccountName { get; set; }
        public bool IsIdentitySynced { get; set; }
    }
}
