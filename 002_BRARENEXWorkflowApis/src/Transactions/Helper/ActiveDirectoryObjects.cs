using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using BRARENEX.Common.Logging;
using BRARENEX.Common.Models;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.ActiveDirectory;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>A failure whose message is told to the caller.</summary>
    public class KnownException : Exception
    {
        public KnownException() : base("The request could not be completed")
        {
        }

        public KnownException(string message) : base(message)
        {
        }

        public KnownException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>The log of a transaction's steps (NLog, under the transaction's name).</summary>
    public class TransactionLog
    {
        private readonly NLog.Logger _log;

        public TransactionLog(string name)
        {
            _log = NLog.LogManager.GetLogger(name);
        }

        public void Info(string step, string message) => _log.Info("{0}: {1}", step, message);

        public void Debug(string step, string message) => _log.Debug("{0}: {1}", step, message);

        /// <summary>The error is already logged under errorId (LoggingExceptionHandler); the id is logged with the message told.</summary>
        public void Error(string errorId, Exception ex) => _log.Error("{0}: {1}", errorId, ex.Message);
    }

    public static class helperslog
    {
        public static string LogKey(Guid guid) => guid.ToString("N").Substring(0, 8) + ":";
    }

    public class AdObjectLink
    {
        public string LinkId { get; set; }
    }

    /// <summary>A server as the first commit's transactions name it (an endpoint), and the server roles (services) it holds.</summary>
    public class EndpointDto
    {
        public int EndpointId { get; set; }
        public string DnsHostName { get; set; }
    }

    public class EndpointServiceDto
    {
        public int EndpointId { get; set; }
        public int ServerRoleId { get; set; }
        public int ServiceId { get; set; }
    }

    public static class EndpointsExtensions
    {
        /// <summary>The server, reached at its address.</summary>
        public static EndpointDto GetEndpointById(this IEndpointsTransaction endpoints, int endpointId)
        {
            var server = new UnitOfWork().Repository<Server>().FirstOrDefault(x => x.Id == endpointId) ?? throw new KnownException("Server " + endpointId + " does not exist");
            return new EndpointDto { EndpointId = server.Id, DnsHostName = server.Ip };
        }

        /// <summary>The server roles the server holds (each its own service).</summary>
        public static IEnumerable<EndpointServiceDto> GetEndpointServices(this IEndpointsTransaction endpoints, int endpointId) =>
            new UnitOfWork().Repository<ServerRoleSetting>().Where(x => x.ServerId == endpointId).ToList()
                .Select(x => new EndpointServiceDto { EndpointId = x.ServerId, ServerRoleId = x.ServerRoleId, ServiceId = x.ServerRoleId }).ToList();

        /// <summary>The organizations whose server role the server holds.</summary>
        public static List<int> GetOrganizationIdListByEndpointId(this IEndpointsTransaction endpoints, int endpointId)
        {
            var roles = GetEndpointServices(endpoints, endpointId).Select(x => x.ServerRoleId).ToList();
            return new UnitOfWork().Repository<Organization>().Where(x => roles.Contains(x.ServerRoleId)).Select(x => x.Id).ToList();
        }

        /// <summary>The server holding the organization's server role (0 when none does).</summary>
        public static int GetEndpointIdOfOrganization(this IEndpointsTransaction endpoints, Organization organization) =>
            new UnitOfWork().Repository<ServerRoleSetting>().FirstOrDefault(x => x.ServerRoleId == organization.ServerRoleId)?.ServerId ?? 0;
    }

    /// <summary>Runs a read on a repository of its own unit of work.</summary>
    public static class UnitOfWorkService
    {
        public static T Do<TRepository, T>(Func<TRepository, T> read) where TRepository : new() => read(new TRepository());

        public static T Do<T>(Func<UnitOfWork, T> read) => read(new UnitOfWork());

        public static EntityRepository<TEntity> GetRepo<TEntity>(this UnitOfWork unitOfWork) where TEntity : BRARENEX.DAL.Core.Base.BusinessBaseObject, new() =>
            new EntityRepository<TEntity>(unitOfWork);

        /// <summary>The repository in the scope; its Commit saves the scope's work.</summary>
        public static T Resolve<T>(this UnitOfWorkScope scope) where T : IScopedRepository, new()
        {
            var repository = new T();
            repository.Scope = scope;
            return repository;
        }

        /// <summary>The scope's transaction is begun at its first use.</summary>
        public static void BeginTransaction(this UnitOfWorkScope scope)
        {
        }
    }

    public interface IScopedRepository
    {
        UnitOfWorkScope Scope { get; set; }
    }

    public class EntityRepository<TEntity> : IScopedRepository where TEntity : BRARENEX.DAL.Core.Base.BusinessBaseObject, new()
    {
        protected readonly UnitOfWork UnitOfWork;

        public EntityRepository() : this(new UnitOfWork())
        {
        }

        public EntityRepository(UnitOfWork unitOfWork)
        {
            UnitOfWork = unitOfWork;
        }

        public UnitOfWorkScope Scope { get; set; }

        protected IQueryable<TEntity> Rows => UnitOfWork.Repository<TEntity>();

        public TEntity GetById(int id) => UnitOfWork.Repository<TEntity>().Get(id);

        public void Update(TEntity entity) => UnitOfWork.Repository<TEntity>().Update(entity);

        /// <summary>Saves the work of the scope the repository was resolved in.</summary>
        public void Commit() => Scope?.Commit();
    }

    public class OrganizationRepository : EntityRepository<Organization>
    {
    }

    public class ActiveDirectoryObjectRepository : EntityRepository<ActiveDirectoryObject>
    {
        /// <summary>
        /// The organization's objects that are not removed (of ObjectType, by SearchTerm), a page at
        /// a time; relatedOuResourceOrUser, when above 0, keeps those of that server.
        /// </summary>
        public PageResultDto<ActiveDirectoryObject> GetAll(ActiveDirectoryObjectSearchDto search, int relatedOuResourceOrUser)
        {
            var rows = Rows.Where(x => !x.Removed && x.OrganizationId == search.OrganizationId && (search.ObjectType == 0 || x.ObjectType == search.ObjectType)
                    && (relatedOuResourceOrUser == 0 || x.EndpointId == relatedOuResourceOrUser)).ToList()
                .Where(x => string.IsNullOrEmpty(search.SearchTerm) || (x.SystemName + " " + x.DisplayName + " " + x.Title).IndexOf(search.SearchTerm, StringComparison.OrdinalIgnoreCase) >= 0)
                .OrderBy(x => x.Id).ToList();
            var page = search.PageSize > 0 ? rows.Skip(Math.Max(search.PageNumber - 1, 0) * search.PageSize).Take(search.PageSize) : rows;
            return new PageResultDto<ActiveDirectoryObject> { Items = page.ToList(), TotalCount = rows.Count };
        }
    }
}

namespace BRARENEX.Workflow.Apis.Resources.Bands
{
    /// <summary>The names of the property blocks of a profile form.</summary>
    public static class HubConstants
    {
        public const string General = "General";
    }
}
