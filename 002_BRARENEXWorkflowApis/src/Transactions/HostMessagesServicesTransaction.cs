using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The host's messages (Message rows of a host): one is read with the addresses of its contacts, and
    /// the active ones not delivered yet are delivered to every user the host owns (MessageUser rows; the
    /// message's IsActiveDate notes the delivery). Beside them, the organizations' directory objects counted.
    /// </summary>
    public class HostMessagesServicesTransaction : TransactionBase, IHostMessagesServicesTransaction
    {
        public HostMessagesServicesTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public IVirtualizationServicesTransaction VirtualizationServicesTransaction { get; set; }

        public HostMessageDto GetServerMessageById(int messageId)
        {
            var uow = new UnitOfWork();
            var message = uow.Repository<Message>().FirstOrDefault(x => x.Id == messageId);
            if (message == null)
            {
                return new HostMessageDto { Id = messageId, Code = ((int)HttpStatusCode.NotFound).ToString(), Message = "message " + messageId + " not found" };
            }
            var contacts = uow.Repository<MessageUser>().Where(x => x.MessageId == messageId).Select(x => x.ContactId).ToList();
            var addresses = uow.Repository<User>().Where(u => contacts.Contains(u.Id)).Select(u => u.Email).ToList();
            return new HostMessageDto
            {
                Id = message.Id, Subject = message.MessageSubject, Message = message.MessageDescription,
                EmailAddresses = string.Join(",", addresses.Where(a => !string.IsNullOrWhiteSpace(a))), Code = ((int)HttpStatusCode.OK).ToString(), Success = true
            };
        }

        public StatusDto GetHostMessages() => SyncVgHostMessages();

        /// <summary>Delivers each active host message not delivered yet to the users of its host.</summary>
        public StatusDto SyncVgHostMessages()
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var hosts = uow.Repository<User>().Where(u => u.IsHost == true).Select(u => u.Id).ToList();
                var messages = uow.Repository<Message>().Where(m => hosts.Contains(m.OwnerId) && m.IsActive && m.IsActiveDate == null).ToList();
                var delivered = 0;
                foreach (var message in messages)
                {
                    var sent = uow.Repository<MessageUser>().Where(x => x.MessageId == message.Id).Select(x => x.ContactId).ToList();
                    foreach (var user in uow.Repository<User>().Where(u => u.OwnerId == message.OwnerId && u.Id != message.OwnerId && !sent.Contains(u.Id)).Select(u => u.Id).ToList())
                    {
                        uow.Repository<MessageUser>().Add(new MessageUser { MessageId = message.Id, ContactId = user, Flag = "Host", IsActive = true, CreatedBy = message.OwnerId, DateCreated = DateTime.Now, DateModified = DateTime.Now });
                        delivered++;
                    }
                    message.IsActiveDate = DateTime.Now;
                    uow.Repository<Message>().Update(message);
                }
                scope.Complete();
                return Status(HttpStatusCode.OK, messages.Count + " host message(s) delivered to " + delivered + " user(s)");
            }
        }

        /// <summary>The licence usage report goes to Microsoft's SPLA reporting, which is not reached here.</summary>
        public StatusDto PushSplaReport() => Status(HttpStatusCode.NotImplemented, "the SPLA report goes to Microsoft, which is not reached here");

        public StatusDto SyncFailoverNodes() => VirtualizationServicesTransaction.SyncFailoverNodes();

        /// <summary>Counts each Active Directory organization's directory objects on its directory, a sub-OU's under its top organization (as the AD object routes ask); one that no directory server holds is not asked.</summary>
        public StatusDto SyncAdObjectsCount()
        {
            var organizations = new UnitOfWork().Repository<Organization>().Where(o => o.OrganizationType == OrganizationTransaction.ActiveDirectory).ToList().Where(o => OrganizationDirectory.ServerIp(o.ServerRoleId) != null);
            var counted = new List<string>();
            var failed = new List<string>();
            foreach (var organization in organizations)
            {
                try
                {
                    var stats = OrganizationDirectory.Call(new EndpointsTransaction(), organization, directory => directory.GetOrganizationStats(new OrganizationStatsInputPDto { OrganizationName = OrganizationDirectory.Top(organization).SystemName, OuPath = organization.OuPath }));
                    counted.Add(organization.SystemName + ": " + stats.TotalUsers + " user(s), " + stats.TotalGroups + " group(s), " + stats.TotalContacts + " contact(s)");
                }
                catch (Exception ex)
                {
                    failed.Add(organization.SystemName + ": " + ex.Message);
                }
            }
            return Status(failed.Count == 0 ? HttpStatusCode.OK : HttpStatusCode.BadGateway, string.Join("; ", counted.Concat(failed)));
        }
    }
}
