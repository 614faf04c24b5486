// The web server (IIS) agent of the stand-in (see Program.cs). It holds no canned sites: its sites are
// those of the IIS configuration file (applicationHost.config) it is pointed at (Agents.exe [port]
// [config file]) or is asked to read (GetServerWebsites), and those created through the endpoint
// (CreateWebsite). A site read from a file is recorded once; from then on what the agent holds is
// kept in memory: application pools, bindings (host headers, parked domains), virtual directories,
// custom errors, state, anonymous users, cron jobs, statistics sites and certificates (one given, or an
// automated one recorded with its dates: no certificate authority is reached). Its folders are the file-system agent's.
// It keeps, by site, the scripting installed on it (PHP, Perl, ColdFusion; .NET is its pool's version)
// and, by folder, the users' access rights set on it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Xml.Linq;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.IO;
using BRARENEX.Common.Provisioning.Dtos.WebServer;
using BRARENEX.Common.Provisioning.Dtos.Rbx;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;

namespace Agents
{
    public class WebServerAgent
    {
        public const string Started = "Started", Stopped = "Stopped";

        /// <summary>The IIS configuration file the agent is pointed at, when it is.</summary>
        public static string ConfigFile;

        readonly IOAgent _io;
        readonly Dictionary<string, WebsitePDto> _sites = Names.Map<WebsitePDto>();
        readonly Dictionary<string, ApplicationPoolPDto> _pools = Names.Map<ApplicationPoolPDto>();
        readonly Dictionary<string, AnonymousUserPDto> _users = Names.Map<AnonymousUserPDto>();
        readonly Dictionary<string, AsymmetricCipherKeyPair> _requestKeys = Names.Map<AsymmetricCipherKeyPair>();
        readonly List<HostHeaderPDto> _headers = new List<HostHeaderPDto>();
        readonly List<VirtualDirectoryPDto> _dirs = new List<VirtualDirectoryPDto>();
        readonly List<CustomErrorPDto> _errors = new List<CustomErrorPDto>();
        readonly List<CronJobPDto> _jobs = new List<CronJobPDto>();
        readonly HashSet<string> _read = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        readonly HashSet<string> _sslRoots = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public WebServerAgent(IOAgent io)
        {
            _io = io;
        }

        static bool Same(string a, string b) => string.Equals(a ?? "", b ?? "", StringComparison.OrdinalIgnoreCase);

        WebsitePDto Site(string name) => name != null && _sites.TryGetValue(name, out var site) ? site : null;

        WebsitePDto Known(string name) => Site(name) ?? throw new InvalidOperationException("The web site " + name + " does not exist.");

        /// <summary>The bindings in use: each site's own binding and its host headers.</summary>
        IEnumerable<HostHeaderPDto> Bindings() => _sites.Values.Select(s => new HostHeaderPDto { SiteName = s.SiteName, HostHeader = s.DomainName, IpAddress = s.IpAddress, Port = s.Port }).Concat(_headers);

        string BindingInUse(string ip, int port, string host) => Bindings().FirstOrDefault(b => Same(b.IpAddress, ip) && b.Port == port && Same(b.HostHeader, host))?.SiteName;

        StatusPDto Record(WebsitePDto site)
        {
            if (string.IsNullOrWhiteSpace(site?.SiteName) || string.IsNullOrWhiteSpace(site.PhysicalPath))
                return Program.Failed("A web site needs a name and a physical path.");
            if (Site(site.SiteName) != null)
                return Program.Failed("A web site named " + site.SiteName + " exists.");
            site.IpAddress = string.IsNullOrEmpty(site.IpAddress) ? "*" : site.IpAddress;
            site.Port = site.Port > 0 ? site.Port : 80;
            var user = BindingInUse(site.IpAddress, site.Port, site.DomainName);
            if (user != null)
                return Program.Failed("The binding " + site.IpAddress + ":" + site.Port + ":" + site.DomainName + " is used by " + user + ".");
            site.SiteId = site.SiteId > 0 && _sites.Values.All(s => s.SiteId != site.SiteId) ? site.SiteId : _sites.Values.Select(s => s.SiteId).DefaultIfEmpty(0).Max() + 1;
            site.ApplicationPoolName = string.IsNullOrEmpty(site.ApplicationPoolName) ? site.SiteName : site.ApplicationPoolName;
            site.State = site.State ?? Started;
            if (!_pools.ContainsKey(site.ApplicationPoolName))
                _pools[site.ApplicationPoolName] = new ApplicationPoolPDto { Name = site.ApplicationPoolName, FrameworkVersion = "v4.0", PipelineMode = "Integrated", State = Started };
            if (!Directory.Exists(site.PhysicalPath))
                lock (_io) _io.CreateFolder(site.PhysicalPath);
            _sites[site.SiteName] = site;
            return Program.Succeeded();
        }

