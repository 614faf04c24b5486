/*
 * Its key is Office365PublicFolderId, which KeyOf accepts as the class name plus Id, so it becomes
 * the identity primary key although no property is called Id. Besides its columns it has two
 * navigation properties, also mapped as nullable associations in DatabaseSchema. On its first read
 * each getter asks a new UnitOfWork's repository for the row with the stored id, and it keeps the
 * result in a backing field.
 */
using System;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A public folder of an Office 365 organization, under one of its mail domains, with its
    /// general, mail and forwarding settings (Office365PublicFolderTransaction). Its domain and
    /// organization are read on first use.
    /// </summary>
    public class Office365PublicFolder : BusinessBaseObject
    {
        /// <summary>
        /// Filled by the setter or by the first read; while a field is still null, every read
        /// repeats the lookup, so an id with no row is looked up again each time.
        /// </summary>
        private ExchangeMailDomain _exchangeMailDomain;
        private Organization _organization;

        public int Office365PublicFolderId { get; set; }
        public int OrganizationId { get; set; }
        public int ExchangeMailDomainId { get; set; }
        public string PublicFolderName { get; set; }
        public string PublicFolderEmail { get; set; }
        public DateTime DateCreated { get; set; }
        public bool IsMailEnabled { get; set; }
        public bool AddressBookHidden { get; set; }
        public string FolderDescription { get; set; }
        public string FolderDisplayName { get; set; }
        public string DisplayName { get; set; }
        public string ContactEmail { get; set; }
        public string Comments { get; set; }
        public int MaxItemSize { get; set; }
        public int ProhibitPostQuote { get; set; }
        public string ProhibitPostQuotaAction { get; set; }
        public int MaxReceiveSize { get; set; }
        public string MaxReceiveAction { get; set; }
        public bool RequireSenderAuthenticationEnabled { get; set; }
        public bool AcceptMessagesOnlyFromSenderOrMembers { get; set; }
        public bool RejectMessagesFromSenderOrMembers { get; set; }
        public string ForwardToAddress { get; set; }
        public string ForwardingStatus { get; set; }

        public ExchangeMailDomain ExchangeMailDomain
        {
            // The id is used only on the first successful read. Changing ExchangeMailDomainId
            // later does not refresh the cached domain unless the setter is first given null.
            get => _exchangeMailDomain ?? (_exchangeMailDomain = new UnitOfWork().Repository<ExchangeMailDomain>().Get(ExchangeMailDomainId));
            set => _exchangeMailDomain = value;
        }

        public Organization Organization
        {
            get => _organization ?? (_organization = new UnitOfWork().Repository<Organization>().Get(OrganizationId));
            set => _organization = value;
        }
    }
}
