using System;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Dto
{
    /// <summary>The answer of the migration endpoint routes.</summary>
    public class ExchangeMigrationEndpointOpsDto : StatusDto
    {
        public List<ExchangeMigrationEndpointDto> MigrationEndpoints { get; set; }
    }

    /// <summary>The answer of the migration batch routes; ExgMailboxId is the staging row recorded for the batch.</summary>
    public class ExchangeMigrationBatchOpsDto : StatusDto
    {
        public List<MigrationBatchDto> MigrationBatches { get; set; }
        public List<MigrationUserDto> MigrationUsers { get; set; }
        public bool IsCreated { get; set; }
        public int? ExgMailboxId { get; set; }
    }

    /// <summary>A batch named by Name (or by BatchId) in the on-premises organization, with the completion settings.</summary>
    public class MigrationBatchOpsDto : MigrationOrganizationDto
    {
        public string Name { get; set; }
        public int BatchId { get; set; }
        public string BatchDescription { get; set; }
        public int TotalUsersInBatch { get; set; }
        public DateTime? ExchangeScheduledDate { get; set; }
        public bool CompleteImmediate { get; set; }
        public DateTime? CompleteDateTime { get; set; }
        public int? ExpirationHours { get; set; }
        public string MigrationStatus { get; set; }
        public MigrationBatchDto ValidatedBatch { get; set; }
        public int ExgMailboxId { get; set; }
        public int ExgStagingTypeId { get; set; }
    }

    public class MigrationBatchUserDeletionDto : MigrationOrganizationDto
    {
        public bool DeleteDataFromService { get; set; }
    }
}

namespace BRARENEX.Workflow.Dto
{
    /// <summary>A staged mailbox operation of the organization (OrganizationID) as IExgMailboxTransaction records it.</summary>
    public class ExchangeMailboxStagingDto
    {
        public int OrganizationID { get; set; }
        public string Name { get; set; }
        public string BatchDescription { get; set; }
        public System.DateTime? ExchangeScheduledDate { get; set; }
        public int TotalUsersInBatch { get; set; }
        public int OwnerId { get; set; }
        public int User { get; set; }
        public string Source { get; set; }
        public int MailboxServerRolesId { get; set; }
    }

    /// <summary>The on-premises organization's auto-discover settings: its Exchange server and the service account.</summary>
    public class OrgAutoDiscoverSettingsDto
    {
        public string MachineName { get; set; }
        public string ServiceUserName { get; set; }
        public string ServicePassword { get; set; }
        public string ServiceDomainName { get; set; }
        public string LocalDomain { get; set; }
    }

    /// <summary>The mailbox records of an Exchange server role: MailboxSkus, the role's mailbox database.</summary>
    public class MailboxServerRecordsDto
    {
        public int ServerRoleId { get; set; }
        public BRARENEX.DAL.Entities.ExgMailboxDatabase MailboxSkus { get; set; }
    }
}
