using System.Collections.Generic;

namespace BRARENEX.Web.Models.Resource
{
    /// <summary>A resource of the panel and whose it is: its id, its organization's and its user's (0 where none).</summary>
    public class ResourceModel
    {
        public int ResId { get; set; }
        public int OrgId { get; set; }
        public int UserId { get; set; }
    }

    /// <summary>One figure of a server's statistics tile: allocated, used and utilized quantities of a resource type.</summary>
    public class ResourceStatModel
    {
        public int Allocated { get; set; }
        public int Used { get; set; }
        public int Utilized { get; set; }
        public int TrialOrgs { get; set; }
        public string ReportUrl { get; set; }
        public string ResourceTypeName { get; set; }
    }

    /// <summary>The statistics tile of one server: its figures.</summary>
    public class ResourceStatsModel
    {
        public List<ResourceStatModel> ResourceStats { get; set; } = new List<ResourceStatModel>();
    }

    /// <summary>What the organizations of a server role hold of one resource type.</summary>
    public class OrganizationResourceStatModel
    {
        public int ServerRoleId { get; set; }
        public int OrgId { get; set; }
        public int ResourceTypeId { get; set; }
        public string ResourceTypeName { get; set; }
        public int Allocated { get; set; }
        public int Utilized { get; set; }
        public int TrialOrgs { get; set; }
        public bool IsTrial { get; set; }
        public string ReportUrl { get; set; }
    }

    /// <summary>A server role hosting Office 365 organizations (or their SQL and SharePoint servers).</summary>
    public class HostedServerModel
    {
        public int ServerRoleId { get; set; }
        public string ServerRole { get; set; }
        public string ServerName { get; set; }
        public string ReportServerUrl { get; set; }
        public bool IsMarkedForDelete { get; set; }
    }

    /// <summary>The customer-agreement resource of an organization (who accepted and when).</summary>
    public class CustomerAgreementResourceModel : ResourceModel
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public System.DateTime DateAgreed { get; set; }
        public bool AgreementAccepted { get; set; }
    }
}
