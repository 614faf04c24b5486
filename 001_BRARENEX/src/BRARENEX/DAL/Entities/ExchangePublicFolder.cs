using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses: a public folder of an
    /// Exchange organization, its Exchange server keeping the rest.
    /// </summary>
    public class ExchangePublicFolder : BusinessBaseObject
    {
        public int Id { get; set; }
        public int OrganizationId { get; set; }
        public string Name { get; set; }
        public string Alias { get; set; }
        public bool IsMailEnabled { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime LastModified { get; set; }
        /// <summary>The folder's id under the name the public-folder routes read.</summary>
        public int? PublicFolderId => Id;
        public bool IsHidden { get; set; }
        public bool IsExternalForwardingEnabled { get; set; }
        public int? ForwardingEmailAddressId { get; set; }
        public string ForwardingEmailAddress { get; set; }
        public int ForwardingType { get; set; }
        public bool DeliverToMailboxAndForward { get; set; }
        public int ExchangeDomainId { get; set; }
        public int MailboxPlanId { get; set; }
        /// <summary>2016 once mail-enabled through the enable-disable route, 2013 once disabled.</summary>
        public int OutlookVersion { get; set; }
        /// <summary>The access rights the folder's own organization holds on it.</summary>
        public bool HasFullAccess { get; set; }
        public bool HasPublishingEditor { get; set; }
        public bool HasOwner { get; set; }
        public bool HasPublishingAuthor { get; set; }
        public bool HasEditor { get; set; }
        public bool HasAuthor { get; set; }
        public bool HasReadOnly { get; set; }
        public bool HasNoPermission { get; set; }
    }
}
