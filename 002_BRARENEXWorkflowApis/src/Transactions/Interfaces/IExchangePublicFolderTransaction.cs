/*
 * Declares public-folder operations in two layers. The DTO layer adds, lists and reads a folder
 * and changes its senders, addresses, client permissions, settings and forwarding; it also
 * mail-enables, mail-disables and deletes it, with StatusDto for most writes. The lower layer
 * reads and saves data-layer entities, the folder and its client permissions. It also looks up
 * related objects: the primary recipient address, mailbox plan, and distribution and unified
 * groups.
 */
using System.Collections.Generic;
using BRARENEX.DAL.Entities;
using BRARENEX.DAL.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangePublicFolderTransaction
    {
        ExchangePublicFolderDto AddExchangePublicFolder(ExchangePublicFolderDto publicFolderDto);
        ExchangePublicFoldersDto GetAllExchangePublicFolders(ExchangePublicFolderSearchDto searchDetails);
        ExchangePublicFolderDto GetExchangePublicFolderDetails(int publicFolderId);
        /// <summary>
        /// The sender Add and Remove methods take only the list DTO, so the folder's identity must
        /// travel inside it.
        /// </summary>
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
        /// Client permissions are read as a users list DTO and updated through
        /// UpdatePFClientPermission, a separate input type.
        /// </summary>
        ExchangePFUsersListDto GetPublicFolderClientPermission(int publicFolderId);
        StatusDto UpdatePublicFolderClientPermission(UpdatePFClientPermission publicFolderDet);
        StatusDto UpdatePublicFolderSettings(ExchangePublicFolderGeneralPropertiesDto publicFolderProp);
        ExchangePublicFolderGeneralPropertiesDto GetPublicFolderSettings(int publicFolderId);
        StatusDto UpdatePublicFolderMailSettings(ExchangePublicFolderAdvancedPropertiesDto publicFolderProp);
        ExchangePublicFolderAdvancedPropertiesDto GetPublicFolderMailSettings(int publicFolderId);
        ExchangePublicFolderForwardingDto GetPublicFolderForwardingAddresses(int publicFolderId);
        /// <summary>
        /// Forwarding is read as ExchangePublicFolderForwardingDto but written with a distinct
        /// input DTO.
        /// </summary>
        StatusDto UpdatePublicFolderForwardingAddresses(ExchangePublicFolderForwardingInputDto publicFolderForwardingDto);
        /// <summary>
        /// Mail enable and disable share one input DTO type, so the method called decides the
        /// direction.
        /// </summary>
        StatusDto MailEnablePublicFolder(ExchangePublicFolderEnableDisableDto enableDisableDto);
        StatusDto MailDisablePublicFolder(ExchangePublicFolderEnableDisableDto enableDisableDto);
        StatusDto DeletePublicFolder(ExchangePublicFolderDeleteDto deleteDto);

        /// <summary>The folder's row (null when there is none), for a caller only when it sees the folder's organization.</summary>
        ExchangePublicFolder GetExchPublicFolders(int publicFolderId);
        /// <summary>
        /// Has the same result as the single-argument overload, with the caller's context passed in
        /// as an argument.
        /// </summary>
        ExchangePublicFolder GetExchPublicFolders(int publicFolderId, ApiUserContext user);
        ExchangePublicFolder GetExchPublicFolder(int publicFolderId);
        /// <summary>
        /// Saving a folder answers a StatusDto, while saving a client permission returns nothing.
        /// </summary>
        StatusDto SaveExchPublicFolders(ExchangePublicFolder publicFolder);
        /// <summary>
        /// Returns an array of entities, whereas the sender and address reads below return Lists of
        /// DTOs.
        /// </summary>
        ExchPublicFolderClientPerm[] GetAllExchPublicFolderClientOrgPerms(int publicFolderId);
        ExchPublicFolderClientPerm GetExchPublicFolderClientOrgPerm(int clientPermId);
        void SaveExchPublicFolderClientOrgPerm(ExchPublicFolderClientPerm clientPerm);
        /// <summary>
        /// Unlike GetPublicFolderAcceptedSenders, which wraps the senders in a list DTO, this
        /// returns a plain List.
        /// </summary>
        List<ExchangeRecipientDto> GetAllExchangePublicFolderAcceptedSenders(int publicFolderId);
        List<ExchangeRecipientDto> GetAllExchangePublicFolderRejectedSenders(int publicFolderId);
        List<ExchangeRecipientEmailAddressDto> GetAllExchRecipientsOfPublicFolder(int publicFolderId);
        string GetPrimaryExchRecipientEmailAddress(int recipientId);
        ExchangeMailboxPlanDto GetMailboxPlanDetails(int mailboxPlanId);
        ExchangeDistributionList GetDistributionGroup(int distributionGroupId);
        O365DistributionList GetUnifiedGroup(int unifiedGroupId);
    }
}
