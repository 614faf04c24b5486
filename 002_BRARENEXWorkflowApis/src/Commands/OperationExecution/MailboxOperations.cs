/*
 * Supplies the queued-operation plumbing of mailbox PST export and import. StepOperationType pairs
 * each kind's id with its name. MailboxQueuedOperations adds, lists, cancels and tests
 * QueuedOperation rows keyed by operation type id and mailbox id. A row's numeric status is shown
 * as WIP when queued or in progress, WCA when cancelled and Completed otherwise. The remaining
 * static classes hold name constants, JSON and reference helpers, and thin server and organization
 * reads over the transactions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Commands.Infrastructure;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.QueuedOperation;
using BRARENEX.Workflow.Apis.Models.Resources;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Core.DBIContext;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Commands.OperationExecution
{
    /// <summary>A kind of queued mailbox operation: its operation type id, and its name as the PST routes name it.</summary>
    public struct StepOperationType
    {
        private readonly int _id;
        private readonly string _name;

        public StepOperationType(int id, string name)
        {
            _id = id;
            _name = name;
        }

        /// <summary>
        /// Lets one value stand for both its id and its name, so a StepOperationTypes member can be
        /// passed wherever an int or a string is expected.
        /// </summary>
        public static implicit operator int(StepOperationType type) => type._id;
        public static implicit operator string(StepOperationType type) => type._name;
    }

    public static class StepOperationTypes
    {
        public static readonly StepOperationType MbxPstExportRequest = new StepOperationType(401, "MbxPstExportRequest");
        public static readonly StepOperationType MbxPstImportRequest = new StepOperationType(402, "MbxPstImportRequest");

        /// <summary>
        /// Matches by name through the string conversion; an unknown name, e.g. "X", gives 0. The
        /// cast gives the nested conditional an int type.
        /// </summary>
        internal static int IdOf(string name) => name == MbxPstImportRequest ? MbxPstImportRequest : name == MbxPstExportRequest ? (int)MbxPstExportRequest : 0;
    }

    /// <summary>WIP: queued or in progress; WCA: cancelled.</summary>
    public enum StepOperationStatus
    {
        WIP,
        WCA,
        Completed
    }

    /// <summary>The data a queued operation carries.</summary>
    public class OperationItemDataContainer<T>
    {
        public T Data { get; set; }
    }

    public static class ApplicationType
    {
        public const string Exchange = "Exchange";
    }

    public static class GetObjectType
    {
        public const string ExchangeMailboxPstExport = "ExchangeMailboxPstExport";
        public const string ExchangeMailboxPstImport = "ExchangeMailboxPstImport";
        public const string NetworkShareDetail = "NetworkShareDetail";
    }

    public static class FileTransferStepTypes
    {
        public const string MbxPstExportCleanUp = "MbxPstExportCleanUp";
    }

    public enum RequestorTypes
    {
        EXCHANGE_MAILBOX_EXPORT = 1
    }

    public static class Role
    {
        public const string EXCHANGE_MAILBOX_USER_PHOTO_ROLETYPE = "ExchangeMailboxUserPhoto";
    }

    /// <summary>Which signature a mailbox sends.</summary>
    public enum SendSignature
    {
        /// <summary>
        /// Values start at 1, so default(SendSignature), which is 0, is none of the named members.
        /// </summary>
        None = 1,
        MailboxDefault = 2,
        Default = 3,
        Organization = 4
    }

    public static class ApplicationConversion
    {
        /// <summary>The reference of a request of a resource: "type:resource".</summary>
        public static string ToString(string type, string resourceId) => type + ":" + resourceId;
    }

    public static class Converter
    {
        public static string ToJsonString(object value) => JsonConvert.SerializeObject(value);
    }

    /// <summary>
    /// The queued operations of a mailbox (PST export and import requests), kept as QueuedOperation
    /// rows whose ItemSourceId is the mailbox and whose Data is the request.
    /// </summary>
    public static class MailboxQueuedOperations
    {
        /// <summary>
        /// Both Queued and InProgress count as pending.
        /// </summary>
        private static bool Pending(int statusId) => statusId == (int)QueuedOperationStatus.Queued || statusId == (int)QueuedOperationStatus.InProgress;

        public static StatusDto CreateOperation(this IQueuedOperationTransaction queuedOperations, QueuedOperationDto operation)
        {
            var data = operation.OperationItemDataContainer;
            // Stores only the container's Data property, found by reflection and serialized to
            // JSON, so any container type with a Data property works. A null container, or one
            // without Data, stores "null". The acting user comes from the current claims, not from
            // the operation, and the returned reference is the new row's HashId.
            var added = queuedOperations.AddQueuedOperation(new QueuedOperationDto { ApiUserId = BRARENEX.Common.Helpers.UserClaimHelper.GetUserId(), ItemSourceId = operation.ItemSourceId, OperationTypeId = operation.OperationType, Data = JsonConvert.SerializeObject(data?.GetType().GetProperty("Data")?.GetValue(data)) });
            return new StatusDto { Success = true, Code = "200", Message = "queued", ReferenceNumber = added.HashId };
        }

        public static Task<List<OperationsDto>> GetAllOperationsByTypeAndItemSourceId(this IQueuedOperationTransaction queuedOperations, string operationType, int itemSourceId)
        {
            // An unknown type name maps to id 0, so only rows of type 0 can match.
            var typeId = StepOperationTypes.IdOf(operationType);
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<QueuedOperation>().Where(x => x.OperationTypeId == typeId && x.ItemSourceId == itemSourceId).ToList();
                scope.Complete();
                // The rows are already read, so the task returned is already complete.
                // ObjectDetails is the stored JSON, passed through unparsed.
                return Task.FromResult(rows.Select(x => new OperationsDto
                {
                    QueuedOperationId = x.Id, ReferenceNumber = x.HashId, CreatedOn = x.DateQueuedUtc, ObjectDetails = x.Data,
                    Status = (Pending(x.StatusId) ? StepOperationStatus.WIP : x.StatusId == (int)QueuedOperationStatus.Cancelled ? StepOperationStatus.WCA : StepOperationStatus.Completed).ToString()
                }).ToList());
            }
        }

        /// <summary>Saves the statuses of the operations given as JSON (WCA cancels one).</summary>
        public static StatusDto UpdateOperation(this IQueuedOperationTransaction queuedOperations, string reference, int itemSourceId, string operationsJson)
        {
            // Acts only on entries whose Status is the text "WCA"; entries with any other status
            // are left alone. For example, two such entries and reference "R" give "2 request(s)
            // of R cancelled".
            var cancelled = JsonConvert.DeserializeObject<List<OperationsDto>>(operationsJson).Where(x => x.Status == StepOperationStatus.WCA.ToString()).Select(x => x.QueuedOperationId).ToList();
            foreach (var id in cancelled)
                queuedOperations.CancelQueuedOperation(id);
            return new StatusDto { Success = true, Code = "200", Message = cancelled.Count + " request(s) of " + reference + " cancelled" };
        }

        internal static bool HasPending(int mailboxId, StepOperationType type)
        {
            // The implicit conversion picks the id, e.g. 401 for an export request.
            int typeId = type;
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<QueuedOperation>().Where(x => x.OperationTypeId == typeId && x.ItemSourceId == mailboxId).Select(x => x.StatusId).ToList();
                scope.Complete();
                // True when any matching row is still queued or in progress; no rows at all gives
                // false.
                return rows.Any(Pending);
            }
        }
    }

    /// <summary>The server and organization reads the mailbox jobs make.</summary>
    public static class MailboxServerReads
    {
        /// <summary>
        /// This read and the one below return the same role details.
        /// </summary>
        public static ServerRoleDto GetServerRoleSettings(this IServersTransaction servers, int serverRoleId) => servers.GetServerRoleDetails(serverRoleId);

        /// <summary>The server that holds the server role.</summary>
        public static ServerRoleDto GetServerRoleMasterByServerRoleId(this IServersTransaction servers, int serverRoleId) => servers.GetServerRoleDetails(serverRoleId);

        /// <summary>The file of a server resource report; no report files are kept here.</summary>
        public static string GetFleDtmForServerResReport(this IServersTransaction servers, string resourceReferenceId) => null;

        /// <summary>The network-shared folders of a server role; none are recorded here.</summary>
        public static object GetNetworkShareSharedFolders(this IServersTransaction servers, int serverRoleId, string type) => null;

        /// <summary>
        /// Wraps the synchronous read in an already completed task.
        /// </summary>
        public static Task<Models.Organization.OrganizationDto> GetOrganizationByIdAsync(this IOrganizationTransaction organizations, int organizationId) =>
            Task.FromResult(organizations.GetOrganizationDetails(organizationId));

        /// <summary>
        /// The non-Async name returns that same task.
        /// </summary>
        public static Task<Models.Organization.OrganizationDto> GetOrganizationById(this IOrganizationTransaction organizations, int organizationId) =>
            organizations.GetOrganizationByIdAsync(organizationId);
    }
}
