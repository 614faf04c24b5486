using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using BRARENEX.Common.Provisioning.Dtos.DnsServer;
using BRARENEX.Common.Provisioning.Dtos.WebServer;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.Website;
using BRARENEX.Workflow.Apis.Transactions;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Constants
{
    // The names WebsitesController reads: the kinds of its queued operations (QueuedOperation
    // rows' OperationTypeId, after the panel's OperationTypes), the states of a website and the
    // names of its requests.

    public enum OperationList
    {
        ImportWebsite = 4001, DeleteWebsite, StartWebsite, StopWebsite, EnableStats, DisableStats, AddSharedSsl, DeleteSharedSsl,
        AddDedicatedSsl, DeleteDedicatedSsl, UpdateIpAddress, AddParkedDomain, DeleteParkedDomain, AddHostHeader, DeleteHostHeader,
        AddVirtualDirectory, DeleteVirtualdirectory, GetWebsiteAppPoolDetails, UpdateWebsiteAppPoolDetails, RecycleApplicationpool,
        GetApplicationPoolProcessInformation, SaveUrlRedirectionSettings, SaveAccessPermissionsSettings, UpdateCustomErrors,
        SavePHPConfiguration, AddFtpUser, UpdateFtpUserStatus, UpdateFtpUserPassword, UpdateFtpUserPermission, DeleteFtpUser,
        GetDotNetInstalledVersions, Scripting, RestoreWebsite, AddCronJob, DeleteCronJob, CronJobEnableDisable, InstallAutomatedSsl,
        UninstallAutomatedSsl
    }

    /// <summary>The requests a web server's agent is sent through IIOTransaction.InvokeIoOperation.</summary>
    public enum AmazonOperationList { InstallSsl, GenerateCsr, GetApplicationPoolProcessInformation }

    public enum AmazonKeyStoreLocation { WebHosting }

    public enum DedicatedSslType { Dv, DvSan, Ov, Ev }

    /// <summary>How a DNS record of a website is named: by its domain, a host header or a parked domain.</summary>
    public enum DomainNameFormat { Domain, HostHeader, ParkedDomain }

    public enum ServerLoad { Normal = 0, Overloaded = 100 }

    public enum SiteStateTypes { Running, Stopped }

    /// <summary>A website row's StatusId: running (Active), stopped, or held by its web server and not imported yet.</summary>
    public enum WebsiteStatus { Active = 1, Stopped = 2, NotImported = 3 }

    public static class ConfigConstants
    {
        /// <summary>The most websites one web server takes (appSetting MaxVirtualDirectories, else 500).</summary>
        public static readonly int MaxVirtualDirectories = int.TryParse(System.Configuration.ConfigurationManager.AppSettings["MaxVirtualDirectories"], out var max) ? max : 500;
    }

    public static class HttpErrorCodeMessages
    {
        public const string NoFileExist = "The website has no files on its web server.";
    }

    public static class ResourceTypeConstants
    {
        public const string WindowsDns = "WindowsDns";
    }

    public static class WebsiteApplicationPoolInfo
    {
        public const string WebsiteApplicationPoolInfoId = "ApplicationPool";
    }
}

namespace BRARENEX.Workflow.Constants.Helpers
{
    /// <summary>Objects as the text the queued operations keep.</summary>
    public static class DataHelper
    {
        public static string SerializeObject(object value) => JsonConvert.SerializeObject(value);