        /// <summary>
        /// The sites of an IIS configuration file: each &lt;site&gt; with its root application's pool and
        /// folder, its first binding and the others as host headers, its other applications as virtual
        /// directories; the pools of &lt;applicationPools&gt;. A site is recorded the first time it is read.
        /// </summary>
        List<WebsitePDto> Read(string file)
        {
            var host = XDocument.Load(file).Root?.Element("system.applicationHost");
            foreach (var pool in host?.Element("applicationPools")?.Elements("add") ?? Enumerable.Empty<XElement>())
                if (!_pools.ContainsKey((string)pool.Attribute("name")))
                    _pools[(string)pool.Attribute("name")] = new ApplicationPoolPDto { Name = (string)pool.Attribute("name"), FrameworkVersion = (string)pool.Attribute("managedRuntimeVersion") ?? "v4.0", PipelineMode = (string)pool.Attribute("managedPipelineMode") ?? "Integrated", State = Started };
            var names = new List<string>();
            foreach (var element in host?.Element("sites")?.Elements("site") ?? Enumerable.Empty<XElement>())
            {
                var name = (string)element.Attribute("name");
                names.Add(name);
                if (!_read.Add(file + "|" + name))
                    continue;
                var applications = element.Elements("application").Select(a => new VirtualDirectoryPDto
                {
                    SiteName = name, Name = ((string)a.Attribute("path") ?? "/").Trim('/'), ApplicationPoolName = (string)a.Attribute("applicationPool"),
                    PhysicalPath = Environment.ExpandEnvironmentVariables((string)a.Elements("virtualDirectory").FirstOrDefault(v => (string)v.Attribute("path") == "/")?.Attribute("physicalPath") ?? "")
                }).ToList();
                var bindings = element.Element("bindings")?.Elements("binding").Select(b => ((string)b.Attribute("bindingInformation") ?? "").Split(':')).Where(b => b.Length == 3).ToList() ?? new List<string[]>();
                var root = applications.FirstOrDefault(a => a.Name == "");
                var site = new WebsitePDto
                {
                    SiteId = (long?)element.Attribute("id") ?? 0, SiteName = name, PhysicalPath = root?.PhysicalPath, ApplicationPoolName = root?.ApplicationPoolName,
                    IpAddress = bindings.FirstOrDefault()?[0], Port = bindings.Count > 0 && int.TryParse(bindings[0][1], out var port) ? port : 80, DomainName = bindings.FirstOrDefault()?[2],
                    State = (string)element.Attribute("serverAutoStart") == "false" ? Stopped : Started
                };
                if (!Record(site).IsSucceed)
                    continue;
                foreach (var binding in bindings.Skip(1))
                    AddHostHeader(new HostHeaderPDto { SiteName = name, IpAddress = binding[0], Port = int.TryParse(binding[1], out var p) ? p : 80, HostHeader = binding[2] });
                foreach (var directory in applications.Where(a => a.Name != ""))
                    CreateVirtualDirectory(directory);
            }
            return names.Select(Site).Where(s => s != null).ToList();
        }

        #region Sites

        public ServerWebsitesPDto GetServerWebsites(string webserverConfigFile) => new ServerWebsitesPDto { Websites = Read(webserverConfigFile) };

        /// <summary>The sites held (those of the configuration file it is pointed at are read first); the name or domain given, when given, picks one.</summary>
        public WebsiteListPDto GetAllWebsites(WebsitePDto website)
        {
            if (!string.IsNullOrEmpty(ConfigFile) && File.Exists(ConfigFile))
                Read(ConfigFile);
            return new WebsiteListPDto
            {
                Websites = _sites.Values.Where(s => (string.IsNullOrEmpty(website?.SiteName) || Same(s.SiteName, website.SiteName)) && (string.IsNullOrEmpty(website?.DomainName) || Same(s.DomainName, website.DomainName)))
                    .OrderBy(s => s.SiteId).ToList()
            };
        }

        public StatusPDto CreateWebsite(WebsitePDto websitePDto)
        {
            websitePDto.SiteId = 0;
            return Record(websitePDto);
        }

        public WebsitePDto GetSiteInfo(WebsitePDto websitePDto) => Site(websitePDto?.SiteName) ?? _sites.Values.FirstOrDefault(s => s.SiteId == websitePDto?.SiteId) ?? Known(websitePDto?.SiteName);

        /// <summary>Changes the folder, pool and binding of a site to those given.</summary>
        public StatusPDto SetSiteInfo(WebsitePDto websitePDto)
        {
            var site = Site(websitePDto?.SiteName);
            if (site == null)
                return Program.Failed("The web site " + websitePDto?.SiteName + " does not exist.");
            var ip = websitePDto.IpAddress ?? site.IpAddress;
            var port = websitePDto.Port > 0 ? websitePDto.Port : site.Port;
            var host = websitePDto.DomainName ?? site.DomainName;
            var user = BindingInUse(ip, port, host);
            if (user != null && !Same(user, site.SiteName))
                return Program.Failed("The binding " + ip + ":" + port + ":" + host + " is used by " + user + ".");
            if (!string.IsNullOrEmpty(websitePDto.ApplicationPoolName) && !_pools.ContainsKey(websitePDto.ApplicationPoolName))
                return Program.Failed("The application pool " + websitePDto.ApplicationPoolName + " does not exist.");
            site.IpAddress = ip;
            site.Port = port;
            site.DomainName = host;
            site.PhysicalPath = websitePDto.PhysicalPath ?? site.PhysicalPath;
            site.ApplicationPoolName = websitePDto.ApplicationPoolName ?? site.ApplicationPoolName;
            return Program.Succeeded();
        }

        public StatusPDto DeleteWebsite(WebsitePDto websitePDto)
        {
            if (!_sites.Remove(websitePDto?.SiteName ?? ""))
                return Program.Failed("The web site " + websitePDto?.SiteName + " does not exist.");
            _headers.RemoveAll(h => Same(h.SiteName, websitePDto.SiteName));
            _dirs.RemoveAll(d => Same(d.SiteName, websitePDto.SiteName));
            _errors.RemoveAll(e => Same(e.SiteName, websitePDto.SiteName));
            _jobs.RemoveAll(j => Same(j.SiteName, websitePDto.SiteName));
            _sslRoots.Remove(websitePDto.SiteName);
            _stats.Remove(websitePDto.SiteName);
            _certificates.Remove(websitePDto.SiteName);
            return Program.Succeeded();
        }

        public WebsiteExistencePDto WebsiteExists(WebsiteExistencePDto inputPDto) => new WebsiteExistencePDto { SiteName = inputPDto?.SiteName, Exists = Site(inputPDto?.SiteName) != null };

