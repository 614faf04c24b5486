/*
 * Declares the contract for Office 365 resource mailbox operations: creation, details and search,
 * delegates, the book-in, request-in and out policy user lists, policy settings, and an advanced
 * properties update. Each list group reads by integer mailbox id and changes through an
 * ExchangeRecipientListDto that returns a StatusDto.
 */
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IOffice365ResourceMailboxTransaction
    {
        O365ResourceMailboxDto AddO365ResourceMailbox(O365ResourceMailboxDto exgMailboxDetails);
        O365ResourceMailboxDto GetResourceMailboxDetails(int exgMailboxId);
        O365ResourceMailboxesDto GetAllO365ResourceMailboxes(O365ResourceMailboxSearchDto searchDetails);
        StatusDto AddDelegatesForResourceMailbox(ExchangeRecipientListDto mbxDet);
        /// <summary>
        /// Delegates come back as a ResourceDelegateListDto and policy users as a
        /// PolicyUserListDto, although the delegates and all three policy groups are edited with
        /// ExchangeRecipientListDto.
        /// </summary>
        ResourceDelegateListDto GetDelegatesForResourceMailbox(int mailboxId);
        StatusDto RemoveDelegatesForResourceMailbox(ExchangeRecipientListDto mbxDet);

        StatusDto AddResourceMailboxBookInPolicyRequest(ExchangeRecipientListDto mbxDet);
        PolicyUserListDto GetResourceMailboxBookInPolicyUsers(int mailboxId);
        StatusDto RemoveResourceMailboxBookInPolicyUsers(ExchangeRecipientListDto mbxDet);

        StatusDto AddResourceMailboxRequestInPolicyUsers(ExchangeRecipientListDto mbxDet);
        PolicyUserListDto GetResourceMailboxRequestInPolicyUsers(int mailboxId);
        StatusDto RemoveResourceMailboxRequestInPolicyUsers(ExchangeRecipientListDto mbxDet);

        StatusDto AddResourceMailboxOutPolicyUsers(ExchangeRecipientListDto mbxDet);
        PolicyUserListDto GetResourceMailboxOutPolicyUsers(int mailboxId);
        StatusDto RemoveResourceMailboxOutPolicyUsers(ExchangeRecipientListDto mbxDet);

        StatusDto UpdateResourceMaiboxPolicySettings(ResourceMailboxPropertiesDto mbxProperties);
        ResourceMailboxPropertiesDto GetResourceMaiboxPolicySettings(int mailboxId);

        /// <summary>
        /// The advanced properties update reuses the user mailbox's
        /// UserMailboxAdvancedPropertiesDto and returns that same type.
        /// </summary>
        UserMailboxAdvancedPropertiesDto UpdateResourceMailboxAdvancedProperties(UserMailboxAdvancedPropertiesDto mailboxAdvancedProperties);
    }
}
