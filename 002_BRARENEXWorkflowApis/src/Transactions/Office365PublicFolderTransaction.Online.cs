/*
 * Adds OperationResult-returning members to Office365PublicFolderTransaction that check the
 * caller's access to a folder's organization and reshape the StatusDto-based results of the folder
 * methods. Reads turn a failed or null status into a RecordNotFound failure through Result, and
 * the list and single-folder reads first test the organization with Office365Tenant.Visible. The
 * sender methods wrap a plain address list into an ExchangeRecipientListDto and report a count
 * derived from whether the change succeeded.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Apis.ViewModels.Apis;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The members of Office365PublicFolderTransaction in the forms Office365PublicFolderController
    /// calls them, over the first commit's ones: the folders of an organization the caller sees, and
    /// the counts of the senders that a change added or left.
    /// </summary>
    public partial class Office365PublicFolderTransaction
    {
        /// <summary>
        /// Message for failures here that carry no message of their own.
        /// </summary>
        public const string FolderNotFound = "Public Folder Not Found.";

        public Office365PublicFolderTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>The unit of work of the open scope, in the form the first commit's bodies call.</summary>
        private UnitOfWork UnitOfWork => new UnitOfWork();

        /// <summary>The subscriptions whose licences the public folders take (OrganizationSubscriptionManager).</summary>
        private IQueryable<O365Subscription> LoadedSubscriptions => new UnitOfWork().Repository<O365Subscription>();

        /// <summary>
        /// A null DTO and a failed one both become a RecordNotFound failure; the DTO's message is
        /// kept when it has one, otherwise FolderNotFound is used.
        /// </summary>
        private static OperationResult<T> Result<T>(T dto) where T : StatusDto =>
            dto != null && dto.Success ? OperationResult<T>.Ok(dto) : OperationResult<T>.Fail(dto?.Message ?? FolderNotFound, number: (int)TransactionErrorTypes.RecordNotFound);

        /// <summary>
        /// Loads the organization by id (FirstOrDefault gives null for an unknown id) and lets
        /// Office365Tenant.Visible decide for the API user's Id.
        /// </summary>
        private static bool Visible(int organizationId, ApiUserContext user) =>
            Office365Tenant.Visible(new UnitOfWork().Repository<Organization>().FirstOrDefault(x => x.Id == organizationId), user.Id);

        public OperationResult<O365PublicFolderSearchCollectionDto<O365PublicFolderDto>> GetO365PublicFolders(O365PublicFolderSearchDto searchDto, ApiUserContext user)
        {
            // A missing OrganizationId is passed as 0 to the visibility check.
            if (!Visible(searchDto.OrganizationId ?? 0, user))
            {
                return OperationResult<O365PublicFolderSearchCollectionDto<O365PublicFolderDto>>.Fail(Office365Tenant.NotOffice365, number: (int)TransactionErrorTypes.RecordNotFound);
            }
            var folders = GetAllO365PublicFolders(searchDto);
            // The paging total is the RecordsCount from the folder search, and the items are its
            // folder list unchanged.
            return OperationResult<O365PublicFolderSearchCollectionDto<O365PublicFolderDto>>.Ok(new O365PublicFolderSearchCollectionDto<O365PublicFolderDto> { Items = folders.O365PublicFolders, TotalRecords = folders.RecordsCount });
        }

        public OperationResult<PublicFolderDto> GetO365PublicFolder(int publicFolderId, ApiUserContext user)
        {
            // The folder is loaded before its organization is checked; a folder the caller cannot
            // see gets the same not-found failure as a missing one.
            var folder = GetO365PublicFolderDetails(publicFolderId);
            return folder.Success && Visible(folder.OrganizationId, user)
                ? OperationResult<PublicFolderDto>.Ok(Mapper.Map<O365PublicFolderDto, PublicFolderDto>(folder))
                : OperationResult<PublicFolderDto>.Fail(FolderNotFound, number: (int)TransactionErrorTypes.RecordNotFound);
        }

        /// <summary>
        /// Both property reads go through Result, so a failed lookup gives RecordNotFound with the
        /// lookup's own message.
        /// </summary>
        public OperationResult<O365PublicFolderGeneralPropertiesDto> GetO365PublicFolderGeneralProperties(int publicFolderId) => Result(GetPublicFolderSettings(publicFolderId));

        public OperationResult<O365PublicFolderAdvancedPropertiesDto> GetO365PublicFolderAdvancedProperties(int publicFolderId) => Result(GetPublicFolderMailSettings(publicFolderId));

        /// <summary>
        /// Builds the recipient list the sender methods take, one recipient per address, in the
        /// given order.
        /// </summary>
        private static ExchangeRecipientListDto Recipients(int publicFolderId, IEnumerable<string> emailAddresses) => new ExchangeRecipientListDto
        {
            PublicFolderId = publicFolderId, ExchangeRecipients = emailAddresses.Select(x => new ExchangeRecipientDto { EmailAddress = x }).ToList()
        };

        /// <summary>How many of the senders the folder accepts now.</summary>
        public int AddPublicFolderAcceptedSenders(int publicFolderId, IEnumerable<string> emailAddresses) =>
            AddPublicFolderAcceptedSenders(Recipients(publicFolderId, emailAddresses))?.Success == true ? emailAddresses.Count() : 0;

        /// <summary>How many of the senders the folder still accepts.</summary>
        public int RemovePublicFolderAcceptedSenders(int publicFolderId, IEnumerable<string> emailAddresses) =>
            RemovePublicFolderAcceptedSenders(Recipients(publicFolderId, emailAddresses))?.Success == true ? 0 : emailAddresses.Count();

        /// <summary>
        /// Example: with three addresses, a successful add returns 3 and a failed one 0; the remove
        /// methods invert this, returning 0 on success and 3 on failure. Count() walks the address
        /// sequence again after the change.
        /// </summary>
        public int AddPublicFolderRejectedSenders(int publicFolderId, IEnumerable<string> emailAddresses) =>
            AddPublicFolderRejectedSenders(Recipients(publicFolderId, emailAddresses))?.Success == true ? emailAddresses.Count() : 0;

        public int RemovePublicFolderRejectedSenders(int publicFolderId, IEnumerable<string> emailAddresses) =>
            RemovePublicFolderRejectedSenders(Recipients(publicFolderId, emailAddresses))?.Success == true ? 0 : emailAddresses.Count();
    }
}
