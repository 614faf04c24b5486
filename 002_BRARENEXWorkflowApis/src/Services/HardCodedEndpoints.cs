/*
 * Gives the archiving and conferencing policy code one object per server role for managing Skype
 * policies. GetBaseEndpoint builds a SkypePolicyEndpoint from the endpoint type id alone, and the
 * endpoint keeps that id as its server role id. Add, update and remove calls go through Run. List
 * calls fill their output inside List, which wraps SkypeServerCommunication.Read around a Read
 * call to the agent. Policy DTOs are mapped to and from the provisioning DTOs with AutoMapper's
 * static Mapper.
 */
using System.Collections.Generic;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions;
using static BRARENEX.Workflow.Apis.Transactions.OrganizationDirectory;

namespace BRARENEX.Workflow.Apis.Services
{
    /// <summary>
    /// The server management endpoint that the archiving and conferencing policy transactions pick
    /// for a server role: the role's Skype for Business server, reached through its agent
    /// (SkypeServerCommunication).
    /// </summary>
    public static class HardCodedEndpoints
    {
        /// <summary>The endpoint of the server role that the endpoint record names (its EndpointTypeId).</summary>
        public static SkypePolicyEndpoint GetBaseEndpoint(int endpointTypeId, SkypeServerSettingsPDto settings) => new SkypePolicyEndpoint(endpointTypeId);
    }

    /// <summary>A server role's policies on its Skype server; a refusal comes back as the status's Error.</summary>
    public class SkypePolicyEndpoint
    {
        /// <summary>
        /// The role every call targets; CheckEndpointValid and each agent call use it.
        /// </summary>
        private readonly int _serverRoleId;

        public SkypePolicyEndpoint(int serverRoleId)
        {
            _serverRoleId = serverRoleId;
        }

        /// <summary>Valid when a server holds the role.</summary>
        public bool CheckEndpointValid() => ServerIp(_serverRoleId) != null;

        /// <summary>
        /// Each change gets a new EndpointsTransaction. The lambda receives the agent endpoint and
        /// the role's settings, and returns the provisioning status that Run reports as a
        /// StatusDto.
        /// </summary>
        private StatusDto Run(System.Func<Provisioning.Endpoints.Interfaces.ISkypeEndpoint, SkypeServerSettingsPDto, Common.Provisioning.Dtos.StatusPDto> operation) =>
            SkypeServerCommunication.Run(new EndpointsTransaction(), _serverRoleId, operation);

        /// <summary>
        /// Runs fill on output inside SkypeServerCommunication.Read, so the agent call made by fill
        /// happens within Read.
        /// </summary>
        private T List<T>(T output, System.Action<T> fill) where T : StatusDto => SkypeServerCommunication.Read(output, () => fill(output));

        private T Read<T>(System.Func<Provisioning.Endpoints.Interfaces.ISkypeEndpoint, SkypeServerSettingsPDto, T> operation) =>
            SkypeServerCommunication.Call(new EndpointsTransaction(), _serverRoleId, operation);

        /// <summary>
        /// The DTO is mapped to ConferencingPolicyPDto before the agent call.
        /// </summary>
        public StatusDto AddConferencingPolicy(ConferencingPolicyDto dto) => Run((skype, settings) => skype.AddConferencingPolicy(settings, AutoMapper.Mapper.Map<ConferencingPolicyPDto>(dto)));

        public StatusDto UpdateConferencingPolicy(ConferencingPolicyDto dto) => Run((skype, settings) => skype.UpdateConferencingPolicy(settings, AutoMapper.Mapper.Map<ConferencingPolicyPDto>(dto)));

        public StatusDto RemoveConferencingPolicy(string policyName) => Run((skype, settings) => skype.RemoveConferencingPolicy(settings, policyName));

        /// <summary>
        /// The Policies of Read's result are mapped to ConferencingPolicyDto items and stored on
        /// the new list DTO.
        /// </summary>
        public ConferencingPolicyListDto ListConferencingPolicies() =>
            List(new ConferencingPolicyListDto(), output => output.ConferencingPolicy = AutoMapper.Mapper.Map<List<ConferencingPolicyDto>>(Read((skype, settings) => skype.GetAllConferencingPolicies(settings)).Policies));

        /// <summary>
        /// Archiving policies take the same paths as the conferencing ones, mapped through
        /// ArchivingPolicyPDto.
        /// </summary>
        public StatusDto AddArchivingPolicy(ArchivingPolicyDto dto) => Run((skype, settings) => skype.AddArchivingPolicy(settings, AutoMapper.Mapper.Map<ArchivingPolicyPDto>(dto)));

        public StatusDto UpdateArchivingPolicy(ArchivingPolicyDto dto) => Run((skype, settings) => skype.UpdateArchivingPolicy(settings, AutoMapper.Mapper.Map<ArchivingPolicyPDto>(dto)));

        public StatusDto RemoveArchivingPolicy(string policyName) => Run((skype, settings) => skype.RemoveArchivingPolicy(settings, policyName));

        public ArchivingPolicyListDto ListArchivingPolicies() =>
            List(new ArchivingPolicyListDto(), output => output.ArchivingPolicy = AutoMapper.Mapper.Map<List<ArchivingPolicyDto>>(Read((skype, settings) => skype.GetAllArchivingPolicies(settings)).Policies));
    }
}