        public static string SerializeToString<T>(T value)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }
    }

    /// <summary>A site of a web server as its agent holds it, under the website's system user.</summary>
    public class VirtualDirectoryElement
    {
        public long SiteId { get; set; }
        public string SiteName { get; set; }
        public string SystemUser { get; set; }
        public string PhysicalPath { get; set; }
        public string State { get; set; }
    }

    /// <summary>The sites a web server's agent holds.</summary>
    public class VirtualDirectoryHelper
    {
        private readonly List<VirtualDirectoryElement> _elements;

        public VirtualDirectoryHelper(IEnumerable<WebsitePDto> sites)
        {
            _elements = sites.Select(s => new VirtualDirectoryElement { SiteId = s.SiteId, SiteName = s.SiteName, SystemUser = s.ApplicationPoolName, PhysicalPath = s.PhysicalPath, State = s.State }).ToList();
        }

        public List<VirtualDirectoryElement> GetElement() => _elements;

        public List<VirtualDirectoryElement> GetElementList() => _elements;
    }

    /// <summary>The state of a Windows web server as its agent answers it (its "socket state").</summary>
    public class WindowsServerHelper
    {
        public int ServerId { get; set; }
        public VirtualDirectoryHelper VirtualDirectoriesHelper { get; set; }
        public WebServerTypeDto WebServerType { get; set; }
        public int WebServerTypeId => WebServerType?.Id ?? 0;
        /// <summary>The share of the most websites a server takes (ConfigConstants.MaxVirtualDirectories) it holds.</summary>
        public int ServerLoadPercentage => Math.Min(100, (VirtualDirectoriesHelper?.GetElementList().Count ?? 0) * 100 / Math.Max(ConfigConstants.MaxVirtualDirectories, 1));
        /// <summary>The shared certificates the server offers (none are kept here).</summary>
        public List<string> SharedSslHelpers { get; set; }
        public WinDnsServerHelper DnsServerHelper { get; set; }

        /// <summary>The application pool of the site whose system user is given, as its agent answers it: ok (200) or not found (404).</summary>
        public Dictionary<string, WebsiteOperationStatus> GetApplicationPool(string systemUserName)
        {
            using (var endpoint = new EndpointsTransaction().GetWebServerEndpoint(ServerId))
            {
                var pool = endpoint.GetApplicationPoolInfo(new ApplicationPoolPDto { Name = systemUserName });
                return new Dictionary<string, WebsiteOperationStatus>
                {
                    [WebsiteApplicationPoolInfo.WebsiteApplicationPoolInfoId] = pool == null ? new WebsiteOperationStatus { Code = "NotFound" }
                        : new WebsiteOperationStatus { Code = "OK", Name = pool.Name, State = pool.State, FrameworkVersion = pool.FrameworkVersion, PipelineMode = pool.PipelineMode }
                };
            }
        }
    }

    /// <summary>A DNS record of a zone on a Windows DNS server.</summary>
    public class DnsEntry
    {
        public string ZoneName { get; set; }
        public string Name { get; set; }
        public string RecordType { get; set; }
        public string Data { get; set; }
    }

    /// <summary>The records of a Windows DNS server, read and removed through its agent.</summary>
    public class WinDnsServerHelper
    {
        public int ServerId { get; set; }

        public DnsEntry GetSingleEntry(string zoneName, string name, string recordType)
        {
            using (var dns = new EndpointsTransaction().GetDnsServerEndpoint(ServerId))
            {
                var record = dns.DnsRecordExists(new DnsServerPDto { DomainName = zoneName, RecordName = name, RecordType = recordType })?.Records?.FirstOrDefault();
                return record == null ? null : new DnsEntry { ZoneName = zoneName, Name = record.RecordName, RecordType = record.RecordType, Data = record.RecordData };
            }
        }

        /// <summary>The DNS agent has no operation that removes one record: refused.</summary>
        public void Remove(DnsEntry entry) => throw new NotSupportedException("The DNS server's agent removes no single record (" + entry.Name + ").");
    }

    public static class WebsiteExtensions
    {
        /// <summary>Whether the value is one of those given (false when there is none).</summary>
        public static bool IsInEnum<T>(this T? value, params T[] values) where T : struct => value.HasValue && values.Contains(value.Value);

        /// <summary>A missing object answers 404, naming what is missing and the id it was asked by.</summary>
        public static void CheckNullObject(this object value, string name, string message, int id)
        {
            if (value == null)
                throw new System.Web.Http.HttpResponseException(new System.Net.Http.HttpResponseMessage(System.Net.HttpStatusCode.NotFound)
                {
                    Content = new System.Net.Http.StringContent(message ?? name + " not found for id " + id)
                });
        }
    }

    public static class ServerHelper
    {
        /// <summary>Each website of the group takes the state its site has on the web server.</summary>
        public static State GetWebsitesState(WebServerTypeDto webServerType, List<VirtualDirectoryElement> sites, IEnumerable<WebsiteDto> websites, State state)
        {
            foreach (var website in websites)
            {
                var site = sites.FirstOrDefault(s => string.Equals(s.SiteName, website.DisplayName, StringComparison.OrdinalIgnoreCase));
                if (site == null)
                    continue;
                website.State = site.State;
                state.Running += site.State == "Started" ? 1 : 0;
                state.Stopped += site.State == "Started" ? 0 : 1;
            }
            return state;
        }

        /// <summary>The application pool of the website's site (named after its system user) on its web server.</summary>
        public static ApplicationPoolDto GetWebsiteAppPoolObject(WebServerTypeDto webServerType, string systemUserName)
        {
            using (var endpoint = new EndpointsTransaction().GetWebServerEndpoint(webServerType.ServerId))
            {
                var pool = endpoint.GetApplicationPoolInfo(new ApplicationPoolPDto { Name = systemUserName });
                return new ApplicationPoolDto { ApplicationPoolName = pool?.Name ?? "", FrameworkVersion = pool?.FrameworkVersion, PipelineMode = pool?.PipelineMode, State = pool?.State };
            }
        }

        /// <summary>The DNS helper of a Windows DNS server resource.</summary>
        public static WinDnsServerHelper GetDnsHelper(ServerResourceDto dnsServer) => dnsServer?.SocketDetails?.DnsServerHelper;

        /// <summary>The system user the website runs as, then its FTP users.</summary>
        public static List<string> GetSystemWebsiteUsers(WebsiteDto website) => website == null ? new List<string>()
            : new[] { website.SystemUserName }.Concat(website.FtpUsers ?? new List<string>()).Where(u => !string.IsNullOrEmpty(u)).ToList();
    }

    /// <summary>Where a user's backups are kept: on the website's own web server.</summary>
    public static class ProviderHelper
    {
        public static StorageProviderDto GetStorageProvider(int userId) => new StorageProviderDto { UserId = userId, Name = "WebServer" };
    }

    public class StorageProviderDto
    {
        public int UserId { get; set; }
        public string Name { get; set; }
    }

    /// <summary>The count of a group's websites running and stopped.</summary>
    public class State
    {
        public int Running { get; set; }
        public int Stopped { get; set; }
    }

    /// <summary>What an agent answered for one part of a website (Code: an HttpStatusCode name).</summary>
    public class WebsiteOperationStatus
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string State { get; set; }
        public string FrameworkVersion { get; set; }
        public string PipelineMode { get; set; }
    }
}
