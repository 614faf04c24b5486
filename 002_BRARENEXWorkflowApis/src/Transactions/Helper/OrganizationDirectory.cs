using System;
using System.Linq;
using System.Net;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The Active Directory of an organization: the agent of the server that holds the
    /// organization's server role (its ServerRoleSetting row).
    /// </summary>
    public static class OrganizationDirectory
    {
        public const string NoServer = "No server holds the organization's server role";

        public static Organization Find(int organizationId) =>
            new UnitOfWork().Repository<Organization>().FirstOrDefault(x => x.Id == organizationId);

        /// <summary>The top organization of a sub-OU (itself when top): the agent keeps a sub-OU's objects in it, under the sub-OU's OU path.</summary>
        public static Organization Top(Organization organization) =>
            organization == null || organization.ParentId == 0 ? organization : Top(Find(organization.ParentId));

        /// <summary>The address of the server holding the role, null when none does.</summary>
        public static string ServerIp(int serverRoleId)
        {
            var uow = new UnitOfWork();
            var setting = uow.Repository<ServerRoleSetting>().FirstOrDefault(x => x.ServerRoleId == serverRoleId);
            return setting == null ? null : uow.Repository<Server>().FirstOrDefault(x => x.Id == setting.ServerId)?.Ip;
        }

        /// <summary>The status answered with code (OK) and marked successful.</summary>
        public static T Ok<T>(T status) where T : StatusDto
        {
            status.HttpStatus = HttpStatusCode.OK;
            status.Code = ((int)HttpStatusCode.OK).ToString();
            status.Success = true;
            return status;
        }

        public static T Fail<T>(T status, HttpStatusCode code, string message) where T : StatusDto
        {
            status.HttpStatus = code;
            status.Code = ((int)code).ToString();
            status.Success = false;
            status.Message = message;
            return status;
        }

        /// <summary>Runs the operation on the organization's directory; throws when no server holds its role.</summary>
        public static T Call<T>(IEndpointsTransaction endpoints, Organization organization, Func<IActiveDirectoryEndpoint, T> operation)
        {
            var ip = ServerIp(organization.ServerRoleId) ?? throw new InvalidOperationException(NoServer);
            using (var directory = endpoints.GetActiveDirectoryEndpoint(ip))
            {
                return operation(directory);
            }
        }
    }
}