        StatusPDto SetState(WebsitePDto websitePDto, string state)
        {
            var site = Site(websitePDto?.SiteName);
            if (site == null)
                return Program.Failed("The web site " + websitePDto?.SiteName + " does not exist.");
            site.State = state;
            return Program.Succeeded();
        }

        /// <summary>The site's settings back to the server's defaults: no custom errors, no SSL required, its pool's defaults.</summary>
        public StatusPDto RestoreDefault(WebsitePDto websitePDto)
        {
            var site = Site(websitePDto?.SiteName);
            if (site == null)
                return Program.Failed("The web site " + websitePDto?.SiteName + " does not exist.");
            _errors.RemoveAll(e => Same(e.SiteName, site.SiteName));
            _sslRoots.Remove(site.SiteName);
            _dirs.Where(d => Same(d.SiteName, site.SiteName)).ToList().ForEach(d => d.RequireSsl = false);
            if (_pools.TryGetValue(site.ApplicationPoolName, out var pool))
            {
                pool.FrameworkVersion = "v4.0";
                pool.PipelineMode = "Integrated";
            }
            return Program.Succeeded();
        }

        public StatusPDto StartSite(WebsitePDto websitePDto) => SetState(websitePDto, Started);

        public StatusPDto StopSite(WebsitePDto websitePDto) => SetState(websitePDto, Stopped);

        public WebsiteStatePDto GetSiteStatus(WebsiteStatePDto websiteStatePDto) => new WebsiteStatePDto { SiteName = websiteStatePDto?.SiteName, State = Known(websiteStatePDto?.SiteName).State };

        /// <summary>The web server is joined to no domain here: it names no domain controllers.</summary>
        public DomainControllersPDto GetDomainControllers() => new DomainControllersPDto { DomainControllers = new List<string>() };

        /// <summary>The IPv4 addresses of this machine's network interfaces.</summary>
        public ServerIpsPDto GetServerIpList(ServerIpPDto serverIpDto) => new ServerIpsPDto
        {
            IpAddresses = NetworkInterface.GetAllNetworkInterfaces().SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork).Select(a => a.Address.ToString()).Distinct().ToList()
        };

        #endregion

        #region Bindings: host headers and parked domains

        List<HostHeaderPDto> Headers(WebsitePDto site) => _headers.Where(h => Same(h.SiteName, site.SiteName)).ToList();

        public StatusPDto AddHostHeader(HostHeaderPDto hostHeaderPDto)
        {
            var site = Site(hostHeaderPDto?.SiteName);
            if (site == null)
                return Program.Failed("The web site " + hostHeaderPDto?.SiteName + " does not exist.");
            if (string.IsNullOrWhiteSpace(hostHeaderPDto.HostHeader))
                return Program.Failed("A host header needs a name.");
            hostHeaderPDto.IpAddress = string.IsNullOrEmpty(hostHeaderPDto.IpAddress) ? site.IpAddress : hostHeaderPDto.IpAddress;
            hostHeaderPDto.Port = hostHeaderPDto.Port > 0 ? hostHeaderPDto.Port : site.Port;
            var user = BindingInUse(hostHeaderPDto.IpAddress, hostHeaderPDto.Port, hostHeaderPDto.HostHeader);
            if (user != null)
                return Program.Failed("The binding " + hostHeaderPDto.IpAddress + ":" + hostHeaderPDto.Port + ":" + hostHeaderPDto.HostHeader + " is used by " + user + ".");
            hostHeaderPDto.SiteName = site.SiteName;
            _headers.Add(hostHeaderPDto);
            return Program.Succeeded();
        }

        public StatusPDto RemoveHostHeader(HostHeaderPDto hostHeaderPDto) =>
            _headers.RemoveAll(h => Same(h.SiteName, hostHeaderPDto?.SiteName) && Same(h.HostHeader, hostHeaderPDto.HostHeader)) > 0
                ? Program.Succeeded() : Program.Failed("The web site " + hostHeaderPDto?.SiteName + " has no host header " + hostHeaderPDto?.HostHeader + ".");

        public HostHeadersPDto GetHostHeaders(HostHeaderPDto hostHeaderPDto) => new HostHeadersPDto { HostHeaders = Headers(Known(hostHeaderPDto?.SiteName)) };

        #endregion

        #region Application pools

        public StatusPDto CreateApplicationPool(ApplicationPoolPDto appPoolPDto)
        {
            if (string.IsNullOrWhiteSpace(appPoolPDto?.Name))
                return Program.Failed("An application pool needs a name.");
            if (_pools.ContainsKey(appPoolPDto.Name))
                return Program.Failed("An application pool named " + appPoolPDto.Name + " exists.");
            appPoolPDto.FrameworkVersion = appPoolPDto.FrameworkVersion ?? "v4.0";
            appPoolPDto.PipelineMode = appPoolPDto.PipelineMode ?? "Integrated";
            appPoolPDto.State = Started;
            _pools[appPoolPDto.Name] = appPoolPDto;
            return Program.Succeeded();
        }

        public StatusPDto DeleteApplicationPool(ApplicationPoolPDto appPoolPDto)
        {
            var user = _sites.Values.Select(s => s.ApplicationPoolName).Concat(_dirs.Select(d => d.ApplicationPoolName)).FirstOrDefault(p => Same(p, appPoolPDto?.Name));
            if (user != null)
                return Program.Failed("The application pool " + appPoolPDto.Name + " is in use.");
            return _pools.Remove(appPoolPDto?.Name ?? "") ? Program.Succeeded() : Program.Failed("The application pool " + appPoolPDto?.Name + " does not exist.");
        }

        /// <summary>The pool named; none (null) when there is no such pool.</summary>
        public ApplicationPoolPDto GetApplicationPoolInfo(ApplicationPoolPDto appPoolPDto) =>
            appPoolPDto?.Name != null && _pools.TryGetValue(appPoolPDto.Name, out var pool) ? pool : null;

