/*
 * Voice policy add, update and remove requests go to a server role through
 * SkypeServerCommunication.Run, with VoicePolicyDto mapped to VoicePolicyPDto by Mapper. Policy
 * and PSTN usage lists are read from stored procedures through Dal. The overloads taking apiUserId
 * reuse these: changes pass their status to SkypeServerCommunication.Check, and the policy list is
 * reduced to names through SkypeServerCommunication.Items. The Endpoints property is handed to
 * every Run call alongside the role id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.DAL.Core;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.DAL.Entities;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Lookups and changes of a server role's voice policies and PSTN usages.
    /// </summary>
    public class SkypeVoicePolicyTransaction : TransactionBase, ISkypeVoicePolicyTransaction
    {
        /// <summary>
        /// It is settable, so the endpoint source can be assigned after construction, and it is
        /// read afresh on each server call.
        /// </summary>
        public IEndpointsTransaction Endpoints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public SkypeVoicePolicyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        /// <summary>
        /// Run receives the role id and a lambda that takes the two values Run supplies and calls
        /// AddVoicePolicy with the mapped dto.
        /// </summary>
        public StatusDto AddSkypeVoicePolicy(VoicePolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.AddVoicePolicy(settings, Mapper.Map<VoicePolicyPDto>(dto)));

        public StatusDto UpdateSkypeVoicePolicy(VoicePolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.UpdateVoicePolicy(settings, Mapper.Map<VoicePolicyPDto>(dto)));

        /// <summary>
        /// Removal sends only the policy name, so no mapping step is needed.
        /// </summary>
        public StatusDto RemoveSkypeVoicePolicy(int serverRole, string policyName) =>
            SkypeServerCommunication.Run(Endpoints, serverRole, (skype, settings) => skype.RemoveVoicePolicy(settings, policyName));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VoicePolicyListDto ListSkypeVoicePolicies(int serverRoleId)
        {
            using (new UnitOfWorkScope())
            {
                var args = new List<object>() { serverRoleId };
                // The role id goes to the stored procedure as its only positional argument.
                return Dal.spGetAllSkypeVoicePolicies(args);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PstnUsageListDto GetUsageList(int serverRoleId)
        {
            using (new UnitOfWorkScope())
            {
                var args = new List<object>() { serverRoleId };               
                return Dal.spGetAllSkypeUsages(args);
            }
        }

        /// <summary>
        /// Only each policy's Name from the stored list is kept, and Items turns those names into
        /// server items.
        /// </summary>
        public ItemListDto<SkypeServerItemDto> ListSkypeVoicePolicies(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(ListSkypeVoicePolicies(serverRoleId), list => list.VoicePolicy.Select(p => p.Name));

        public int IsSkypeVoicePolicyExist(string name, int apiUserId) => 0;

        public int IsSkypeVoicePolicyExist(int serverId, string name, int apiUserId) => 0;

        /// <summary>
        /// This sends the same request as the single-argument overload and passes its status
        /// through Check.
        /// </summary>
        public StatusDto AddSkypeVoicePolicy(VoicePolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(AddSkypeVoicePolicy(dto));

        public StatusDto UpdateSkypeVoicePolicy(VoicePolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(UpdateSkypeVoicePolicy(dto));

        public StatusDto DeleteSkypeVoicePolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(RemoveSkypeVoicePolicy(serverRoleId, policyName));
    }
}
