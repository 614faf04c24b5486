using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Website
{
    // The websites job's DTOs, written from WebsitesController, WebsiteIOController and the
    // transactions that read a website.

    public class WebsiteDto : StatusDto
    {
        public int WebsiteId { get; set; }
        public string DisplayName { get; set; }
        public string DomainName { get; set; }
        public int OwnerId { get; set; }
        public string OwnerName { get; set; }
        /// <summary>The web server's id, as WebsitesController reads it (text).</summary>
        public string ServerId { get; set; }
        public string ServerName { get; set; }
        public int ServerRoleId { get; set; }
        public string IpAddress { get; set; }
        public string Path { get; set; }
        public string SystemUserName { get; set; }
        public string SysUserPassword { get; set; }
        /// <summary>The site's state on its web server: Running or Stopped.</summary>
        public string State { get; set; }
        public int StatusId { get; set; }
        public DateTime CreatedDate { get; set; }
        public string Notes { get; set; }
        public int? WebsiteTagId { get; set; }
        public int LastModifiedBy { get; set; }

        // The names WebsitesController reads. A website answers under its domain; its system user
        // is its site's user on the web server (no user id of its own); the panel keeps no
        // dedicated certificate, IP address record or DNS records of a website.
        public string CommonName => DomainName;
        public int SystemUserId => 0;
        public int? DedicatedSslId => null;
        public int? IpAddressRecordId => null;
        public List<WebsiteDnsDto> Dnses { get; set; } = new List<WebsiteDnsDto>();
        public List<WebsiteDns.HostHeaderDto> HostHeaders { get; set; } = new List<WebsiteDns.HostHeaderDto>();
        public List<string> FtpUsers { get; set; }
        /// <summary>Imported: the website is the panel's (not only its web server's).</summary>
        public bool SetupCompleted { get; set; }
        /// <summary>The web server the website is on.</summary>
        public int? ImplementationServerId => int.TryParse(ServerId, out var id) ? id : (int?)null;
        public WebServerTypeDto WebServerType => new WebServerTypeDto { ServerId = ImplementationServerId ?? 0 };
    }

    /// <summary>The kind of web server a website is on: IIS (1), the only one the agents run.</summary>
    public class WebServerTypeDto
    {
        public int Id { get; set; } = 1;
        public string Name { get; set; } = "IIS";
        public int ServerId { get; set; }
    }

    public class WebsiteDnsDto
    {
        public int DnsId { get; set; }
        public string DomainName { get; set; }
    }

    /// <summary>A filter of a search: the name of a field and the value it must have.</summary>
    public class Filter
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>A search with filters; its result is paged by ToPaging.</summary>
    public class FilteredSearchDto : PaginationDto
    {
        public List<Filter> Filters { get; set; }

        public string FilterValue(string name) => Filters?.FirstOrDefault(x => x.Name == name)?.Value;

        /// <summary>The result carries the page asked for.</summary>
        public void ToPaging(PagedItemsDto result)
        {
            result.Page = Page;
            result.PageSize = PageSize;
        }
    }

    public abstract class PagedItemsDto : StatusDto
    {
        public int Page { get; set; }
        public int PageSize { get; set; }
        public int TotalCount { get; set; }
    }

    public class WebsitesDto : PagedItemsDto
    {
        public List<WebsiteDto> Items { get; set; }
    }

    public class WebsiteSearchDto : FilteredSearchDto { }

    public class ImportWebsiteSearchDto : FilteredSearchDto { }

    /// <summary>An input of a queued operation: its tag and value.</summary>
    public class QuedOperationInputs
    {
        public string Tag { get; set; }
        public string Value { get; set; }
    }

    public class StateViewModel
    {
        public string VmName { get; set; }
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public BRARENEX.Workflow.Constants.SiteStateTypes SiteState { get; set; }
    }

    public class ImportWebsiteDto
    {
        /// <summary>The id of the website held by its web server (GET websites/system).</summary>
        [Range(1, int.MaxValue)]
        public int WebsiteId { get; set; }
        public string DisplayName { get; set; }
        public string Cname { get; set; }
    }

    public class TransferWebsiteDto
    {
        public int? DataCenterId { get; set; }
        public string Zone { get; set; }
        public int? ServerRoleId { get; set; }
        public int? ServerId { get; set; }
    }

    public class WebsiteRestoreDto
    {
        /// <summary>The backup file to restore from (the newest when none is named).</summary>
        public string BackupFile { get; set; }
    }

    public class WebsiteUpdateDto
    {
        public int WebsiteId { get; set; }
        public int? WebsiteTagId { get; set; }
        public string Notes { get; set; }
    }

    public class SslDto
    {
        [Range(1, int.MaxValue)]
        public int SslId { get; set; }
        /// <summary>A certificate the web server holds for the site: its subject, thumbprint, dates and whether it is automated (Let's Encrypt).</summary>
        public string Subject { get; set; }
        public string Thumbprint { get; set; }
        public bool Automated { get; set; }
        public DateTime? IssuedDate { get; set; }
        public DateTime? ExpiryDate { get; set; }
    }

    public class DedicatedSslDto
    {
        /// <summary>True: install the certificate through the server's agent at once.</summary>
        public bool? Flag { get; set; }
        [Required]
        public string CertificateText { get; set; }
        [Required]
        public string PrivateKeyText { get; set; }
    }

    public class CSRDto
    {
        [Required]
        public string Country { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string Company { get; set; }
        public string Department { get; set; }
    }

    /// <summary>The certificate request a web server made for a website.</summary>
    public class CsrResultDto : StatusDto
    {
        public string CommonName { get; set; }
        public string Csr { get; set; }
    }

    public class IPAddressDto
    {
        [Range(1, int.MaxValue)]
        public int IPAddressId { get; set; }
        public bool Flag { get; set; }
    }

    public class VirtualDirectoryDto
    {
        [Required]
        public string VirtualDirectoryName { get; set; }
        public string PhysicalPath { get; set; }
        public string SysUserPassword { get; set; }
    }

    public class ApplicationPoolDto : IDisposable
    {
        public string ApplicationPoolName { get; set; }
        public string FrameworkVersion { get; set; }
        public string PipelineMode { get; set; }
        public string State { get; set; }

        public void Dispose()
        {
        }
    }

    public class UrlRedirectionDto
    {
        public string RedirectUrl { get; set; }
        public bool IsEnabled { get; set; }
    }

    public class AccessPermissionDto
    {
        public string Path { get; set; }
        public string UserName { get; set; }
        public string Permission { get; set; }
    }

    public class CustomErrorDto
    {
        public int StatusCode { get; set; }
        public string Path { get; set; }
        public string ResponseMode { get; set; }
    }

    public class CustomErrorsDto : StatusDto
    {
        public List<CustomErrorDto> CustomErrors { get; set; } = new List<CustomErrorDto>();
    }

    public class PHPConfigurationDto
    {
        public string Version { get; set; }
    }

    public class ScriptingInputModel
    {
        public string Command { get; set; }
        public List<Filter> ArgumentsList { get; set; } = new List<Filter>();
    }

    public enum CronJobInterval { Minutes = 1, Hours, Days, Weeks, Months }

    public class CronJobDto
    {
        public int CronJobId { get; set; }
        public int WebsiteId { get; set; }
        [Required]
        public string Command { get; set; }
        [Range(1, int.MaxValue)]
        public int RepeatEveryCount { get; set; }
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public CronJobInterval RepeatEveryInterval { get; set; }
        public bool IsEnabled { get; set; } = true;
    }

    public class AutomatedSslDto
    {
        public int WebsiteId { get; set; }
    }
}
