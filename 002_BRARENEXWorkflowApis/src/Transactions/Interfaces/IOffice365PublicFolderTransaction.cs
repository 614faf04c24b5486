/*
 * Declares the contract for Office 365 public folder operations in two styles. The first set takes
 * and returns DTOs and uses StatusDto results for changes. It covers creation, listing, reading,
 * accepted and rejected senders, email addresses, client permissions, general and mail settings,
 * forwarding, mail enable and disable, and deletion. The second set wraps reads in OperationResult
 * and takes an ApiUserContext for the list and single-folder reads. It edits sender lists from a
 * folder id and a sequence of addresses and returns an int.
 */
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.ViewModels.Apis;
using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IOffice365PublicFolderTransaction
    {
        O365PublicFolderDto AddO365PublicFolder(O365PublicFolderDto publicFolderDto);
        O365PublicFoldersDto GetAllO365PublicFolders(O365PublicFolderSearchDto searchDetails);
        O365PublicFolderDto GetO365PublicFolderDetails(int publicFolderId);

        ExchangeRecipientListDto GetPublicFolderAcceptedSenders(int publicFolderId);
        StatusDto AddPublicFolderAcceptedSenders(ExchangeRecipientListDto publicFolderDet);
        StatusDto RemovePublicFolderAcceptedSenders(ExchangeRecipientListDto publicFolderDet);

        ExchangeRecipientListDto GetPublicFolderRejectedSenders(int publicFolderId);
        StatusDto AddPublicFolderRejectedSenders(ExchangeRecipientListDto publicFolderDet);
        StatusDto RemovePublicFolderRejectedSenders(ExchangeRecipientListDto publicFolderDet);

        RecipientEmailAddressesDto GetPublicFolderEmailAddresses(int publicFolderId);
        StatusDto AddPublicFolderEmailAddress(AddRecipientEmailAddressDto publicFolderDet);
        StatusDto DeletePublicFolderEmailAddress(DeleteRecipientEmailAddressDto publicFolderDet);
        
        /// <summary>
        /// Client permissions are read as an O365PFUsersListDto but updated through an
        /// UpdatePFClientPermission, so the two directions use different types.
        /// </summary>
        O365PFUsersListDto GetPublicFolderClientPermission(int publicFolderId);
        StatusDto UpdatePublicFolderClientPermission(UpdatePFClientPermission publicFolderDet);
        
        StatusDto UpdatePublicFolderSettings(O365PublicFolderGeneralPropertiesDto publicFolderProp);
        O365PublicFolderGeneralPropertiesDto GetPublicFolderSettings(int publicFolderId);

        StatusDto UpdatePublicFolderMailSettings(O365PublicFolderAdvancedPropertiesDto publicFolderProp);
        O365PublicFolderAdvancedPropertiesDto GetPublicFolderMailSettings(int publicFolderId);

        O365PublicFolderForwardingDto GetPublicFolderForwardingAddresses(int publicFolderId);
        StatusDto UpdatePublicFolderForwardingAddresses(O365PublicFolderForwardingDto publicFolderForwardingDto);

        /// <summary>
        /// Mail enable and mail disable both take the same O365PublicFolderEnableDisableDto.
        /// </summary>
        StatusDto MailEnablePublicFolder(O365PublicFolderEnableDisableDto enableDisableDto);
        StatusDto MailDisablePublicFolder(O365PublicFolderEnableDisableDto enableDisableDto);

        /// <summary>
        /// Deletion takes an O365PublicFolderDeleteDto rather than the id and apiUserId pair that
        /// the mail contact and mailbox deletions take.
        /// </summary>
        StatusDto DeletePublicFolder(O365PublicFolderDeleteDto deleteDto);

        /// <summary>The forms Office365PublicFolderController calls (Office365PublicFolderTransaction.Online).</summary>
        OperationResult<O365PublicFolderSearchCollectionDto<O365PublicFolderDto>> GetO365PublicFolders(O365PublicFolderSearchDto searchDto, ApiUserContext user);
        /// <summary>
        /// The single-folder read returns a PublicFolderDto inside the OperationResult, not the
        /// O365PublicFolderDto that GetO365PublicFolderDetails returns.
        /// </summary>
        OperationResult<PublicFolderDto> GetO365PublicFolder(int publicFolderId, ApiUserContext user);
        OperationResult<O365PublicFolderGeneralPropertiesDto> GetO365PublicFolderGeneralProperties(int publicFolderId);
        OperationResult<O365PublicFolderAdvancedPropertiesDto> GetO365PublicFolderAdvancedProperties(int publicFolderId);
        /// <summary>
        /// These four overload the DTO-based sender methods by name. They take the folder id and a
        /// sequence of address strings and return an int rather than a StatusDto.
        /// </summary>
        int AddPublicFolderAcceptedSenders(int publicFolderId, IEnumerable<string> emailAddresses);
        int RemovePublicFolderAcceptedSenders(int publicFolderId, IEnumerable<string> emailAddresses);
        int AddPublicFolderRejectedSenders(int publicFolderId, IEnumerable<string> emailAddresses);
        int RemovePublicFolderRejectedSenders(int publicFolderId, IEnumerable<string> emailAddresses);
    }
}
