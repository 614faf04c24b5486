using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// What the web hosting transactions (databases, DNS, mail domains, websites, files) share: the
    /// endpoints of the managed servers, the server of a configured role (a ServerRoleSetting row),
    /// paging, and results that carry the HTTP status they answer with in Code.
    /// </summary>
    public abstract class HostingTransactionBase : TransactionBase
    {
        protected HostingTransactionBase(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public IEndpointsTransaction Endpoints { get; set; }

        /// <summary>The server a configured role runs on, or null when there is no such role.</summary>
        protected static Server ServerOfRole(int serverRoleId)
        {
            var uow = new UnitOfWork();
            var setting = uow.Repository<ServerRoleSetting>().FirstOrDefault(x => x.Id == serverRoleId);
            return setting == null ? null : uow.Repository<Server>().FirstOrDefault(x => x.Id == setting.ServerId);
        }

        protected static string ServerName(int serverId) => new UnitOfWork().Repository<Server>().Where(x => x.Id == serverId).Select(x => x.Name).FirstOrDefault();

        protected static string UserName(int userId) => new UnitOfWork().Repository<User>().Where(x => x.Id == userId).Select(x => x.UserName).FirstOrDefault();

        protected static IQueryable<T> Page<T>(IQueryable<T> query, PaginationDto paging)
        {
            if (paging == null || paging.PageSize <= 0)
            {
                return query;
            }
            return query.Skip(paging.PageSize * (paging.Page > 0 ? paging.Page - 1 : 0)).Take(paging.PageSize);
        }

        protected static StatusDto Status(HttpStatusCode code, string message, List<string> errors = null) =>
            Status(new StatusDto(), code, message, errors);

        protected static T Status<T>(T dto, HttpStatusCode code, string message, List<string> errors = null) where T : StatusDto
        {
            dto.Code = ((int)code).ToString();
            dto.Success = (int)code < 300;
            dto.IsSuccess = dto.Success;
            dto.HttpStatus = code;
            dto.Message = message;
            dto.Errors = errors;
            return dto;
        }

        /// <summary>Done when the agent succeeded, else 400 with the agent's errors (or 502 when it gave none).</summary>
        protected static T FromAgent<T>(T dto, StatusPDto agent, string message) where T : StatusDto =>
            agent != null && agent.IsSucceed ? Status(dto, HttpStatusCode.OK, message)
                : Status(dto, agent == null ? HttpStatusCode.BadGateway : HttpStatusCode.BadRequest, "the server refused: " + message, agent?.Errors);
    }
}
