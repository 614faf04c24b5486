// Provisioning DTOs of BRARENEX.Common.Provisioning.Dtos.WebServer, shared by the endpoints (004), the API (002) and the agents' stand-in.
// Written from their callers: only the members that code reads or sets; the others are empty contracts.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BRARENEX.Common.Provisioning.Dtos.WebServer
{
    [DataContract]
    public class AnonymousUserExistencePDto
    {
    }

    [DataContract]
    public class AnonymousUserPDto
    {
    }

    [DataContract]
    public class ApplicationPoolPDto
    {
    }

    [DataContract]
    public class ApplicationPoolProcessInfoPDto
    {
    }

    [DataContract]
    public class ApplicationPoolWithVDPDto
    {
    }

    [DataContract]
    public class ApplicationPoolsWithVDPDto
    {
    }

    [DataContract]
    public class AutomatedSslPDto
    {
    }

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
    }

    [DataContract]
    public class CustomErrorPDto
    {
    }

    [DataContract]
    public class CustomErrorsPDto
    {
    }

    [DataContract]
    public class DedicatedSslPDto
    {
    }

    [DataContract]
    public class DomainControllersPDto
    {
    }

    [DataContract]
    public class DotNetInstalledVersionsPDto
    {
    }

    [DataContract]
    public class FrameworkVersionsPDto
    {
    }

    [DataContract]
    public class GenerateCsrPDto
    {
    }

    [DataContract]
    public class HostHeaderPDto
    {
    }

    [DataContract]
    public class HostHeadersPDto
    {
    }

    [DataContract]
    public class LetsencryptPDto
    {
    }

    [DataContract]
    public class ScriptingPDto
    {
    }

    [DataContract]
    public class ScriptingStatusPDto
    {
    }

    [DataContract]
    public class ServerIpPDto
    {
    }

    [DataContract]
    public class ServerIpsPDto
    {
    }

    [DataContract]
    public class ServerWebsitesPDto
    {
    }

    [DataContract]
    public class StatSiteInfoPDto
    {
    }

    [DataContract]
    public class SystemUsersPDto
    {
    }

    [DataContract]
    public class VirtualDirectoriesPDto
    {
    }

    [DataContract]
    public class VirtualDirectoryPDto
    {
    }

    [DataContract]
    public class WebMailPDto
    {
    }

    [DataContract]
    public class WebServerInputPDto
    {
    }

    [DataContract]
    public class WebStatPDto
    {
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
    }

    [DataContract]
    public class WebsiteListPDto
    {
    }

    [DataContract]
    public class WebsitePDto
    {
    }

    [DataContract]
    public class WebsiteStatePDto
    {
    }

}
