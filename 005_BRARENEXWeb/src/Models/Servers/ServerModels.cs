using System;
using System.Collections.Generic;
using System.Net;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Servers
{
    /// <summary>
    /// A managed server as the servers pages show and post it (a control server of the API with its
    /// credential), with the roles configured on it and what its agent reports.
    /// </summary>
    public class ServerModel
    {
        public int ServerId { get; set; }
        public string ServerName { get; set; }
        /// <summary>The server under the names the report pages use.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ID { get { return ServerId; } set { ServerId = value; } }
        [Newtonsoft.Json.JsonIgnore]
        public string Name { get { return ServerName; } set { ServerName = value; } }
        public string ServerIp { get; set; }
        public string HostName { get; set; }
        public string Domain { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Platform { get; set; }
        public string RoleTypes { get; set; }
        public bool OnPremises { get; set; }
        public string ServerManagementMethod { get; set; }
        public string ManageMethod { get; set; }
        public string Action { get; set; }
        public string StateName { get; set; }
        public string Description { get; set; }
        public int? OwnerId { get; set; }
        public string Provider { get; set; }
        public string OsName { get; set; }
        public string OsType { get; set; }
        public string RamDisplay { get; set; }
        public int RAMID { get; set; }
        public bool HasRepoServerRole { get; set; }
        public bool? IsControlServer { get; set; }
        public bool IsSelected { get; set; }
        public int ClusterId { get; set; }
        public int AdminControlMethod { get; set; }
        public string ProjectAssigned { get; set; }

        /// <summary>The roles to configure, role id to server role id (0 for a new one).</summary>
        public List<KeyValuePair<int, int>> Roles { get; set; }

        /// <summary>Every server role, with the ones configured on this server marked.</summary>
        public List<ServerRoleItemModel> ServerRoles { get; set; }

        public List<ServerRepository> ServerRepositories { get; set; }

        // Usage of the server's memory and processors, as its agent reports them
        public long TotalVisibleMemorySize { get; set; }
        public long UsageData { get; set; }
        public double PercentageDataUsed { get; set; }
        public List<MemoryUsageModel> MemoryUsage { get; set; }
        public double LastCpubusyTimeStampTotalTimeProcesor { get; set; }
        public List<CpuUsageModel> CpuUsage { get; set; }
    }

    /// <summary>A server role and whether (under which id) it is configured on the server.</summary>
    public class ServerRoleItemModel
    {
        public int RoleId { get; set; }
        public string RoleName { get; set; }
        public int ServerRoleId { get; set; }
        public bool IsConfigured { get { return ServerRoleId > 0; } }
    }

    public class ServerRepository
    {
        public int RepositoryId { get; set; }
        public int ClusterId { get; set; }
    }

    public class MemoryUsageModel
    {
        public DateTime TimeStamp { get; set; }
        public long MemoryAvailableKb { get; set; }
        public long CacheBytes { get; set; }
        public long CommittedBytes { get; set; }
    }

    public class CpuUsageModel
    {
        public DateTime TimeStamp { get; set; }
        public double ProcessorTime { get; set; }
    }

    public class MemoryUsageParameter
    {
        public DateTime MemoryTimeStamp { get; set; }
        public float MemoryAvailablePercentage { get; set; }
        public double MemoryCachePercentage { get; set; }
        public double MemoryCommittedPercentage { get; set; }
    }

    public class CpuUsageParameter
    {
        public DateTime UsageTimeStamp { get; set; }
        public double CpuUsagePercentage { get; set; }
    }

    /// <summary>The last check of a server's agent: when, and what it answered (OK when it answered).</summary>
    public class ServerLogModel
    {
        public DateTime? OnLogged { get; set; }
        public DateTime? ChkDatetime { get; set; }
        public string ConnResultReason { get; set; }
        public string MSIMode { get; set; }
        public string MSIModeErrRes { get; set; }
    }

    /// <summary>The servers list's filters and page.</summary>
    public class ServersSearchModel : PaginationModel
    {
        public string ServerName { get; set; }
        public string ServerIp { get; set; }
        public int ClusterId { get; set; }
    }

    /// <summary>What a servers call of the API answered: its status and, on failure, why.</summary>
    public abstract class ServersApiResponseBase
    {
        public HttpStatusCode StatusCode { get; set; }
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class ServerApiResponse : ServersApiResponseBase
    {
        public ServerModel Model { get; set; }
        public List<ServerModel> ModelCombo { get; set; }
        public object Controlserviceexists { get; set; }
    }

    public class ServersApiResponse : ServersApiResponseBase
    {
        public List<ServerModel> Models { get; set; }
        public long TotalRecords { get; set; }
        public int TotalRecordCount { get; set; }
        public ServerLogModel Model { get; set; }
    }

    /// <summary>The servers a user may be given (DedicatedServerSettingsModel's AvailabeServers).</summary>
    public class ServersModel
    {
    }
}
