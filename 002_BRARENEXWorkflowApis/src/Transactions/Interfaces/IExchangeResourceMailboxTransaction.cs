using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    /// <summary>
    /// Delegates and the three booking policy lists (book-in, request-in, out) each have add, get
    /// and remove calls that take ExchangeRecipientListDto.
    /// </summary>
    public interface IExchangeResourceMailboxTransaction
    {
        ExchangeResourceMailboxDto AddExchangeResourceMailbox(ExchangeResourceMailboxDto exgMailboxDetails);
        ExchangeResourceMailboxDto GetResourceMailboxDetails(int exgMailboxId);
        ExchangeResourceMailboxesDto GetAllExchangeResourceMailboxes(ExchangeResourceMailboxSearchDto searchDetails);
        /// <summary>
        /// Add and update both exist for delegates and take the same DTO.
        /// </summary>
        StatusDto AddDelegatesForResourceMailbox(ExchangeRecipientListDto mbxDet);
        StatusDto UpdateDelegatesForResourceMailbox(ExchangeRecipientListDto mbxDet);
        /// <summary>
        /// Reading delegates returns ResourceDelegateListDto, not the recipient list type used for
        /// writes.
        /// </summary>
        ResourceDelegateListDto GetDelegatesForResourceMailbox(int mailboxId);
        StatusDto RemoveDelegatesForResourceMailbox(ExchangeRecipientListDto mbxDet);        
        /// <summary>
        /// Book-in additions carry "Request" in the name but act on the book-in list read by
        /// GetResourceMailboxBookInPolicyUsers.
        /// </summary>
        StatusDto AddResourceMailboxBookInPolicyRequest(ExchangeRecipientListDto mbxDet);
        PolicyUserListDto GetResourceMailboxBookInPolicyUsers(int mailboxId);
        StatusDto RemoveResourceMailboxBookInPolicyUsers(ExchangeRecipientListDto mbxDet);
        StatusDto AddResourceMailboxRequestInPolicyUsers(ExchangeRecipientListDto mbxDet);
        PolicyUserListDto GetResourceMailboxRequestInPolicyUsers(int mailboxId);
        StatusDto RemoveResourceMailboxRequestInPolicyUsers(ExchangeRecipientListDto mbxDet);
        StatusDto AddResourceMailboxOutPolicyUsers(ExchangeRecipientListDto mbxDet);
        PolicyUserListDto GetResourceMailboxOutPolicyUsers(int mailboxId);
        StatusDto RemoveResourceMailboxOutPolicyUsers(ExchangeRecipientListDto mbxDet);
        /// <summary>
        /// The misspelt getter and setter names are part of this contract.
        /// </summary>
        StatusDto UpdateResourceMaiboxPolicySettings(ResourceMailboxPropertiesDto mbxProperties);
        ResourceMailboxPropertiesDto GetResourceMaiboxPolicySettings(int mailboxId);
        /// <summary>
        /// Advanced properties reuse the user mailbox DTO, and the update returns the properties
        /// rather than a status.
        /// </summary>
        UserMailboxAdvancedPropertiesDto UpdateResourceMailboxAdvancedProperties(UserMailboxAdvancedPropertiesDto mailboxAdvancedProperties);
    }
}
