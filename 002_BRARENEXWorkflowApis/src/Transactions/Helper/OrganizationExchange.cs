using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The Exchange server of an organization: the agent of the server that holds the organization's
    /// server role. The mail-flow rules of an organization (one of each kind) are kept there.
    /// </summary>
    public static class OrganizationExchange
    {
        /// <summary>Runs the operation on the organization's Exchange server and answers the dto marked with its outcome (404 when the organization is unknown, 502 when the server refuses).</summary>
        public static T Run<T>(IEndpointsTransaction endpoints, int organizationId, T dto, Func<IExchangeServerEndpoint, Organization, StatusPDto> operation) where T : StatusDto
        {
            var organization = Find(organizationId);
            if (organization == null)
            {
                return Fail(dto, HttpStatusCode.NotFound, "organization not found");
            }
            var ip = ServerIp(organization.ServerRoleId);
            if (ip == null)
            {
                return Fail(dto, HttpStatusCode.BadRequest, NoServer);
            }
            try
            {
                var status = operation(endpoints.GetExchangeServerEndpoint(ip), organization);
                return status.IsSucceed ? Ok(dto) : Fail(dto, HttpStatusCode.BadGateway, string.Join("; ", status.Errors));
            }
            catch (Exception ex)
            {
                return Fail(dto, HttpStatusCode.BadGateway, ex.Message);
            }
        }

        /// <summary>Reads from the organization's Exchange server; null when the organization, its server or the object is missing.</summary>
        public static T Read<T>(IEndpointsTransaction endpoints, Organization organization, Func<IExchangeServerEndpoint, T> operation) where T : class
        {
            var ip = organization == null ? null : ServerIp(organization.ServerRoleId);
            try
            {
                return ip == null ? null : operation(endpoints.GetExchangeServerEndpoint(ip));
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>The organizations that a search names (all when it names none), by owner.</summary>
        public static List<Organization> Organizations(int organizationId, int ownerId) =>
            new UnitOfWork().Repository<Organization>().Where(x => (organizationId == 0 || x.Id == organizationId) && (ownerId == 0 || x.OwnerId == ownerId)).ToList();
    }
}
