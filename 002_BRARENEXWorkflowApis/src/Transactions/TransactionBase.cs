/*
 * Provides shared helpers for workflow transactions: HTTP-style status results, query paging,
 * per-owner configuration settings, XML conversion of settings stored as text, server and
 * server-role lookup, resource quota checks, and path and domain string conversions. Most helpers
 * open their own UnitOfWork, while the quota checks run against the caller's unit of work inside a
 * UnitOfWorkScope. Server-role lookups follow one path: XML from the role's Settings column goes
 * through ConvertFromXml, a server is chosen by binding through GetServerDetailsByServerBinding,
 * and a target IP is picked from that server's addresses. Mapper must be assigned before any
 * lookup that maps a Server entity to ServerDto.
 */
using AutoMapper;
using Autofac;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.DAL;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using System.Web;
using BRARENEX.Workflow.Apis.Models.ServerResourcesReport;

namespace BRARENEX.Workflow.Apis.Transactions
{
    public partial class TransactionBase
    {
        /// <summary>The scopes of the first commit's stored-procedure transactions (Provider.GetUnitOfWorkScope()).</summary>
        public BRARENEX.DAL.Core.UnitOfWorkScopeProvider Provider { get; } = new BRARENEX.DAL.Core.UnitOfWorkScopeProvider();

        /// <summary>
        /// Name handed to the constructor and kept for derived transactions; nothing in this class
        /// reads it.
        /// </summary>
        protected string _transectionName;
        /// <summary>
        /// Error logger handed to the constructor; it is stored here and used only by derived
        /// classes.
        /// </summary>
        protected IErrorLogTransaction _logger;
        /// <summary>
        /// Used only by GetServerDetailsByServerId. Nothing here assigns it, so it must be set
        /// before that helper runs.
        /// </summary>
        public IServersTransaction _serversTransaction { get; set; }
        public IServerResourcesReportTransaction _serverResourceTransaction { get; set; }
        /// <summary>
        /// Backing field for Mapper. It stays null until assigned, and the server lookups need it
        /// to build ServerDto objects.
        /// </summary>
        private IMapper _mapper;
        public IMapper Mapper
        {
            get { return _mapper; }
            set { _mapper = value; }
        }
        /// <summary>The signed-in user of the current request (ApisContext), for work started outside it.</summary>
        public static ApiUserContext LoggedInUser => new ApiUserContext { UserId = ApisContext.UserId, UserName = ApisContext.UserName, OwnerId = ApisContext.OwnerId, IsHost = ApisContext.IsHost };

        /// <summary>
        /// Stores the logger and name only. Mapper, _serversTransaction and
        /// _serverResourceTransaction must be set separately before the helpers that use them are
        /// called.
        /// </summary>
        public TransactionBase(IErrorLogTransaction logger, string transectionName)
        {
            _logger = logger;
            _transectionName = transectionName;
        }

        #region Helpers

        /// <summary>A status with the HTTP code it answers with; success only for 200.</summary>
        protected static StatusDto Status(System.Net.HttpStatusCode code, string message)
        {
            // Code holds the numeric status as text, so NotFound gives "404" with Success false
            // and OK gives "200" with Success true.
            return new StatusDto { Code = ((int)code).ToString(), Success = code == System.Net.HttpStatusCode.OK, Message = message };
        }

        /// <summary>Page is 1-based; a PageSize of 0 means every row.</summary>
        protected static IQueryable<T> Page<T>(IQueryable<T> query, PaginationDto paging)
        {
            // A null paging object, or a PageSize of zero or less, returns the query unchanged, so
            // every row comes back.
            if (paging == null || paging.PageSize <= 0)
            {
                return query;
            }
            // Page 3 with PageSize 20 skips 40 rows and takes 20. A Page of 0 or less is treated
            // as the first page, so nothing is skipped.
            return query.Skip(paging.PageSize * (paging.Page > 0 ? paging.Page - 1 : 0)).Take(paging.PageSize);
        }

        /// <summary>
        /// The settings of a configuration section (HcConfigurations rows), the owner's over the
        /// panel's (OwnerId 0), by setting name.
        /// </summary>
        protected static List<GlobalSettings.HcConfigurations.ConfigurationItemDto> GetSectionSettings(string section, int ownerId = 0)
        {
            // Rows are sorted by OwnerId ascending before grouping, so the owner's row comes after
            // the panel row (OwnerId 0) in each SettingName group and Last() picks it. For
            // example, a panel value "a" and a value "b" for owner 5 give "b" for owner 5. With
            // ownerId 0, only panel rows match. ToList runs the query first, so the grouping
            // happens in memory.
            return new UnitOfWork().Repository<HcConfigurations>().Where(x => x.Section == section && (x.OwnerId == 0 || x.OwnerId == ownerId))
                .OrderBy(x => x.OwnerId).ToList().GroupBy(x => x.SettingName)
                .Select(g => new GlobalSettings.HcConfigurations.ConfigurationItemDto { SettingName = g.Key, Value = g.Last().Value }).ToList();
        }

