using System.Collections.Generic;

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    /// <summary>A panel user with the permission groups (categories) granted to it.</summary>
    public class PanelUserProfileDto
    {
        public int Id { get; set; }
        public List<PanelUserProfileGroupDto> UserProfileGroups { get; set; }
    }

    public class PanelUserProfileGroupDto
    {
        public BRARENEX.DAL.Entities.PermissionCategory PermissionGroup { get; set; }
    }

    /// <summary>A plan sold to an organization's owner, on the server of the organization's role.</summary>
    public class O365PlanSubscriptionDto
    {
        public int PlanId { get; set; }
        public int ServerId { get; set; }
        /// <summary>1 while the sold plan is enabled, 0 once disabled.</summary>
        public int Status { get; set; }
    }

    /// <summary>The contact of an Office 365 organization's order (its owner) and its primary domain.</summary>
    public class O365BookingDetailsDto
    {
        public string Email { get; set; }
        public string CompanyName { get; set; }
        public List<string> EmailList { get; set; }
        public string PrimaryDomain { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Organization
{
    /// <summary>The domains a tenant holds on Office 365 (Error set when they could not be read).</summary>
    public class O365DomainsSyncDto : Shared.StatusDto
    {
        public int OrganizationId { get; set; }
        public int OwnerId { get; set; }
        public List<string> Domains { get; set; }
    }

    /// <summary>The licence SKUs the Office 365 tenants offer (Error set when they could not be read).</summary>
    public class O365LicensesSyncDto : Shared.StatusDto
    {
        public List<string> Skus { get; set; }
    }

    /// <summary>A licence SKU: Id as the tenant lists it, SkuId as the panel records it.</summary>
    public class O365SkuDto
    {
        public string Id { get; set; }
        public string SkuId { get; set; }
    }

    /// <summary>A server with the resource type (Enums.ResourceType) of what it serves.</summary>
    public class ServerResourceDetailsDto
    {
        public int Id { get; set; }
        public ServerTypeDetailsDto ServerType { get; set; }
    }

    public class ServerTypeDetailsDto
    {
        public ResourceTypeDetailsDto ResourceType { get; set; }
    }

    public class ResourceTypeDetailsDto
    {
        public int ResourceTypeId { get; set; }
    }
}
