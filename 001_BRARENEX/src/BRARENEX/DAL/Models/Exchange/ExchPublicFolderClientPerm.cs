using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Models.Exchange
{
    /// <summary>
    /// The permission a client organization (ClientOrgId) holds on a public folder of another
    /// organization, one flag per access right.
    /// </summary>
    public class ExchPublicFolderClientPerm : BusinessBaseObject
    {
        public int Id { get; set; }
        public int PublicFolderId { get; set; }
        public int? ClientOrgId { get; set; }
        public bool? MbxFullAccess { get; set; }
        public bool? MbxPublishingEditor { get; set; }
        public bool? MbxOwner { get; set; }
        public bool? MbxPublishingAuthor { get; set; }
        public bool? MbxEditor { get; set; }
        public bool? MbxAuthor { get; set; }
        public bool? MbxReadOnly { get; set; }
        public bool? MbxNoPermission { get; set; }
    }
}
