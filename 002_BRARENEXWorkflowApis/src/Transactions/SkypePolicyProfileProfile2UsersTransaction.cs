/*
 * Links Skype policy profiles to users, both on the Skype server and in the panel's
 * SkypePolicyProfile2Users table. The core add and delete methods branch on IsRemote. When it is
 * false, they call the server with ids from the last synced record and change local history only
 * on success. When it is true, they start the server call and the local write as parallel tasks,
 * then join them. Local rows keep the profile id in ObjId and the user id in Object_id, and the
 * API-facing methods check that the profile or link exists before routing work through
 * SkypeServerCommunication.
 */
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Logging;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.DAL.Core;
using BRARENEX.Workflow.Apis.Entities;
using BRARENEX.Workflow.Apis.Models;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;
using BRARENEX.Workflow.Apis.Constants;
using NLog.Config;
using System.Collections.Generic;
using System.Net;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Endpoints;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class SkypePolicyProfileProfile2UsersTransaction : TransactionBase, ISkypePolicyProfiles2UserTransaction
    {
        /// <summary>
        /// Passes the logger and transaction name to TransactionBase.
        /// </summary>
        public SkypePolicyProfileProfile2UsersTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Assigns one profile to one user. Outside remote mode it returns the server's mapped
        /// status. In remote mode it returns the success status created here, whatever the server
        /// answered.
        /// </summary>
        public StatusDto AddSkypePolicyProfile2User(SkypePolicyProfile2UsersDto skypePolicyProfiles2UserDto)
        {
            var status = new StatusDto()
            {
                IsSucceed = true
            };

            if (!IsRemote())
            {
                // The server is not addressed by local ids. The last synced record supplies the
                // profile's MsId and the user's ObjectId for the call.
                var lastSynced = SkypeSettingsTransaction.GetLastSyncedSkypePolicyProfile2Users(skypePolicyProfiles2UserDto.PolicyProfileId, skypePolicyProfiles2UserDto.UserId);
                var result = EndpointsProvider.AddPolicyProfile2User(SkypePolicyTransaction.GetSkypeServerSettingsPDto(), new PolicyProfile2UserPDto()
                {
                    PolicyProfileId = lastSynced.SkypePolicyProfiles.MsId,
                    UserId = lastSynced.SkypeUsers.ObjectId
                });
                if (result.IsSucceed)
                {
                    // Only the first item of a successful result is recorded locally.
                    SkypeSettingsTransaction.AddListSkypePolicyProfile2User(result
                        .GetFirstItem()
                        .MapTo<SkypePolicyProfiles2UserDto>());
                }
                
                return result.MapTo<StatusDto>();
            }

            // Task.Run starts the asynchronous server call on the thread pool, with empty server
            // settings and the caller's ids, so it runs alongside the local save.
            var endpointTask = Task.Run(async () => await EndpointsProvider.AddPolicyProfile2UserAsync(
                new SkypeServerSettingsPDto(),
                new PolicyProfile2UserPDto()
                {
                    PolicyProfileId = skypePolicyProfiles2UserDto.PolicyProfileId,
                    UserId = skypePolicyProfiles2UserDto.UserId
                }));

            // The local save is started before the server result is known, so it runs whether or
            // not the server call succeeds.
            var saveTask = new Task(() => SaveAddSkypePolicyProfile2User(skypePolicyProfiles2UserDto));

            saveTask.Start();

            // Reading Result blocks until the server call finishes, and Wait then blocks until the
            // local save finishes, so both are done before the follow-up update.
            var remoteResult = endpointTask.Result;
            saveTask.Wait();

            if (remoteResult.IsSucceed)
            {
                // Takes the first pair the server returned; its ids replace the caller's ids
                // below.
                var syncedItem = remoteResult.SkypePolicyProfiles2Users.First();
                var existing = this.SkypeSettingsTransaction.GetDetailSkypePolicyProfile2Users(skypePolicyProfiles2UserDto.PolicyProfileId);

                // Only when a local detail exists for the profile is that row rewritten with the
                // server's ids and marked IsInLiveMode.
                if (existing != null)
                {
                    skypePolicyProfiles2UserDto.IsInLiveMode = true;
                    skypePolicyProfiles2UserDto.Id = existing.Id;
                    skypePolicyProfiles2UserDto.UserId = syncedItem.UserId;
                    skypePolicyProfiles2UserDto.PolicyProfileId = syncedItem.PolicyProfileId;
                    UpdateSkypePolicyProfile2User(skypePolicyProfiles2UserDto);
                }
            }

            return status;
        }

        /// <summary>
        /// Outside remote mode, refreshes local links from the server first; a failed or empty
        /// result leaves them unchanged. It then returns the locally stored links that match the
        /// search, with common settings for role id 0.
        /// </summary>
        public SkypePolicyProfile2UsersListDto ListSkypePolicyProfiles2Usre(SkypePolicyProfile2UsersSearchDto searchDetails)
        {
            if (!IsRemote())
            {
                var lastSynced = SkypeSettingsTransaction.GetLastSyncedSkypePolicyProfile(searchDetails.PolicyProfileId,searchDetails.UserId);
                var result = EndpointsProvider.ListPolicProfile2Users(SkypePolicyTransaction.GetSkypeServerSettingsPDto());
                if (result.IsSucceed && result.SkypePolicyProfiles2Users.Count > 0)
                {
                    SkypeSettingsTransaction.SaveListSkypePolicyProfile2Users(result.SkypePolicyProfiles2Users);
                }
            }

            var items =SkypeSettingsTransaction.ListSkypePolicyProfiles2Usre(searchDetails);


            var listDto = new SkypePolicyProfile2UsersListDto
            {
                SkypePolicyProfile2UsersItems = items,
                Settings = GetCommonDto(ServerRoleEnum.Skype, 0)
            };

            return listDto;
        }

        /// <summary>
        /// Reads the local detail record for a profile, without a server call.
        /// </summary>
        public SkypePolicyProfile2UsersDto GetSkypePolicyProfile2Users(int policyProfileId)
        {
            return SkypeSettingsTransaction.GetDetailSkypePolicyProfile2Users(policyProfileId);
        }

        /// <summary>
        /// Removes a profile from a user. The status created here is what remote mode returns;
        /// outside remote mode the server's mapped status is returned.
        /// </summary>
        public StatusDto DeleteSkypePolicyProfiles2User(int policyProfileId, int userId)
        {
            var status = new StatusDto()
            {
                IsSucceed = true
            };

            if (!IsRemote())
            {
                var lastSynced = SkypeSettingsTransaction.GetLastSyncedSkypePolicyProfile2Users(policyProfileId, userId);
                // The server is addressed with the synced ids. On success, every history row
                // sharing the synced record's RequestReferenceId is deleted.
                var result = EndpointsProvider.DeletePolicyProfile2User(SkypePolicyTransaction.GetSkypeServerSettingsPDto(), lastSynced.SkypePolicyProfiles.MsId, lastSynced.SkypeUsers.ObjectId);
                if (result.IsSucceed)
                {
                    SkypeSettingsTransaction.DeleteAllSkypePolicyProfile2UsersHistory(lastSynced.RequestReferenceId);
                }
                return result.MapTo<StatusDto>();
            }

            // Remote mode starts the server delete and the local delete together.
            var endpointTask = Task.Run(async () => await EndpointsProvider.DeletePolicyProfile2UserAsync(
                new SkypeServerSettingsPDto(),
                policyProfileId,userId));

            var deleteTask =
                new Task(() => DeleteSkypePolicyProfiles2UserConfirmed(policyProfileId,userId));

            deleteTask.Start();

            var remoteResult = endpointTask.Result;

            // The local delete is already running. The wait only decides whether this call blocks
            // until it ends: it blocks when the server succeeded and returns without waiting
            // otherwise.
            if (remoteResult.IsSucceed)
                deleteTask.Wait();
            return status;
        }

        /// <summary>
        /// Records a link locally with the caller's profile and user ids, without a server call.
        /// </summary>
        private void SaveAddSkypePolicyProfile2User(SkypePolicyProfile2UsersDto dto) =>
            SkypeSettingsTransaction.AddListSkypePolicyProfile2User(new SkypePolicyProfiles2UserDto { PolicyProfileId = dto.PolicyProfileId, UserId = dto.UserId });

        /// <summary>
        /// Rewrites the row with the given Id: ObjId takes the profile id and Object_id takes the
        /// user id.
        /// </summary>
        private void UpdateSkypePolicyProfile2User(SkypePolicyProfile2UsersDto dto) =>
            UsingUnitOfWork(unitOfWork =>
            {
                var row = unitOfWork.Repository<SkypePolicyProfile2Users>().GetSingle(x => x.ID == dto.Id);
                row.ObjId = dto.PolicyProfileId;
                row.Object_id = dto.UserId;
                unitOfWork.Repository<SkypePolicyProfile2Users>().Update(row);
                unitOfWork.SaveChanges();
            });

        /// <summary>
        /// Deletes the local history of the last synced link for this profile and user.
        /// </summary>
        private void DeleteSkypePolicyProfiles2UserConfirmed(int policyProfileId, int userId) =>
            SkypeSettingsTransaction.DeleteAllSkypePolicyProfile2UsersHistory(SkypeSettingsTransaction.GetLastSyncedSkypePolicyProfile2Users(policyProfileId, userId).RequestReferenceId);

        /// <summary>
        /// Loads every user into an id-to-name map and every link row into memory, filters the
        /// links with the predicate, and maps each one to a list item. A link whose user id has no
        /// user gets a null Name.
        /// </summary>
        private static List<ListSkypePolicyProfile2UserDto> Links(Func<SkypePolicyProfile2Users, bool> which)
        {
            var uow = new UnitOfWork();
            var users = uow.Repository<User>().ToList().ToDictionary(x => x.Id, x => x.UserName);
            return uow.Repository<SkypePolicyProfile2Users>().ToList().Where(which).Select(x => new ListSkypePolicyProfile2UserDto
            {
                SkypePolicyProfileUserId = x.ID, SkypePolicyProfileId = x.ObjId, UserId = x.Object_id, Name = users.TryGetValue(x.Object_id, out var name) ? name : null
            }).ToList();
        }

        /// <summary>
        /// True when a stored row links exactly this profile id and this user id.
        /// </summary>
        public bool PolicyProfile2UserExist(int policyProfileId, int userId) =>
            new UnitOfWork().Repository<SkypePolicyProfile2Users>().Any(x => x.ObjId == policyProfileId && x.Object_id == userId);

        /// <summary>Gives the profile to each listed user (SkypePolicyProfileUserId names the user); an unknown profile is refused (404).</summary>
        public StatusDto AddPolicyProfiles2User(SkypePolicyProfile2UsersDto skypePolicyProfileDto, int apiUserId)
        {
            // An unknown profile id ends the call with a 404 before any user is processed.
            if (!new UnitOfWork().Repository<SkypePolicyProfile>().Any(x => x.Id == skypePolicyProfileDto.SkypePolicyProfileId))
            {
                return SkypeServerCommunication.Check(Fail(new StatusDto(), HttpStatusCode.NotFound, "Policy profile not found"));
            }
            // A null AssignedUsers counts as empty, so the call then returns Ok with nothing
            // assigned. Each item's SkypePolicyProfileUserId is passed on as the user id.
            foreach (var user in (skypePolicyProfileDto.AssignedUsers ?? Enumerable.Empty<ListSkypePolicyProfile2UserDto>()).ToList())
            {
                // Users are assigned one at a time. Each assignment runs in Shell and its status
                // goes through Check.
                SkypeServerCommunication.Check(SkypeServerCommunication.Shell(() => AddSkypePolicyProfile2User(new SkypePolicyProfile2UsersDto { PolicyProfileId = skypePolicyProfileDto.SkypePolicyProfileId, UserId = user.SkypePolicyProfileUserId })));
            }
            return Ok(new StatusDto());
        }

        public ItemListDto<ListSkypePolicyProfile2UserDto> ListPolicyProfiles2Users(int policyProfileId, int pageNumber, int apiUserId)
        {
            // Returns every link of the profile in one page. TotalItems equals the number of items
            // returned.
            var links = Links(x => x.ObjId == policyProfileId);
            return Ok(new ItemListDto<ListSkypePolicyProfile2UserDto> { Items = links, TotalItems = links.Count });
        }

        /// <summary>The profiles given to users, one item per profile and user, with the profile's name.</summary>
        public ItemListDto<ListSkypePolicyProfile2UserDto> ListAllPolicyProfiles2Users(SkypePolicyProfile2UsersSearchDto searchDetails, int apiUserId)
        {
            // Builds a map from profile id to name. Links to ids not in the map are left out.
            var profiles = new UnitOfWork().Repository<SkypePolicyProfile>().ToList().ToDictionary(x => x.Id, x => x.ProfileName);
            var links = Links(x => profiles.ContainsKey(x.ObjId));
            // Name is overwritten with the profile's name, replacing the user name that Links
            // filled in. For example, profile 3 held by users 7 and 8 yields two items, both named
            // after profile 3.
            links.ForEach(x => x.Name = profiles[x.SkypePolicyProfileId]);
            return Ok(new ItemListDto<ListSkypePolicyProfile2UserDto> { Items = links, TotalItems = links.Count });
        }

        /// <summary>
        /// Deletes only a link that exists. Otherwise a 404 failure goes to Check without the core
        /// delete being called.
        /// </summary>
        public StatusDto DeletePolicyProfile2User(int policyProfileId, int userId, int apiUserId) =>
            SkypeServerCommunication.Check(PolicyProfile2UserExist(policyProfileId, userId)
                ? SkypeServerCommunication.Shell(() => DeleteSkypePolicyProfiles2User(policyProfileId, userId))
                : Fail(new StatusDto(), HttpStatusCode.NotFound, "The user does not hold the policy profile"));

        /// <summary>
        /// The user transaction that UpdateSkypeUserPolicySettings delegates to. It has to be
        /// assigned before that method is called.
        /// </summary>
        public ISkypeUserTransaction SkypeUsers { get; set; }

        public StatusDto UpdateSkypeUserPolicySettings(int userId, SkypeUserPolicySettingsDto userPolicySettingsDto)
        {
            // The userId argument overwrites any SkypeUserId already in the DTO before the call is
            // handed on.
            userPolicySettingsDto.SkypeUserId = userId;
            return SkypeUsers.UpdateSkypeUserPolicySettings(userPolicySettingsDto);
        }
    }
}
