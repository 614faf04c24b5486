/*
 * Gives each Skype policy call one entry point. PIN and persistent chat policies are handled by
 * the Skype endpoint that On opens for the settings' SkypeFqdn and disposes after one call. Policy
 * profile assignments are instead kept as SkypePolicyProfile2Users rows in the panel's database,
 * and those methods make no endpoint call. The Async variants do the same work synchronously and
 * wrap the result in a completed task. The two list answers report IsSucceed true, and a null
 * server list becomes an empty one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Provisioning.Endpoints.Interfaces;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions;

namespace BRARENEX.Provisioning.Endpoints.Endpoints
{
    /// <summary>
    /// The Skype server of the given settings (SkypeFqdn, its address), reached through its agent:
    /// its PIN and persistent chat policies, and the policy profiles given to its users.
    /// </summary>
    public static class EndpointsProvider
    {
        /// <summary>
        /// Opens a fresh endpoint per call and releases it when the operation returns or throws.
        /// The settings serve both to choose the endpoint and as an argument of the call itself.
        /// </summary>
        private static T On<T>(SkypeServerSettingsPDto settings, System.Func<ISkypeEndpoint, T> operation)
        {
            using (var skype = new EndpointsTransaction().GetSkypeEndpoint(settings.SkypeFqdn))
            {
                return operation(skype);
            }
        }

        public static StatusPDto AddPinPolicy(SkypeServerSettingsPDto settings, PinPolicyPDto policy) => On(settings, skype => skype.AddPinPolicy(settings, policy));

        public static StatusPDto UpdatePinPolicy(SkypeServerSettingsPDto settings, PinPolicyPDto policy) => On(settings, skype => skype.UpdatePinPolicy(settings, policy));

        public static StatusPDto RemovePinPolicy(SkypeServerSettingsPDto settings, string policyName) => On(settings, skype => skype.RemovePinPolicy(settings, policyName));

        /// <summary>
        /// IsSucceed is set true whatever the server's own status was; only a null Policies list is
        /// replaced, by an empty one.
        /// </summary>
        public static PolicyListPDto ListPinPolicies(SkypeServerSettingsPDto settings) =>
            new PolicyListPDto { IsSucceed = true, PinPolicies = On(settings, skype => skype.GetAllPinPolicies(settings)).Policies ?? new List<PinPolicyPDto>() };

        public static StatusPDto AddPersistentChatPolicy(SkypeServerSettingsPDto settings, PersistentChatPolicyPDto policy) => On(settings, skype => skype.AddPersistentChatPolicy(settings, policy));

        public static StatusPDto UpdatePersistentChatPolicy(SkypeServerSettingsPDto settings, PersistentChatPolicyPDto policy) => On(settings, skype => skype.UpdatePersistentChatPolicy(settings, policy));

        public static StatusPDto RemovePersistentChatPolicy(SkypeServerSettingsPDto settings, string policyName) => On(settings, skype => skype.RemovePersistentChatPolicy(settings, policyName));

        public static PolicyListPDto ListPersistentChatPolicies(SkypeServerSettingsPDto settings) =>
            new PolicyListPDto { IsSucceed = true, PersistentChatPolicies = On(settings, skype => skype.GetAllPersistentChatPolicies(settings)).Policies ?? new List<PersistentChatPolicyPDto>() };

        /// <summary>The server's record of a profile given to a user (the user's SkypePolicyProfile2Users row).</summary>
        public static PolicyProfile2UserListPDto AddPolicyProfile2User(SkypeServerSettingsPDto settings, PolicyProfile2UserPDto assignment)
        {
            using (var unitOfWork = new UnitOfWork())
            {
                // ObjId holds the profile id and Object_id holds the user id; CreatedBy is the
                // API's current user.
                var row = unitOfWork.Repository<SkypePolicyProfile2Users>().Insert(new SkypePolicyProfile2Users { ObjId = assignment.PolicyProfileId, Object_id = assignment.UserId, CreatedBy = ApisContext.UserId });
                // Saving before reading row.ID lets the assignment carry the id the database gave
                // the new row.
                unitOfWork.SaveChanges();
                assignment.Id = row.ID;
            }
            // The answer holds just the one assignment that was passed in, now carrying its new
            // id.
            return new PolicyProfile2UserListPDto { IsSucceed = true, SkypePolicyProfiles2Users = new List<PolicyProfile2UserPDto> { assignment } };
        }

        /// <summary>
        /// The task is already complete when returned, because the insert runs on the calling
        /// thread first.
        /// </summary>
        public static Task<PolicyProfile2UserListPDto> AddPolicyProfile2UserAsync(SkypeServerSettingsPDto settings, PolicyProfile2UserPDto assignment) => Task.FromResult(AddPolicyProfile2User(settings, assignment));

        /// <summary>
        /// Lists every row of the assignment table; settings is not used to narrow it.
        /// </summary>
        public static PolicyProfile2UserListPDto ListPolicProfile2Users(SkypeServerSettingsPDto settings) =>
            new PolicyProfile2UserListPDto
            {
                IsSucceed = true,
                SkypePolicyProfiles2Users = new UnitOfWork().Repository<SkypePolicyProfile2Users>().ToList().Select(x => new PolicyProfile2UserPDto { Id = x.ID, PolicyProfileId = x.ObjId, UserId = x.Object_id }).ToList()
            };

        /// <summary>
        /// Removes the one row for the profile and user pair. When there is none, an error is added
        /// and IsSucceed stays false, and nothing is saved.
        /// </summary>
        public static StatusPDto DeletePolicyProfile2User(SkypeServerSettingsPDto settings, int policyProfileId, int userId)
        {
            var status = new StatusPDto();
            using (var unitOfWork = new UnitOfWork())
            {
                // The row is chosen by both ids together.
                var row = unitOfWork.Repository<SkypePolicyProfile2Users>().GetSingle(x => x.ObjId == policyProfileId && x.Object_id == userId);
                if (row == null)
                {
                    status.Errors.Add("The user does not hold the policy profile");
                    return status;
                }
                unitOfWork.Repository<SkypePolicyProfile2Users>().Delete(row);
                unitOfWork.SaveChanges();
            }
            // IsSucceed is set only after the delete has been saved.
            status.IsSucceed = true;
            return status;
        }

        public static Task<StatusPDto> DeletePolicyProfile2UserAsync(SkypeServerSettingsPDto settings, int policyProfileId, int userId) => Task.FromResult(DeletePolicyProfile2User(settings, policyProfileId, userId));
    }

    /// <summary>The policies a server lists.</summary>
    public class PolicyListPDto : StatusPDto
    {
        public List<PinPolicyPDto> PinPolicies { get; set; }
        public List<PersistentChatPolicyPDto> PersistentChatPolicies { get; set; }
    }

    /// <summary>The policy profiles given to users that a server answers with.</summary>
    public class PolicyProfile2UserListPDto : StatusPDto
    {
        public List<PolicyProfile2UserPDto> SkypePolicyProfiles2Users { get; set; }

        /// <summary>
        /// Throws when the list is empty or null, so call it only on an answer holding at least one
        /// assignment.
        /// </summary>
        public PolicyProfile2UserPDto GetFirstItem() => SkypePolicyProfiles2Users.First();
    }
}
