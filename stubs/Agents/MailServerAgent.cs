// The mail server agent of the stand-in (see Program.cs): mail domains, their mailboxes with their
// aliases, and distribution lists, in memory and keyed by name.
using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.MailServer;

namespace Agents
{
    /// <summary>Mail domains of the mail server.</summary>
    public class MailServerAgent
    {
        class Domain
        {
            public string Type;
            public readonly Dictionary<string, MailBoxPDto> MailBoxes = Names.Map<MailBoxPDto>();
            public readonly Dictionary<string, List<string>> Lists = Names.Map<List<string>>();
        }

        readonly Dictionary<string, Domain> _domains = Names.Map<Domain>();

        Domain Of(string name) => _domains.TryGetValue(name ?? "", out var domain) ? domain : throw new InvalidOperationException("Mail domain " + name + " does not exist");

        public StatusPDto CreateMailDomain(MailDomainPDto mailDomain)
        {
            if (string.IsNullOrEmpty(mailDomain.DomainName) || _domains.ContainsKey(mailDomain.DomainName))
                return Program.Failed("Mail domain " + mailDomain.DomainName + " already exists or has no name");
            _domains[mailDomain.DomainName] = new Domain { Type = mailDomain.MailServerType };
            return Program.Succeeded();
        }

        public StatusPDto DeleteMailDomain(MailDomainPDto mailDomain) =>
            _domains.Remove(mailDomain.DomainName ?? "") ? Program.Succeeded() : Program.Failed("Mail domain " + mailDomain.DomainName + " does not exist");

        public MailDomainsPDto GetMailDomains(MailDomainPDto mailDomain) => new MailDomainsPDto { Domains = _domains.Keys.OrderBy(x => x).ToList() };

        public StatusPDto CreateMailBox(MailBoxPDto mailBox)
        {
            var domain = Of(mailBox.DomainName);
            if (string.IsNullOrEmpty(mailBox.MailBoxName) || domain.MailBoxes.ContainsKey(mailBox.MailBoxName))
                return Program.Failed("Mailbox " + mailBox.MailBoxName + "@" + mailBox.DomainName + " already exists or has no name");
            domain.MailBoxes[mailBox.MailBoxName] = new MailBoxPDto { DomainName = mailBox.DomainName, MailBoxName = mailBox.MailBoxName, Password = mailBox.Password, QuotaMB = mailBox.QuotaMB, IsAdmin = mailBox.IsAdmin, Aliases = new List<string>() };
            return Program.Succeeded();
        }

        /// <summary>Sets the mailbox's quota, and its password when one is given.</summary>
        public StatusPDto UpdateMailBox(MailBoxPDto mailBox)
        {
            if (!Of(mailBox.DomainName).MailBoxes.TryGetValue(mailBox.MailBoxName ?? "", out var stored))
                return Program.Failed("Mailbox " + mailBox.MailBoxName + "@" + mailBox.DomainName + " does not exist");
            stored.QuotaMB = mailBox.QuotaMB;
            if (!string.IsNullOrEmpty(mailBox.Password)) stored.Password = mailBox.Password;
            return Program.Succeeded();
        }

        public StatusPDto DeleteMailBox(MailBoxPDto mailBox) =>
            Of(mailBox.DomainName).MailBoxes.Remove(mailBox.MailBoxName ?? "") ? Program.Succeeded() : Program.Failed("Mailbox " + mailBox.MailBoxName + "@" + mailBox.DomainName + " does not exist");

        /// <summary>The domain's mailboxes, passwords left out.</summary>
        public MailBoxesPDto GetMailBoxes(MailDomainPDto mailDomain) => new MailBoxesPDto
        {
            MailBoxes = Of(mailDomain.DomainName).MailBoxes.Values.OrderBy(x => x.MailBoxName)
                .Select(x => new MailBoxPDto { DomainName = x.DomainName, MailBoxName = x.MailBoxName, QuotaMB = x.QuotaMB, IsAdmin = x.IsAdmin, Aliases = x.Aliases.ToList() }).ToList()
        };

        public StatusPDto AddMailBoxAlias(MailBoxPDto mailBox)
        {
            var domain = Of(mailBox.DomainName);
            if (!domain.MailBoxes.TryGetValue(mailBox.MailBoxName ?? "", out var stored))
                return Program.Failed("Mailbox " + mailBox.MailBoxName + "@" + mailBox.DomainName + " does not exist");
            if (string.IsNullOrEmpty(mailBox.Alias) || domain.MailBoxes.Values.Any(x => x.Aliases.Contains(mailBox.Alias, StringComparer.OrdinalIgnoreCase)))
                return Program.Failed("Address " + mailBox.Alias + " is already in use or empty");
            stored.Aliases.Add(mailBox.Alias);
            return Program.Succeeded();
        }

        public StatusPDto DeleteMailBoxAlias(MailBoxPDto mailBox) =>
            Of(mailBox.DomainName).MailBoxes.TryGetValue(mailBox.MailBoxName ?? "", out var stored) && stored.Aliases.RemoveAll(x => string.Equals(x, mailBox.Alias, StringComparison.OrdinalIgnoreCase)) > 0
                ? Program.Succeeded() : Program.Failed("Address " + mailBox.Alias + " is not an alias of " + mailBox.MailBoxName);

        public StatusPDto CreateDistributionList(DistributionListPDto distributionList)
        {
            var domain = Of(distributionList.DomainName);
            if (string.IsNullOrEmpty(distributionList.ListName) || domain.Lists.ContainsKey(distributionList.ListName))
                return Program.Failed("List " + distributionList.ListName + " already exists or has no name");
            domain.Lists[distributionList.ListName] = (distributionList.Members ?? new List<string>()).ToList();
            return Program.Succeeded();
        }

        public StatusPDto UpdateDistributionList(DistributionListPDto distributionList)
        {
            var domain = Of(distributionList.DomainName);
            if (!domain.Lists.ContainsKey(distributionList.ListName ?? ""))
                return Program.Failed("List " + distributionList.ListName + " does not exist");
            domain.Lists[distributionList.ListName] = (distributionList.Members ?? new List<string>()).ToList();
            return Program.Succeeded();
        }

        public StatusPDto DeleteDistributionList(DistributionListPDto distributionList) =>
            Of(distributionList.DomainName).Lists.Remove(distributionList.ListName ?? "") ? Program.Succeeded() : Program.Failed("List " + distributionList.ListName + " does not exist");

        public DistributionListsPDto GetDistributionLists(MailDomainPDto mailDomain) => new DistributionListsPDto
        {
            Lists = Of(mailDomain.DomainName).Lists.OrderBy(x => x.Key).Select(x => new DistributionListPDto { DomainName = mailDomain.DomainName, ListName = x.Key, Members = x.Value.ToList() }).ToList()
        };

        public MailServerInfoPDto GetMailServerInfo(MailDomainPDto mailDomain) => new MailServerInfoPDto
        {
            MailServerType = mailDomain?.MailServerType, DomainCount = _domains.Count, MailBoxCount = _domains.Values.Sum(x => x.MailBoxes.Count)
        };
    }
}
