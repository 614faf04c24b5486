// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.FtpServer, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.FtpServer
{
    /// <summary>An FTP user of a website: its home folder, permission (Read, Write or ReadWrite) and state.</summary>
    [DataContract]
    public class FtpUserPDto
    {
        [DataMember] public string SiteName { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Password { get; set; }
        [DataMember] public string HomeFolder { get; set; }
        [DataMember] public string Permission { get; set; }
        [DataMember] public bool IsEnabled { get; set; }
    }

    [DataContract]
    public class FtpUsersPDto
    {
        [DataMember] public List<FtpUserPDto> Users { get; set; }
    }

    /// <summary>An FTP site of the FTP server; as a request, the server type asked about.</summary>
    [DataContract]
    public class FtpSitePDto
    {
        [DataMember] public string FtpServerType { get; set; }
        [DataMember] public string SiteName { get; set; }
        [DataMember] public int Port { get; set; }
        [DataMember] public string PhysicalPath { get; set; }
    }

    [DataContract]
    public class FtpSitesPDto
    {
        [DataMember] public List<FtpSitePDto> Sites { get; set; }
    }

}
