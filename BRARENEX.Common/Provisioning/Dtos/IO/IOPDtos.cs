// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.IO, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.IO
{
    [DataContract]
    public class DataStoreFolderPDto
    {
    }

    [DataContract]
    public class FileFolderPDto
    {
        // A file, folder or drive of a server: its name, full path, size (files) and last change.
        [DataMember] public string Name { get; set; }
        [DataMember] public string FullPath { get; set; }
        [DataMember] public bool IsFolder { get; set; }
        [DataMember] public long Size { get; set; }
        [DataMember] public DateTime LastModified { get; set; }
    }

    [DataContract]
    public class FileFoldersPDto
    {
        [DataMember] public List<FileFolderPDto> Items { get; set; }
    }

    [DataContract]
    public class FolderSecurityPDto
    {
        [DataMember] public string FolderPath { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Permission { get; set; }
    }

    [DataContract]
    public class UserPermissionsPDto
    {
        [DataMember] public List<FolderSecurityPDto> Permissions { get; set; }
    }

}
