// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.Databases, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.Databases
{
    [DataContract]
    public class BackupDatabasePDto
    {
    }

    [DataContract]
    public class ConnectivityPDto
    {
    }

    [DataContract]
    public class CreateDatabasePDto
    {
    }

    [DataContract]
    public class DatabaseBasePDto
    {
    }

    [DataContract]
    public class DatabaseLoginsPDto
    {
    }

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

    [DataContract]
    public class DatabasesPDto
    {
    }

    [DataContract]
    public class MoveDatabase
    {
    }

    [DataContract]
    public class UsersPDto
    {
    }

}
