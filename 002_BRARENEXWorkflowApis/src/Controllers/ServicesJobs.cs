// The names ServicesController (the scheduled services) uses beside its transactions: the job
// categories it logs, its answers' keys, the settings it reads, and the helpers it creates itself.
global using EmailDto = BRARENEX.Workflow.Apis.Models.Emails.EmailDto;

using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Transactions;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>The scheduled jobs, as their runs are logged (AuditLog, module "Services").</summary>
    public enum EventCategoryTypes
    {
        BandwidthUsage, BandwidthOverage, DiskUsage, DiskOverage, OverageEmails, Billing, SyncServerInfo, HostMessages,
        ExchangeSync, ExchangeSyncOrganizationResources, Office365OrganizationResources, OrganizationResources,
        SharePointOrganizationResources, Mailbox, LogRotation, WebsiteMove, MovedWebsiteDeletion, DatabaseBackup,
        DatabaseRestore, RbxBackup, Office365Renewal, AutomatedSsl, WebPortal, CleanUp, SyncFailoverNodes,
        ADObjectCountSync, CalculateVmResourceStats
    }

    /// <summary>What an operation answer says was done.</summary>
    public enum ControllerActionKeys
    {
        UpdateResources, Create, AdvancedDelete
    }

    /// <summary>The keys of the API's appSettings that the scheduled services read by name.</summary>
    public static class AppKeys
    {
        public const string SubscriptionDaysBeforeNotification = "SubscriptionDaysBeforeNotification";
    }

    /// <summary>The API's appSettings (Web.config), as the controllers read them.</summary>
    public static class ConfigurationManager
    {
        public static NameValueCollection AppSettings => System.Configuration.ConfigurationManager.AppSettings;

        /// <summary>The setting's value; null when it is not set.</summary>
        public static string GetWebConfigValue(string key) => AppSettings[key];
    }

    /// <summary>The log of the scheduled jobs' runs: one AuditLog row (module "Services") a run.</summary>
    public static class ViewModelHelper
    {
        public static int LogEvent(Data.PanelEntities entities, EventCategoryTypes category, int userId, string objectName = null)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var log = new AuditLog { UserId = userId, Module = "Services", ActionName = category.ToString(), ActionObjectName = objectName, HttpMethod = "PUT", DateAdded = DateTime.Now };
                new UnitOfWork().Repository<AuditLog>().Add(log);
                scope.Complete();
                return log.Id;
            }
        }
    }

    /// <summary>
    /// Sends the websites' statistics to the panel maker's metadata service, whose address is the
    /// setting HcInfoServiceUrl (here the stand-in of stubs/MetadataService); without the setting
    /// nothing is sent and the caller is told so.
    /// </summary>
    public class HcInfoSender
    {
        public void SendWebsitesMetaDataResources(List<Models.Servers.ServerWebsiteStatsDto> stats)
        {
            var url = ConfigurationManager.GetWebConfigValue("HcInfoServiceUrl");
            if (string.IsNullOrEmpty(url))
                throw new InvalidOperationException("The metadata service is not configured (HcInfoServiceUrl): " + stats.Count + " server(s) of website statistics not sent");
            using (var client = new System.Net.Http.HttpClient())
            {
                client.PostAsync(url, new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(stats), System.Text.Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
            }
        }
    }

    /// <summary>
    /// One virtualization server's machines, through the agent of the server the machine (or the
    /// pool server) is on: a machine's memory and processors read, a recorded machine made or deleted there.
    /// </summary>
    public class VirtualizationManager : IDisposable
    {
        private readonly int _serverId;

        public VirtualizationManager(int serverId)
        {
            _serverId = serverId;
        }

        /// <summary>The memory (MB) of the machine with that id, as its host has it.</summary>
        public int GetMemory(int virtualMachineId, bool isRemote) => Settings(virtualMachineId).Ram;

        public int GetProcessorCount(int virtualMachineId, bool isRemote) => Settings(virtualMachineId).Cores;

        /// <summary>Makes the recorded machine on the pool server and records what its host made.</summary>
        public void CreateVirtualMachine(int virtualMachineId)
        {
            var created = Host().CreateVirtualMachine(PDto(virtualMachineId));
            Check(created);
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<VirtualMachine>();
                var row = rows.FirstOrDefault(x => x.Id == virtualMachineId);
                row.ServerId = _serverId;
                row.VirtualMachineGuid = created.VirtualMachineGuid;
                row.State = (int)created.State;
                rows.Update(row);
                scope.Complete();
            }
        }

        public void DeleteVirtualMachine(int virtualMachineId) => Check(Host().DeleteVirtualMachine(PDto(virtualMachineId)));

        private Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto Settings(int virtualMachineId) => Host(virtualMachineId).GetVMSettings(PDto(virtualMachineId));

        private Provisioning.Endpoints.Interfaces.IVirtualizationEndpoint Host(int virtualMachineId = 0)
        {
            var serverId = virtualMachineId > 0 ? Row(virtualMachineId)?.ServerId ?? _serverId : _serverId;
            return new EndpointsTransaction().GetVirtualizationEndpoint(serverId, false);
        }

        private static VirtualMachine Row(int virtualMachineId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var row = new UnitOfWork().Repository<VirtualMachine>().FirstOrDefault(x => x.Id == virtualMachineId);
                scope.Complete();
                return row;
            }
        }

        private static Common.Provisioning.Dtos.VirtualizationServer.VirtualMachinePDto PDto(int virtualMachineId)
        {
            return VirtualizationServerTransaction.ToPDto(Row(virtualMachineId) ?? throw new InvalidOperationException("Virtual machine " + virtualMachineId + " is not recorded"));
        }

        private static void Check(Common.Provisioning.Dtos.VirtualizationServer.VirtualMachineOperationsStatusPDto status)
        {
            if (status != null && !status.IsSucceed)
                throw new InvalidOperationException(string.Join("; ", status.Errors ?? new List<string>()));
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The archive users' accounts: the mailboxes of the organization the user is archived in,
    /// disabled or removed on the organization's Exchange server.
    /// </summary>
    public class Office365Transaction
    {
        /// <summary>Machines made for a new organizational unit ("_New_") have no group to join here: nothing is mapped.</summary>
        public bool MapUserAndOrgIdToGroup(List<VirtualMachineCreationDto> machines, object group, string archiveMailingList) =>
            machines.All(m => m.AdOrganizationalUnit != "_New_");

        public void DisableADAndO365User(int organizationId, int userId) =>
            OnMailboxes(organizationId, (exchange, mailbox) => exchange.DisableMailbox(mailbox));

        public void AdvancedDeleteOperationOn365(int organizationId, int userId) =>
            OnMailboxes(organizationId, (exchange, mailbox) => exchange.DeleteUser(mailbox));

        private static void OnMailboxes(int organizationId, Func<Provisioning.Endpoints.Interfaces.IExchangeServerEndpoint, Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto, object> operation)
        {
            List<ExgMailbox> mailboxes;
            Organization organization;
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                organization = uow.Repository<Organization>().FirstOrDefault(o => o.Id == organizationId);
                mailboxes = uow.Repository<ExgMailbox>().Where(m => m.OrganizationId == organizationId).ToList();
                scope.Complete();
            }
            foreach (var mailbox in mailboxes)
            {
                var server = ExgConfTransaction.ServerOf(mailbox.ServerRoleId) ?? throw new InvalidOperationException("The mailbox " + mailbox.PrimarySmtpAddress + " has no Exchange server");
                var status = operation(new EndpointsTransaction().GetExchangeServerEndpoint(server.Ip), new Common.Provisioning.Dtos.Exchange.ExchangeMailboxSettingsPDto
                {
                    OrganizationName = organization?.SystemName, Identity = mailbox.ResourceId, EmailAddress = mailbox.PrimarySmtpAddress, MailboxType = mailbox.MailboxType
                });
                if (status is Common.Provisioning.Dtos.StatusPDto failed && !failed.IsSucceed)
                    throw new InvalidOperationException(string.Join("; ", failed.Errors));
            }
        }
    }
}

