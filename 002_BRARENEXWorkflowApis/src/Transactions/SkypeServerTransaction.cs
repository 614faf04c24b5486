/*
 * Reads a Skype server's registrar pools, application services, time zones and pool site, and
 * records which pools, services and policies each user is given on a server role. Before a server
 * has a role, OnServer reaches it directly by address and credentials. Once it holds a role,
 * SkypeServerCommunication finds the role's server through Endpoints. Assignments are stored per
 * user and server role, and each new assignment replaces the user's earlier set within one
 * UnitOfWorkScope. Pool and service ids from the client are checked against the server's live
 * list, and the stored row keeps the server's Identity as its Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Base;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// A Skype for Business server: its registrar pools, application services, time zones and pool
    /// site read from the server (through SkypeServerCommunication), and what of them, and which
    /// policies, are given to each user (SkypeServerPool, SkypeApplicationService and SkypeUserPolicy
    /// rows).
    /// </summary>
    public class SkypeServerTransaction : TransactionBase, ISkypeServerTransaction
    {
        /// <summary>
        /// Every call that reaches a server uses this, OnServer included; the constructor does not
        /// set it.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        public SkypeServerTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>The server at the settings' address, reached before it holds a server role.</summary>
        private T OnServer<T>(SkypeSettingsDto settings, Func<Provisioning.Endpoints.Interfaces.ISkypeEndpoint, SkypeServerSettingsPDto, T> operation)
        {
            // The endpoint is disposed when the operation returns, so operation must finish all
            // use of skype inside the call.
            using (var skype = Endpoints.GetSkypeEndpoint(settings.ServerIp))
            {
                // The FQDN falls back to the address when no host name is given.
                return operation(skype, new SkypeServerSettingsPDto { SkypeFqdn = settings.HostName ?? settings.ServerIp, User = settings.AdminUserName, Password = settings.AdminUserPassword });
            }
        }

        private static SkypeRegistrarPoolListDto Pools(SkypeRegistrarPoolListPDto pools)
        {
            var list = new SkypeRegistrarPoolListDto();
            // A null pool list from the server gives an empty result, not an error.
            list.AddRange((pools.Pools ?? new List<SkypeRegistrarPoolPDto>()).Select(p => new SkypeRegistrarPoolDto { RegistrarServerId = p.RegistrarServerId, Identity = p.Identity }));
            return list;
        }

        private static SkypeApplicationServicesListDto Services(SkypeApplicationServiceListPDto services)
        {
            var list = new SkypeApplicationServicesListDto();
            // A null service list likewise gives an empty result.
            list.AddRange((services.Services ?? new List<SkypeApplicationServicePDto>()).Select(p => new SkypeApplicationServiceDto { ApplicationServerServerId = p.ApplicationServerServerId, Identity = p.Identity }));
            return list;
        }

        public StatusDto CheckSkypeConnectivity(SkypeSettingsDto skypeSettingsDto) =>
            SkypeServerCommunication.Read(new StatusDto(), () =>
            {
                // A refused connection becomes an ArgumentException whose message is the server's
                // errors joined by "; ", so the failure leaves the Read callback as an exception.
                var status = OnServer(skypeSettingsDto, (skype, settings) => skype.CheckConnectivity(settings));
                if (!status.IsSucceed)
                {
                    throw new ArgumentException(string.Join("; ", status.Errors));
                }
            });

        /// <summary>
        /// Reaches the server by address, so it works before a role exists; GetServerRegistrarPools
        /// asks the role's server instead.
        /// </summary>
        public SkypeRegistrarPoolListDto GetRegistrarPools(SkypeSettingsDto skypeSettingsDto) => Pools(OnServer(skypeSettingsDto, (skype, settings) => skype.GetRegistrarPools(settings)));

        public SkypeRegistrarPoolListDto GetServerRegistrarPools(int serverRoleId) =>
            Pools(SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetRegistrarPools(settings)));

        public SkypeApplicationServicesListDto GetApplicationServices(SkypeSettingsDto skypeSettingsDto) => Services(OnServer(skypeSettingsDto, (skype, settings) => skype.GetApplicationServices(settings)));

        public SkypeApplicationServicesListDto GetServerApplicationServices(int serverRoleId) =>
            Services(SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetApplicationServices(settings)));

        public SkypeTimeZoneListDto GetTimeZones(int serverRoleId)
        {
            var output = new SkypeTimeZoneListDto();
            // Only TimeZones is copied from the server's reply.
            return SkypeServerCommunication.Read(output, () => output.TimeZones = SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetTimeZones(settings)).TimeZones);
        }

        /// <summary>The site of the server role's first registrar pool.</summary>
        public SkypeRegistrarPoolSiteDto GetRegistrarPoolSite(int serverRoleId)
        {
            var output = new SkypeRegistrarPoolSiteDto();
            return SkypeServerCommunication.Read(output, () =>
            {
                // Makes two server calls: first the pool list, then the site of its first pool. A
                // server without pools throws before the second call.
                var pool = GetServerRegistrarPools(serverRoleId).FirstOrDefault() ?? throw new ArgumentException("The server has no registrar pool");
                var site = SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetRegistrarPoolSite(settings, pool.Identity));
                output.SiteId = site.SiteId;
                output.SiteIdentity = site.SiteIdentity;
                output.SiteDisplayName = site.SiteDisplayName;
            });
        }

        #region Given to users

        private static ItemListDto<UserServerPoolDto> Page(IEnumerable<UserServerPoolDto> items, ListInputDto paging)
        {
            var all = items.ToList();
            // Paging applies only when IsPaged is set, and a PageNumber below 1 counts as 1. For
            // example, page 3 of size 10 skips 20 items and takes 10. TotalItems is always the
            // full count.
            var page = paging == null || !paging.IsPaged ? all : all.Skip((Math.Max(1, paging.PageNumber) - 1) * paging.PageSize).Take(paging.PageSize).ToList();
            return new ItemListDto<UserServerPoolDto> { Items = page, TotalItems = all.Count };
        }

        /// <summary>
        /// Each item carries the row's own Id as ServerPoolId and the stored pool Identity as Name.
        /// </summary>
        public ItemListDto<UserServerPoolDto> ListUserRegistrarPool(int userId, int serverRoleId, ListInputDto searchDto) =>
            Page(new UnitOfWork().Repository<SkypeServerPool>().Where(x => x.UserId == userId && x.ServerRoleId == serverRoleId).ToList()
                .Select(x => new UserServerPoolDto { ServerPoolId = x.Id, Name = x.Name }), searchDto);

        public SkypeRegistrarPoolListDto GetUserAssignedServerPools(UserServerPoolSearchDto poolSearch)
        {
            var list = new SkypeRegistrarPoolListDto();
            // RegistrarServerId here holds the panel row's Id, not the server's RegistrarServerId,
            // and Identity holds the stored name. The search DTO's paging is applied.
            list.AddRange(ListUserRegistrarPool(poolSearch.UserId, poolSearch.ServerRoleId, poolSearch).Items.Select(p => new SkypeRegistrarPoolDto { RegistrarServerId = p.ServerPoolId, Identity = p.Name }));
            return list;
        }

        /// <summary>Gives the user the server's pools named by their RegistrarServerId (ServerPoolId); an unknown one is refused (400).</summary>
        public StatusDto AssignServerPools2User(int userId, AssignSkypeServerPoolListDto assignServerPoolDto)
        {
            // Overwrites the DTO's UserId with the userId argument, so the body cannot name
            // another user.
            assignServerPoolDto.UserId = userId;
            return AssignServerPools2User(assignServerPoolDto);
        }

        public StatusDto AssignServerPools2User(AssignSkypeServerPoolListDto assignServerPoolDto) =>
            SkypeServerCommunication.Read(new StatusDto(), () =>
            {
                var pools = GetServerRegistrarPools(assignServerPoolDto.ServerRoleId);
                // Each requested ServerPoolId must match a pool's RegistrarServerId on the server.
                // The first unknown id throws before Replace runs, so the stored set stays as it
                // was. A null list gives no names, which clears the user's pools. A repeated id
                // gives repeated rows.
                var names = (assignServerPoolDto.ServerPools ?? Enumerable.Empty<AssignSkypeServerPoolDto>())
                    .Select(p => pools.FirstOrDefault(x => x.RegistrarServerId == p.ServerPoolId)?.Identity ?? throw new ArgumentException("Registrar pool " + p.ServerPoolId + " not found")).ToList();
                // Both the filter and the fill use the DTO's UserId and ServerRoleId, so other
                // users and roles are untouched.
                Replace<SkypeServerPool>(x => x.UserId == assignServerPoolDto.UserId && x.ServerRoleId == assignServerPoolDto.ServerRoleId, names, (x, name) => { x.UserId = assignServerPoolDto.UserId; x.ServerRoleId = assignServerPoolDto.ServerRoleId; x.Name = name; });
            });

        public ItemListDto<UserServerPoolDto> ListUserApplicationServices(int userId, int serverRoleId, ListInputDto searchDto) =>
            Page(new UnitOfWork().Repository<SkypeApplicationService>().Where(x => x.UserId == userId && x.ServerRoleId == serverRoleId).ToList()
                .Select(x => new UserServerPoolDto { ServerPoolId = x.Id, Name = x.Name }), searchDto);

        public SkypeApplicationServicesListDto GetUserAssignedApplicationServices(UserServerApplicationServiceSearchDto searchDto)
        {
            var list = new SkypeApplicationServicesListDto();
            // As with pools, ApplicationServerServerId here holds the panel row's Id and Identity
            // the stored name.
            list.AddRange(ListUserApplicationServices(searchDto.UserId, searchDto.ServerRoleId, searchDto).Items.Select(p => new SkypeApplicationServiceDto { ApplicationServerServerId = p.ServerPoolId, Identity = p.Name }));
            return list;
        }

        public StatusDto AssignApplicationServices2User(int userId, AssignSkypeApplicationServiceListDto assignApplicationServiceListDto)
        {
            assignApplicationServiceListDto.UserId = userId;
            return AssignSkypeApplicationServices2User(assignApplicationServiceListDto);
        }

        /// <summary>Gives the user the server's application services named by their ApplicationServerServerId (Id); an unknown one is refused (400).</summary>
        public StatusDto AssignSkypeApplicationServices2User(AssignSkypeApplicationServiceListDto assignApplicationServiceListDto) =>
            SkypeServerCommunication.Read(new StatusDto(), () =>
            {
                var services = GetServerApplicationServices(assignApplicationServiceListDto.ServerRoleId);
                // Works like the pool assignment: ids are matched to ApplicationServerServerId,
                // the first unknown one throws before any row changes, and a null list clears the
                // user's services.
                var names = (assignApplicationServiceListDto.ApplicationServices ?? Enumerable.Empty<AssignSkypeApplicationServiceDto>())
                    .Select(p => services.FirstOrDefault(x => x.ApplicationServerServerId == p.Id)?.Identity ?? throw new ArgumentException("Application service " + p.Id + " not found")).ToList();
                Replace<SkypeApplicationService>(x => x.UserId == assignApplicationServiceListDto.UserId && x.ServerRoleId == assignApplicationServiceListDto.ServerRoleId, names, (x, name) => { x.UserId = assignApplicationServiceListDto.UserId; x.ServerRoleId = assignApplicationServiceListDto.ServerRoleId; x.Name = name; });
            });

        /// <summary>The user's rows of the server role (mine) are replaced by one row per name.</summary>
        private static void Replace<T>(Func<T, bool> mine, List<string> names, Action<T, string> fill) where T : BRARENEX.DAL.Core.Base.BusinessBaseObject, new()
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<T>();
                // mine is a delegate, so every row of T is read and filtered in memory before the
                // matching ones are deleted.
                foreach (var row in rows.ToList().Where(mine))
                {
                    rows.Delete(row);
                }
                // The new rows are added after the deletes within the same scope; nothing is
                // committed unless Complete is reached.
                foreach (var name in names)
                {
                    var row = new T();
                    fill(row, name);
                    rows.Add(row);
                }
                scope.Complete();
            }
        }

        #endregion

        #region Policies given to users

        /// <summary>
        /// AssignSkypeUserPolicies2User indexes this by (int)SkypeUserPolicyType, so its order must
        /// follow the enum's values from 0. The order matches GetSkypeUserPolicies, from ACPId for
        /// AddressCorrectionPolicy to VPId for VoicePolicy. An enum value beyond the array's eleven
        /// entries throws IndexOutOfRangeException.
        /// </summary>
        private static readonly Func<SkypeUserPoliciesListDto, int?>[] PolicyIds =
        {
            p => p.ACPId, p => p.APId, p => p.CPId, p => p.CFPId, p => p.DPPId, p => p.EPId, p => p.LPId, p => p.MPId, p => p.PCSPId, p => p.PPId, p => p.VPId
        };

        /// <summary>The user's policy of each type (SkypeUserPolicyType), by the policy's id.</summary>
        public ItemListDto<SkypeUserPolicyItemDto> GetUserPolicies(int serverRoleId, int userId)
        {
            // Type holds the enum member's name as text, which GetSkypeUserPolicies matches
            // through ToString.
            var items = new UnitOfWork().Repository<SkypeUserPolicy>().Where(x => x.UserId == userId && x.ServerRoleId == serverRoleId).ToList()
                .Select(x => new SkypeUserPolicyItemDto { Id = x.PolicyId, Type = x.Type }).ToList();
            return new ItemListDto<SkypeUserPolicyItemDto> { Items = items, TotalItems = items.Count };
        }

        public SkypeUserPoliciesListDto GetSkypeUserPolicies(UsersSkypeUserPolicySearch skypeUserPolicy, bool isHost = false)
        {
            var items = GetUserPolicies(skypeUserPolicy.ServerRoleId, skypeUserPolicy.UserId).Items;
            // Gives the first stored policy id of the type, or null when the user has no policy of
            // that type.
            int? Of(SkypeUserPolicyType type) => items.FirstOrDefault(x => x.Type == type.ToString())?.Id;
            return new SkypeUserPoliciesListDto
            {
                ACPId = Of(SkypeUserPolicyType.AddressCorrectionPolicy), APId = Of(SkypeUserPolicyType.ArchivingPolicy), CPId = Of(SkypeUserPolicyType.CallingPolicy),
                CFPId = Of(SkypeUserPolicyType.ConferencingPolicy), DPPId = Of(SkypeUserPolicyType.DialPlanPolicy), EPId = Of(SkypeUserPolicyType.ExperiencePolicy),
                LPId = Of(SkypeUserPolicyType.LocationPolicy), MPId = Of(SkypeUserPolicyType.MobilityPolicy), PCSPId = Of(SkypeUserPolicyType.PersistentChatPolicy),
                PPId = Of(SkypeUserPolicyType.PinPolicy), VPId = Of(SkypeUserPolicyType.VoicePolicy)
            };
        }

        public StatusDto AssignUserSkypePolicies(int userId, AssignSkypeUserPolicyListDto assignSkypeUserPolicy)
        {
            assignSkypeUserPolicy.UserId = userId;
            return AssignSkypeUserPolicies2User(assignSkypeUserPolicy);
        }

        /// <summary>The user's policies of the server role become those given (a type left null has none).</summary>
        public StatusDto AssignSkypeUserPolicies2User(AssignSkypeUserPolicyListDto assignSkypeUserPolicy)
        {
            // A null Policies counts as every type left null, so all of the user's policies on the
            // role are removed.
            var given = assignSkypeUserPolicy.Policies ?? new SkypeUserPoliciesListDto();
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<SkypeUserPolicy>();
                foreach (var row in rows.Where(x => x.UserId == assignSkypeUserPolicy.UserId && x.ServerRoleId == assignSkypeUserPolicy.ServerRoleId).ToList())
                {
                    rows.Delete(row);
                }
                // Every type with a non-null id in given gets one row. The old rows were deleted
                // earlier within the same scope, so the set is replaced, not merged.
                foreach (SkypeUserPolicyType type in System.Enum.GetValues(typeof(SkypeUserPolicyType)))
                {
                    var id = PolicyIds[(int)type](given);
                    if (id != null)
                    {
                        rows.Add(new SkypeUserPolicy { UserId = assignSkypeUserPolicy.UserId, ServerRoleId = assignSkypeUserPolicy.ServerRoleId, Type = type.ToString(), PolicyId = id.Value });
                    }
                }
                scope.Complete();
            }
            return Ok(new StatusDto());
        }

        #endregion

        /// <summary>The first Skype (Lync) server role that a server holds; a remote copy's servers are this panel's own.</summary>
        public int GenerateServerId(bool isRemote) =>
            new UnitOfWork().Repository<ServerRole>().Where(x => x.Name == Common.Constants.ServerRoleNames.Lync).Select(x => x.Id).ToList().FirstOrDefault(id => ServerIp(id) != null);
    }
}
