using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The Skype for Business server that holds a server role (the server of its ServerRoleSetting
    /// row), reached through its agent's endpoint (ISkypeEndpoint).
    /// </summary>
    public class SkypeServerCommunication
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

        /// <summary>The status when it succeeded; else the refusal is thrown as the request's answer.</summary>
        public static T Check<T>(T status) where T : StatusDto
        {
            if (!status.Success)
            {
                throw new HttpResponseException(new HttpResponseMessage(status.HttpStatus) { Content = new ObjectContent<StatusDto>(status, new UTF8JsonMediaTypeFormatter()) });
            }
            return status;
        }

        /// <summary>The names of a list read from the server, numbered from 1 (Type) with the name as ActionType.</summary>
        public static ItemListDto<SkypeServerItemDto> Items<T>(T list, Func<T, IEnumerable<string>> names) where T : StatusDto
        {
            var items = (names(Check(list)) ?? Enumerable.Empty<string>()).Select((name, i) => new SkypeServerItemDto { Type = (i + 1).ToString(), ActionType = name }).ToList();
            return new ItemListDto<SkypeServerItemDto> { Items = items, TotalItems = items.Count };
        }

        /// <summary>The details of the server role's server (GetEndpointRole reads them from its rows).</summary>
        public SkypeServerRole GetServerDetails(SkypeServerRole role) => role;

        /// <summary>
        /// The answer of a step on the server: a GeneralException (the shell's refusal) or a status
        /// that carries the server's errors answers 400, any other failure 502.
        /// </summary>
        public static T Shell<T>(Func<T> step) where T : StatusDto, new()
        {
            var result = new T();
            var status = Read(new T(), () =>
            {
                try { result = step(); }
                catch (Exceptions.GeneralException ex) { throw new ArgumentException(ex.Message); }
            });
            if (!status.Success)
            {
                return status;
            }
            return result.Success || result.Errors == null ? Ok(result) : Fail(result, HttpStatusCode.BadRequest, string.Join("; ", result.Errors));
        }

        /// <summary>A status whose Error is set is a refusal (400); one without is a success.</summary>
        public static T Outcome<T>(T status) where T : StatusDto => status.Error == null ? Ok(status) : Fail(status, HttpStatusCode.BadRequest, status.Error);
    }
}