        /// <summary>No worker process runs here: a pool that exists has none; none (null) when there is no such pool.</summary>
        public ApplicationPoolProcessInfoPDto GetApplicationPoolProcessInfo(string appPoolName) =>
            appPoolName != null && _pools.TryGetValue(appPoolName, out var pool) ? new ApplicationPoolProcessInfoPDto { Name = pool.Name, State = pool.State, ProcessIds = new List<int>() } : null;

        public StatusPDto SetApplicationPoolInfo(ApplicationPoolPDto appPoolPDto)
        {
            if (appPoolPDto?.Name == null || !_pools.TryGetValue(appPoolPDto.Name, out var pool))
                return Program.Failed("The application pool " + appPoolPDto?.Name + " does not exist.");
            pool.FrameworkVersion = appPoolPDto.FrameworkVersion ?? pool.FrameworkVersion;
            pool.PipelineMode = appPoolPDto.PipelineMode ?? pool.PipelineMode;
            return Program.Succeeded();
        }

        /// <summary>
        /// The pools a site uses, each with the site's virtual directories in it ("" is the site's root);
        /// with no site named, every pool of the server with the sites' roots and directories in it.
        /// </summary>
        public ApplicationPoolsWithVDPDto GetApplicationPoolList(ApplicationPoolWithVDPDto appPooldto)
        {
            var one = !string.IsNullOrEmpty(appPooldto?.SiteName);
            var sites = one ? new List<WebsitePDto> { Known(appPooldto.SiteName) } : _sites.Values.ToList();
            var dirs = sites.SelectMany(site => new[] { new VirtualDirectoryPDto { SiteName = site.SiteName, Name = "", ApplicationPoolName = site.ApplicationPoolName } }.Concat(Dirs(site))).ToList();
            var pools = one ? dirs.Select(d => d.ApplicationPoolName).Distinct(StringComparer.OrdinalIgnoreCase) : _pools.Keys;
            return new ApplicationPoolsWithVDPDto
            {
                ApplicationPools = pools.Select(p => new ApplicationPoolWithVDPDto
                {
                    SiteName = appPooldto?.SiteName, Name = p,
                    VirtualDirectories = dirs.Where(d => Same(d.ApplicationPoolName, p)).Select(d => one ? d.Name : d.SiteName + "/" + d.Name).ToList()
                }).ToList()
            };
        }

        /// <summary>No worker process runs here: a pool that exists is recycled at once.</summary>
        public StatusPDto RecycleApplicationPool(WebsitePDto websitePDto)
        {
            var site = Site(websitePDto?.SiteName);
            var pool = websitePDto?.ApplicationPoolName ?? site?.ApplicationPoolName;
            return pool != null && _pools.ContainsKey(pool) ? Program.Succeeded() : Program.Failed("The application pool " + pool + " does not exist.");
        }

        #endregion

        #region Scripting and folder access rights

        readonly Dictionary<string, Dictionary<string, ScriptingPDto>> _scripting = Names.Map<Dictionary<string, ScriptingPDto>>();
        readonly List<FolderSecurityPDto> _acl = new List<FolderSecurityPDto>();

        /// <summary>The language is installed on the site with the version and arguments sent; once only.</summary>
        StatusPDto Install(string language, ScriptingPDto input)
        {
            var site = Site(input?.SiteName);
            if (site == null)
                return Program.Failed("The web site " + input?.SiteName + " does not exist.");
            if (!_scripting.TryGetValue(site.SiteName, out var installed))
                _scripting[site.SiteName] = installed = Names.Map<ScriptingPDto>();
            if (installed.ContainsKey(language))
                return Program.Failed(language + " is installed on the web site " + site.SiteName + ".");
            installed[language] = input;
            return Program.Succeeded();
        }

        StatusPDto UnInstall(string language, ScriptingPDto input) =>
            Site(input?.SiteName) != null && _scripting.TryGetValue(input.SiteName, out var installed) && installed.Remove(language)
                ? Program.Succeeded() : Program.Failed(language + " is not installed on the web site " + input?.SiteName + ".");

        ScriptingStatusPDto Installed(string language, ScriptingPDto input)
        {
            Known(input?.SiteName);
            var script = _scripting.TryGetValue(input.SiteName, out var installed) && installed.TryGetValue(language, out var s) ? s : null;
            return new ScriptingStatusPDto { IsInstalled = script != null, Version = script?.Version };
        }

        public StatusPDto PhpInstall(ScriptingPDto scriptingPDto) => Install("PHP", scriptingPDto);
        public StatusPDto PhpUnInstall(ScriptingPDto scriptingPDto) => UnInstall("PHP", scriptingPDto);
        public StatusPDto PerlInstall(ScriptingPDto scriptingPDto) => Install("Perl", scriptingPDto);
        public StatusPDto PerlUnInstall(ScriptingPDto scriptingPDto) => UnInstall("Perl", scriptingPDto);
        public ScriptingStatusPDto IsPerlInstalled(ScriptingPDto scriptingPDto) => Installed("Perl", scriptingPDto);
        public StatusPDto ColdFusionInstall(ScriptingPDto scriptingPDto) => Install("ColdFusion", scriptingPDto);
        public StatusPDto ColdFusionUnInstall(ScriptingPDto scriptingPDto) => UnInstall("ColdFusion", scriptingPDto);
        public ScriptingStatusPDto IsColdFusionInstalled(ScriptingPDto scriptingPDto) => Installed("ColdFusion", scriptingPDto);

        /// <summary>.NET of a site is its pool's framework version (v4.0 unless one is sent); removed, the pool runs no managed code ("").</summary>
        StatusPDto SetDotNet(ScriptingPDto input, string version)
        {
            var site = Site(input?.SiteName);
            if (site == null || !_pools.TryGetValue(site.ApplicationPoolName, out var pool))
                return Program.Failed("The web site " + input?.SiteName + " does not exist.");
            pool.FrameworkVersion = version;
            return Program.Succeeded();
        }

