using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Office365
{
    /// <summary>
    /// The organizations a hybrid migration request names: OrgID, the caller's organization, and
    /// OrganizationID on ServerRoleId, the on-premises Exchange organization it moves from.
    /// </summary>
    public class MigrationOrganizationDto : StatusDto
    {
        public int? OrgID { get; set; }
        public int OrganizationID { get; set; }
        public int ServerRoleId { get; set; }
        public int? UserId { get; set; }
    }

    public class ExchangeMigrationEndpointSearchDto : MigrationOrganizationDto
    {
    }

    public class ExchangeMigrationEndpointListsDto : StatusDto
    {
        public List<ExchangeMigrationEndpointDto> MigrationEndpoints { get; set; } = new List<ExchangeMigrationEndpointDto>();
    }

    /// <summary>A new batch of the on-premises mailboxes (Users) that move through the endpoint to the tenant's delivery domain.</summary>
    public class NewMigrationBatchDto : MigrationOrganizationDto
    {
        [Required]
        public string Name { get; set; }
        [Required]
        public string EndpointName { get; set; }
        public string TargetDeliveryDomain { get; set; }
        [Required]
        public List<string> Users { get; set; }
    }

    /// <summary>A batch as the migration service reports it.</summary>
    public class MigrationBatchDto
    {
        public int BatchId { get; set; }
        public string Identity { get; set; }
        public string EndpointName { get; set; }
        public string TargetDeliveryDomain { get; set; }
        public string Status { get; set; }
        public int TotalCount { get; set; }
        public DateTime? CompleteAfter { get; set; }
    }

    public class MigrationBatchListDto : StatusDto
    {
        public List<MigrationBatchDto> MigrationBatches { get; set; } = new List<MigrationBatchDto>();
    }

    /// <summary>A mailbox of a batch as the migration service reports it.</summary>
    public class MigrationUserDto
    {
        public string Identity { get; set; }
        public string BatchId { get; set; }
        public string Status { get; set; }
    }

    public class MigrationUserListDto : StatusDto
    {
        public List<MigrationUserDto> MigrationUsers { get; set; } = new List<MigrationUserDto>();
    }
}