namespace BRARENEX.Workflow.Apis.OperationEmails
{
    /// <summary>The e-mails of the virtual machine creation job.</summary>
    public static class OperationEmails
    {
        public static EmailDto VmCreationFailed(int serverId) =>
            new EmailDto { Subject = "Virtual machine creation failed", Body = "The creation of the virtual machine(s) of server " + serverId + " failed; see the error log.", EmailType = "VmCreationFailed" };

        public static EmailDto VmCreationSuccess(string message) =>
            new EmailDto { Subject = "Virtual machines created", Body = message, EmailType = "VmCreationSuccess" };
    }
}

namespace BRARENEX.Workflow.Apis.Data
{
    /// <summary>A server as the scheduled services remove it (by its id).</summary>
    public class Server
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// The data context the scheduled services name (_entity): its Servers set removes server rows
    /// through the data layer when the changes are saved.
    /// </summary>
    public class PanelEntities
    {
        public ServerSet Servers { get; } = new ServerSet();

        public int SaveChanges()
        {
            var removed = Servers.Removed.ToList();
            Servers.Removed.Clear();
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<DAL.Entities.Server>();
                foreach (var row in rows.Where(x => removed.Contains(x.Id)).ToList())
                    rows.Delete(row);
                scope.Complete();
            }
            return removed.Count;
        }

        public class ServerSet
        {
            internal readonly List<int> Removed = new List<int>();

            public Server Remove(Server server)
            {
                Removed.Add(server.Id);
                return server;
            }
        }
    }
}