        public StatusPDto DotNetInstall(ScriptingPDto scriptingPDto) => SetDotNet(scriptingPDto, string.IsNullOrEmpty(scriptingPDto?.Version) ? "v4.0" : scriptingPDto.Version);
        public StatusPDto DotNetUnInstall(ScriptingPDto scriptingPDto) => SetDotNet(scriptingPDto, "");

        public DotNetInstalledVersionsPDto GetInstalledDotnetVersion(ScriptingPDto scriptingPDto) => new DotNetInstalledVersionsPDto
        {
            Versions = new[] { _pools.TryGetValue(Known(scriptingPDto?.SiteName).ApplicationPoolName, out var pool) ? pool.FrameworkVersion : null }.Where(v => !string.IsNullOrEmpty(v)).ToList()
        };

        static string Folder(string path) => (path ?? "").Replace('\\', '/').TrimEnd('/');

        /// <summary>The user's right on the folder (a FileSystemRights name, e.g. Read, Modify, FullControl), replacing the one it had.</summary>
        public StatusPDto SetPermissions(FolderSecurityPDto folderSecurity)
        {
            if (string.IsNullOrWhiteSpace(folderSecurity?.FolderPath) || string.IsNullOrWhiteSpace(folderSecurity.UserName))
                return Program.Failed("An access right needs a folder and a user.");
            if (!Enum.TryParse<System.Security.AccessControl.FileSystemRights>(folderSecurity.Permission, true, out _))
                return Program.Failed(folderSecurity.Permission + " is not a file system right.");
            folderSecurity.FolderPath = Folder(folderSecurity.FolderPath);
            _acl.RemoveAll(a => Same(a.FolderPath, folderSecurity.FolderPath) && Same(a.UserName, folderSecurity.UserName));
            _acl.Add(folderSecurity);
            return Program.Succeeded();
        }

        /// <summary>The access rights set on the folder and the folders in it.</summary>
        public UserPermissionsPDto GetAclPermissions(string folderPath) => new UserPermissionsPDto
        {
            Permissions = _acl.Where(a => Same(a.FolderPath, Folder(folderPath)) || a.FolderPath.StartsWith(Folder(folderPath) + "/", StringComparison.OrdinalIgnoreCase))
                .OrderBy(a => a.FolderPath).ThenBy(a => a.UserName).ToList()
        };

        #endregion

        #region Virtual directories

        VirtualDirectoryPDto Dir(VirtualDirectoryPDto input) => _dirs.FirstOrDefault(d => Same(d.SiteName, input?.SiteName) && Same(d.Name, input.Name?.Trim('/')));

        /// <summary>The site's root ("" or "/"), made from the site; null for a directory or an unknown site.</summary>
        VirtualDirectoryPDto Root(VirtualDirectoryPDto input)
        {
            var site = string.IsNullOrEmpty(input?.Name?.Trim('/')) ? Site(input?.SiteName) : null;
            return site == null ? null : new VirtualDirectoryPDto { SiteName = site.SiteName, Name = "", PhysicalPath = site.PhysicalPath, ApplicationPoolName = site.ApplicationPoolName, RequireSsl = _sslRoots.Contains(site.SiteName), Exists = true };
        }

        public StatusPDto CreateVirtualDirectory(VirtualDirectoryPDto virtualDirectory)
        {
            var site = Site(virtualDirectory?.SiteName);
            if (site == null)
                return Program.Failed("The web site " + virtualDirectory?.SiteName + " does not exist.");
            if (string.IsNullOrWhiteSpace(virtualDirectory.Name?.Trim('/')) || string.IsNullOrWhiteSpace(virtualDirectory.PhysicalPath))
                return Program.Failed("A virtual directory needs a name and a physical path.");
            if (Dir(virtualDirectory) != null)
                return Program.Failed("The web site " + site.SiteName + " has a virtual directory " + virtualDirectory.Name + ".");
            virtualDirectory.Name = virtualDirectory.Name.Trim('/');
            virtualDirectory.SiteName = site.SiteName;
            virtualDirectory.ApplicationPoolName = virtualDirectory.ApplicationPoolName ?? site.ApplicationPoolName;
            virtualDirectory.Exists = true;
            _dirs.Add(virtualDirectory);
            return Program.Succeeded();
        }

        public StatusPDto DeleteVirtualDirectory(VirtualDirectoryPDto virtualDirectory) =>
            _dirs.Remove(Dir(virtualDirectory) ?? new VirtualDirectoryPDto()) ? Program.Succeeded() : Program.Failed("The virtual directory " + virtualDirectory?.Name + " does not exist.");

        public VirtualDirectoryPDto VirtualDirectoryExists(VirtualDirectoryPDto virtualDirectory) =>
            Dir(virtualDirectory) ?? Root(virtualDirectory) ?? new VirtualDirectoryPDto { SiteName = virtualDirectory?.SiteName, Name = virtualDirectory?.Name, Exists = false };

        public VirtualDirectoryPDto GetVirtualDirectoryInfo(VirtualDirectoryPDto virtualDirectory) =>
            Dir(virtualDirectory) ?? Root(virtualDirectory) ?? throw new InvalidOperationException("The virtual directory " + virtualDirectory?.Name + " does not exist.");

        public StatusPDto SetVirtualDirectoryInfo(VirtualDirectoryPDto virtualDirectory)
        {
            var directory = Dir(virtualDirectory);
            if (directory == null)
                return Program.Failed("The virtual directory " + virtualDirectory?.Name + " does not exist.");
            directory.PhysicalPath = virtualDirectory.PhysicalPath ?? directory.PhysicalPath;
            directory.ApplicationPoolName = virtualDirectory.ApplicationPoolName ?? directory.ApplicationPoolName;
            return Program.Succeeded();
        }

