/*
 * Forwards mail domain, mailbox, alias and distribution-list requests to a remote
 * MailServerService client. ConnectTo is the only place the client is assigned, and the other
 * methods call it directly, so each of them throws NullReferenceException if ConnectTo has not
 * run. Writes return the client's StatusPDto and reads return list or info DTOs, both unchanged,
 * and no exception is caught here. The listing and info calls take a MailDomainPDto as their
 * scope. Dispose hands the client to AgentConnection.Release.
 */
using System;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.MailServer;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Provisioning.Endpoints.MailServerService;

namespace BRARENEX.Provisioning.Endpoints.Windows
{
    /// <summary>
    /// Mail server endpoint for a Windows mail server: each operation calls the agent's IMailServerService.
    /// </summary>
    public class WinMailServerEndpoint : IMailServerEndpoint, IDisposable
    {
        /// <summary>
        /// Shared by every call on this instance. It is set only by ConnectTo and is not cleared by
        /// Dispose.
        /// </summary>
        MailServerServiceClient _client;

        /// <summary>
        /// Opens the client to the agent at the address in serviceDetail, replacing a faulted or
        /// closed one.
        /// </summary>
        public void ConnectTo(ServiceDetailDto serviceDetail)
        {
            // When NeedsNew returns false the current client is reused, even if serviceDetail
            // differs from the one passed first.
            if (AgentConnection.NeedsNew(_client))
                _client = new MailServerServiceClient(AgentConnection.Binding(), AgentConnection.Address(serviceDetail, "MailServerService"));
        }

        public StatusPDto CreateMailDomain(MailDomainPDto mailDomain)
        {
            return _client.CreateMailDomain(mailDomain);
        }

        public StatusPDto DeleteMailDomain(MailDomainPDto mailDomain)
        {
            return _client.DeleteMailDomain(mailDomain);
        }

        /// <summary>
        /// Takes a MailDomainPDto as input and returns the client's MailDomainsPDto list unchanged.
        /// </summary>
        public MailDomainsPDto GetMailDomains(MailDomainPDto mailDomain)
        {
            return _client.GetMailDomains(mailDomain);
        }

        public StatusPDto CreateMailBox(MailBoxPDto mailBox)
        {
            return _client.CreateMailBox(mailBox);
        }

        public StatusPDto UpdateMailBox(MailBoxPDto mailBox)
        {
            return _client.UpdateMailBox(mailBox);
        }

        public StatusPDto DeleteMailBox(MailBoxPDto mailBox)
        {
            return _client.DeleteMailBox(mailBox);
        }

        /// <summary>
        /// Mailboxes are listed per domain, so the argument is a MailDomainPDto rather than a
        /// MailBoxPDto.
        /// </summary>
        public MailBoxesPDto GetMailBoxes(MailDomainPDto mailDomain)
        {
            return _client.GetMailBoxes(mailDomain);
        }

        /// <summary>
        /// Adding and deleting an alias both take the whole MailBoxPDto, so the alias to act on
        /// must be carried inside that DTO.
        /// </summary>
        public StatusPDto AddMailBoxAlias(MailBoxPDto mailBox)
        {
            return _client.AddMailBoxAlias(mailBox);
        }

        public StatusPDto DeleteMailBoxAlias(MailBoxPDto mailBox)
        {
            return _client.DeleteMailBoxAlias(mailBox);
        }

        public StatusPDto CreateDistributionList(DistributionListPDto distributionList)
        {
            return _client.CreateDistributionList(distributionList);
        }

        public StatusPDto UpdateDistributionList(DistributionListPDto distributionList)
        {
            return _client.UpdateDistributionList(distributionList);
        }

        public StatusPDto DeleteDistributionList(DistributionListPDto distributionList)
        {
            return _client.DeleteDistributionList(distributionList);
        }

        /// <summary>
        /// Distribution lists are also read per domain, even though create, update and delete take
        /// a DistributionListPDto.
        /// </summary>
        public DistributionListsPDto GetDistributionLists(MailDomainPDto mailDomain)
        {
            return _client.GetDistributionLists(mailDomain);
        }

        /// <summary>
        /// Also scoped by a MailDomainPDto, so server info is requested through a domain.
        /// </summary>
        public MailServerInfoPDto GetMailServerInfo(MailDomainPDto mailDomain)
        {
            return _client.GetMailServerInfo(mailDomain);
        }

        public void Dispose()
        {
            AgentConnection.Release(_client);
        }
    }
}
