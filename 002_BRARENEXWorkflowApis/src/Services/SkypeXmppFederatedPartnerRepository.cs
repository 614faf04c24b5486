/*
 * Keeps a Skype server's XMPP partner domains on the server itself rather than in the database.
 * Each call hands SkypeServerCommunication.Call a server role id, and Call supplies that role's
 * endpoint and settings to one endpoint operation. Writes go through Run, which turns a failed
 * status into an ArgumentException with the server's errors joined by semicolons. The UnitOfWork
 * extension only creates a new repository, which holds no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Transactions;

namespace BRARENEX.DAL.Skype
{
    /// <summary>An XMPP partner (domain and port) of the Skype server of a server role.</summary>
    public class SkypeXmppFederatedPartner
    {
        public int ServerRoleId { get; set; }
        public string Domain { get; set; }
        public int Port { get; set; }
    }

    /// <summary>
    /// The XMPP partners kept on the Skype servers of the Skype (Lync) server roles, through each
    /// server's agent.
    /// </summary>
    public class SkypeXmppFederatedPartnerRepository : IDisposable
    {
        private static T OnServer<T>(int serverRoleId, Func<Provisioning.Endpoints.Interfaces.ISkypeEndpoint, SkypeServerSettingsPDto, T> operation) =>
            SkypeServerCommunication.Call(new EndpointsTransaction(), serverRoleId, operation);

        private static void Run(int serverRoleId, Func<Provisioning.Endpoints.Interfaces.ISkypeEndpoint, SkypeServerSettingsPDto, Common.Provisioning.Dtos.StatusPDto> operation)
        {
            var status = OnServer(serverRoleId, operation);
            // A failed status throws, so an Add, Edit or Delete that returns has succeeded.
            if (!status.IsSucceed)
            {
                throw new ArgumentException(string.Join("; ", status.Errors));
            }
        }

        private static SkypeXmppFederatedDomainPDto ToPDto(SkypeXmppFederatedPartner partner, SkypeServerSettingsPDto settings) =>
            new SkypeXmppFederatedDomainPDto { Settings = settings, Domain = partner.Domain, Port = partner.Port };

        /// <summary>The partners of every Skype server role that a server holds.</summary>
        public IQueryable<SkypeXmppFederatedPartner> GetAll()
        {
            // Only roles with the Lync role name whose server has an address are asked. A role
            // without a server is skipped rather than failing the whole list.
            var roles = new UnitOfWork().Repository<ServerRole>().Where(x => x.Name == ServerRoleNames.Lync).Select(x => x.Id).ToList()
                .Where(id => OrganizationDirectory.ServerIp(id) != null);
            // The servers are asked one after another and their partners gathered into a list. The
            // IQueryable is only a view over that list, so any filter on it runs in memory.
            return roles.SelectMany(id => OnServer(id, (skype, settings) => skype.GetXmppFederatedDomains(settings)).Domains
                .Select(d => new SkypeXmppFederatedPartner { ServerRoleId = id, Domain = d.Domain, Port = d.Port })).ToList().AsQueryable();
        }

        public void Add(SkypeXmppFederatedPartner partner) => Run(partner.ServerRoleId, (skype, settings) => skype.AddXmppFederatedDomain(ToPDto(partner, settings)));

        public void Edit(SkypeXmppFederatedPartner partner) => Run(partner.ServerRoleId, (skype, settings) => skype.UpdateXmppFederatedDomain(ToPDto(partner, settings)));

        public void Delete(SkypeXmppFederatedPartner partner) => Run(partner.ServerRoleId, (skype, settings) => skype.DeleteXmppFederatedDomain(settings, partner.Domain));

        public void Dispose()
        {
        }
    }

    public static class SkypeUnitOfWorkExtensions
    {
        public static SkypeXmppFederatedPartnerRepository GetSkypeXmppFederatedPartnerRepository(this UnitOfWork unitOfWork) => new SkypeXmppFederatedPartnerRepository();
    }
}
