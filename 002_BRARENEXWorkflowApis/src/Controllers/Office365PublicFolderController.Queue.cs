/*
 * Builds the QueuedOperationInput that the public folder routes queue, with one overload per kind
 * of request. Each overload writes the ids the transaction needs into the request, picks the
 * transaction call to run later, and hands both to Input. Input records the authenticated caller,
 * the item id, and a JSON copy of the sub type and request as the operation's data. Nothing runs
 * here: the Execute delegate holds the call and captures the request object itself.
 */
using System;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.QueuedOperation;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Newtonsoft.Json;
using SubType = BRARENEX.Common.Constants.HCOQueuedOperationSubType;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// The queued operations of the public folder routes: each keeps its input as the operation's
    /// data, under the folder's id (the organization's for a new folder) and the caller, and is
    /// carried out through IOffice365PublicFolderTransaction. A change that names the folder by its
    /// organization, name and address gets them from the folder's id.
    /// </summary>
    public partial class Office365PublicFolderController
    {
        /// <summary>
        /// Data is serialized now, so it holds the request as it is at this point, while Execute
        /// reads the captured object when it runs. With no authenticated user, both user ids become
        /// 0.
        /// </summary>
        private QueuedOperationInput Input(int itemId, object input, string subType, Func<object> execute)
        {
            var user = GetAuthenticatedUser();
            return new QueuedOperationInput
            {
                ApiUserId = user?.Id ?? 0, UserId = user?.Id ?? 0, ItemSourceId = itemId, SubType = subType,
                Data = JsonConvert.SerializeObject(new { SubType = subType, Input = input }), Execute = execute
            };
        }

        /// <summary>
        /// Every call reads the folder afresh; the update overloads use it to fill in the
        /// organization, name and address.
        /// </summary>
        private O365PublicFolderDto Folder(int publicFolderId) => _o365PublicFolderTransaction.GetO365PublicFolderDetails(publicFolderId);

        /// <summary>
        /// A new folder has no id yet, so the organization id serves as the item id.
        /// </summary>
        private QueuedOperationInput prepareQueuedOperationInput(O365PublicFolderDto input, ApiUserContext user) =>
            Input(input.OrganizationId, input, SubType.CreateO365PublicFolder, () => _o365PublicFolderTransaction.AddO365PublicFolder(input));

        /// <summary>The operations named by their sub type alone: a delete, or a read of the folder's lists and forwarding.</summary>
        private QueuedOperationInput prepareQueuedOperationInput(int publicFolderId, string subType)
        {
            // Each case assigns execute, and an unknown sub type throws before any input is built.
            Func<object> execute;
            switch (subType)
            {
                case SubType.DeleteO365PublicFolder: execute = () => _o365PublicFolderTransaction.DeletePublicFolder(new O365PublicFolderDeleteDto { PublicFolderId = publicFolderId }); break;
                case SubType.GetO365PublicFolderPermissions: execute = () => _o365PublicFolderTransaction.GetPublicFolderClientPermission(publicFolderId); break;
                case SubType.AcceptedSenders: execute = () => _o365PublicFolderTransaction.GetPublicFolderAcceptedSenders(publicFolderId); break;
                case SubType.RejectedSenders: execute = () => _o365PublicFolderTransaction.GetPublicFolderRejectedSenders(publicFolderId); break;
                case SubType.EmailAddresses: execute = () => _o365PublicFolderTransaction.GetPublicFolderEmailAddresses(publicFolderId); break;
                case SubType.ForwardingAddress: execute = () => _o365PublicFolderTransaction.GetPublicFolderForwardingAddresses(publicFolderId); break;
                default: throw new ArgumentException("Unknown public folder operation " + subType);
            }
            // These operations carry no request, so Data holds the sub type with a null Input.
            return Input(publicFolderId, null, subType, execute);
        }

        private QueuedOperationInput prepareQueuedOperationInput(int publicFolderId, O365PublicFolderGeneralPropertiesDto input)
        {
            // The folder is read at queuing time, so the name and address recorded are the ones
            // current when the operation is queued.
            var folder = Folder(publicFolderId);
            input.PublicFolderId = publicFolderId;
            input.OrganizationId = folder.OrganizationId;
            input.PublicFolderName = folder.PublicFolderName;
            input.PublicFolderEmail = folder.PublicFolderEmail;
            return Input(publicFolderId, input, SubType.UpdateO365PublicFolderGeneralProperties, () => _o365PublicFolderTransaction.UpdatePublicFolderSettings(input));
        }

        private QueuedOperationInput prepareQueuedOperationInput(int publicFolderId, O365PublicFolderAdvancedPropertiesDto input)
        {
            var folder = Folder(publicFolderId);
            input.PublicFolderId = publicFolderId;
            input.OrganizationId = folder.OrganizationId;
            input.PublicFolderName = folder.PublicFolderName;
            input.PublicFolderEmail = folder.PublicFolderEmail;
            return Input(publicFolderId, input, SubType.UpdateO365PublicFolderAdvancedProperties, () => _o365PublicFolderTransaction.UpdatePublicFolderMailSettings(input));
        }

        private QueuedOperationInput prepareQueuedOperationInput(int publicFolderId, UpdatePFClientPermission input)
        {
            // Both id fields of the request get the folder id.
            input.PublicFolderId = input.Office365PublicFolderId = publicFolderId;
            return Input(publicFolderId, input, SubType.UpdateO365PublicFolderPermissions, () => _o365PublicFolderTransaction.UpdatePublicFolderClientPermission(input));
        }

        private QueuedOperationInput prepareQueuedOperationInput(int publicFolderId, ExchangeRecipientListDto input, string subType)
        {
            input.PublicFolderId = publicFolderId;
            Func<object> execute;
            // Only the four sender sub types are accepted, each mapped to its add or remove call;
            // any other value throws.
            switch (subType)
            {
                case SubType.AddPublicFolderAcceptedSenders: execute = () => _o365PublicFolderTransaction.AddPublicFolderAcceptedSenders(input); break;
                case SubType.RemovePublicFolderAcceptedSenders: execute = () => _o365PublicFolderTransaction.RemovePublicFolderAcceptedSenders(input); break;
                case SubType.AddPublicFolderRejectedSenders: execute = () => _o365PublicFolderTransaction.AddPublicFolderRejectedSenders(input); break;
                case SubType.RemovePublicFolderRejectedSenders: execute = () => _o365PublicFolderTransaction.RemovePublicFolderRejectedSenders(input); break;
                default: throw new ArgumentException("Unknown public folder operation " + subType);
            }
            return Input(publicFolderId, input, subType, execute);
        }

        /// <summary>
        /// The caller supplies the sub type that is recorded, but every value runs
        /// AddPublicFolderEmailAddress.
        /// </summary>
        private QueuedOperationInput prepareQueuedOperationInput(int publicFolderId, AddRecipientEmailAddressDto input, IExchangeMailDomainTransaction mailDomainTransaction, string subType)
        {
            input.Office365PublicFolderId = publicFolderId;
            return Input(publicFolderId, input, subType, () => _o365PublicFolderTransaction.AddPublicFolderEmailAddress(input));
        }

        private QueuedOperationInput prepareQueuedOperationInput(int publicFolderId, DeleteRecipientEmailAddressDto input)
        {
            input.Office365PublicFolderId = publicFolderId;
            return Input(publicFolderId, input, SubType.DeletePublicFolderEmailAddress, () => _o365PublicFolderTransaction.DeletePublicFolderEmailAddress(input));
        }

        /// <summary>
        /// The sub type is recorded as given, while the execute step is always the forwarding
        /// update.
        /// </summary>
        private QueuedOperationInput prepareQueuedOperationInput(int publicFolderId, O365PublicFolderForwardingDto input, string subType)
        {
            var folder = Folder(publicFolderId);
            input.PublicFolderId = publicFolderId;
            input.OrganizationId = folder.OrganizationId;
            input.PublicFolderName = folder.PublicFolderName;
            input.PublicFolderEmail = folder.PublicFolderEmail;
            return Input(publicFolderId, input, subType, () => _o365PublicFolderTransaction.UpdatePublicFolderForwardingAddresses(input));
        }

        private QueuedOperationInput prepareQueuedOperationInput(int publicFolderId, O365PublicFolderEnableDisableDto input, string subType)
        {
            input.PublicFolderId = publicFolderId;
            // IsMailEnabled is read when the operation runs, not when it is queued: true
            // mail-enables the folder and false mail-disables it.
            return Input(publicFolderId, input, subType, () => input.IsMailEnabled
                ? _o365PublicFolderTransaction.MailEnablePublicFolder(input)
                : _o365PublicFolderTransaction.MailDisablePublicFolder(input));
        }
    }
}
