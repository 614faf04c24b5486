using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.Workflow.Apis.Models.Base.Enterprise;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The location policies of a server role, kept by name on the Skype for Business server that holds the
    /// role (through SkypeServerCommunication).
    /// </summary>
    public class SkypeLocationPolicyTransaction : TransactionBase, ISkypeLocationPolicyTransaction
    {
        public IEndpointsTransaction Endpoints { get; set; }

        public SkypeLocationPolicyTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public StatusDto AddLocationPolicy(LocationPolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.AddLocationPolicy(settings, Mapper.Map<LocationPolicyPDto>(dto)));

        public StatusDto UpdateLocationPolicy(LocationPolicyDto dto) =>
            SkypeServerCommunication.Run(Endpoints, dto.SkypeServerRoleId, (skype, settings) => skype.UpdateLocationPolicy(settings, Mapper.Map<LocationPolicyPDto>(dto)));

        public LocationPolicyListDto ListLocationPolicies(int serverRoleId)
        {
            var output = new LocationPolicyListDto();
            return SkypeServerCommunication.Read(output, () => output.LocationPolicy = Mapper.Map<List<LocationPolicyDto>>(SkypeServerCommunication.Call(Endpoints, serverRoleId, (skype, settings) => skype.GetAllLocationPolicies(settings)).Policies));
        }

        public StatusDto RemoveLocationPolicy(int serverRoleId, string policyName) =>
            SkypeServerCommunication.Run(Endpoints, serverRoleId, (skype, settings) => skype.RemoveLocationPolicy(settings, policyName));

        public ItemListDto<SkypeServerItemDto> ListSkypeLocationPolicies(int serverRoleId, int apiUserId) =>
            SkypeServerCommunication.Items(ListLocationPolicies(serverRoleId), list => list.LocationPolicy.Select(p => p.Name));

        public int IsSkypeLocationPolicyExist(string name, int apiUserId) => 0;

        public int IsSkypeLocationPolicyExist(int serverId, string name, int apiUserId) => 0;

        public StatusDto AddSkypeLocationPolicy(LocationPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(AddLocationPolicy(dto));

        public StatusDto UpdateSkypeLocationPolicy(LocationPolicyDto dto, int apiUserId) => SkypeServerCommunication.Check(UpdateLocationPolicy(dto));

        public StatusDto DeleteSkypeLocationPolicy(int serverRoleId, string policyName, int apiUserId) => SkypeServerCommunication.Check(RemoveLocationPolicy(serverRoleId, policyName));

        public int IsSubnetExists(string locationInformation, int apiUserId) => 0;
    }
}
