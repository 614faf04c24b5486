using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BRARENEX.DAL.Core;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Common.Constants;
using BRARENEX.DAL.Entities;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Read-only lookups of a server role's voice policies and PSTN usages.
    /// </summary>
    public class SkypeVoicePolicyTransaction : TransactionBase, ISkypeVoicePolicyTransaction
    {
        public IEndpointsTransaction Endpoints
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VoicePolicyListDto ListSkypeVoicePolicies(int serverRoleId)
        {
            using (new UnitOfWorkScope())
            {
                // The server role id is the only stored-procedure argument; it is passed through
                // unchecked.
                var args = new List<object>() { serverRoleId };
                return Dal.spGetAllSkypeVoicePolicies(args);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PstnUsageListDto GetUsageList(int serverRoleId)
        {
            using (new UnitOfWorkScope())
            {
                // Same single-argument shape as the policy list, so both calls cover the same
                // server role.
                var args = new List<object>() { serverRoleId };               
                return Dal.spGetAllSkypeUsages(args);
            }
        }
    }
}