        /// <summary>Stores each setting of the section for the owner, replacing its value.</summary>
        protected static void SaveSectionSettings(string section, IEnumerable<GlobalSettings.HcConfigurations.ConfigurationItemDto> settings, int ownerId = 0)
        {
            // Every setting is written inside one scope, and Complete is reached only after the
            // loop has handled all of them.
            using (var scope = new UnitOfWorkScope())
            {
                var repository = new UnitOfWork().Repository<HcConfigurations>();
                foreach (var setting in settings)
                {
                    // The lookup matches the exact ownerId, so saving for an owner adds or updates
                    // that owner's row and never touches the panel row (OwnerId 0) it overrides. A
                    // missing row is created with the section, name and owner filled in.
                    var row = repository.FirstOrDefault(x => x.Section == section && x.SettingName == setting.SettingName && x.OwnerId == ownerId)
                              ?? new HcConfigurations { Section = section, SettingName = setting.SettingName, OwnerId = ownerId };
                    row.Value = setting.Value;
                    // AddOrUpdate serves both cases: the new row built above and an existing row
                    // whose Value was just replaced.
                    repository.AddOrUpdate(row);
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// True only when the message contains "BRARENEX" followed by exactly six digits, for
        /// example "BRARENEX000123"; a null message throws.
        /// </summary>
        protected bool IsHCErrorCode(string exMessage)
        {
            // The cheap Contains test runs first, so the regular expression only runs when the
            // marker text is present.
            if (exMessage.Contains("BRARENEX"))
            {
                // The pattern is not anchored, so a code anywhere in the message matches. A longer
                // digit run also matches on its first six digits.
                var r = @"BRARENEX\d{6}";
                var match = Regex.Match(exMessage, r);
                // A failed Match has an empty Value, so this test is false whenever the marker is
                // not followed by six digits.
                if (match.Value.ToString().Contains("BRARENEX"))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Serializes obj using its runtime type, writing UTF-8 with no XML declaration. Mapping
        /// the empty prefix to the empty namespace keeps the default xmlns attributes off the root
        /// element. A null obj throws at GetType.
        /// </summary>
        protected static string ConvertToXml(object obj)
        {
            var xmlSerializer = new XmlSerializer(obj.GetType());
            var memoryStream = new MemoryStream();
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings();
            xmlWriterSettings.OmitXmlDeclaration = true;
            xmlWriterSettings.Encoding = Encoding.UTF8;
            // CloseOutput false keeps the MemoryStream open after the writer is closed, so it can
            // still be read back below.
            xmlWriterSettings.CloseOutput = false;
            xmlWriterSettings.ConformanceLevel = System.Xml.ConformanceLevel.Auto;
            var xmlWriter = XmlWriter.Create(memoryStream, xmlWriterSettings);
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add("", "");
            xmlSerializer.Serialize(xmlWriter, obj, ns);
            // Closing the writer flushes its buffered output into the stream. Reading before this
            // could return incomplete XML.
            xmlWriter.Close();
            // The stream is rewound because writing left its position at the end.
            memoryStream.Seek(0, SeekOrigin.Begin);
            var xmlString = new StreamReader(memoryStream).ReadToEnd();

            memoryStream.Close();
            xmlWriter.Close();
            return xmlString;
        }

        /// <summary>
        /// Deserializes xmlData into an instance of ojbType, and callers cast the result. Malformed
        /// XML or a root element that does not fit the type throws from the serializer, and a null
        /// xmlData throws when the StringReader is created.
        /// </summary>
        protected object ConvertFromXml(string xmlData, Type ojbType)
        {
            object obj;
            System.IO.StringReader sr = new System.IO.StringReader(xmlData);
            System.Xml.XmlReader xr = System.Xml.XmlReader.Create(sr);
            var xmlSerializer = new XmlSerializer(ojbType);
            obj = xmlSerializer.Deserialize(xr);
            xr.Close();
            return obj;
        }

        /// <summary>
        /// Delegates entirely to _serversTransaction, which must already be set.
        /// </summary>
        protected ServerDto GetServerDetailsByServerId(int serverId, string bindingName, bool isRemote)
        {
            var server = _serversTransaction.GetServerDetailsByServerId(serverId, bindingName, isRemote);
            return server;
        }

        /// <summary>
        /// Loads servers with their credentials and bindings, takes the first server with the given
        /// Ip, then takes the first credential with the binding name and remote-PowerShell flag
        /// asked for.
        /// </summary>
        protected ServerDto GetServerDetailsByServerIp(string serverIp, string bindingName, bool isRemoteRole)
        {
            var uow = new UnitOfWork();
            var servers = uow.Repository<Server>().GetWithInclude(x => x.ServerCredential, x => x.ServerCredential.First().Binding);
            var server = servers.FirstOrDefault(x => x.Ip == serverIp);
            var credential = server?.ServerCredential.FirstOrDefault(x => x.Binding.Name == bindingName && x.IsRemotePowerShellEnabled == isRemoteRole);

            if (credential != null)
            {
                // The loaded entity's credential list is reduced to the chosen credential before
                // mapping, so the ServerDto carries only that credential.
                server.ServerCredential.Clear();
                server.ServerCredential.Add(credential);
            
                // Needs Mapper to be assigned, or this call fails.
                var serverDto = Mapper.Map<ServerDto>(server);
               
                return serverDto;
            }
            else if (server == null)
            {
                // A null credential can mean either no server or no matching credential. The
                // server check tells these apart: no server gives SERVERS_NO_SERVER_FOUND, while a
                // server without a matching credential gives NO_SERVER_SETTING_FOUND.
                throw new Exception(HCMessages.SERVERS_NO_SERVER_FOUND);
            }
            else
            {
                throw new Exception(HCMessages.NO_SERVER_SETTING_FOUND);
            }
        }
        /// <summary>
        /// Finds a server whose VendorBindingName equals the binding name and a credential whose
        /// Binding.Name equals the same name. A null or empty binding name falls back to
        /// ProvisioningServerBindings.Local. Both branches throw the same two messages as
        /// GetServerDetailsByServerIp.
        /// </summary>
        protected ServerDto GetServerDetailsByServerBinding(string bindingName)
        {
            var uow = new UnitOfWork();
            var servers = uow.Repository<Server>().GetWithInclude(x => x.ServerCredential, x => x.ServerCredential.First().Binding);
            if (!String.IsNullOrEmpty(bindingName))
            {
                // Only the first server carrying this vendor binding is considered, even if
                // several servers share it.
                var server = servers.FirstOrDefault(x => x.VendorBindingName == bindingName);
                if (server != null)
                {
                    var credential = server.ServerCredential.FirstOrDefault(x => x.Binding.Name == bindingName);

                    if (credential != null)
                    {
                        // As in the IP lookup, the credential list is trimmed to the matched
                        // credential so the mapped ServerDto describes that binding alone.
                        server.ServerCredential.Clear();
                        server.ServerCredential.Add(credential);

                        var serverDto = Mapper.Map<ServerDto>(server);

                        return serverDto;
                    }
                    else
                    {
                        throw new Exception(HCMessages.NO_SERVER_SETTING_FOUND);
                    }
                }
                else
                {
                    throw new Exception(HCMessages.SERVERS_NO_SERVER_FOUND);
                }
            }
            else
            {
                // Empty binding name: the same lookup as above, using the local binding name for
                // both the server and the credential.
                var server = servers.FirstOrDefault(x => x.VendorBindingName == ProvisioningServerBindings.Local);
                if (server != null)
                {
                    var credential = server.ServerCredential.FirstOrDefault(x => x.Binding.Name == ProvisioningServerBindings.Local);

                    if (credential != null)
                    {
                        server.ServerCredential.Clear();
                        server.ServerCredential.Add(credential);

                        var serverDto = Mapper.Map<ServerDto>(server);

                        return serverDto;
                    }
                    else
                    {
                        throw new Exception(HCMessages.NO_SERVER_SETTING_FOUND);
                    }
                }
                else
                {
                    throw new Exception(HCMessages.SERVERS_NO_SERVER_FOUND);
                }
            }
        }


        /// <summary>
        /// Parses the text form of val. Text that does not parse, such as "12.5" or "abc", gives 0,
        /// and a null val throws a NullReferenceException.
        /// </summary>
        protected int ToInt32(object val)
        {
            int a;
            if (Int32.TryParse(val.ToString(), out a))
            {
                return a;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Boolean.TryParse accepts "true" or "false" in any letter case. Anything else, including
        /// "1" or "yes", gives false, and a null val throws.
        /// </summary>
        protected bool ToBoolean(object val)
        {
            bool a;
            if (Boolean.TryParse(val.ToString(), out a))
            {
                return a;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the URL-encoded text form of val, so "a b&amp;c" becomes "a+b%26c". A null val
        /// throws a NullReferenceException.
        /// </summary>
        protected string ToString(object val)
        {
            try
            {
                var s = HttpUtility.UrlEncode(val.ToString());
                return s;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// When the ProvisioningEnv app setting is "true" in any letter case, T is resolved from
        /// the Autofac container with a named parameter "provider". Otherwise T is built by
        /// reflection with the provider string as its only constructor argument, so T needs a
        /// public constructor taking one string.
        /// </summary>
        public static T ResolveType<T>(string provider = "")
        {
            T instance;
            if (!String.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["ProvisioningEnv"]))
            {
                String envName = System.Configuration.ConfigurationManager.AppSettings["ProvisioningEnv"].ToString();

                if (envName.ToLower() == "true")
                {
                    // An empty provider is replaced by the value of
                    // ProvisioningSetting.SetGlobalProvider(), in this branch and in both
                    // reflection branches below.
                    instance = AutofacWebApiConfig.Container.Resolve<T>(new NamedParameter("provider", (provider == "" ? ProvisioningSetting.SetGlobalProvider() : provider)));
                }
                else
                {
                    instance = (T)Activator.CreateInstance(typeof(T), (provider == "" ? ProvisioningSetting.SetGlobalProvider() : provider));
                }
            }
            else
            {
                instance = (T)Activator.CreateInstance(typeof(T), (provider == "" ? ProvisioningSetting.SetGlobalProvider() : provider));
            }
            return instance;
        }

        #region quotas

        /// <summary>
        /// Checks one CResource against the owner's quota reports. It takes the first
        /// CResourceResource link of that CResource whose Resource has a Component, and throws
        /// RESOURCE_PROVIDER_MISMATCH when the link's provider does not resolve to the component's
        /// ResourceProviderType. Each quota report of the owner, across all links of the same
        /// resource with the same provider, is checked in turn. The first breach returns false, and
        /// an owner with no such reports returns true.
        /// </summary>
        protected bool IsQuotaOk(IUnitOfWork uow, int ownerId, int cResourceId, string existingQuantity, int apiUserId)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var result = true;
                // A CResource with no link whose Resource has a Component leaves this null, and
                // the next line then throws.
                var cResourceResource = uow.Repository<CResourceResource>().GetWithInclude(x => x.CResource, x => x.Resource, x => x.Resource.Component, x => x.Resource.CResourceResources.First().CResource).FirstOrDefault(x => x.CResourceId == cResourceId && x.Resource.Component != null);
                var defaultProvider = ProvisioningSetting.SetGlobalProvider(cResourceResource.CResource.Provider);
                if (defaultProvider == cResourceResource.Resource.Component.ResourceProviderType)
                {
                    var cResourceResourceIds = cResourceResource.Resource.CResourceResources.Where(x => x.CResource.Provider == cResourceResource.CResource.Provider).Select(x => x.Id).ToList();

                    var quotaReports = uow.Repository<QuotaReport>().Where(x => x.AppOwnerId == ownerId &&
                                                                cResourceResourceIds.Contains(x.CResourceResourceId)).ToList();
                    var quotaReportIds = quotaReports.Select(x => x.Id).ToList();
                    var existingQuotaProductItems = uow.Repository<QuotaProductItem>().Where(x => quotaReportIds.Contains(x.QuotaReportId)).ToList();

                    var strQty = "";
                    foreach (var quotaReport in quotaReports)
                    {
                        var existingQtyv = existingQuotaProductItems.Where(x => x.QuotaReportId == quotaReport.Id).FirstOrDefault();
                        // The desired quantity scales the report's Quantities by the ratio of the
                        // resource divisor to the link divisor. For example, Resource.Divisor
                        // 1024, link Divisor 1 and Quantities "2" give 2048. int.Parse throws on a
                        // non-numeric Quantities.
                        var desiredQty = cResourceResource.Resource.Divisor / cResourceResource.Divisor * int.Parse(quotaReport.Quantities);

                        if (existingQtyv != null)
                        {
                            // A product item's quantity is converted to product units and rounded
                            // up, so Quantity 5 with ProductDivisor 2 gives "3". Without a product
                            // item, the report's own Quantities is used.
                            strQty = (Math.Ceiling(((double)existingQtyv.Quantity / existingQtyv.ProductDivisor))).ToString(); ;
                        }
                        else
                        {
                            strQty = quotaReport.Quantities;
                        }

                        // The inventory limit applies only when InvHoLstQtyAvail is true: MaxQty
                        // divided by the resource divisor, times the product quantity.
                        if (cResourceResource.Resource.InvHoLstQtyAvail == true)
                        {
                            var maxResourceQty = cResourceResource.Resource.MaxQty / cResourceResource.Resource.Divisor * int.Parse(strQty);
                            if (desiredQty > maxResourceQty)
                            {
                                result = false;
                                break;
                            }
                        }
                        // The requested quantity passed in as existingQuantity is added to the
                        // report's desired quantity before comparing with the limit. It must be
                        // numeric, or int.Parse throws.
                        var check1 = (desiredQty) + int.Parse(existingQuantity);

                        var resourceQuotaMax = cResourceResource.QuotaMax / cResourceResource.Divisor * int.Parse(strQty);
                        var productQuotaMax = quotaReport.QuotaMax;
                        var finalQuotaMax = 0;
                        // The limit is the smaller of the link's scaled QuotaMax and the report's
                        // QuotaMax. For example, 100 and 50 give 50.
                        if (resourceQuotaMax > productQuotaMax)
                        {
                            finalQuotaMax = productQuotaMax;
                        }
                        else
                        {
                            finalQuotaMax = resourceQuotaMax;
                        }

                        if (check1 > finalQuotaMax)
                        {
                            result = false;
                            break;
                        }
                    }

                    // The scope is completed on both the true and false paths. The
                    // provider-mismatch branch throws without completing it.
                    scope.Complete();
                    return result;
                }
                else
                {
                    throw new Exception(HCMessages.RESOURCE_PROVIDER_MISMATCH);
                }
            }
        }

        /// <summary>
        /// resourcesList has the form "name:qty;name:qty". For each entry, the FQDN is built from
        /// the API user's portal DomainPrefix and BaseDomainSuffix, the CResource with that FQDN
        /// (and providerName, when given) offering the named resource is found, and the check is
        /// handed to the single-resource overload. The first missing CResource or failed check
        /// stops the loop with false.
        /// </summary>
        protected bool IsQuotaOk(IUnitOfWork uow, int ownerId, string resourcesList, string resourcesQuantitiesList, int apiUserId, string providerName = "")
        {
            using (var scope = new UnitOfWorkScope())
            {
                var result = true;
                var resources = resourcesList.Split(';');
                foreach (var res in resources)
                {
                    // An entry without ':' has no second part, so the index below throws. An empty
                    // resourcesList splits into one empty entry and hits the same case.
                    var componentList = res.Split(':');
                    var resourceName = componentList[0].ToString();
                    int quantity = 0;
                    // An empty quantity, as in "name:", counts as 0.
                    if (!String.IsNullOrEmpty(componentList[1]))
                    {
                        quantity = int.Parse(componentList[1].ToString());
                    }

                    var userOrg = uow.Repository<BRARENEX.DAL.Entities.User>().GetWithInclude(x => x.UserOrganizationPortalSetting).FirstOrDefault(u => u.Id == apiUserId);
                    // A missing user or portal setting throws here. The domain is prefix and
                    // suffix joined by a dot, such as "acme" and "example.com" giving
                    // "acme.example.com".
                    var fqdn = string.Format("{0}.{1}", userOrg.UserOrganizationPortalSetting.DomainPrefix, userOrg.UserOrganizationPortalSetting.BaseDomainSuffix);
                    CResource cResource = null;

                    if (!String.IsNullOrEmpty(providerName))
                    {
                        cResource = uow.Repository<CResource>().Where(x => x.Provider == providerName && x.CResourceResources.Any(y => y.Resource.Name == resourceName) && x.FQDN == fqdn).FirstOrDefault();
                    }
                    else
                    {
                        cResource = uow.Repository<CResource>().Where(x => x.CResourceResources.Any(y => y.Resource.Name == resourceName) && x.FQDN == fqdn).FirstOrDefault();
                    }

                    if (cResource != null)
                    {
                        // The entry's quantity goes in as existingQuantity, so the single-resource
                        // overload adds it on top of each report's desired quantity.
                        if (IsQuotaOk(uow, ownerId, cResource.Id, quantity.ToString(), apiUserId) == false)
                        {
                            result = false;
                            break;
                        }
                    }
                    else
                    {
                        result = false;
                        break;
                    }
                }

                scope.Complete();
                return result;
            }
        }

        /// <summary>
        /// Same parsing and CResource lookup as the list overload, but it also fills
        /// violationResourceReport with the first breach. Type is "Inventory" for the stock limit,
        /// "Quota" for the quota limit, or "ResourceNameMismatch" when no CResource offers the
        /// name. When every entry passes, the report stays as the empty DTO created at the start.
        /// </summary>
        protected bool IsQuotaOk(IUnitOfWork uow, int ownerId, string resourcesList, string providerName, string componentName, string componentValue, string resourcesQuantitiesList, string existingQuantitiesList,
            out ResourceQtyViolationReportDto violationResourceReport, int apiUserId, string platForm = "")
        {
            using (var scope = new UnitOfWorkScope())
            {
                var result = true;
                violationResourceReport = new ResourceQtyViolationReportDto();
                var resourcesListStr = resourcesList.Split(';');
                foreach (var resStr in resourcesListStr)
                {
                    var componentList = resStr.Split(':');
                    var resourceName = componentList[0].ToString();
                    int quantity = 0;
                    if (!String.IsNullOrEmpty(componentList[1]))
                    {
                        quantity = int.Parse(componentList[1].ToString());
                    }

                    var userOrg = uow.Repository<BRARENEX.DAL.Entities.User>().GetWithInclude(x => x.UserOrganizationPortalSetting).FirstOrDefault(u => u.Id == apiUserId);
                    var fqdn = string.Format("{0}.{1}", userOrg.UserOrganizationPortalSetting.DomainPrefix, userOrg.UserOrganizationPortalSetting.BaseDomainSuffix);
                    CResource cResource = null;

                    if (!String.IsNullOrEmpty(providerName))
                    {
                        cResource = uow.Repository<CResource>().Where(x => x.Provider == providerName && x.CResourceResources.Any(y => y.Resource.Name == resourceName) && x.FQDN == fqdn).FirstOrDefault();
                    }
                    else
                    {
                        cResource = uow.Repository<CResource>().Where(x => x.CResourceResources.Any(y => y.Resource.Name == resourceName) && x.FQDN == fqdn).FirstOrDefault();
                    }

                    if (cResource != null)
                    {
                        // Unlike the first overload, the link is matched by both CResource id and
                        // resource name. The quota reports are then gathered across links of the
                        // same resource that share this CResource's FQDN.
                        var cResourceResource = uow.Repository<CResourceResource>().GetWithInclude(x => x.CResource, x => x.Resource, x => x.Resource.Component, x => x.Resource.CResourceResources.First().CResource).FirstOrDefault(x => x.CResourceId == cResource.Id && x.Resource.Name == resourceName);
                        var defaultProvider = ProvisioningSetting.SetGlobalProvider(cResourceResource.CResource.Provider);
                        if (defaultProvider == cResourceResource.Resource.Component.ResourceProviderType)
                        {
                            var cResourceResourceIds = cResourceResource.Resource.CResourceResources.Where(x => x.CResource.FQDN == cResourceResource.CResource.FQDN).Select(x => x.Id).ToList();
                            var currentQty = uow.Repository<QuotaReport>().Where(x => x.AppOwnerId == ownerId &&
                                                                cResourceResourceIds.Contains(x.CResourceResourceId)).ToList();
                                            
                            var currentQtyQ = currentQty.ToList();
                            var existingQtyStr = "";
                            if (platForm.ToLower().Contains("o365")
                                || platForm.ToLower().Contains("office365"))
                            {
                                // UpdateComponentCount turns the owner's current quota reports,
                                // the component name and the component value into a
                                // colon-separated string.
                                existingQtyStr = ResourceCalculations.UpdateComponentCount(currentQtyQ, componentName, componentValue);
                            }
                            else
                            {
                                existingQtyStr = ResourceCalculations.UpdateComponentCount(currentQtyQ, componentName, componentValue);
                            }
                            

                            // The part after the first ':' is the quantity used for the inventory
                            // limit below. A result with no ':' throws here.
                            var quantityArr = existingQtyStr.Split(':');
                            var quantitiesList = quantityArr[1];
                            var quotaReports = uow.Repository<QuotaReport>().GetWithInclude(x => x.CResourceComponent.CResource).Where(x => x.AppOwnerId == ownerId &&
                                 cResourceResourceIds.Contains(x.CResourceResourceId)).ToList();

                            var pIds = quotaReports.Select(x => x.Id);
                            var quotaReportProdItems = uow.Repository<QuotaProductItem>().Where(x => pIds.Contains(x.QuotaReportId)).ToList();
                            // Only the first product item across all matching reports is used. If
                            // there is none, the quota-limit step below takes the report's QuotaMax.
                            var existingQtyv = quotaReportProdItems.FirstOrDefault();
                            var strQty = "";
                            if (existingQtyv != null)
                            {
                                // Quantity over ProductDivisor, rounded up: Quantity 5 with
                                // ProductDivisor 2 gives "3". With no product item, the first
                                // report's Quantities is used, and an empty report list throws
                                // there.
                                strQty = ((int)(Math.Ceiling(((double)existingQtyv.Quantity / existingQtyv.ProductDivisor)))).ToString(); ;
                            }
                            else
                            {
                                strQty = quotaReports.FirstOrDefault().Quantities;
                            }
                            var existingQuantityStr = strQty;
                            // Both quantities are scaled by the resource-to-link divisor ratio.
                            // For example, ratio 1024, entry "disk:2" and strQty "3" give desired
                            // 2048, existing 3072, and a check1 of 5120.
                            var desiredQty = (cResourceResource.Resource.Divisor / cResourceResource.Divisor) * int.Parse(resStr.Split(':')[1].ToString());
                            var existingQty = (cResourceResource.Resource.Divisor / cResourceResource.Divisor) * int.Parse(existingQuantityStr.ToString());

                            if (cResourceResource.Resource.InvHoLstQtyAvail == true)
                            {
                                // The inventory limit uses the quantity taken from
                                // UpdateComponentCount, not strQty.
                                var maxResourceQty = cResourceResource.Resource.MaxQty / cResourceResource.Resource.Divisor * int.Parse(quantitiesList);
                                if (desiredQty > maxResourceQty)
                                {
                                    var qReport = quotaReports.FirstOrDefault();
                                    // The inventory breach reports maxResourceQty for both allowed
                                    // fields. Its names, provider and FQDN come from the first
                                    // quota report.
                                    violationResourceReport = new ResourceQtyViolationReportDto()
                                    {
                                        ComponentName = cResourceResource.Resource.Component.Name,
                                        ResourceName = resourceName,
                                        ResourceValue = (desiredQty).ToString(),
                                        Type = "Inventory",
                                        ProductQtyAllowed = maxResourceQty,
                                        ResourceQtyAllowed = maxResourceQty,
                                        ApplicationName = qReport.CResourceComponent.CResource.ApplicationName,
                                        FriendlyName = qReport.CResourceComponent.CResource.FriendlyName,
                                        ComponentValue = componentValue,
                                        Provider = qReport.CResourceComponent.CResource.Provider,
                                        FQDN = qReport.CResourceComponent.CResource.FQDN,
                                        ResourceQtyCurrent = existingQty.ToString(),
                                        ProductQtyCurrent = existingQuantityStr.ToString()
                                    };
                                    result = false;
                                    break;
                                }
                            }

                            var check1 = (desiredQty + existingQty);

                            // Prefers the owner's report for this exact link and falls back to the
                            // first gathered report. If both are missing, the QuotaMax reads below
                            // throw.
                            var qd = uow.Repository<QuotaReport>().GetWithInclude(x => x.CResourceComponent.CResource).Where(x => x.CResourceResourceId == cResourceResource.Id && x.AppOwnerId == ownerId).FirstOrDefault();
                            if (qd != null)
                            {

                            }
                            else
                            {
                                qd = quotaReports.FirstOrDefault();
                            }
                            // The resource limit is the link's QuotaMax over its divisor, times
                            // qd.QuotaMax. The product limit is the product item's QuotaMax when
                            // one was found, else qd's. The smaller of the two applies.
                            var resourceQuotaMax = (cResourceResource.QuotaMax / cResourceResource.Divisor) * qd.QuotaMax;
                            var productQuotaMax = existingQtyv != null ? existingQtyv.QuotaMax : qd.QuotaMax;
                            var finalQuotaMax = 0;
                            if (resourceQuotaMax > productQuotaMax)
                            {
                                finalQuotaMax = productQuotaMax;
                            }
                            else
                            {
                                finalQuotaMax = resourceQuotaMax;
                            }

                            if (check1 > finalQuotaMax)
                            {
                                // ResourceQtyAllowed repeats the resourceQuotaMax formula above.
                                // The application, name, provider and FQDN come from qd.
                                violationResourceReport = new ResourceQtyViolationReportDto()
                                {
                                    ComponentName = cResourceResource.Resource.Component.Name,
                                    ResourceName = resourceName,
                                    ResourceValue = (desiredQty).ToString(),
                                    Type = "Quota",
                                    ProductQtyAllowed = productQuotaMax,
                                    ResourceQtyAllowed = (cResourceResource.QuotaMax / cResourceResource.Divisor) * qd.QuotaMax,
                                    ApplicationName = qd.CResourceComponent.CResource.ApplicationName,
                                    FriendlyName = qd.CResourceComponent.CResource.FriendlyName,
                                    ComponentValue = componentValue,
                                    Provider = qd.CResourceComponent.CResource.Provider,
                                    FQDN = qd.CResourceComponent.CResource.FQDN,
                                    ResourceQtyCurrent = existingQty.ToString(),
                                    ProductQtyCurrent = existingQuantityStr.ToString()
                                };
                                result = false;
                                break;
                            }
                        }
                        else
                        {
                            throw new Exception(HCMessages.RESOURCE_PROVIDER_MISMATCH);
                        }
                    }
                    else
                    {
                        result = false;
                        // No CResource with this FQDN offers the resource name, so only the name,
                        // the requested quantity and the type are filled in.
                        violationResourceReport = new ResourceQtyViolationReportDto()
                        {
                            ComponentName = "",
                            ResourceName = resourceName,
                            ResourceValue = quantity.ToString(),
                            Type = "ResourceNameMismatch"
                        };
                        break;
                    }
                }

                scope.Complete();
                return result;
            }
        }
        #endregion

        #region ServerRoles
        /// <summary>
        /// The Skype server role's settings (as the policy transactions read them): its server's
        /// names and address; the role reads as a Standard Edition server of its own.
        /// </summary>
        public object GetEndpointRole(int serverRoleId, bool isSkype)
        {
            // Takes the first setting row of the role and the server it points to. A missing row
            // or server leaves Identity and SipFqdn null. The FQDN is the server Name, with Domain
            // appended after a dot when Domain is set, so "sip01" and "corp.local" give
            // "sip01.corp.local".
            var uow = new UnitOfWork();
            var setting = uow.Repository<ServerRoleSetting>().FirstOrDefault(x => x.ServerRoleId == serverRoleId);
            var server = setting == null ? null : uow.Repository<Server>().FirstOrDefault(x => x.Id == setting.ServerId);
            var fqdn = server == null ? null : string.IsNullOrEmpty(server.Domain) ? server.Name : server.Name + "." + server.Domain;
            return new SkypeServerRole { Identity = fqdn, SipFqdn = fqdn, ServerRoleType = new SkypeServerRoleType { RoleType = ServerRoleNames.Lync, Version = "" }, TopologyMode = "StandardEdition" };
        }

        /// <summary>The endpoint record of the policy's server role: the role is the endpoint's type.</summary>
        protected static SkypeEndpointDto GetEndpoint(Models.Skype.ConferencingPolicyDto dto) => new SkypeEndpointDto { EndpointTypeId = dto.ServerRoleId };

        /// <summary>
        /// The same mapping for archiving policies: the policy's ServerRoleId becomes the
        /// endpoint's EndpointTypeId.
        /// </summary>
        protected static SkypeEndpointDto GetEndpoint(Models.Skype.ArchivingPolicyDto dto) => new SkypeEndpointDto { EndpointTypeId = dto.ServerRoleId };

        /// <summary>
        /// Loads the setting row of the role and deserializes its Settings XML into the settings
        /// class picked by role name. It then resolves the server by the role's binding (local when
        /// none) and writes the address callers should target into targetServerIp.
        /// </summary>
        public T GetServerRoleDetails<T>(int serverRoleId, ref string targetServerIp) where T : new()
        {
            var uow = new UnitOfWork();
            var p = new T();

            // A role id with no setting row leaves serverRole null, and the switch then throws.
            var serverRole = uow.Repository<ServerRoleSetting>().GetWithInclude(x => x.ServerRole, x => x.ServerRole.Binding).FirstOrDefault(x => x.ServerRole.Id == serverRoleId);
            #region p
            switch (serverRole.ServerRole.Name)
            {
                case ServerRoleNames.Exchange:
                    // Each case casts through object. If T cannot hold the chosen class, the cast
                    // throws InvalidCastException. A role name with no case keeps the plain new
                    // T().
                    p = (T)(object)new ExchangeServerRole();
                    break;
                case ServerRoleNames.SharePoint:
                    p = (T)(object)new SharepointServerRole();
                    break;
                case ServerRoleNames.ActiveDirectory:
                    p = (T)(object)new ActiveDirectoryServerRole();
                    break;
                case ServerRoleNames.HyperV:
                    p = (T)(object)new HyperVServerRole();
                    break;
                case ServerRoleNames.Lync:
                    p = (T)(object)new LyncServerRole();
                    break;
                case ServerRoleNames.AzurePack:
                    p = (T)(object)new AzurePackServerRole();
                    break;
                // CloudPortal settings share the SharepointServerRole shape.
                case ServerRoleNames.CloudPortal:
                    p = (T)(object)new SharepointServerRole();
                    break;
                default:
                    break;
            }
            #endregion
            // The runtime type of p, not T, drives deserialization, so the XML must match the
            // class chosen for the role name.
            var obj = ConvertFromXml(serverRole.Settings, p.GetType());
            var myObject = (T)obj;

            var bndName = serverRole.ServerRole.Binding != null ? serverRole.ServerRole.Binding.Name : ProvisioningServerBindings.Local;
            var server = GetServerDetailsByServerBinding(bndName);

            // The internal address is used for the local binding or when remote PowerShell is off,
            // and the external address otherwise.
            if (server.VendorBinding.Name == ProvisioningServerBindings.Local)
            {
                targetServerIp = server.InternalIpAddress;
            }
            else if (server.IsRemotePowerShellEnabled == false)
            {
                targetServerIp = server.InternalIpAddress;
            }
            else if (server.Domain == "tenant.portal.example")
            {

            }
            else
            {
                targetServerIp = server.ExternalIpAddress;
            }
            return myObject;
        }

        /// <summary>
        /// Finds the ServerRole by name, then that role's setting row on the given server, and
        /// passes the row's Id on to GetServerRoleDetails as serverRoleId. The uow argument is used
        /// only for these two lookups, since GetServerRoleDetails opens its own. An unknown role
        /// name or a missing row throws a NullReferenceException.
        /// </summary>
        public T GetServerRoleDetailsByServerId<T>(int serverId, string roleName, ref string targetServerIp, IUnitOfWork uow=null) where T : new()
        {
            if (uow == null)
            {
                uow = new UnitOfWork();
            }
            var roleType = uow.Repository<ServerRole>().FirstOrDefault(x => x.Name == roleName);
            var serverRoles = uow.Repository<ServerRoleSetting>().Where(x => x.ServerId == serverId && x.ServerRoleId == roleType.Id).FirstOrDefault();
            return GetServerRoleDetails<T>(serverRoles.Id, ref targetServerIp);
        }

        /// <summary>
        /// Same as the two-argument overload, except it also returns the chosen server's Id. It has
        /// no CloudPortal case, so that name deserializes as T itself, and no fixed-domain
        /// exception, so targetServerIp is always set.
        /// </summary>
        public T GetServerRoleDetails<T>(int serverRoleId, ref string targetServerIp, ref int targetServerId) where T : new()
        {
            var uow = new UnitOfWork();
            var p = new T();

            var serverRole = uow.Repository<ServerRoleSetting>().GetWithInclude(x => x.ServerRole, x => x.ServerRole.Binding).FirstOrDefault(x => x.ServerRole.Id == serverRoleId);
            #region p
            switch (serverRole.ServerRole.Name)
            {
                case ServerRoleNames.Exchange:
                    p = (T)(object)new ExchangeServerRole();
                    break;
                case ServerRoleNames.SharePoint:
                    p = (T)(object)new SharepointServerRole();
                    break;
                case ServerRoleNames.ActiveDirectory:
                    p = (T)(object)new ActiveDirectoryServerRole();
                    break;
                case ServerRoleNames.HyperV:
                    p = (T)(object)new HyperVServerRole();
                    break;
                case ServerRoleNames.Lync:
                    p = (T)(object)new LyncServerRole();
                    break;
                case ServerRoleNames.AzurePack:
                    p = (T)(object)new AzurePackServerRole();
                    break;
                default:
                    break;
            }
            #endregion
            var obj = ConvertFromXml(serverRole.Settings, p.GetType());
            var myObject = (T)obj;

            var bndName = serverRole.ServerRole.Binding != null ? serverRole.ServerRole.Binding.Name : ProvisioningServerBindings.Local;
            var server = GetServerDetailsByServerBinding(bndName);

            if (server.VendorBinding.Name == ProvisioningServerBindings.Local)
            {
                targetServerIp = server.InternalIpAddress;
                targetServerId = server.Id;
            }
            else if (server.IsRemotePowerShellEnabled == false)
            {
                targetServerIp = server.InternalIpAddress;
                targetServerId = server.Id;
            }
            else
            {
                targetServerIp = server.ExternalIpAddress;
                targetServerId = server.Id;
            }
            return myObject;
        }
        #endregion ServerRoles

        /// <summary>
        /// Trims trailing '/' characters, turns every '/' into '\', then drops one trailing '\' if
        /// left. So "C:/data/logs/" gives "C:\data\logs", and "a/b\" gives "a\b". A null path
        /// throws.
        /// </summary>
        public static string ConvertPathToWindowsFormat(string path)
        {
            char[] ch = { '/' };

            var d = path.TrimEnd(ch);

            var d1 = d.Replace("/", @"\");

            // Only one trailing backslash is removed here. Input ending in "\\" keeps one
            // backslash.
            if (d1.EndsWith("\\"))
            {
                d = d1.Substring(0, d1.Length - 1);
            }
            else
            {
                d = d1;
            }
            return d;

        }

        /// <summary>
        /// Mirror of ConvertPathToWindowsFormat: "logs\app\" gives "logs/app", and only one
        /// trailing '/' left after the replace is dropped.
        /// </summary>
        public static string ConvertPathToLinuxFormat(string path)
        {
            char[] ch = { '\\' };

            var d = path.TrimEnd(ch);

            var d1 = d.Replace(@"\", "/");

            if (d1.EndsWith("/"))
            {
                d = d1.Substring(0, d1.Length - 1);
            }
            else
            {
                d = d1;
            }
            return d;

        }

        /// <summary>
        /// Parses the name as the host of an http URI, and IdnHost gives its ASCII form, so
        /// "bücher.example" becomes "xn--bcher-kva.example". A name that is not a valid host throws
        /// UriFormatException.
        /// </summary>
        public static string IdnToPunyCode(string domainName)
        {
            var uri = new Uri("http://" + domainName);
            var host = uri.IdnHost;
            // One fixed host name is replaced by another after conversion.
            if(host== "legacy-tenant.portal.example")
            {
                host= "tenant.portal.example";
            }
            return host;
        }
        
        /// <summary>
        /// The error code is the exception's Message text, unchanged.
        /// </summary>
        protected string GetExceptionErrorCode(Exception ex)
        {
            return ex.Message;
        }

        /// <summary>
        /// Matches the resource name case-insensitively and takes the first match. It throws
        /// RESOURCE_PROVIDER_MISMATCH when the link's provider does not resolve to the component's
        /// provider type, and returns the resource's MaxQty otherwise. When no name matches, the
        /// result is 0.
        /// </summary>
        public static int GetResourceFromList(List<CResourceResource> cResResources, string resourceName)
        {
            var cResRes = cResResources.Where(i => i.Resource.Name.ToLower() == resourceName.ToLower()).FirstOrDefault();
            if (cResRes != null)
            {
                var defaultProvider = ProvisioningSetting.SetGlobalProvider(cResRes.CResource.Provider);
                if (defaultProvider == cResRes.Resource.Component.ResourceProviderType)
                {
                    var cr = cResRes.Resource;
                    return cr.MaxQty;
                }
                else
                {
                    throw new Exception(HCMessages.RESOURCE_PROVIDER_MISMATCH);
                }
            }
            return 0;
        }

        #region Organization

        /// <summary>
        /// Null or empty input gives an empty OrganizationData. Otherwise the XML is deserialized,
        /// and malformed XML throws.
        /// </summary>
        public BRARENEX.Workflow.Apis.Models.Organization.OrganizationData GetOrganizationData(string organizationData)
        {
            var orgData = new OrganizationData();
            if (!string.IsNullOrEmpty(organizationData))
            {
                orgData = (OrganizationData)ConvertFromXml(organizationData, typeof(OrganizationData));
            }
            else
            {
                orgData = new OrganizationData();
            }
            return orgData;
        }

        /// <summary>
        /// Finds the resource with this ProviderResourceId whose component's ResourceProviderType
        /// equals the global provider resolved for the given provider. No match leaves cRes null,
        /// so the return line throws.
        /// </summary>
        public Resource GetResourceDetails(string provider, int id)
        {
            var uow = new UnitOfWork();
            var defaultProvider = ProvisioningSetting.SetGlobalProvider(provider);
            var cRes = uow.Repository<CResourceResource>().GetWithInclude(x => x.Resource).Where(x =>
                            x.Resource.ProviderResourceId == id && x.Resource.Component.ResourceProviderType == defaultProvider).FirstOrDefault();
            return cRes.Resource;
        }

        /// <summary>
        /// Takes the organization's first Office365Setting row whatever kind it is, and
        /// deserializes its Settings as T. An organization with no row throws at the switch.
        /// </summary>
        public T GetOffice365SettingsObject<T>(int organizationId) where T : new()
        {
            var uow = new UnitOfWork();

            var orgSettings = uow.Repository<BRARENEX.DAL.Entities.Office365Setting>().Where(x => x.OrgId == organizationId).FirstOrDefault();
            #region p
            var p = new T();
            switch (orgSettings.Setting.ToUpper().Trim())
            {
                case ServerRoleNames.Office365Exchange:
                    p = (T)(object)new Office365ExchangeSetting();
                    break;
                case ServerRoleNames.Office365SharePoint:
                    p = (T)(object)new Office365SharePointSetting();
                    break;
                case ServerRoleNames.Office365Skype:
                    p = (T)(object)new Office365SkypeSetting();
                    break;
                default:
                    break;
            }
            #endregion
            var settings = (T)ConvertFromXml(orgSettings.Settings, typeof(T));
            return settings;
        }

        /// <summary>
        /// The row name is Office365Exchange, with "AZUREAD" appended when a new RoleType reports
        /// IsAzureAD. The row is matched by upper-cased, trimmed Setting equal to that name, and
        /// its XML is deserialized as T. No matching row throws at the switch.
        /// </summary>
        public T GetOffice365ExchangeSettingsObject<T>(int organizationId) where T : new()
        {
            var uow = new UnitOfWork();
            #region p
            var p = new T();
            var setting = ServerRoleNames.Office365Exchange;
            RoleType roleType = new RoleType();
            if (roleType.IsAzureAD)
            {
                setting = ServerRoleNames.Office365Exchange + "AZUREAD";
            }
            else
            {
                setting = ServerRoleNames.Office365Exchange;
            }
            #endregion
            var orgSettings = uow.Repository<BRARENEX.DAL.Entities.Office365Setting>().Where(x => x.OrgId == organizationId && x.Setting.ToUpper().Trim() == setting).FirstOrDefault();
            switch (orgSettings.Setting.ToUpper().Trim())
            {
                case ServerRoleNames.Office365Exchange:
                case ServerRoleNames.Office365Exchange + "AZUREAD":
                    p = (T)(object)new Office365ExchangeSetting();
                    break;
                default:
                    break;
            }
            
            var settings = (T)ConvertFromXml(orgSettings.Settings, typeof(T));
            return settings;
        }
        /// <summary>
        /// Matches the row whose upper-cased, trimmed Setting equals the Office365SharePoint name
        /// and deserializes it as T. A missing row throws at the switch.
        /// </summary>
        public T GetOffice365SharePointSettingsObject<T>(int organizationId) where T : new()
        {
            var uow = new UnitOfWork();
            #region p
            var p = new T();
            var setting = ServerRoleNames.Office365SharePoint;
            #endregion
            var orgSettings = uow.Repository<BRARENEX.DAL.Entities.Office365Setting>().Where(x => x.OrgId == organizationId && x.Setting.ToUpper().Trim() == setting).FirstOrDefault();
            switch (orgSettings.Setting.ToUpper().Trim())
            {
                case ServerRoleNames.Office365SharePoint:
                    p = (T)(object)new Office365SharePointSetting();
                    break;
                default:
                    break;
            }
            var settings = (T)ConvertFromXml(orgSettings.Settings, typeof(T));
            return settings;
        }
        /// <summary>
        /// Matches the first row whose Setting contains the Office365Skype name and deserializes
        /// its Settings as T. A missing row throws at the switch.
        /// </summary>
        public T GetOffice365SkypeSettingsObject<T>(int organizationId, string domainSuffix) where T : new()
        {
            var uow = new UnitOfWork();
            #region p
            var p = new T();
            #endregion
            var orgSettings = uow.Repository<BRARENEX.DAL.Entities.Office365Setting>().Where(x => x.OrgId == organizationId && x.Setting.Contains(ServerRoleNames.Office365Skype)).FirstOrDefault();
            switch (orgSettings.Setting.ToUpper().Trim())
            {
                case ServerRoleNames.Office365Skype:
                    p = (T)(object)new Office365SkypeSetting();
                    break;
                default:
                    break;
            }
            var settings = (T)ConvertFromXml(orgSettings.Settings, typeof(T));
            return settings;
        }
        /// <summary>
        /// someObject must implement IOffice365SubscriptionTransaction, or the casts throw. When
        /// the stored Exchange settings are not Azure AD and the object is vanilla non-CSP, the
        /// admin credentials and domain fields are copied into the parsed orgData XML, which is
        /// written back to someObject.organizationData. The return value is always default(T).
        /// </summary>
        protected T GetNonCSPOrgCredentials<T>(object someObject, string orgData)
        {
            var uow = new UnitOfWork();
            var orgSettings = uow.Repository<BRARENEX.DAL.Entities.Office365Setting>().Where(ox => ox.OrgId == ((IOffice365SubscriptionTransaction)someObject).organizationId
                                                                                            && ox.Setting.ToUpper() == ServerRoleNames.Office365Exchange).FirstOrDefault();

            // Reads the row named exactly Office365Exchange after upper-casing. A missing row
            // throws at orgSettings.Settings.
            var officeSettings = (Office365ExchangeSetting)ConvertFromXml(orgSettings.Settings, typeof(Office365ExchangeSetting));

            if (officeSettings.IsAzureAD == false && ((IOffice365SubscriptionTransaction)someObject).isVanillaNonCsp == true)
            {
                // This goes through GetOffice365ExchangeSettingsObject, which can read the AZUREAD
                // row instead, depending on RoleType.
                var settings = GetOffice365ExchangeSettingsObject<Office365ExchangeSetting>(((IOffice365SubscriptionTransaction)someObject).organizationId);
                var defaultOrgData = GetOrganizationData(((IOffice365SubscriptionTransaction)someObject).organizationData);
                // orgData must be valid OrganizationData XML. It provides every field not
                // overwritten below.
                var orgDataXml = (OrganizationData)ConvertFromXml(orgData, typeof(OrganizationData));

                orgDataXml.O365UserName = settings.AdminCredentialUsername;

                orgDataXml.O365Password = settings.AdminCredentialPassword;

                orgDataXml.Domain = defaultOrgData.Domain;

                orgDataXml.DomainPrefix = defaultOrgData.DomainPrefix;


                orgDataXml.IsO365NonCsp = defaultOrgData.IsO365NonCsp;
                ((IOffice365SubscriptionTransaction)someObject).organizationData = ConvertToXml(orgDataXml);
            }
            return default(T);
        }

         /// <summary>
         /// True for a "PSA_" prefix or a "_DIRECT" or "_SIM" suffix, in any letter case. So
         /// "psa_x" and "X_SIM" are true, while "X_SIMPLE" is false. A null provider throws.
         /// </summary>
         public bool IsNonCSProvider(string provider)
         {
             var a = provider.StartsWith("PSA_", StringComparison.OrdinalIgnoreCase) ||
                         provider.EndsWith("_DIRECT", StringComparison.OrdinalIgnoreCase) ||
                         provider.EndsWith("_SIM", StringComparison.OrdinalIgnoreCase);
             return a;
         }

        /// <summary>
        /// Joins prefix and suffix with a dot. When ProvisioningEnv is exactly "DEV" or "DEMO"
        /// (case-sensitive), ".CN" is appended, so "acme" and "example.com" give
        /// "acme.example.com.CN". The same app setting drives ResolveType, which instead compares
        /// it with "true".
        /// </summary>
        public string GetPrimaryDomain(string domainPrefix, string domainSuffix)
        {
            var organizationDOmain = domainPrefix + "." + domainSuffix;
            bool isDevEnv = false;
            String envName = System.Configuration.ConfigurationManager.AppSettings["ProvisioningEnv"];
            if (!String.IsNullOrEmpty(envName))
            {
                if (envName == "DEV" || envName == "DEMO")
                {
                    isDevEnv = true;
                }

            }
            if (isDevEnv)
            {
                organizationDOmain = organizationDOmain + ".CN";
            }
            return organizationDOmain;
        }
        #endregion
    }
}
