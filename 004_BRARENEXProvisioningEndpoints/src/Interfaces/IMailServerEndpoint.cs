/*
 * Declares the connector contract for a mail server. After ConnectTo, every member matches the
 * same-named IMailServerService operation, with the same DTO types in and out. A connector can
 * therefore pass each call straight through, and IDisposable lets the holder release the
 * connection when done.
 */
using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.MailServer;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    /// <summary>
    /// Contract for a connector to a mail server, handed out by the API's IEndpointsTransaction: mail
    /// domains, their mailboxes with aliases, and distribution lists.
    /// </summary>
    public interface IMailServerEndpoint : IDisposable
    {
        /// <summary>
        /// This is the only member that takes a ServiceDetailDto and returns nothing. It carries
        /// the details of the target service instead of a mail object.
        /// </summary>
        void ConnectTo(ServiceDetailDto serviceDetail);
        StatusPDto CreateMailDomain(MailDomainPDto mailDomain);
        StatusPDto DeleteMailDomain(MailDomainPDto mailDomain);
        MailDomainsPDto GetMailDomains(MailDomainPDto mailDomain);
        StatusPDto CreateMailBox(MailBoxPDto mailBox);
        StatusPDto UpdateMailBox(MailBoxPDto mailBox);
        StatusPDto DeleteMailBox(MailBoxPDto mailBox);
        MailBoxesPDto GetMailBoxes(MailDomainPDto mailDomain);
        StatusPDto AddMailBoxAlias(MailBoxPDto mailBox);
        StatusPDto DeleteMailBoxAlias(MailBoxPDto mailBox);
        StatusPDto CreateDistributionList(DistributionListPDto distributionList);
        StatusPDto UpdateDistributionList(DistributionListPDto distributionList);
        StatusPDto DeleteDistributionList(DistributionListPDto distributionList);
        DistributionListsPDto GetDistributionLists(MailDomainPDto mailDomain);
        MailServerInfoPDto GetMailServerInfo(MailDomainPDto mailDomain);
    }
}
