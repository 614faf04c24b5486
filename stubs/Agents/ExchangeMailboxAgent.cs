// The Exchange agent's stand-in, part two (see Program.cs and Agents.cs): the server-wide configuration
// that the Exchange configuration jobs command (mailbox databases, ActiveSync and OWA mailbox
// policies), kept in memory by name like the rest of the agent.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;

namespace Agents
{
    public partial class ExchangeAgent
    {
        readonly Dictionary<string, ExchangeDatabasePDto> _databases = Names.Map<ExchangeDatabasePDto>();
        readonly Dictionary<string, ActiveSyncPolicyPDto> _activeSyncPolicies = Names.Map<ActiveSyncPolicyPDto>();
        readonly Dictionary<string, OWAMailboxPolicyPDto> _owaPolicies = Names.Map<OWAMailboxPolicyPDto>();

        #region Mailbox databases

        public ExchangeDatabaseListPDto GetMailboxDatabases(ExchangeSettingsPDto exchangeSettingsPDto) =>
            new ExchangeDatabaseListPDto { Databases = _databases.Values.ToList() };

        public StatusPDto CreateExchangeDatabaseEx(ExchangeDatabasePDto mbxDatbasePDto)
        {
            if (string.IsNullOrEmpty(mbxDatbasePDto.Name) || _databases.ContainsKey(mbxDatbasePDto.Name))
                return Program.Failed("Mailbox database " + mbxDatbasePDto.Name + " already exists or has no name");
            mbxDatbasePDto.IsMounted = true;
            _databases[mbxDatbasePDto.Name] = mbxDatbasePDto;
            return Program.Succeeded();
        }

        public StatusPDto MountExchangeDatabase(ExchangeDatabasePDto mbxDatbasePDto) => Mount(mbxDatbasePDto, true);
        public StatusPDto DismountExchangeDatabase(ExchangeDatabasePDto mbxDatbasePDto) => Mount(mbxDatbasePDto, false);

        StatusPDto Mount(ExchangeDatabasePDto database, bool mounted)
        {
            if (!_databases.TryGetValue(database.Name ?? "", out var stored))
                return Program.Failed("Mailbox database " + database.Name + " does not exist");
            stored.IsMounted = mounted;
            return Program.Succeeded();
        }

        public StatusPDto DeleteExchangeDatabase(ExchangeDatabasePDto mbxDatbasePDto) =>
            _databases.Remove(mbxDatbasePDto.Name ?? "") ? Program.Succeeded() : Program.Failed("Mailbox database " + mbxDatbasePDto.Name + " does not exist");

        #endregion

        #region Outlook Anywhere of the client access servers

        readonly Dictionary<string, OutlookAnywhrPDto> _outlookAnywhere = Names.Map<OutlookAnywhrPDto>();

        public OutlookAnywhrListPDto GetOutlookAnywhereServers(OutlookAnywhrPDto outlookAnywhrPDto) => new OutlookAnywhrListPDto
        {
            Servers = _outlookAnywhere.Values.Where(x => string.IsNullOrEmpty(outlookAnywhrPDto.CasServer) || string.Equals(x.CasServer, outlookAnywhrPDto.CasServer, StringComparison.OrdinalIgnoreCase)).ToList()
        };

        public StatusPDto UpdateOutlookAnywhere(OutlookAnywhrPDto outLookPDto)
        {
            if (string.IsNullOrEmpty(outLookPDto.CasServer))
                return Program.Failed("No client access server named");
            _outlookAnywhere[outLookPDto.CasServer] = outLookPDto;
            return Program.Succeeded();
        }

        #endregion

        #region ActiveSync and OWA mailbox policies

        public ActiveSyncPolicyListPDto GetAllActiveSyncPoliciesSettings(ExchangeSettingsPDto exchangeSettingsPDto) =>
            new ActiveSyncPolicyListPDto { Policies = _activeSyncPolicies.Values.ToList() };

        public ActiveSyncPolicyPDto GetActiveSyncPolicySettings(ExchangePolicySettingPDto activeSyncPolicySto) =>
            _activeSyncPolicies.TryGetValue(activeSyncPolicySto.PolicyName ?? "", out var policy) ? policy : throw new InvalidOperationException("ActiveSync policy " + activeSyncPolicySto.PolicyName + " does not exist");

        public StatusPDto CreateActiveSyncPolicy(ExchangePolicySettingPDto activeSyncPolicySto, ActiveSyncPolicyPDto asProperties)
        {
            if (string.IsNullOrEmpty(asProperties.Name) || _activeSyncPolicies.ContainsKey(asProperties.Name))
                return Program.Failed("ActiveSync policy " + asProperties.Name + " already exists or has no name");
            asProperties.IsDefault = _activeSyncPolicies.Count == 0;
            _activeSyncPolicies[asProperties.Name] = asProperties;
            return Program.Succeeded();
        }

        public StatusPDto UpdateActiveSyncPolicySettings(ExchangePolicySettingPDto activeSyncPolicySto, ActiveSyncPolicyPDto asProperties)
        {
            if (!_activeSyncPolicies.TryGetValue(activeSyncPolicySto.PolicyName ?? "", out var old))
                return Program.Failed("ActiveSync policy " + activeSyncPolicySto.PolicyName + " does not exist");
            asProperties.Name = old.Name;
            asProperties.IsDefault = old.IsDefault;
            _activeSyncPolicies[old.Name] = asProperties;
            return Program.Succeeded();
        }

        public StatusPDto MakeActiveSyncPolicyAsDefault(ExchangePolicySettingPDto activeSyncPolicySto)
        {
            if (!_activeSyncPolicies.ContainsKey(activeSyncPolicySto.PolicyName ?? ""))
                return Program.Failed("ActiveSync policy " + activeSyncPolicySto.PolicyName + " does not exist");
            foreach (var policy in _activeSyncPolicies.Values)
                policy.IsDefault = string.Equals(policy.Name, activeSyncPolicySto.PolicyName, StringComparison.OrdinalIgnoreCase);
            return Program.Succeeded();
        }

        public StatusPDto DeleteActiveSyncPolicy(ExchangePolicySettingPDto activeSyncPolicySto)
        {
            if (!_activeSyncPolicies.TryGetValue(activeSyncPolicySto.PolicyName ?? "", out var policy))
                return Program.Failed("ActiveSync policy " + activeSyncPolicySto.PolicyName + " does not exist");
            if (policy.IsDefault)
                return Program.Failed("ActiveSync policy " + policy.Name + " is the default policy");
            _activeSyncPolicies.Remove(policy.Name);
            return Program.Succeeded();
        }

        public OWAMailboxPolicyListPDto GetAllOWAMailboxPolicies(ExchangeSettingsPDto exchangeSettingsPDto) =>
            new OWAMailboxPolicyListPDto { Policies = _owaPolicies.Values.ToList() };

        #endregion
    }
}
