using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Constants;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Models.SkypeServerSettings;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Constants
{
    public enum ServerRoleEnum
    {
        Skype
    }
}

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>The settings of the policy transactions that keep a copy of the server's policies.</summary>
    public partial class TransactionBase
    {
        /// <summary>Whether this panel is a remote copy of another; it is not: its data and its servers are its own.</summary>
        protected bool IsRemote() => false;

        protected void UsingUnitOfWork(Action<UnitOfWork> work)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                work(unitOfWork);
            }
        }

        /// <summary>The database of the panel that a remote copy reports to: this panel's own.</summary>
        protected void UsingRemoteUnitOfWork(Action<UnitOfWork> work) => UsingUnitOfWork(work);

        protected SettingsTransaction SettingsTransactionObj => new SettingsTransaction();

        protected ServerSettingsDto GetCommonDto(ServerRoleEnum role, int serverRoleId) => SettingsTransactionObj.GetServerSettings(role, serverRoleId);

        protected SkypeSettingsTransaction SkypeSettingsTransaction => new SkypeSettingsTransaction();

        protected UnitOfWork _unitOfWork => new UnitOfWork();
    }

    /// <summary>The server that holds a server role, by the role's id.</summary>
    public class SettingsTransaction
    {
        public ServerSettingsDto GetServerSettings(ServerRoleEnum role, int serverRoleId) =>
            new ServerSettingsDto { ServerRoleId = serverRoleId, ServerSettings = OrganizationDirectory.ServerIp(serverRoleId) };
    }

    /// <summary>The server settings that the PIN and persistent chat transactions send: the server's address.</summary>
    public static class PolicyTransaction
    {
        public static SkypeServerSettingsPDto SkypeServerSettingsPDto(SkypeServerRole serverDetails) => SkypePinPolicyTransaction.SkypeServerSettingsPDto(serverDetails);
    }

    /// <summary>The panel's Skype server: the server of the first Skype (Lync) server role.</summary>
    public static class SkypePolicyTransaction
    {
        public static SkypeServerSettingsPDto GetSkypeServerSettingsPDto()
        {
            var role = new UnitOfWork().Repository<ServerRole>().FirstOrDefault(x => x.Name == Common.Constants.ServerRoleNames.Lync);
            return new SkypeServerSettingsPDto { SkypeFqdn = role == null ? null : OrganizationDirectory.ServerIp(role.Id) };
        }
    }

    /// <summary>A user's assignment of a policy profile as recorded (ids on the server, the record's id).</summary>
    public class SyncedSkypePolicyProfile2User
    {
        public SkypePolicyProfile2UserIds SkypePolicyProfiles { get; set; }
        public SkypePolicyProfile2UserIds SkypeUsers { get; set; }
        public int RequestReferenceId { get; set; }
    }

    public class SkypePolicyProfile2UserIds
    {
        public int MsId { get; set; }
        public int ObjectId { get; set; }
    }

    /// <summary>
    /// The policy profiles given to users, one SkypePolicyProfile2Users row per profile (ObjId) and
    /// user (Object_id); the server knows them by the same ids.
    /// </summary>
    public class SkypeSettingsTransaction
    {
        private static SkypePolicyProfile2Users Row(int policyProfileId, int userId) =>
            new UnitOfWork().Repository<SkypePolicyProfile2Users>().FirstOrDefault(x => x.ObjId == policyProfileId && x.Object_id == userId);

        public SyncedSkypePolicyProfile2User GetLastSyncedSkypePolicyProfile2Users(int policyProfileId, int userId) =>
            new SyncedSkypePolicyProfile2User
            {
                SkypePolicyProfiles = new SkypePolicyProfile2UserIds { MsId = policyProfileId },
                SkypeUsers = new SkypePolicyProfile2UserIds { ObjectId = userId },
                RequestReferenceId = Row(policyProfileId, userId)?.ID ?? 0
            };

        public SyncedSkypePolicyProfile2User GetLastSyncedSkypePolicyProfile(int policyProfileId, int userId) => GetLastSyncedSkypePolicyProfile2Users(policyProfileId, userId);

        public void AddListSkypePolicyProfile2User(SkypePolicyProfiles2UserDto dto) =>
            SaveListSkypePolicyProfile2Users(new List<PolicyProfile2UserPDto> { new PolicyProfile2UserPDto { PolicyProfileId = dto.PolicyProfileId, UserId = dto.UserId } });

        /// <summary>Records each assignment the server lists that is not recorded yet.</summary>
        public void SaveListSkypePolicyProfile2Users(List<PolicyProfile2UserPDto> items)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                foreach (var item in items.Where(x => Row(x.PolicyProfileId, x.UserId) == null))
                {
                    unitOfWork.Repository<SkypePolicyProfile2Users>().Insert(new SkypePolicyProfile2Users { ObjId = item.PolicyProfileId, Object_id = item.UserId, CreatedBy = ApisContext.UserId });
                }
                unitOfWork.SaveChanges();
            }
        }

        public List<ListSkypePolicyProfile2UserDto> ListSkypePolicyProfiles2Usre(SkypePolicyProfile2UsersSearchDto searchDetails) =>
            new UnitOfWork().Repository<SkypePolicyProfile2Users>().Where(x => (searchDetails.PolicyProfileId == 0 || x.ObjId == searchDetails.PolicyProfileId) && (searchDetails.UserId == 0 || x.Object_id == searchDetails.UserId)).ToList()
                .Select(x => new ListSkypePolicyProfile2UserDto { SkypePolicyProfileUserId = x.ID, SkypePolicyProfileId = x.ObjId, UserId = x.Object_id }).ToList();

        public SkypePolicyProfile2UsersDto GetDetailSkypePolicyProfile2Users(int policyProfileId)
        {
            var users = ListSkypePolicyProfiles2Usre(new SkypePolicyProfile2UsersSearchDto { PolicyProfileId = policyProfileId });
            return users.Count == 0 ? null : new SkypePolicyProfile2UsersDto { Id = users[0].SkypePolicyProfileUserId, SkypePolicyProfileId = policyProfileId, AssignedUsers = users };
        }

        public void DeleteAllSkypePolicyProfile2UsersHistory(int requestReferenceId)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                unitOfWork.Repository<SkypePolicyProfile2Users>().Delete(requestReferenceId, ApisContext.UserId);
                unitOfWork.SaveChanges();
            }
        }
    }
}
