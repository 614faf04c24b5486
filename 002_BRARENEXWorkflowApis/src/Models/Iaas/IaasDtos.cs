using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Iaas
{
    /// <summary>
    /// A cloud's options for its machines, as a hierarchy: the regions, and the OS templates with the
    /// instance sizes each is run in. Sent with the account (access key and secret) and the region chosen.
    /// </summary>
    public class IaasConfigsDto
    {
        public string AccessKeyId { get; set; }
        public string SecretAccessKey { get; set; }
        public string Region { get; set; }
        public List<string> Regions { get; set; }
        public List<IaasOsTemplateConfigDto> OsTemplates { get; set; }
    }

    public class IaasOsTemplateConfigDto
    {
        public string OsTemplateName { get; set; }
        public List<string> InstanceSizes { get; set; }
    }

    /// <summary>The account and the OS template whose options are asked for.</summary>
    public class IaasOSTempConfigsDto
    {
        public string AccessKeyId { get; set; }
        public string SecretAccessKey { get; set; }
        public string Region { get; set; }
        [Required]
        public string OsTemplateName { get; set; }
    }

    public class IaasConfigMetaDataDto : StatusDto
    {
        public IaasConfigsDto IaasConfigs { get; set; }
    }

    /// <summary>A bucket that a cloud account (access key, secret, region) delivers its usage report to.</summary>
    public class IaasBucketConfigDto : StatusDto
    {
        public int BacketId { get; set; }
        public int OwnerId { get; set; }
        [Required]
        public string BucketName { get; set; }
        public string AccessKeyId { get; set; }
        public string SecretAccessKey { get; set; }
        public string Region { get; set; }
    }

    public class IaasBucketConfigSearchDto : PaginationDto
    {
        public int BacketId { get; set; }
        public string BucketName { get; set; }
    }

    public class IaasBucketConfigsDto : StatusDto
    {
        public List<IaasBucketConfigDto> IaasBucketConfigs { get; set; }
        public int TotalRecords { get; set; }
    }

    /// <summary>What one user's instances used by the report of one bucket (UserId 0: instances of no user).</summary>
    public class IaasBucketBillingListDto
    {
        public int BacketId { get; set; }
        public string BucketName { get; set; }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public List<string> ResourceIds { get; set; }
        public double UsageHours { get; set; }
    }

    public class IaasBucketBillingSearchDto : PaginationDto
    {
        public int BacketId { get; set; }
        public int UserId { get; set; }
    }

    public class IaasBucketBillingsDto : StatusDto
    {
        public List<IaasBucketBillingListDto> IaasBucketBillings { get; set; }
        public int TotalRecords { get; set; }
    }

    /// <summary>Gives the usage lines of an instance that matched no user to a user.</summary>
    public class UpdateIaasBucketBillingDto
    {
        public string ResourceId { get; set; }
        public int UserId { get; set; }
    }

    /// <summary>A report file taken from a bucket.</summary>
    public class IaasBucketFileDto : StatusDto
    {
        public int IaasBucketFileId { get; set; }
        public int BacketId { get; set; }
        public string FileName { get; set; }
        public bool IsMerged { get; set; }
    }

    public class IaasBucketFileSearchDto : PaginationDto
    {
        public int BacketId { get; set; }
    }

    public class IaasBucketFilesDto : StatusDto
    {
        public List<IaasBucketFileDto> IaasBucketFiles { get; set; }
        public int TotalRecords { get; set; }
    }

    /// <summary>The bucket file whose lines, read from the folder it was unpacked to, go into the billing.</summary>
    public class IaasBucketFileMergeDto
    {
        public int BacketId { get; set; }
        public string FileName { get; set; }
        public string SourceDirectory { get; set; }
    }

    /// <summary>One line of a report file.</summary>
    public class IaasBucketParserDto
    {
        public string ResourceId { get; set; }
        public string Region { get; set; }
        public string InstanceSize { get; set; }
        public double UsageHours { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.Virtualization
{
    public class VmUsageDataDtoSearchDto : PaginationDto
    {
        public int VirtualMachineId { get; set; }
        public int UserId { get; set; }
    }

    public class VmsUsageDataDtoDto : StatusDto
    {
        public List<VmUsageDataDto> VmsUsageData { get; set; }
        public int TotalRecords { get; set; }
    }
}
