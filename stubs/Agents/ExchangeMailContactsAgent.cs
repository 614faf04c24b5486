// The Exchange agent's stand-in, mail contacts (see Program.cs and Agents.cs, which keeps the
// contacts themselves): each contact's accepted and rejected senders, its addresses and whether it
// is turned off, kept in memory by organization and contact like the rest of the agent.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.Exchange;

namespace Agents
{
    public partial class ExchangeAgent
    {
        class ContactState
        {
            public readonly HashSet<string> AcceptedSenders = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            public readonly HashSet<string> RejectedSenders = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            public readonly List<string> Addresses = new List<string>();
            public string PrimaryAddress;
            public bool Disabled;
        }

        readonly Dictionary<string, ContactState> _contactStates = Names.Map<ContactState>();

        /// <summary>The state of a contact that exists; throws (a failed call) otherwise.</summary>
        ContactState State(ExchangeContactSettingPDto contactInfo)
        {
            if (!Contacts(contactInfo.OrganizationName).ContainsKey(contactInfo.Identity ?? ""))
                throw new InvalidOperationException("Contact " + contactInfo.Identity + " does not exist");
            var key = contactInfo.OrganizationName + "\\" + contactInfo.Identity;
            return _contactStates.TryGetValue(key, out var state) ? state : _contactStates[key] = new ContactState();
        }

        static StatusPDto Change(Action change)
        {
            try
            {
                change();
                return Program.Succeeded();
            }
            catch (InvalidOperationException ex)
            {
                return Program.Failed(ex.Message);
            }
        }

        static ExchangeRecipientListPDto Senders(HashSet<string> senders) => new ExchangeRecipientListPDto { EmailAddresses = senders.ToList() };

        public StatusPDto AddContactAcceptedSenders(ExchangeContactSettingPDto contactInfo, ExchangeRecipientListPDto szSenders) =>
            Change(() => State(contactInfo).AcceptedSenders.UnionWith(szSenders.EmailAddresses ?? new List<string>()));

        public StatusPDto RemoveContactAcceptedSenders(ExchangeContactSettingPDto contactInfo, ExchangeRecipientListPDto szSenders) =>
            Change(() => State(contactInfo).AcceptedSenders.ExceptWith(szSenders.EmailAddresses ?? new List<string>()));

        public ExchangeRecipientListPDto GetMailContactAcceptedSenders(ExchangeContactSettingPDto contactInfo) => Senders(State(contactInfo).AcceptedSenders);

        public StatusPDto AddContactRejectedSenders(ExchangeContactSettingPDto contactInfo, ExchangeRecipientListPDto szSenders) =>
            Change(() => State(contactInfo).RejectedSenders.UnionWith(szSenders.EmailAddresses ?? new List<string>()));

        public StatusPDto RemoveContactRejectedSenders(ExchangeContactSettingPDto contactInfo, ExchangeRecipientListPDto szSenders) =>
            Change(() => State(contactInfo).RejectedSenders.ExceptWith(szSenders.EmailAddresses ?? new List<string>()));

        public ExchangeRecipientListPDto GetMailContactRejectedSenders(ExchangeContactSettingPDto contactInfo) => Senders(State(contactInfo).RejectedSenders);

        public EmailAddressListPDto GetContactEmailAddresses(ExchangeContactSettingPDto contactInfo)
        {
            var state = State(contactInfo);
            return new EmailAddressListPDto { PrimaryEmailAddress = state.PrimaryAddress, EmailAddresses = state.Addresses.ToList() };
        }

        /// <summary>The address the call carries (its ExternalEmailAddress) is added to the contact's.</summary>
        public StatusPDto AddContactEmailAddress(ExchangeContactSettingPDto contactInfo) => Change(() =>
        {
            var state = State(contactInfo);
            if (string.IsNullOrEmpty(contactInfo.ExternalEmailAddress) || state.Addresses.Contains(contactInfo.ExternalEmailAddress, StringComparer.OrdinalIgnoreCase))
                throw new InvalidOperationException("Address " + contactInfo.ExternalEmailAddress + " is empty or already the contact's");
            state.Addresses.Add(contactInfo.ExternalEmailAddress);
        });

        public StatusPDto RemoveContactEmailAddress(ExchangeContactSettingPDto contactInfo) => Change(() =>
        {
            var state = State(contactInfo);
            if (string.Equals(state.PrimaryAddress, contactInfo.ExternalEmailAddress, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("The primary address cannot be removed");
            if (state.Addresses.RemoveAll(x => string.Equals(x, contactInfo.ExternalEmailAddress, StringComparison.OrdinalIgnoreCase)) == 0)
                throw new InvalidOperationException("Address " + contactInfo.ExternalEmailAddress + " is not the contact's");
        });

        public StatusPDto SetContactPrimaryEmailAddress(ExchangeContactSettingPDto contactInfo) => Change(() =>
        {
            var state = State(contactInfo);
            if (!state.Addresses.Contains(contactInfo.ExternalEmailAddress, StringComparer.OrdinalIgnoreCase))
                state.Addresses.Add(contactInfo.ExternalEmailAddress);
            state.PrimaryAddress = contactInfo.ExternalEmailAddress;
        });

        public StatusPDto EnableContact(ExchangeContactSettingPDto contactInfo) => Change(() => State(contactInfo).Disabled = false);

        public StatusPDto DisableContact(ExchangeContactSettingPDto contactInfo) => Change(() => State(contactInfo).Disabled = true);
    }
}
