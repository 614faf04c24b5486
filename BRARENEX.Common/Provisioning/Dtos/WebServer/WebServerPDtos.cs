// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.WebServer, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.WebServer
{
    /// <summary>
    /// Each class here is a data contract for DataContractSerializer. It writes only members marked
    /// DataMember, names the contract after the class and its namespace after the CLR namespace,
    /// and orders members alphabetically. Renaming a class, a property or the namespace therefore
    /// changes the wire format that senders and receivers must share.
    /// </summary>
    [DataContract]
    public class AnonymousUserExistencePDto
    {
        [DataMember] public string UserName { get; set; }
        /// <summary>
        /// DataMember is not marked IsRequired here, so a message without this element deserializes
        /// to false, which a receiver cannot tell apart from an explicit false.
        /// </summary>
        [DataMember] public bool Exists { get; set; }
    }

    [DataContract]
    public class AnonymousUserPDto
    {
        [DataMember] public string SiteName { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Password { get; set; }
    }

    [DataContract]
    public class ApplicationPoolPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string FrameworkVersion { get; set; }
        [DataMember] public string PipelineMode { get; set; }
        /// <summary>
        /// State, like FrameworkVersion and PipelineMode above, is a free string: the contract
        /// enforces no set of values, and an omitted element leaves it null.
        /// </summary>
        [DataMember] public string State { get; set; }
    }

    [DataContract]
    public class ApplicationPoolProcessInfoPDto
    {
        [DataMember] public string Name { get; set; }
        [DataMember] public string State { get; set; }
        /// <summary>
        /// ProcessIds has no initializer, so it is null unless the sender sets it. An initializer
        /// added here would not help receivers, because DataContractSerializer creates objects
        /// without running constructors or field initializers.
        /// </summary>
        [DataMember] public List<int> ProcessIds { get; set; }
    }

    [DataContract]
    public class ApplicationPoolWithVDPDto
    {
        [DataMember] public string SiteName { get; set; }
        [DataMember] public string Name { get; set; }
        /// <summary>
        /// Holds directory names only, unlike VirtualDirectoriesPDto, whose list carries full
        /// VirtualDirectoryPDto objects.
        /// </summary>
        [DataMember] public List<string> VirtualDirectories { get; set; }
    }

    [DataContract]
    public class ApplicationPoolsWithVDPDto
    {
        /// <summary>
        /// Wraps the pool list in a contract of its own; an empty list and a missing one arrive
        /// differently, as an empty collection and as null.
        /// </summary>
        [DataMember] public List<ApplicationPoolWithVDPDto> ApplicationPools { get; set; }
    }

    [DataContract]
    public class AutomatedSslPDto
    {
        [DataMember] public string SiteName { get; set; }
        [DataMember] public string DomainName { get; set; }
    }

    /// <summary>
    /// No data members: it serializes to an empty element, and since it does not implement
    /// IExtensibleDataObject, any members a sender adds are dropped when it is read.
    /// </summary>
    [DataContract]
    public class BandwidthFolerManagerPDto
    {
    }

    [DataContract]
    public class CandISitePDto
    {
    }

    [DataContract]
    public class CronJobPDto
    {
        [DataMember] public string SiteName { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Command { get; set; }
        [DataMember] public string Schedule { get; set; }
    }

    [DataContract]
    public class CustomErrorPDto
    {
        [DataMember] public string SiteName { get; set; }
        /// <summary>
        /// An omitted StatusCode reads as 0; the contract puts no range on it.
        /// </summary>
        [DataMember] public int StatusCode { get; set; }
        [DataMember] public string Path { get; set; }
        [DataMember] public string ResponseMode { get; set; }
    }

    [DataContract]
    public class CustomErrorsPDto
    {
        [DataMember] public List<CustomErrorPDto> CustomErrors { get; set; }
    }

    [DataContract]
    public class DedicatedSslPDto
    {
        [DataMember] public string SiteName { get; set; }
        [DataMember] public string CertificateText { get; set; }
        [DataMember] public string PrivateKeyText { get; set; }
        [DataMember] public string Subject { get; set; }
        [DataMember] public string Thumbprint { get; set; }
        [DataMember] public bool Automated { get; set; }
        /// <summary>
        /// IssuedDate and ExpiryDate are non-nullable, so when left unset they go over the wire as
        /// DateTime.MinValue rather than as an absent value.
        /// </summary>
        [DataMember] public DateTime IssuedDate { get; set; }
        [DataMember] public DateTime ExpiryDate { get; set; }
    }

    [DataContract]
    public class DomainControllersPDto
    {
        [DataMember] public List<string> DomainControllers { get; set; }
    }

    [DataContract]
    public class DotNetInstalledVersionsPDto
    {
        [DataMember] public List<string> Versions { get; set; }
    }

    [DataContract]
    public class FrameworkVersionsPDto
    {
    }

    [DataContract]
    public class GenerateCsrPDto
    {
        [DataMember] public string SiteName { get; set; }
        [DataMember] public string CommonName { get; set; }
        [DataMember] public string Organization { get; set; }
        [DataMember] public string OrganizationUnit { get; set; }
        [DataMember] public string City { get; set; }
        [DataMember] public string State { get; set; }
        [DataMember] public string Country { get; set; }
        [DataMember] public string Email { get; set; }
        /// <summary>
        /// KeySize is 0 when omitted; the contract itself checks no range.
        /// </summary>
        [DataMember] public int KeySize { get; set; }
        [DataMember] public string Csr { get; set; }
    }

    [DataContract]
    public class HostHeaderPDto
    {
        [DataMember] public string SiteName { get; set; }
        [DataMember] public string HostHeader { get; set; }
        [DataMember] public string IpAddress { get; set; }
        /// <summary>
        /// Port is 0 when omitted. The contract does not check it against the 0 to 65535 port
        /// range, and an int can hold values outside it.
        /// </summary>
        [DataMember] public int Port { get; set; }
        [DataMember] public bool IsParkedDomain { get; set; }
    }

    [DataContract]
    public class HostHeadersPDto
    {
        [DataMember] public List<HostHeaderPDto> HostHeaders { get; set; }
    }

    [DataContract]
    public class LetsencryptPDto
    {
        /// <summary>
        /// Each certificate reuses DedicatedSslPDto, so every entry carries all of that type's
        /// members, the DateTime rule for IssuedDate and ExpiryDate included.
        /// </summary>
        [DataMember] public List<DedicatedSslPDto> Certificates { get; set; }
    }

    [DataContract]
    public class ScriptingPDto
    {
        [DataMember] public string SiteName { get; set; }
        [DataMember] public string Version { get; set; }
        [DataMember] public List<string> Arguments { get; set; }
    }

    [DataContract]
    public class ScriptingStatusPDto
    {
        [DataMember] public bool IsInstalled { get; set; }
        [DataMember] public string Version { get; set; }
    }

    [DataContract]
    public class ServerIpPDto
    {
    }

    [DataContract]
    public class ServerIpsPDto
    {
        /// <summary>
        /// Addresses are plain strings; no format check happens during serialization.
        /// </summary>
        [DataMember] public List<string> IpAddresses { get; set; }
    }

    [DataContract]
    public class ServerWebsitesPDto
    {
        /// <summary>
        /// Same shape as WebsiteListPDto but a distinct contract name, so a message written as one
        /// type is not read as the other.
        /// </summary>
        [DataMember] public List<WebsitePDto> Websites { get; set; }
    }

    [DataContract]
    public class StatSiteInfoPDto
    {
        [DataMember] public string SiteName { get; set; }
        [DataMember] public string DomainName { get; set; }
        [DataMember] public List<string> Aliases { get; set; }
        /// <summary>
        /// Non-nullable like the SSL dates: unset means DateTime.MinValue.
        /// </summary>
        [DataMember] public DateTime CreatedDate { get; set; }
    }

    [DataContract]
    public class SystemUsersPDto
    {
        [DataMember] public List<string> Users { get; set; }
    }

    [DataContract]
    public class VirtualDirectoriesPDto
    {
        [DataMember] public List<VirtualDirectoryPDto> VirtualDirectories { get; set; }
    }

    [DataContract]
    public class VirtualDirectoryPDto
    {
        [DataMember] public string SiteName { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string PhysicalPath { get; set; }
        [DataMember] public string ApplicationPoolName { get; set; }
        [DataMember] public bool RequireSsl { get; set; }
        /// <summary>
        /// Exists defaults to false when omitted, as with the other bool members.
        /// </summary>
        [DataMember] public bool Exists { get; set; }
    }

    [DataContract]
    public class WebMailPDto
    {
    }

    [DataContract]
    public class WebServerInputPDto
    {
        [DataMember] public string SiteName { get; set; }
    }

    [DataContract]
    public class WebStatPDto
    {
        [DataMember] public string SiteName { get; set; }
        [DataMember] public string DomainName { get; set; }
        [DataMember] public List<string> Aliases { get; set; }
    }

    [DataContract]
    public class WebserverSettingsPDto
    {
    }

    [DataContract]
    public class WebsiteCreationInputPDto
    {
    }

    [DataContract]
    public class WebsiteCreationStatusPDto
    {
    }

    [DataContract]
    public class WebsiteExistencePDto
    {
        [DataMember] public string SiteName { get; set; }
        /// <summary>
        /// Same pattern as AnonymousUserExistencePDto: a name plus a bool that reads false when the
        /// element is missing.
        /// </summary>
        [DataMember] public bool Exists { get; set; }
    }

    [DataContract]
    public class WebsiteListPDto
    {
        [DataMember] public List<WebsitePDto> Websites { get; set; }
    }

    [DataContract]
    public class WebsitePDto
    {
        /// <summary>
        /// SiteId is a long rather than an int, so ids beyond Int32.MaxValue (2147483647) fit; it
        /// is 0 when omitted.
        /// </summary>
        [DataMember] public long SiteId { get; set; }
        [DataMember] public string SiteName { get; set; }
        [DataMember] public string DomainName { get; set; }
        [DataMember] public string PhysicalPath { get; set; }
        [DataMember] public string ApplicationPoolName { get; set; }
        [DataMember] public string IpAddress { get; set; }
        [DataMember] public int Port { get; set; }
        [DataMember] public string State { get; set; }
    }

    [DataContract]
    public class WebsiteStatePDto
    {
        [DataMember] public string SiteName { get; set; }
        [DataMember] public string State { get; set; }
    }

}