        public VirtualDirectoriesPDto GetVirtualDirectoryList(VirtualDirectoryPDto virtualDirectory) =>
            new VirtualDirectoriesPDto { VirtualDirectories = Dirs(Known(virtualDirectory?.SiteName)) };

        List<VirtualDirectoryPDto> Dirs(WebsitePDto site) => _dirs.Where(d => Same(d.SiteName, site.SiteName)).ToList();

        /// <summary>Whether the directory (or the site's root, "") requires SSL.</summary>
        StatusPDto RequireSsl(VirtualDirectoryPDto sslVirDir, bool require)
        {
            if (Root(sslVirDir) != null)
            {
                if (require) _sslRoots.Add(sslVirDir.SiteName); else _sslRoots.Remove(sslVirDir.SiteName);
                return Program.Succeeded();
            }
            var directory = Dir(sslVirDir);
            if (directory == null)
                return Program.Failed("The virtual directory " + sslVirDir?.Name + " does not exist.");
            directory.RequireSsl = require;
            return Program.Succeeded();
        }

        public StatusPDto InstallSsl(VirtualDirectoryPDto sslVirDir) => RequireSsl(sslVirDir, true);

        public StatusPDto UnInstallSsl(VirtualDirectoryPDto sslVirDir) => RequireSsl(sslVirDir, false);

        #endregion

        #region Custom errors, cron jobs, anonymous users

        public CustomErrorsPDto GetCustomErrors(CustomErrorPDto customErrorPDto)
        {
            var site = Known(customErrorPDto?.SiteName);
            return new CustomErrorsPDto { CustomErrors = _errors.Where(e => Same(e.SiteName, site.SiteName)).OrderBy(e => e.StatusCode).ToList() };
        }

        /// <summary>Sets the page of a status code; with no path, the code's own page is back.</summary>
        public StatusPDto UpdateCustomErrors(CustomErrorPDto customErrorPDto)
        {
            var site = Site(customErrorPDto?.SiteName);
            if (site == null)
                return Program.Failed("The web site " + customErrorPDto?.SiteName + " does not exist.");
            if (customErrorPDto.StatusCode < 400 || customErrorPDto.StatusCode > 599)
                return Program.Failed(customErrorPDto.StatusCode + " is not an error status code.");
            _errors.RemoveAll(e => Same(e.SiteName, site.SiteName) && e.StatusCode == customErrorPDto.StatusCode);
            customErrorPDto.SiteName = site.SiteName;
            if (!string.IsNullOrEmpty(customErrorPDto.Path))
                _errors.Add(customErrorPDto);
            return Program.Succeeded();
        }

        /// <summary>A scheduled task of a site; one with no schedule does not run.</summary>
        CronJobPDto Job(CronJobPDto input) => _jobs.FirstOrDefault(j => Same(j.SiteName, input?.SiteName) && Same(j.Name, input.Name));

        public StatusPDto AddCronJob(CronJobPDto inputPDto)
        {
            if (Site(inputPDto?.SiteName) == null)
                return Program.Failed("The web site " + inputPDto?.SiteName + " does not exist.");
            if (string.IsNullOrWhiteSpace(inputPDto.Name) || string.IsNullOrWhiteSpace(inputPDto.Command))
                return Program.Failed("A scheduled task needs a name and a command.");
            if (Job(inputPDto) != null)
                return Program.Failed("The scheduled task " + inputPDto.Name + " exists.");
            _jobs.Add(inputPDto);
            return Program.Succeeded();
        }

        public StatusPDto EditCronJob(CronJobPDto inputPDto)
        {
            var job = Job(inputPDto);
            if (job == null)
                return Program.Failed("The scheduled task " + inputPDto?.Name + " does not exist.");
            job.Command = inputPDto.Command ?? job.Command;
            job.Schedule = inputPDto.Schedule ?? job.Schedule;
            return Program.Succeeded();
        }

        public StatusPDto DeleteCronJob(CronJobPDto inputPDto) =>
            _jobs.Remove(Job(inputPDto) ?? new CronJobPDto()) ? Program.Succeeded() : Program.Failed("The scheduled task " + inputPDto?.Name + " does not exist.");

        public AnonymousUserPDto CreateSiteAnonymousUser(AnonymousUserPDto anonymousUserPDto)
        {
            if (string.IsNullOrWhiteSpace(anonymousUserPDto?.UserName) || _users.ContainsKey(anonymousUserPDto.UserName))
                throw new InvalidOperationException("The user " + anonymousUserPDto?.UserName + " cannot be created: it has no name or exists.");
            _users[anonymousUserPDto.UserName] = anonymousUserPDto;
            return new AnonymousUserPDto { SiteName = anonymousUserPDto.SiteName, UserName = anonymousUserPDto.UserName };
        }

        public StatusPDto ChangeUserPassword(AnonymousUserPDto anonymousUserPDto)
        {
            if (anonymousUserPDto?.UserName == null || !_users.TryGetValue(anonymousUserPDto.UserName, out var user))
                return Program.Failed("The user " + anonymousUserPDto?.UserName + " does not exist.");
            user.Password = anonymousUserPDto.Password;
            return Program.Succeeded();
        }

        public StatusPDto DeleteAnonymousUser(AnonymousUserPDto anonymousUserPDto) =>
            _users.Remove(anonymousUserPDto?.UserName ?? "") ? Program.Succeeded() : Program.Failed("The user " + anonymousUserPDto?.UserName + " does not exist.");

