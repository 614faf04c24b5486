// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.DnsServer, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.DnsServer
{
    /// <summary>
    /// SoaSerial and SoaTtl are uint, so neither can be negative and each ranges from 0 to
    /// 4,294,967,295. Records reuses DnsServerPDto for each entry and is null until set.
    /// </summary>
    [DataContract]
    public class DnsAdvEditorPDto
    {
        [DataMember] public string DomainName { get; set; }
        [DataMember] public string SoaAdminEmail { get; set; }
        [DataMember] public uint SoaSerial { get; set; }
        [DataMember] public uint SoaTtl { get; set; }
        [DataMember] public List<DnsServerPDto> Records { get; set; }
    }

    /// <summary>
    /// IsExist reads false when absent, and Records stays null until assigned, so readers cannot
    /// assume an empty list.
    /// </summary>
    [DataContract]
    public class DnsResultPDto
    {
        [DataMember] public bool IsExist { get; set; }
        [DataMember] public List<DnsServerPDto> Records { get; set; }
    }

    [DataContract]
    public class DnsSecServerPDto
    {
        [DataMember] public string DomainName { get; set; }
    }

    /// <summary>
    /// RecordData and OldRecordData are separate strings. Ttl is int here, unlike the uint SoaTtl
    /// of DnsAdvEditorPDto, so values above 2,147,483,647 do not fit.
    /// </summary>
    [DataContract]
    public class DnsServerPDto
    {
        [DataMember] public string DomainName { get; set; }
        [DataMember] public string RecordName { get; set; }
        [DataMember] public string RecordType { get; set; }
        [DataMember] public string RecordData { get; set; }
        [DataMember] public string OldRecordData { get; set; }
        [DataMember] public int Ttl { get; set; }
    }

    [DataContract]
    public class DnsServerSettingsPDto
    {
    }

    [DataContract]
    public class InputDnsPDto
    {
        [DataMember] public string DomainName { get; set; }
    }

    /// <summary>
    /// HostName, UserName and Password are plain strings that read null when absent, and this type
    /// checks none of them.
    /// </summary>
    [DataContract]
    public class SimpleDnsAuthenticationSettings
    {
        [DataMember] public string HostName { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Password { get; set; }
    }

}
