using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Provisioning.Dtos.Office365;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions;
using BRARENEX.Workflow.Apis.ViewModels.Apis;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Workflow.Apis.Helpers
{
    using Constants = BRARENEX.Common.Constants.Constants;

    /// <summary>
    /// The licences of an organization's Office 365 subscriptions that its mail domains' public
    /// folders take: a folder takes one seat of its domain's subscription (the organization's
    /// first active one, ExchangeMailDomain.Office365SubscriptionId), which must be active and have
    /// a seat left.
    /// </summary>
    public class OrganizationSubscriptionManager
    {
        private readonly Organization _organization;
        private readonly IQueryable<O365Subscription> _subscriptions;

        public OrganizationSubscriptionManager(Organization organization, IQueryable<O365Subscription> subscriptions)
        {
            _organization = organization;
            _subscriptions = subscriptions;
        }

        private O365Subscription Subscription(int subscriptionId) =>
            _subscriptions.FirstOrDefault(x => x.Id == subscriptionId && x.OrganizationId == _organization.Id && x.IsActive);

        public OperationResult<int> AllocateOffice365PublicFolderForDomain(int subscriptionId)
        {
            var subscription = Subscription(subscriptionId);
            if (subscription == null)
            {
                return OperationResult<int>.Fail("The Office 365 subscription " + subscriptionId + " is not an active subscription of the organization.", number: (int)TransactionErrorTypes.AllocationError);
            }
            var used = new UnitOfWork().Repository<Office365PublicFolder>().Count(x => x.OrganizationId == _organization.Id);
            return used < subscription.Quantity
                ? OperationResult<int>.Ok(subscriptionId)
                : OperationResult<int>.Fail("Every licence of the Office 365 subscription " + subscriptionId + " is taken.", number: (int)TransactionErrorTypes.AllocationError);
        }

        public OperationResult<int> ReleaseOffice365PublicFolderfromDomain(int subscriptionId) =>
            Subscription(subscriptionId) == null
                ? OperationResult<int>.Fail("The Office 365 subscription " + subscriptionId + " is not an active subscription of the organization.", number: (int)TransactionErrorTypes.AllocationError)
                : OperationResult<int>.Ok(subscriptionId);
    }

    /// <summary>A provisioning task: the change that it makes on the organization's Office 365 tenant, and in the panel's rows after it.</summary>
    public class InstallerTask
    {
        public string Name { get; set; }
        public Action Perform { get; set; }
    }

    /// <summary>
    /// Performs the provisioning tasks apart from the caller's database transaction (a first
    /// commit's transaction may leave its scope uncompleted once the task is handed on): on a
    /// thread of its own, as a queued task would run (a pool task waited for may run inline, inside
    /// the caller's scope); a failed task throws its error to the caller.
    /// </summary>
    public static class Installer
    {
        public static void PerformTask(InstallerTask task)
        {
            Exception error = null;
            var thread = new System.Threading.Thread(() =>
            {
                try { task.Perform(); }
                catch (Exception e) { error = e; }
            });
            thread.Start();
            thread.Join();
            if (error != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }
    }

    /// <summary>
    /// The tasks of the Office 365 public folders. Each reads the folder as its row stands when the
    /// task is made; performed, it makes the folder (named by its address) on the tenant of the
    /// organization's Office 365 service what the row says.
    /// </summary>
    public class ExchangePublicFolderOperations
    {
        public static Office365ObjectPDto Item(Office365PublicFolder folder, Organization organization, Dictionary<string, string> properties = null) =>
            Office365Tenant.Item(organization, Office365Kinds.PublicFolder, folder.PublicFolderEmail, properties);

        private static Dictionary<string, string> Settings(Office365PublicFolder folder) => new Dictionary<string, string>
        {
            ["Name"] = folder.PublicFolderName, ["DisplayName"] = folder.DisplayName, ["IsMailEnabled"] = folder.IsMailEnabled.ToString(),
            ["HiddenFromAddressLists"] = folder.AddressBookHidden.ToString(), ["MaxItemSize"] = folder.MaxItemSize.ToString(), ["ForwardingAddress"] = folder.ForwardToAddress
        };

        private static void Check(StatusDto status)
        {
            if (!status.Success)
            {
                throw new InvalidOperationException(status.Message);
            }
        }

        private static InstallerTask Task(string name, int publicFolderId, Action<Office365PublicFolder, Organization> perform)
        {
            var folder = new UnitOfWork().Repository<Office365PublicFolder>().Get(publicFolderId) ?? throw new InvalidOperationException("Public Folder Not Found.");
            var organization = folder.Organization;
            return new InstallerTask { Name = name, Perform = () => perform(folder, organization) };
        }

        private static void Save(Action<Repository<Office365PublicFolder>> change)
        {
            using (var scope = new UnitOfWorkScope())
            {
                change(new UnitOfWork().Repository<Office365PublicFolder>());
                scope.Complete();
            }
        }

        public InstallerTask GetAddO365PublicFolderTask(int organizationId, int exchangeMailDomainId, int publicFolderId) =>
            Task(HCOQueuedOperationSubType.CreateO365PublicFolder, publicFolderId, (folder, organization) =>
                Check(Office365Tenant.Run(null, organization, new StatusDto(), o => o.AddObject(Item(folder, organization, Settings(folder))))));

        public InstallerTask GetUpdateO365PublicFolderTask(int organizationId, int exchangeMailDomainId, int publicFolderId) =>
            Task("UpdateO365PublicFolder", publicFolderId, (folder, organization) =>
                Check(Office365Tenant.Run(null, organization, new StatusDto(), o => o.UpdateObject(Item(folder, organization, Settings(folder))))));

        public InstallerTask GetEnablePublicFolderTask(int organizationId, int exchangeMailDomainId, int publicFolderId) =>
            Task(HCOQueuedOperationSubType.EnableDisablePublicFolder, publicFolderId, (folder, organization) =>
            {
                Check(Office365Tenant.Run(null, organization, new StatusDto(), o => o.UpdateObject(Item(folder, organization, new Dictionary<string, string> { ["IsMailEnabled"] = "True" }))));
                folder.IsMailEnabled = true;
                Save(rows => rows.Update(folder));
            });

        public InstallerTask GetDeleteO365PublicFolderTask(int organizationId, int exchangeMailDomainId, int publicFolderId) =>
            Task(HCOQueuedOperationSubType.DeleteO365PublicFolder, publicFolderId, (folder, organization) =>
            {
                Check(Office365Tenant.Run(null, organization, new StatusDto(), o => o.RemoveObject(Item(folder, organization))));
                Save(rows => rows.Delete(folder));
            });
    }

    /// <summary>
    /// Sends a change of a public folder's lists (accepted and rejected senders, addresses, client
    /// permissions) to the organization's Office 365 tenant: the operation's name says which list,
    /// the JSON of its input names the folder (PublicFolderId or Office365PublicFolderId) and the
    /// values. OK when the tenant made the change, BadGateway when it refused it, NotFound without
    /// the folder.
    /// </summary>
    public class PostServiceHelper
    {
        private readonly string _operation;

        public PostServiceHelper(string operation)
        {
            _operation = operation;
        }

        public HttpStatusCode Execute(string json)
        {
            var input = JObject.Parse(json);
            var folderId = (int?)input["PublicFolderId"] ?? (int?)input["Office365PublicFolderId"] ?? 0;
            var folder = new UnitOfWork().Repository<Office365PublicFolder>().Get(folderId);
            if (folder == null)
            {
                return HttpStatusCode.NotFound;
            }
            var recipients = (input["ExchangeRecipients"] as JArray ?? new JArray()).Select(x => (string)x["EmailAddress"]).ToList();
            var address = new List<string> { (string)input["email"] };
            var permission = new List<string> { input["User"] + ":" + input["AccessRights"] };
            string property;
            List<string> values;
            bool add;
            switch (_operation)
            {
                case Constants.ADD_PUBLIC_FOLDER_ACCEPTED_SENDER: property = "AcceptedSenders"; values = recipients; add = true; break;
                case Constants.REMOVE_PUBLIC_FOLDER_ACCEPTED_SENDER: property = "AcceptedSenders"; values = recipients; add = false; break;
                case Constants.ADD_PUBLIC_FOLDER_REJECTED_SENDER: property = "RejectedSenders"; values = recipients; add = true; break;
                case Constants.REMOVE_PUBLIC_FOLDER_REJECTED_SENDER: property = "RejectedSenders"; values = recipients; add = false; break;
                case Constants.ADD_PUBLIC_FOLDER_EMAIL_ADDRESS: property = "EmailAddresses"; values = address; add = true; break;
                case Constants.DELETE_PUBLIC_FOLDER_EMAIL_ADDRESS: property = "EmailAddresses"; values = address; add = false; break;
                case Constants.UPDATE_PUBLIC_FOLDER_CLIENT_PERMISSION:
                    property = "Permissions"; values = permission; add = !((bool?)input["IsRemove"] ?? false);
                    Office365Tenant.ChangeValues(null, folder.Organization, Office365Kinds.PublicFolder, folder.PublicFolderEmail, property,
                        Office365Tenant.List(null, folder.Organization, Office365Kinds.PublicFolder, folder.PublicFolderEmail).FirstOrDefault().Values(property).Where(x => x.StartsWith(input["User"] + ":")), false);
                    break;
                default: throw new ArgumentException("Unknown public folder operation " + _operation);
            }
            return Office365Tenant.ChangeValues(null, folder.Organization, Office365Kinds.PublicFolder, folder.PublicFolderEmail, property, values, add).Success ? HttpStatusCode.OK : HttpStatusCode.BadGateway;
        }
    }

    /// <summary>
    /// Endpoints.ExchangeServer: what the Exchange Online service of an organization (named by its
    /// CrmId) holds of a public folder, read from its Office 365 tenant.
    /// </summary>
    public class Office365ExchangeServer
    {
        private static Office365ObjectPDto Folder(string publicFolderEmail, int crmId, out Organization organization)
        {
            organization = new UnitOfWork().Repository<Organization>().Get(crmId);
            return organization == null ? null : Office365Tenant.List(null, organization, Office365Kinds.PublicFolder, publicFolderEmail).FirstOrDefault();
        }

        private static ExchangeRecipientListDto Recipients(string publicFolderEmail, int crmId, string property)
        {
            var folder = Folder(publicFolderEmail, crmId, out _);
            return new ExchangeRecipientListDto
            {
                Success = folder != null,
                ExchangeRecipients = folder.Values(property).Select(x => new ExchangeRecipientDto { EmailAddress = x }).ToList()
            };
        }

        public ExchangeRecipientListDto GetPublicFolderAcceptedSenders(string publicFolderEmail, int crmId) => Recipients(publicFolderEmail, crmId, "AcceptedSenders");

        public ExchangeRecipientListDto GetPublicFolderRejectedSenders(string publicFolderEmail, int crmId) => Recipients(publicFolderEmail, crmId, "RejectedSenders");

        public RecipientEmailAddressesDto GetPublicFolderEmailAddresses(string publicFolderName, string domainName, int crmId)
        {
            var folder = new UnitOfWork().Repository<Office365PublicFolder>().FirstOrDefault(x => x.OrganizationId == crmId && x.PublicFolderName == publicFolderName && x.ExchangeMailDomain.DomainName == domainName);
            var item = folder == null ? null : Folder(folder.PublicFolderEmail, crmId, out _);
            return new RecipientEmailAddressesDto { Success = item != null, PrimaryEmailAddress = folder?.PublicFolderEmail, EmailAddresses = item.Values("EmailAddresses") };
        }

        public O365PFUsersListDto GetPublicFolderClientPermission(string publicFolderEmail, int crmId)
        {
            var folder = Folder(publicFolderEmail, crmId, out _);
            return new O365PFUsersListDto
            {
                Success = folder != null,
                Users = folder.Values("Permissions").Select(x => x.Split(':')).Select(x => new UpdatePFClientPermission { User = x[0], AccessRights = x.Length > 1 ? x[1] : null }).ToList()
            };
        }
    }
}