        public AnonymousUserExistencePDto CheckAnonymousUserExistence(AnonymousUserExistencePDto inputPDto) =>
            new AnonymousUserExistencePDto { UserName = inputPDto?.UserName, Exists = inputPDto?.UserName != null && _users.ContainsKey(inputPDto.UserName) };

        public SystemUsersPDto ListSystemUsers(string dcName) => new SystemUsersPDto { Users = _users.Keys.OrderBy(u => u).ToList() };

        #endregion

        #region Statistics and certificates

        /// <summary>The statistics site of each site that has one, by site name, with the domain and aliases it counts.</summary>
        readonly Dictionary<string, StatSiteInfoPDto> _stats = Names.Map<StatSiteInfoPDto>();

        /// <summary>The certificate of each site that has one, by site name: one it was given, or an automated (Let's Encrypt) one recorded with its dates.</summary>
        readonly Dictionary<string, DedicatedSslPDto> _certificates = Names.Map<DedicatedSslPDto>();

        /// <summary>An automated certificate lasts 90 days from its issue, as Let's Encrypt's do.</summary>
        static readonly TimeSpan AutomatedLifetime = TimeSpan.FromDays(90);

        public StatusPDto CreateStatsSite(WebStatPDto statsPDto)
        {
            var site = Site(statsPDto?.SiteName);
            if (site == null)
                return Program.Failed("The web site " + statsPDto?.SiteName + " does not exist.");
            if (_stats.ContainsKey(site.SiteName))
                return Program.Failed("The web site " + site.SiteName + " has statistics.");
            _stats[site.SiteName] = new StatSiteInfoPDto { SiteName = site.SiteName, DomainName = statsPDto.DomainName ?? site.DomainName, Aliases = statsPDto.Aliases ?? new List<string>(), CreatedDate = DateTime.UtcNow };
            return Program.Succeeded();
        }

        /// <summary>The domain and aliases the site's statistics count, those given replacing those kept.</summary>
        public StatusPDto UpdateSiteStats(WebStatPDto statsPDto)
        {
            if (statsPDto?.SiteName == null || !_stats.TryGetValue(statsPDto.SiteName, out var stats))
                return Program.Failed("The web site " + statsPDto?.SiteName + " has no statistics.");
            stats.DomainName = statsPDto.DomainName ?? stats.DomainName;
            stats.Aliases = statsPDto.Aliases ?? stats.Aliases;
            return Program.Succeeded();
        }

        public StatusPDto DeleteStatsSite(WebStatPDto statsPDto) =>
            _stats.Remove(statsPDto?.SiteName ?? "") ? Program.Succeeded() : Program.Failed("The web site " + statsPDto?.SiteName + " has no statistics.");

        /// <summary>None (null) when the site has no statistics.</summary>
        public StatSiteInfoPDto GetStatsSiteInfo(WebStatPDto statsPDto) => statsPDto?.SiteName != null && _stats.TryGetValue(statsPDto.SiteName, out var stats) ? stats : null;

        /// <summary>
        /// Installs the X.509 certificate (PEM) sent on the site, with its private key (PEM), which must be
        /// the certificate's; the certificate's subject, thumbprint and dates are kept with it.
        /// </summary>
        public StatusPDto InstallCertificate(DedicatedSslPDto dedicatedSsl)
        {
            var site = Site(dedicatedSsl?.SiteName);
            if (site == null)
                return Program.Failed("The web site " + dedicatedSsl?.SiteName + " does not exist.");
            Org.BouncyCastle.X509.X509Certificate certificate;
            try { certificate = new Org.BouncyCastle.X509.X509CertificateParser().ReadCertificate(System.Text.Encoding.ASCII.GetBytes(dedicatedSsl.CertificateText ?? "")); }
            catch (Exception) { certificate = null; }
            if (certificate == null)
                return Program.Failed("The certificate sent is not an X.509 certificate.");
            if (!IsKeyOf(certificate.GetPublicKey(), dedicatedSsl.PrivateKeyText))
                return Program.Failed("The private key sent is not the certificate's.");
            _certificates[site.SiteName] = new DedicatedSslPDto
            {
                SiteName = site.SiteName, CertificateText = dedicatedSsl.CertificateText, PrivateKeyText = dedicatedSsl.PrivateKeyText, Subject = certificate.SubjectDN.ToString(),
                Thumbprint = BitConverter.ToString(DigestUtilities.CalculateDigest("SHA1", certificate.GetEncoded())).Replace("-", ""), IssuedDate = certificate.NotBefore.ToUniversalTime(), ExpiryDate = certificate.NotAfter.ToUniversalTime()
            };
            return Program.Succeeded();
        }

        /// <summary>Whether the PEM text is a private key whose public key is the one given.</summary>
        static bool IsKeyOf(AsymmetricKeyParameter publicKey, string pem)
        {
            object key;
            try { key = new Org.BouncyCastle.OpenSsl.PemReader(new StringReader(pem ?? "")).ReadObject(); }
            catch (Exception) { return false; }
            if (key is AsymmetricCipherKeyPair pair)
                return pair.Public.Equals(publicKey);
            if (key is Org.BouncyCastle.Crypto.Parameters.RsaPrivateCrtKeyParameters rsa)
                return new Org.BouncyCastle.Crypto.Parameters.RsaKeyParameters(false, rsa.Modulus, rsa.PublicExponent).Equals(publicKey);
            return key is Org.BouncyCastle.Crypto.Parameters.ECPrivateKeyParameters ec && publicKey is Org.BouncyCastle.Crypto.Parameters.ECPublicKeyParameters ecPublic && ecPublic.Q.Equals(ec.Parameters.G.Multiply(ec.D).Normalize());
        }

        public StatusPDto UnInstallCertificate(DedicatedSslPDto sslHelper) =>
            sslHelper?.SiteName != null && _certificates.TryGetValue(sslHelper.SiteName, out var installed) && !installed.Automated && _certificates.Remove(sslHelper.SiteName)
                ? Program.Succeeded() : Program.Failed("The web site " + sslHelper?.SiteName + " has no certificate installed.");

