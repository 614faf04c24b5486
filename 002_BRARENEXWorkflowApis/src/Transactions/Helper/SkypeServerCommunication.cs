using System;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The Skype for Business server that holds a server role (the server of its ServerRoleSetting
    /// row), reached through its agent's endpoint (ISkypeEndpoint).
    /// </summary>
    public static class SkypeServerCommunication
    {
        /// <summary>The answer of an operation on the server of the role; throws when no server holds it.</summary>
        public static T Call<T>(IEndpointsTransaction endpoints, int serverRoleId, Func<ISkypeEndpoint, SkypeServerSettingsPDto, T> operation)
        {
            var ip = ServerIp(serverRoleId) ?? throw new InvalidOperationException(NoServer);
            using (var skype = endpoints.GetSkypeEndpoint(ip))
            {
                return operation(skype, new SkypeServerSettingsPDto { SkypeFqdn = ip });
            }
        }

        /// <summary>A change on the server: its refusal answers 400 with the server's errors, an unreachable server 502.</summary>
        public static StatusDto Run(IEndpointsTransaction endpoints, int serverRoleId, Func<ISkypeEndpoint, SkypeServerSettingsPDto, StatusPDto> operation) =>
            Read(new StatusDto(), () =>
            {
                var status = Call(endpoints, serverRoleId, operation);
                if (!status.IsSucceed)
                {
                    throw new ArgumentException(string.Join("; ", status.Errors));
                }
            });

        /// <summary>The result once fill has run; a refusal answers 400 and any other failure 502, with its message.</summary>
        public static T Read<T>(T result, Action fill) where T : StatusDto
        {
            try
            {
                fill();
                return Ok(result);
            }
            catch (ArgumentException ex)
            {
                return Fail(result, HttpStatusCode.BadRequest, ex.Message);
            }
            catch (Exception ex)
            {
                return Fail(result, HttpStatusCode.BadGateway, ex.Message);
            }
        }
    }
}
