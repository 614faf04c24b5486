// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.Office365, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.Office365
{
    [DataContract]
    public class Office365ServicePlan
    {
    }

    /// <summary>An Office 365 tenant (customer) of the partner account.</summary>
    [DataContract]
    public class Office365TenantPDto
    {
        [DataMember] public string TenantName { get; set; }
        [DataMember] public string DefaultDomain { get; set; }
        [DataMember] public string AdminUserName { get; set; }
        [DataMember] public string AdminPassword { get; set; }
    }

    /// <summary>
    /// One object of a tenant: a user, domain, licence, mailbox, list, contact, public folder or
    /// SharePoint group (Kind, one of Office365Kinds), named by Name, with its settings.
    /// </summary>
    [DataContract]
    public class Office365ObjectPDto
    {
        [DataMember] public string TenantName { get; set; }
        [DataMember] public string Kind { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public Dictionary<string, string> Properties { get; set; }
    }

    [DataContract]
    public class Office365ObjectsPDto
    {
        [DataMember] public List<Office365ObjectPDto> Objects { get; set; }
    }

    /// <summary>A purchase of a subscription or add-on: an order of Quantity seats of OfferId.</summary>
    [DataContract]
    public class Office365OrderPDto
    {
        [DataMember] public string TenantName { get; set; }
        [DataMember] public string OrderId { get; set; }
        [DataMember] public string OfferId { get; set; }
        [DataMember] public int Quantity { get; set; }
        [DataMember] public bool IsPaid { get; set; }
        [DataMember] public List<string> Errors { get; set; }
    }

    /// <summary>The kinds of tenant objects.</summary>
    public static class Office365Kinds
    {
        public const string User = "User";
        public const string Domain = "Domain";
        public const string License = "License";
        public const string Mailbox = "Mailbox";
        public const string DistributionList = "DistributionList";
        public const string MailContact = "MailContact";
        public const string PublicFolder = "PublicFolder";
        public const string SharePointGroup = "SharePointGroup";
        public const string SharePointSite = "SharePointSite";
        public const string Settings = "Settings";
        public const string Subscription = "Subscription";
        public const string MigrationEndpoint = "MigrationEndpoint";
        public const string MigrationBatch = "MigrationBatch";
        public const string MigrationUser = "MigrationUser";
    }
}
