using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The users given a Skype policy profile: one SkypePolicyProfile2Users row per profile (ObjId)
    /// and user (Object_id), made by CreatedBy.
    /// </summary>
    public partial class SkypePolicyProfileProfile2UsersTransaction : TransactionBase, ISkypePolicyProfiles2UserTransaction
    {
        public SkypePolicyProfileProfile2UsersTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        private static List<ListSkypePolicyProfile2UserDto> Links(Func<SkypePolicyProfile2Users, bool> which)
        {
            var uow = new UnitOfWork();
            var users = uow.Repository<User>().ToList().ToDictionary(x => x.Id, x => x.UserName);
            return uow.Repository<SkypePolicyProfile2Users>().ToList().Where(which).Select(x => new ListSkypePolicyProfile2UserDto
            {
                SkypePolicyProfileUserId = x.ID, SkypePolicyProfileId = x.ObjId, UserId = x.Object_id, Name = users.TryGetValue(x.Object_id, out var name) ? name : null
            }).ToList();
        }

        public bool PolicyProfile2UserExist(int policyProfileId, int userId) =>
            new UnitOfWork().Repository<SkypePolicyProfile2Users>().Any(x => x.ObjId == policyProfileId && x.Object_id == userId);

        /// <summary>Gives the profile to each listed user (SkypePolicyProfileUserId names the user); an unknown profile is refused (404).</summary>
        public StatusDto AddPolicyProfiles2User(SkypePolicyProfile2UsersDto skypePolicyProfileDto, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                if (!new UnitOfWork().Repository<SkypePolicyProfile>().Any(x => x.Id == skypePolicyProfileDto.SkypePolicyProfileId))
                {
                    return SkypeServerCommunication.Check(Fail(new StatusDto(), HttpStatusCode.NotFound, "Policy profile not found"));
                }
                var rows = new UnitOfWork().Repository<SkypePolicyProfile2Users>();
                foreach (var user in (skypePolicyProfileDto.AssignedUsers ?? Enumerable.Empty<ListSkypePolicyProfile2UserDto>()).ToList())
                {
                    rows.Add(new SkypePolicyProfile2Users { ObjId = skypePolicyProfileDto.SkypePolicyProfileId, Object_id = user.SkypePolicyProfileUserId, CreatedBy = apiUserId });
                }
                scope.Complete();
            }
            return Ok(new StatusDto());
        }

        public StatusDto AddSkypePolicyProfile2User(SkypePolicyProfile2UsersDto skypePolicyProfileDto) => AddPolicyProfiles2User(skypePolicyProfileDto, LoggedInUser.UserId);

        public ItemListDto<ListSkypePolicyProfile2UserDto> ListPolicyProfiles2Users(int policyProfileId, int pageNumber, int apiUserId)
        {
            var links = Links(x => x.ObjId == policyProfileId);
            return Ok(new ItemListDto<ListSkypePolicyProfile2UserDto> { Items = links, TotalItems = links.Count });
        }

        /// <summary>The profiles given to users, one item per profile and user, with the profile's name.</summary>
        public ItemListDto<ListSkypePolicyProfile2UserDto> ListAllPolicyProfiles2Users(SkypePolicyProfile2UsersSearchDto searchDetails, int apiUserId)
        {
            var profiles = new UnitOfWork().Repository<SkypePolicyProfile>().ToList().ToDictionary(x => x.Id, x => x.ProfileName);
            var links = Links(x => profiles.ContainsKey(x.ObjId));
            links.ForEach(x => x.Name = profiles[x.SkypePolicyProfileId]);
            return Ok(new ItemListDto<ListSkypePolicyProfile2UserDto> { Items = links, TotalItems = links.Count });
        }

        public SkypePolicyProfile2UsersListDto ListSkypePolicyProfiles2Usre(SkypePolicyProfile2UsersSearchDto searchDetails) =>
            Ok(new SkypePolicyProfile2UsersListDto { Users = ListAllPolicyProfiles2Users(searchDetails, LoggedInUser.UserId).Items });

        public SkypePolicyProfile2UsersDto GetSkypePolicyProfile2Users(int policyProfileId) =>
            Ok(new SkypePolicyProfile2UsersDto { SkypePolicyProfileId = policyProfileId, AssignedUsers = Links(x => x.ObjId == policyProfileId) });

        public StatusDto DeletePolicyProfile2User(int policyProfileId, int userId, int apiUserId) =>
            SkypeServerCommunication.Check(DeleteSkypePolicyProfiles2User(policyProfileId, userId));

        public StatusDto DeleteSkypePolicyProfiles2User(int policyProfileId, int userId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var rows = new UnitOfWork().Repository<SkypePolicyProfile2Users>();
                var row = rows.FirstOrDefault(x => x.ObjId == policyProfileId && x.Object_id == userId);
                if (row == null)
                {
                    return Fail(new StatusDto(), HttpStatusCode.NotFound, "The user does not hold the policy profile");
                }
                rows.Delete(row);
                scope.Complete();
            }
            return Ok(new StatusDto());
        }
    }
}
