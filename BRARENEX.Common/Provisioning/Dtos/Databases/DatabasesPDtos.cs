// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.Databases, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.Databases
{
    /// <summary>
    /// All three members are plain strings. This type neither joins TargetPath with BackupFileName
    /// nor checks either for format.
    /// </summary>
    [DataContract]
    public class BackupDatabasePDto
    {
        [DataMember] public string DatabaseName { get; set; }
        [DataMember] public string BackupFileName { get; set; }
        [DataMember] public string TargetPath { get; set; }
    }

    [DataContract]
    public class ConnectivityPDto
    {
        [DataMember] public bool IsConnected { get; set; }
    }

    /// <summary>
    /// DataFileSize and LogFileSize are int, read 0 when absent, and get no unit from this type.
    /// </summary>
    [DataContract]
    public class CreateDatabasePDto
    {
        [DataMember] public string DatabaseName { get; set; }
        [DataMember] public string InstanceName { get; set; }
        [DataMember] public int DataFileSize { get; set; }
        [DataMember] public int LogFileSize { get; set; }
    }

    /// <summary>
    /// Every member is a plain string that reads null when absent. Provider, InstanceName and
    /// DatabaseName sit alongside the UserName and UserPassword pair and DevicePath.
    /// </summary>
    [DataContract]
    public class DatabaseBasePDto
    {
        [DataMember] public string Provider { get; set; }
        [DataMember] public string InstanceName { get; set; }
        [DataMember] public string DatabaseName { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string UserPassword { get; set; }
        [DataMember] public string DevicePath { get; set; }
    }

    [DataContract]
    public class DatabaseLoginsPDto
    {
        [DataMember] public List<string> Logins { get; set; }
    }

    /// <summary>
    /// Declares no members, like DatabaseServerSettingsPDto, DatabaseSizePDto and MoveDatabase
    /// below, so each serializes with no data.
    /// </summary>
    [DataContract]
    public class DatabaseRootPath
    {
    }

    [DataContract]
    public class DatabaseServerSettingsPDto
    {
    }

    [DataContract]
    public class DatabaseSizePDto
    {
    }

    /// <summary>
    /// Databases, like Logins and Users in the other list types here, has no initializer and is
    /// null until set.
    /// </summary>
    [DataContract]
    public class DatabasesPDto
    {
        [DataMember] public List<string> Databases { get; set; }
    }

    [DataContract]
    public class MoveDatabase
    {
    }

    [DataContract]
    public class UsersPDto
    {
        [DataMember] public List<string> Users { get; set; }
    }

}
