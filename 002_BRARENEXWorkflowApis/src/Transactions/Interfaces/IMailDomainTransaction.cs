/*
 * Declares mail hosting operations against a mail server: mail domains, mailboxes with their extra
 * email addresses, and distribution lists, each added, read, updated, listed or deleted. Most
 * backend calls take the mail server type and a ServerRoleDto for the mail role, so the caller
 * must resolve that role before calling. Domains and mailboxes can also be imported or listed
 * straight from a server by server id. Name availability checks return a StatusDto rather than a
 * bool.
 */
using BRARENEX.Workflow.Apis.Models.MailDomain;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;

using BRARENEX.Workflow.Apis.Models;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IMailDomainTransaction
    {
        MailServerSettingsListDto GetMailServerInfo(InputMailServerSettingsDto inputDto);

        MailDomainDto TransferMailDomain(int newOwnerId, MailDomainDto websiteDto);

        MailDomainsDto ListAllMailDomains(MailDomainSearchDto searchDto);

        /// <summary>
        /// Only the mail role is required. The secondary to fourth DNS role details and the web
        /// configuration path default to null, so callers without them can omit those arguments.
        /// </summary>
        MailDomainDto AddMailDomain(MailDomainDto input, ServerRoleDto serverRoleDetailsForMail, ServerRoleDto serverRoleDetails = null, ServerRoleDto secondaryDnsRoleDetails = null, ServerRoleDto thirdDnsRoleDetails = null, ServerRoleDto fourthDnsRoleDetails = null, string webConfFilePath = null);

        MailDomainDto GetMailDomainDetails(int mailDomainId);

        StatusDto DeleteMailDomain(MailDomainDto mailDomainDetails, ServerRoleDto serverRoleDetailsForMail);

        MailDomainDetailsDto GetMailDomainBackendDetails(int serverId, string mailDomainName, string mailServerType);

        /// <summary>
        /// The caller supplies the server GUID together with its resource count and capacity. The
        /// import is handed no server id.
        /// </summary>
        MailDomainDto ImportMailDomain(ImportMailDomainDto input, string serverGuid, int serverResourceCount, int serverCapacity, ServerRoleDto serverRoleDetailsForMail);

        SystemMailDomainListDto ListSystemMailDomains(int serverId, string mailServerType, ServerRoleDto serverRoleDetailsForMail);

        StatusDto IsMailDomainNameAvailable(string mailDomainName);

        MailBoxesDto ListAllMailBoxes(MailBoxSearchDto searchDto);

        MailBoxDto AddMailBox(string mailServerType, MailBoxDto input, MailDomainDto mailDomainDetails, ServerRoleDto serverRoleDetailsForMail);

        MailBoxDto GetMailBoxDetails(int mailDomainId);

        ServerMailBoxesListDto GetSystemMailboxesList(int serverId, string mailDomainName, string mailServerType, int serverRoleId);

        SystemMailBoxDto GetSystemMailBoxDetails(int serverId, string mailDomainName, string mailboxName, string mailServerType, ServerRoleDto serverRoleDetailsForMail);

        MailBoxDto UpdateMailBox(string mailServerType, UpdateMailBoxDto input, ServerRoleDto serverRoleDetailsForMail);

        /// <summary>
        /// Takes both the stored mailbox id and the server, domain and mailbox names, so the record
        /// and the mailbox on the server are named separately.
        /// </summary>
        StatusDto DeleteMailBox(int apiUserId, int mailBoxId, int serverId, string mailBoxName, string mailDomainName, string mailServerType, ServerRoleDto serverRoleDetailsForMail);

        StatusDto IsMailBoxNameAvailable(int mailDomainId, string mailBoxName);

        StatusDto AddMailboxEmailAddress(string mailServerType, MailBoxDto input, ServerRoleDto serverRoleDetailsForMail);

        StatusDto DeleteMailboxEmailAddress(string mailServerType, MailBoxDto input, ServerRoleDto serverRoleDetailsForMail);

        MailboxAliasesDto ListMailboxEmailAddress(string mailServerType, MailBoxDto input, ServerRoleDto serverRoleDetailsForMail);

        /// <summary>
        /// rbx defaults to false. Distribution lists are addressed by server id, domain name and
        /// list name rather than by a stored id.
        /// </summary>
        DistributionListsDto ListAllDistributionList(int serverId, string mailDomainName, string mailServerType, ServerRoleDto serverRoleDetailsForMail, bool rbx = false);

        /// <summary>
        /// quotaCheck defaults to true, so only callers that pass false change it.
        /// </summary>
        DistributionListDto AddDistributionList(int serverId, string providerName, string mailServerType, DistributionListDto input, ServerRoleDto serverRoleDetailsForMail, bool quotaCheck = true);

        StatusDto DeleteDistributionList(int serverId, string mailDomainName, string listName, string mailServerType, ServerRoleDto serverRoleDetailsForMail);

        DistributionListMembersDto GetDistributionListDetails(int serverId, string mailDomainName, string listName, string mailServerType, ServerRoleDto serverRoleDetailsForMail);

        StatusDto UpdateDistributionList(int serverId, string mailServerType, DistributionListDto input, ServerRoleDto serverRoleDetailsForMail);

        /// <summary>
        /// Takes no arguments and returns only a status.
        /// </summary>
        StatusDto SyncMailboxes();

        /// <summary>
        /// The rbx creation calls take plain names, addresses, the admin alias and a password
        /// instead of DTOs. They also take the server id, the server type and the mail role.
        /// </summary>
        StatusDto CreateMailDomainRbx(int serverId, string mailServerType, string mailDomainName, string adminDefaultAlias, string adminEmailAddress, string mailDomainIp, ServerRoleDto serverRoleDetailsForMail);

        StatusDto CreateMailBoxRbx(int serverId, string mailServerType, string mailDomainName, string mailboxName, string mailboxPassword, bool adminAccount, ServerRoleDto serverRoleDetailsForMail);
    }
}