        /// <summary>An automated certificate for the site's domain (or the one sent) is recorded as issued now; the site may hold no other certificate.</summary>
        public StatusPDto InstallAutomatedSsl(AutomatedSslPDto input)
        {
            var site = Site(input?.SiteName);
            if (site == null)
                return Program.Failed("The web site " + input?.SiteName + " does not exist.");
            var domain = string.IsNullOrWhiteSpace(input.DomainName) ? site.DomainName : input.DomainName;
            if (string.IsNullOrWhiteSpace(domain))
                return Program.Failed("An automated certificate needs a domain name.");
            if (_certificates.ContainsKey(site.SiteName))
                return Program.Failed("The web site " + site.SiteName + " has a certificate.");
            _certificates[site.SiteName] = new DedicatedSslPDto { SiteName = site.SiteName, Subject = "CN=" + domain, Automated = true, IssuedDate = DateTime.UtcNow, ExpiryDate = DateTime.UtcNow + AutomatedLifetime };
            return Program.Succeeded();
        }

        public StatusPDto UninstallAutomatedSsl(AutomatedSslPDto input) =>
            input?.SiteName != null && _certificates.TryGetValue(input.SiteName, out var installed) && installed.Automated && _certificates.Remove(input.SiteName)
                ? Program.Succeeded() : Program.Failed("The web site " + input?.SiteName + " has no automated certificate.");

        /// <summary>The site's automated certificate issued again: its dates move to now and 90 days on.</summary>
        public StatusPDto RenewAutomatedSslCertificates(AutomatedSslPDto input)
        {
            if (input?.SiteName == null || !_certificates.TryGetValue(input.SiteName, out var installed) || !installed.Automated)
                return Program.Failed("The web site " + input?.SiteName + " has no automated certificate.");
            installed.IssuedDate = DateTime.UtcNow;
            installed.ExpiryDate = DateTime.UtcNow + AutomatedLifetime;
            return Program.Succeeded();
        }

        /// <summary>The certificates held (of the site named, when one is), without their texts and keys.</summary>
        public LetsencryptPDto GetLetsencryptSettings(WebServerInputPDto input) => new LetsencryptPDto
        {
            Certificates = _certificates.Values.Where(c => string.IsNullOrEmpty(input?.SiteName) || Same(c.SiteName, input.SiteName)).OrderBy(c => c.SiteName)
                .Select(c => new DedicatedSslPDto { SiteName = c.SiteName, Subject = c.Subject, Thumbprint = c.Thumbprint, Automated = c.Automated, IssuedDate = c.IssuedDate, ExpiryDate = c.ExpiryDate }).ToList()
        };

        #endregion

        #region SSL requests and backups

        /// <summary>
        /// A certificate signing request (PKCS #10, PEM) for the subject sent, with a new RSA key that
        /// the server keeps for the site; no one signs it here.
        /// </summary>
        public GenerateCsrPDto CreateCsr(GenerateCsrPDto sslHelper)
        {
            if (string.IsNullOrWhiteSpace(sslHelper?.CommonName))
                throw new InvalidOperationException("A certificate request needs a common name.");
            var parts = new[] { "CN", sslHelper.CommonName, "O", sslHelper.Organization, "OU", sslHelper.OrganizationUnit, "L", sslHelper.City, "ST", sslHelper.State, "C", sslHelper.Country, "E", sslHelper.Email };
            var names = Enumerable.Range(0, parts.Length / 2).Where(i => !string.IsNullOrWhiteSpace(parts[2 * i + 1])).ToList();
            var subject = new X509Name(names.Select(i => (DerObjectIdentifier)X509Name.DefaultLookup[parts[2 * i].ToLowerInvariant()]).ToList(), names.Select(i => parts[2 * i + 1]).ToList());
            var generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(new SecureRandom(), sslHelper.KeySize > 0 ? sslHelper.KeySize : 2048));
            var key = generator.GenerateKeyPair();
            var request = new Pkcs10CertificationRequest("SHA256WITHRSA", subject, key.Public, null, key.Private);
            _requestKeys[sslHelper.SiteName ?? sslHelper.CommonName] = key;
            sslHelper.Csr = "-----BEGIN CERTIFICATE REQUEST-----\n" + Convert.ToBase64String(request.GetDerEncoded(), Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE REQUEST-----";
            return sslHelper;
        }

        /// <summary>Each site named (all when none is) zipped from its folder into the backup folder; a site that cannot be is an error.</summary>
        public RbxErrorsPDto RbxBackupWebServer(RbxWebsitesPDto input)
        {
            var result = new RbxErrorsPDto { Errors = new List<string>(), BackupFiles = new List<string>() };
            if (string.IsNullOrWhiteSpace(input?.BackupFolder))
            {
                result.Errors.Add("No backup folder was given.");
                return result;
            }
            foreach (var name in input.Websites?.Count > 0 ? input.Websites : _sites.Keys.ToList())
            {
                var site = Site(name);
                if (site == null)
                {
                    result.Errors.Add("The web site " + name + " does not exist.");
                    continue;
                }
                var zip = input.BackupFolder.TrimEnd('/', '\\') + "/" + site.SiteName + "_" + DateTime.UtcNow.ToString("yyyyMMddHHmmss") + ".zip";
                StatusPDto status;
                lock (_io)
                {
                    _io.CreateFolder(input.BackupFolder);
                    status = _io.ZipObjects(new[] { site.PhysicalPath }, zip);
                }
                if (status.IsSucceed)
                    result.BackupFiles.Add(zip);
                else
                    result.Errors.AddRange(status.Errors);
            }
            return result;
        }

        #endregion
    }
}
