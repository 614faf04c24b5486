using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Constants;
using BRARENEX.Workflow.Apis.Models.ServerResourcesReport;
using BRARENEX.Workflow.Apis.Models.Website;
using BRARENEX.Workflow.Apis.Models.WebsiteDns;
using BRARENEX.Workflow.Apis.Models.WebsiteDns.User;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Constants;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Workflow.Apis.Models.Users;
using BRARENEX.Workflow.Apis.Models.Servers;
using BRARENEX.Workflow.Apis.Models.FtpUser;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using System.IO;
using BRARENEX.Workflow.Constants.Helpers;
using BRARENEX.Common.Logging;
using BRARENEX.Common.Helpers;
using System.ServiceModel;
using System.Web;
using System.Web.UI;
using Microsoft.Win32.TaskScheduler;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Every route below is relative to the "websites" prefix, so "{websiteId:int:min(1)}/start" is
    /// reached as websites/5/start. The int and min(1) constraints mean a websiteId of 0, a
    /// negative number or text never matches a route and so never reaches an action.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("websites")]
    public class WebsitesController : BaseController
    {
        /// <summary>
        /// Main gateway for website records and website-side work: details, deletes, backups, SSL,
        /// domains, app pools, FTP users, cron jobs, and the user action log that almost every
        /// action writes at its end.
        /// </summary>
        private readonly IWebsitesTransaction _webSiteTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        /// <summary>
        /// Resolves hosting servers, socket state, IP address records and server-side removal or
        /// transfer. Most actions call it to turn a website id into the server object whose ids
        /// feed the queued operation.
        /// </summary>
        private readonly IServersTransaction _serversTransaction;
        /// <summary>
        /// Used only by TransferWebsite, to resolve a destination datacenter, zone and server role
        /// into a proximity server.
        /// </summary>
        private readonly IProviderTransaction _providersTransaction;
        /// <summary>
        /// Supplies the stored parked domain, host header and virtual directory settings that the
        /// delete actions need before they can name the item to remove.
        /// </summary>
        private readonly ICustomerSettingTransaction _customerSettingTransaction;
        private readonly IEmailHelperTransaction _emailHelperTransaction;
        private readonly IUserTransaction _userTransaction;
        private readonly IWebServerTransaction _webserverTransaction;
        /// <summary>
        /// Used when deleting a website to find each linked DNS record, and when generating a CSR
        /// to check for an already prepared result.
        /// </summary>
        private readonly IDnsTransaction _dnsTransaction;
        /// <summary>
        /// Records a queued operation for nearly every change. Each entry is keyed by the
        /// implementation server id, resource type id and a resource id, and carries the operation
        /// code and tagged string inputs.
        /// </summary>
        private readonly IQueuedOperationTransaction _queuedOperationTransaction;
        private readonly IRbxRestoreTransaction _rbxRestoreTransaction;
        private readonly IRbxBackupTransaction _rbxBackupTransaction;
        /// <summary>
        /// Sends a raw request string and an operation code to a server's socket. Used for the
        /// direct SSL install, CSR generation and app pool process information.
        /// </summary>
        private readonly IIOTransaction _ioTransaction;
        private readonly IServerResourcesReportTransaction _serverResourceTransaction;

        #region Constructors
        /// <summary>
        /// All dependencies arrive through this constructor. Each is stored once into a readonly
        /// field and never replaced, so every action of one controller instance works with the same
        /// transaction objects.
        /// </summary>
        public WebsitesController
            (IUserPermissionsTransaction userPermTransaction
            , IWebsitesTransaction webSiteTransaction
            , IServersTransaction serversTransaction
            , IProviderTransaction providersTransaction
            , ICustomerSettingTransaction customerSettingTransaction
            , IEmailHelperTransaction emailHelperTransaction
            , IUserTransaction userTransaction
            , IWebServerTransaction webserverTransaction
            , IDnsTransaction dnsTransaction
            , ICResourceTransaction cresTransaction
            , IProviderTransaction providerTransaction
            , IQueuedOperationTransaction queuedOperationTransaction
            , IRbxRestoreTransaction rbxRestoreTransaction
            , IIOTransaction ioTransaction
            , IRbxBackupTransaction rbxBackupTransaction
            , IServerResourcesReportTransaction serverResourceTransaction)
        {
            this._userPermTransaction = userPermTransaction;
            this._webSiteTransaction = webSiteTransaction;
            this._serversTransaction = serversTransaction;
            this._providersTransaction = providersTransaction;
            this._customerSettingTransaction = customerSettingTransaction;
            this._emailHelperTransaction = emailHelperTransaction;
            this._userTransaction = userTransaction;
            this._webserverTransaction = webserverTransaction;
            this._dnsTransaction = dnsTransaction;
            this._queuedOperationTransaction = queuedOperationTransaction;
            this._rbxRestoreTransaction = rbxRestoreTransaction;
            this._rbxBackupTransaction = rbxBackupTransaction;
            this._ioTransaction = ioTransaction;
            this._serverResourceTransaction = serverResourceTransaction;
        }
        #endregion
        #region GETS
        /// <summary>
        /// Get list of all websites.
        /// </summary>
        /// <param name="websiteSearchDto">Search params.</param>
        /// <returns></returns>
        [Route("")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetAllWebsites([FromUri] WebsiteSearchDto websiteSearchDto)
        {
            // A request with no filters at all gets a new list seeded with the caller's OwnerId.
            // Results are then limited to that owner, and the Add calls below always have a list
            // to append to.
            if (websiteSearchDto.Filters == null)
            {
                websiteSearchDto.Filters = new List<Filter>()
                {
                    new Filter()
                    {
                        Name = "OwnerId",
                        Value = ApiUserInfo.OwnerId.ToString()
                    }
                };
            }
            // When filters were supplied but none is named exactly "OwnerId", the caller's owner
            // id is appended; a supplied OwnerId filter is left as it came in. The name comparison
            // is case-sensitive, so a filter named "ownerid" does not count as one.
            if (!websiteSearchDto.Filters.Any(x => x.Name == "OwnerId"))
            {
                websiteSearchDto.Filters.Add(new Filter()
                {
                    Name = "OwnerId",
                    Value = ApiUserInfo.OwnerId.ToString()
                });
            }

            // add conditional search filter
            if (ApiUserInfo.UserType.IsInEnum(AccountType.Reseller, AccountType.User))
            {
                // Reseller and User accounts get an extra conditionalApiUserId filter holding
                // their own UserId, on top of the owner filter; every other account type is
                // limited by OwnerId alone. The filter is appended without checking whether one is
                // already present.
                websiteSearchDto.Filters.Add(new Filter()
                {
                    Name = "conditionalApiUserId",
                    Value = ApiUserInfo.UserId.ToString()
                });
            }

            // The transaction applies the prepared filters and the DTO's paging and returns a
            // paged result whose Items are used below. The search finishes before any live server
            // state is read.
            var results = _webSiteTransaction.GetAllWebsites(websiteSearchDto);
            // ToPaging is called for its effect and nothing is assigned from it. It runs before
            // the state block, which works on the same results object that is returned at the end.
            websiteSearchDto.ToPaging(results);

            #region  Item state

            // Live state is gathered per hosting server rather than per website: the page's items
            // are grouped by ImplementationServerId so each server is fetched once. For example,
            // ten websites spread over two servers cause two server lookups, not ten. An empty
            // page skips the whole block.
            if (results.Items.Any())
            {
                //group all websites by implementation server
                var grouped = results.Items.GroupBy(w => w.ImplementationServerId);
                //foreach every anonymous item
                foreach (var websitesGroup in grouped)
                {
                    //get server from current group and get all websites list
                    var server = _serversTransaction.GetServerDetailsWithoutClaimsCheck(websitesGroup.Key);
                    //check if server is defined
                    if (server != null)
                    {
                        // A fresh State is created for each server group. It is passed into
                        // GetWebsitesState together with that server's web server type, its
                        // virtual directory list and the group's websites, and the helper's return
                        // value is stored back into the same local.
                        State state = new State();
                        // A server without a virtual directory helper, or whose helper returns a
                        // null list, is skipped, so websites on it keep whatever the search
                        // returned. A server that cannot be found at all is skipped the same way
                        // by the null check above.
                        if (server.SocketDetails.VirtualDirectoriesHelper != null)
                        {
                            //virtual directories list.
                            var allVirtualDirectories = server.SocketDetails.VirtualDirectoriesHelper.GetElement();
                            if (allVirtualDirectories != null)
                                state = ServerHelper.GetWebsitesState(server.SocketDetails.WebServerType, allVirtualDirectories, websitesGroup, state);
                        }
                        // The server object is disposed as soon as its group is done, inside the
                        // null check, so only servers that were actually loaded are disposed.
                        server.Dispose();
                    }
                }
            }
            #endregion
            // The result is always 200 with the paged results, including an empty page; server
            // lookups that returned nothing never turn into an error.
            HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.OK, results);
            return response;
        }

        /// <summary>
        /// Get Website details based on Id.
        /// </summary>
        /// <param name="websiteId">Website Id.</param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}", Name = "GetWebsiteDetails)")]
        [HttpGet]
        public HttpResponseMessage GetWebsiteDetails(int websiteId)
        {
            // The website is loaded before any ownership check so the check can compare its
            // OwnerId; a missing website is represented by null.
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            // conditionalApiUserId is the caller's UserId for Reseller and User accounts and 0 for
            // every other account type. A value of 0 switches the second comparison below off.
            var conditionalApiUserId = ApiUserInfo.UserType.IsInEnum(AccountType.Reseller, AccountType.User)
                ? ApiUserInfo.UserId
                : 0;
            // Forbidden when the website exists and belongs to a different owner, or when a
            // Reseller or User caller's UserId differs from the website's OwnerId. A Reseller with
            // OwnerId 7 and UserId 7 passes for a website with OwnerId 7. A Reseller with OwnerId
            // 7 and UserId 12 is refused even though the owner matches.
            if (((website != null && ApiUserInfo.OwnerId != website.OwnerId) || (conditionalApiUserId>0 && website.OwnerId != conditionalApiUserId)))
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            HttpResponseMessage response = null;
            // Reached only after the ownership check. A null website yields 404 with no body;
            // otherwise the result is 200 with the website object as loaded.
            if (website == null)
                response = Request.CreateResponse(HttpStatusCode.NotFound);
            else
                response = Request.CreateResponse(HttpStatusCode.OK, website);
            return response;
        }
        /// <summary>
        /// Get name of state of the server on which the site is hosted.
        /// </summary>
        /// <param name="websiteId">Website Id.</param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/basic-details", Name = "GetWebsiteBasicDetails)")]
        [HttpGet]
        public HttpResponseMessage GetWebsiteBasicDetails(int websiteId)
        {
            // Loads the same full website record as GetWebsiteDetails and applies the identical
            // owner and conditional user comparison before any part of it is returned.
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            var conditionalApiUserId = ApiUserInfo.UserType.IsInEnum(AccountType.Reseller, AccountType.User)
                ? ApiUserInfo.UserId
                : 0;
            if (((website != null && ApiUserInfo.OwnerId != website.OwnerId) || (conditionalApiUserId > 0 && website.OwnerId != conditionalApiUserId)))
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }

            // SiteState comes from the stored StatusId, not from the server: only the Active
            // status maps to Running, and every other status maps to Stopped. VmName starts as the
            // empty string and is filled only if a server is found below.
            var websiteDto= new StateViewModel
            {
                VmName = "",
                SiteState =
                    website.StatusId == (int)WebsiteStatus.Active
                        ? SiteStateTypes.Running
                        : SiteStateTypes.Stopped
            };
            // ServerId is held as a string, so it is converted only when it is not blank.
            // Convert.ToInt32 throws FormatException for text that is not a whole number, and that
            // exception propagates out of the action.
            if (!string.IsNullOrWhiteSpace(website.ServerId))
            {
                var server = _serversTransaction.GetServerModuleById(Convert.ToInt32(website.ServerId));
                // When no server module matches, VmName stays the empty string set above rather
                // than becoming null.
                if (server != null) websiteDto.VmName = server.ResourceName;
                // The null-conditional call disposes the server only when one was found.
                server?.Dispose();
            }
            // Returns the small StateViewModel rather than the website record itself.
            return Request.CreateResponse(HttpStatusCode.OK, websiteDto);
        }
        #endregion
        #region Actions
        /// <summary>
        /// Delete website from portal and API.
        /// </summary>
        /// <param name="websiteId">Unique id of website.</param>
        /// <returns>Nothing will be returned. Only file would be deleted.</returns>
        /// <remarks>
        /// This method delete website from portal and also provides the facility to delete it from webserver.
        /// </remarks>
        [Route("{websiteId:int:min(1)}")]
        [Audit("websites", "DeleteWebsite", "websiteId", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteWebsite(int websiteId)
        {
            // Only the OwnerId comparison is applied here; unlike the read actions above, there is
            // no extra UserId comparison for Reseller or User callers.
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            HttpResponseMessage response = null;
            // The hosting server is resolved from the website id. When none is found, nothing is
            // queued or removed and the action falls through to the 400 at the end.
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            if (server != null)
            {
                website.CheckNullObject("Website", null, websiteId);
                // The DeleteWebsite operation is queued with the website's SystemUserId before any
                // removal starts, so the queue entry exists even if a later step returns false.
                // The nullable ids are converted with Convert.ToInt32, which turns a null into 0.
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId), Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                   server.ResourceRecord.ResourceId, ApiUserInfo.UserId, (int)OperationList.DeleteWebsite,
                   new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserId",
                            Value = website.SystemUserId.ToString()
                        }
                    });
                // Removal from the server's resources gates everything that follows: only when it
                // returns true are the dedicated SSL, the IP address and the website record
                // touched. A false result leaves all three as they were and ends in the 400 below.
                if (_serversTransaction.RemoveWebsiteFromServersResources(website, ApiUserInfo.UserId, server))
                {
                    // DedicatedSslId is compared with 0, so a null or zero id skips the SSL
                    // delete; only positive ids are converted and removed.
                    if (website.DedicatedSslId > 0)
                    {
                        _webSiteTransaction.DeleteWebsiteDedicatedSsl(Convert.ToInt32(website.DedicatedSslId), ApiUserInfo.UserId);
                    }

                    // The same positive-id rule applies to the IP address record. The record is
                    // re-read by id and, if found, stamped with the caller as LastModifiedBy
                    // before it is released.
                    if (website.IpAddressRecordId > 0)
                    {
                        var ipaddress = _serversTransaction.GetIPAddressRecordDetails(Convert.ToInt32(website.IpAddressRecordId));
                        if (ipaddress != null)
                        {
                            ipaddress.LastModifiedBy = ApiUserInfo.UserId;
                            _serversTransaction.ReleaseIpAddress(ipaddress);
                        }
                    }

                    // The database delete comes after the server-side, SSL and IP cleanup. DNS
                    // cleanup, the 200 and the log entry happen only when it returns true.
                    if (_webSiteTransaction.DeleteWebsite(websiteId, ApiUserInfo.UserId))
                    {
                        //clean up for windows dns
                        if (website.Dnses.Any())
                        {
                            // Each DNS link of the website is cleaned on its Windows DNS server.
                            // The linked domain DNS record is loaded, the server hosting it is
                            // found as a WindowsDns resource for the caller, and that server's DNS
                            // helper is taken. A link whose record or helper cannot be found is
                            // skipped without stopping the loop.
                            foreach (var domainDns in website.Dnses)
                            {
                                var domainsDns = _dnsTransaction.GetDomainsDns(domainDns.DnsId);
                                if (domainsDns == null) continue;
                                var winDns = _serversTransaction.GetServersByResource(domainsDns.DnsServerId,
                                    ResourceTypeConstants.WindowsDns, ApiUserInfo.OwnerId, ApiUserInfo.UserId);
                                var winDnsHelper = ServerHelper.GetDnsHelper(winDns);

                                if (winDnsHelper == null) continue;
                                DnsEntry winDnsEntry;
                                string domainOrIpaddress;
                                // Only the second lookup argument changes between cases; the first
                                // is always the loaded record's DomainName and the record type is
                                // always its PlainDnsRecordType. Domain and any unlisted format
                                // use the website's DomainName, while HostHeader and ParkedDomain
                                // use the link's own DomainName. For example, a HostHeader link
                                // named shop.example.com under a record named example.com searches
                                // with example.com and shop.example.com.
                                switch (domainsDns.DomainNameType)
                                {
                                    case DomainNameFormat.Domain:
                                        domainOrIpaddress = website.DomainName;
                                        winDnsEntry = winDnsHelper.GetSingleEntry(domainsDns.DomainName,
                                            domainOrIpaddress, domainsDns.PlainDnsRecordType);
                                        break;
                                    case DomainNameFormat.HostHeader:
                                        domainOrIpaddress = domainDns.DomainName;
                                        winDnsEntry = winDnsHelper.GetSingleEntry(domainsDns.DomainName,
                                            domainOrIpaddress, domainsDns.PlainDnsRecordType);
                                        break;
                                    case DomainNameFormat.ParkedDomain:
                                        domainOrIpaddress = domainDns.DomainName;
                                        winDnsEntry = winDnsHelper.GetSingleEntry(domainsDns.DomainName,
                                            domainOrIpaddress, domainsDns.PlainDnsRecordType);
                                        break;
                                    default:
                                        domainOrIpaddress = website.DomainName;
                                        winDnsEntry = winDnsHelper.GetSingleEntry(domainsDns.DomainName,
                                            domainOrIpaddress, domainsDns.PlainDnsRecordType);
                                        break;
                                }
                                // Only an entry that was found is removed from the helper. When
                                // none matches, the helper is unchanged but is still written back
                                // below.
                                if (winDnsEntry != null)
                                {
                                    winDnsHelper.Remove(winDnsEntry);
                                }
                                // The helper is put back on the DNS server's socket details,
                                // serialized with DataHelper.SerializeToString, and handed to
                                // MergeSocketState together with that server's resource record.
                                // This runs for every link that got this far, whether or not an
                                // entry was removed.
                                winDns.SocketDetails.DnsServerHelper = winDnsHelper;
                                _serversTransaction.MergeSocketState<WinDnsServerHelper>(winDns.ResourceRecord,
                                    DataHelper.SerializeToString(winDns.SocketDetails.DnsServerHelper));
                            }
                        }//end winDns

                        // 200 is set only on the full success path; every earlier failure leaves
                        // response null.
                        response = Request.CreateResponse(HttpStatusCode.OK);

                        // The action log entry is written only for a completed delete, never on
                        // the failure paths.
                        _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                            LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.DeleteWebsiteMessage,
                            LogMessagesConstants.SuccessStatus);

                    }//end delete
                }//end remove servers info
                // The server is disposed once all work that reads it is finished. This happens on
                // both the success and the failed-removal path, but only when a server was found.
                server.Dispose();
            }//end server null
            // A null response covers three cases: no server, removal from server resources
            // returned false, or the database delete returned false. All three get this single 400
            // message.
            if (response == null)
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to delete website. Please make sure that website is not in a transferring state. Please contact support if this issue persists.");

            return response;
        }
        #endregion
        #region backup and restore
        /// <summary>
        /// Backup web site
        /// </summary>
        /// <param name="websiteId">Unique id of website.</param>
        /// <returns>Nothing will be returned. Only file would be deleted.</returns>
        /// <remarks>
        /// This method backup website 
        /// </remarks>
        [Route("{websiteId:int:min(1)}/backup-website")]
        [Audit("websites", "BackupWebsite", "websiteId", "")]
        [HttpPut]
        public HttpResponseMessage BackupWebsite(int websiteId)
        {
            // Same owner-only check as DeleteWebsite.
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            HttpResponseMessage response = null;
            // The server lookup passes the AddWebsite log action, unlike the ModifyWebsite used by
            // most other actions in this controller.
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.AddWebsite);
            // The try/finally makes the server's disposal run on every exit, including the early
            // 404 return below.
            try
            {
                // Both a server and an ImplementationServerId are required. Otherwise response
                // stays null and the generic backup error is returned after the finally block.
                if (server != null && server.ImplementationServerId.HasValue)
                {
                    // The socket state is re-read from the implementation server as a
                    // WindowsServerHelper and replaces whatever state the server object was loaded
                    // with. The virtual directory list used below is therefore the stored one for
                    // that server.
                    server.SocketDetails = _serversTransaction.GetServerSocketState<WindowsServerHelper>(server.ImplementationServerId.Value);
                    if (server.SocketDetails == null)
                    {
                        // The 404 message names the server id, and the finally block still
                        // disposes the server before the response leaves.
                        return Request.CreateResponse(HttpStatusCode.NotFound, $"Server state xml is null for server id = {server.ImplementationServerId}.");
                    }
                    VirtualDirectoryHelper virtualDirectoryHelper = server.SocketDetails.VirtualDirectoriesHelper;
                    // A backup is attempted only when IsVDWithFilesExist reports a virtual
                    // directory with files for this website in the server's list; otherwise the
                    // result is 400 with NoFileExist.
                    if (_webSiteTransaction.IsVDWithFilesExist(virtualDirectoryHelper.GetElementList(), websiteId, false))
                    {
                        // The storage provider is chosen from the calling user's id, not from the
                        // website or the server.
                        var storageProvider = ProviderHelper.GetStorageProvider(ApiUserInfo.UserId);
                        // DoWebsiteBackup gets the website, the server with its refreshed socket
                        // state, the storage provider and the virtual directory list. Its outcome
                        // is not read, so reaching the 200 means it returned without throwing.
                        _webSiteTransaction.DoWebsiteBackup(website, server, storageProvider, virtualDirectoryHelper.GetElementList());
                        response = Request.CreateResponse(HttpStatusCode.OK);
                        _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                            LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.WebsiteBackupMessage,
                            LogMessagesConstants.SuccessStatus);
                    }
                    else
                        response = Request.CreateErrorResponse(HttpStatusCode.BadRequest, HttpErrorCodeMessages.NoFileExist);
                    
                }//end server null
            }
            finally
            {
                // Dispose is wrapped in an empty catch so that neither a null server nor an
                // exception from Dispose itself can replace the response already chosen. A null
                // server makes the call throw NullReferenceException, which the catch absorbs.
                try
                {
                    server.Dispose();
                }
                catch
                {
                }
            }
            // A null response reaches this point only when the server or its
            // ImplementationServerId was missing.
            if (response == null)
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to backup website");
            return response;
        }

        /// <summary>
        /// Restore web site
        /// </summary>
        /// <param name="websiteId">Unique id of website.</param>
        /// <param name="websiteRestoreDto">Backup Record Id</param>
        /// <returns>Nothing will be returned. Only file would be deleted.</returns>
        /// <remarks>
        /// This method restore website 
        /// </remarks>
        [Route("{websiteId:int:min(1)}/restore-website")]
        [Audit("websites", "BackupWebsite", "websiteId", "")]
        [HttpPut]
        public HttpResponseMessage RestoreWebsite(int websiteId, WebsiteRestoreDto websiteRestoreDto)
        {
            // Same owner check as BackupWebsite. The restore then follows the same server lookup,
            // socket refresh and guarded disposal pattern.
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            HttpResponseMessage response = null;
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.AddWebsite);
            try
            {
                // Without both a server and an ImplementationServerId, nothing runs and the
                // generic error below is returned.
                if (server != null && server.ImplementationServerId.HasValue)
                {
                    // As in BackupWebsite, the socket state is re-read from the implementation
                    // server so the virtual directory check runs on the stored list.
                    server.SocketDetails = _serversTransaction.GetServerSocketState<WindowsServerHelper>(server.ImplementationServerId.Value);
                    if (server.SocketDetails == null)
                    {
                        return Request.CreateResponse(HttpStatusCode.NotFound, $"Server state xml is null for server id = {server.ImplementationServerId}.");
                    }
                    VirtualDirectoryHelper virtualDirectoryHelper = server.SocketDetails.VirtualDirectoriesHelper;
                    // A restore needs at least one virtual directory whose SystemUser equals the
                    // website's SystemUserName. The == comparison is exact and case-sensitive;
                    // with no match the result is 400 with NoFileExist.
                    if (virtualDirectoryHelper.GetElementList().Any(v => v.SystemUser == website.SystemUserName))
                    {
                        var storageProvider = ProviderHelper.GetStorageProvider(ApiUserInfo.UserId);
                        // The restore DTO from the request body is passed through unchanged;
                        // choosing which backup it names is left to DoWebsiteRestore.
                        _webSiteTransaction.DoWebsiteRestore(website, server, storageProvider, virtualDirectoryHelper.GetElementList(), websiteRestoreDto);
                        response = Request.CreateResponse(HttpStatusCode.OK);
                        _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                            LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.WebsiteRestoreMessage,
                            LogMessagesConstants.SuccessStatus);
                    }
                    else
                        response = Request.CreateErrorResponse(HttpStatusCode.BadRequest, HttpErrorCodeMessages.NoFileExist);
                }//end server null
            }
            finally
            {
                // Same guarded disposal as in BackupWebsite, so a null server or a failing Dispose
                // cannot replace the response.
                try
                {
                    server.Dispose();
                }
                catch
                {
                }
            }
            // A null response here again means the server or its ImplementationServerId was
            // missing.
            if (response == null)
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to backup website");
            return response;
        }
        #endregion
        #region stop/start
        /// <summary>
        /// start website based on Id.
        /// </summary>
        /// <param name="websiteId">Website Id.</param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/start")]
        [Audit("websites", "StartSite", "websiteId", "")]
        [HttpPut]
        public HttpResponseMessage StartSite(int websiteId)
        {
            // Owner-only check, followed by the same try/finally disposal pattern as the backup
            // actions.
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            HttpResponseMessage response = null;
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.AddWebsite);
            try
            {
                // Nothing is queued or started unless both a server and its ImplementationServerId
                // exist.
                if (server != null && server.ImplementationServerId.HasValue)
                {
                    // StartWebsite is queued with the system user name before the start is
                    // attempted, so the queue entry exists whatever StartSite returns.
                    _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                        Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                       server.ResourceRecord.ResourceId, ApiUserInfo.UserId, (int)OperationList.StartWebsite,
                       new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        }
                    });

                    //return here if change requested by the web server
                    if (!_webSiteTransaction.StartSite(websiteId, website, server))
                    {
                        // A false result from StartSite becomes 417 Expectation Failed rather than
                        // 400, and the message states that the site must be started from its
                        // hosting web server.
                        response = Request.CreateErrorResponse(HttpStatusCode.ExpectationFailed,
                            "Site can only be started from its hosting web server at this time.");
                    }
                    else
                    {
                        response = Request.CreateResponse(HttpStatusCode.OK);
                    }

                    // The log entry is written after either branch, with StartStatus and
                    // SuccessStatus in both cases.
                    _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                        LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.StartStatus,
                        LogMessagesConstants.SuccessStatus); 
                }//end server null
            }
            finally
            {
                // Disposal mirrors the backup actions; a null server is absorbed by the empty
                // catch.
                try
                {
                    server.Dispose();
                }
                catch
                {
                }
            }
            // Only a missing server or ImplementationServerId leaves response null at this point.
            if (response == null)
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to start site");

            return response;
            
        }
        /// <summary>
        /// Stop website based on Id.
        /// </summary>
        /// <param name="websiteId">Website Id.</param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/stop")]
        [Audit("websites", "StopSite", "websiteId", "")]
        [HttpPut]
        public HttpResponseMessage StopSite(int websiteId)
        {
            // Same owner check and disposal pattern as StartSite, with the StopWebsite operation
            // and StopSite call in their place.
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            HttpResponseMessage response = null;
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.AddWebsite);
            try
            {
                // Both a server and an ImplementationServerId are required before anything is
                // queued.
                if (server != null && server.ImplementationServerId.HasValue)
                {
                    // The StopWebsite operation is queued with the system user name before the
                    // stop is attempted.
                    _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                        Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                       server.ResourceRecord.ResourceId,
                        ApiUserInfo.UserId, (int) OperationList.StopWebsite,
                        new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        }
                    });

                    //return here if change requested by the web server
                    if (!_webSiteTransaction.StopSite(websiteId, website, server))
                    {
                        // A false result from StopSite becomes 417, mirroring the start action.
                        response = Request.CreateErrorResponse(HttpStatusCode.ExpectationFailed,
                            "Site can only be stopped from its hosting web server at this time.");
                    }
                    else
                    {
                        response = Request.CreateResponse(HttpStatusCode.OK);
                    }

                    // Logged on both branches with StopStatus and SuccessStatus.
                    _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                        LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.StopStatus,
                        LogMessagesConstants.SuccessStatus); 
                }//end server null
            }
            finally
            {
                try
                {
                    server.Dispose();
                }
                catch
                {
                }
            }
            // Reached with a null response only when the server or its ImplementationServerId was
            // missing.
            if (response == null)
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to stop site");

            return response;
        }
        #endregion
        #region Import

        /// <summary>
        /// Get all non Provisioning websites which has controlpanelId
        /// </summary>
        /// <returns>All non Provisioning websites which has controlpanelId</returns>
        [Route("system")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetAllSystemWebsites([FromUri] ImportWebsiteSearchDto websiteSearchDto)
        {
            // Same filter preparation as GetAllWebsites: an owner filter is guaranteed, and
            // Reseller or User callers also get the conditionalApiUserId filter.
            if (websiteSearchDto.Filters == null)
            {
                websiteSearchDto.Filters = new List<Filter>()
                {
                    new Filter()
                    {
                        Name = "OwnerId",
                        Value = ApiUserInfo.OwnerId.ToString()
                    }
                };
            }
            if (!websiteSearchDto.Filters.Any(x => x.Name == "OwnerId"))
            {
                websiteSearchDto.Filters.Add(new Filter()
                {
                    Name = "OwnerId",
                    Value = ApiUserInfo.OwnerId.ToString()
                });
            }

            // add conditional search filter
            if (ApiUserInfo.UserType.IsInEnum(AccountType.Reseller, AccountType.User))
            {
                websiteSearchDto.Filters.Add(new Filter()
                {
                    Name = "conditionalApiUserId",
                    Value = ApiUserInfo.UserId.ToString()
                });
            }
            // Unlike GetAllWebsites there is no live state pass; system websites are returned as
            // the transaction produced them, after ToPaging.
            var results = _webSiteTransaction.GetSystemWebsites(websiteSearchDto);
            websiteSearchDto.ToPaging(results);

            HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.OK, results);
            return response;
        }

        /// <summary>
        /// Get all non Provisioning websites which has controlpanelId
        /// </summary>
        /// <returns>All non Provisioning websites which has controlpanelId</returns>
        [Route("system/details")]
        [HttpGet]
        [ValidateModel]
        public HttpResponseMessage GetSystemWebsiteDetails([FromUri] ImportWebsiteSearchDto websiteSearchDto)
        {
            // Prepared with the same owner and conditional user filters. These filters are the
            // only scoping applied, because no website record is loaded here for an ownership
            // check.
            if (websiteSearchDto.Filters == null)
            {
                websiteSearchDto.Filters = new List<Filter>()
                {
                    new Filter()
                    {
                        Name = "OwnerId",
                        Value = ApiUserInfo.OwnerId.ToString()
                    }
                };
            }
            if (!websiteSearchDto.Filters.Any(x => x.Name == "OwnerId"))
            {
                websiteSearchDto.Filters.Add(new Filter()
                {
                    Name = "OwnerId",
                    Value = ApiUserInfo.OwnerId.ToString()
                });
            }

            // add conditional search filter
            if (ApiUserInfo.UserType.IsInEnum(AccountType.Reseller, AccountType.User))
            {
                websiteSearchDto.Filters.Add(new Filter()
                {
                    Name = "conditionalApiUserId",
                    Value = ApiUserInfo.UserId.ToString()
                });
            }
            // No paging is applied, and the transaction's result is returned as is.
            var website = _webSiteTransaction.GetSystemWebsiteDetails(websiteSearchDto);
            
            // 200 is returned even when the transaction yields null.
            HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.OK, website);
            return response;
        }

        /// <summary>
        /// Import a website in cloudassistant by providing website id.
        /// </summary>
        /// <param name="input">Domain Name</param>
        /// <returns>Current State Of Websites.</returns>
        /// <remarks>
        /// This method Import a website in cloudassistant by providing website id.
        /// </remarks>
        [ValidateModel]
        [Route("import")]
        [Audit("Websites", "ImportWebsite", "", "input.DisplayName")]
        [HttpPost]
        public HttpResponseMessage ImportWebsite(ImportWebsiteDto input)
        {
            // The initial Created response is only a starting value. Every path that returns
            // normally replaces it with 200, and every error path throws.
            HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.Created);
            // validate against provisioning based on user type
            var apiUserId = ApiUserInfo.UserType.IsInEnum(AccountType.Reseller, AccountType.User)
                ? ApiUserInfo.UserId
                : 0;
            // apiUserId is the caller's UserId for Reseller and User accounts and 0 otherwise. It
            // goes into the target server lookup together with the website id from the body.
            var server = _serversTransaction.GetTargetServerResourceByWebsiteId(input.WebsiteId, apiUserId);
            server.CheckNullObject("Server", null, input.WebsiteId);
            // The owner compared here is the target server's Owner.Id; no website record is loaded
            // before the migration runs.
            if (server.Owner.Id != ApiUserInfo.OwnerId)
            {
                // The error response is built first and then thrown inside HttpResponseException
                // so that its message reaches the caller.
                response = Request.CreateErrorResponse(HttpStatusCode.Forbidden, "AccountOwner is not the owner of website.");
                throw new HttpResponseException(response);
            }
            //chk if website is already migrated
            if (_webSiteTransaction.IsWebSiteMigrated(server.ResourceEndpointReferenceId, input.WebsiteId))
            {
                // The import is refused with 409 Conflict when IsWebSiteMigrated reports this
                // website id as already migrated for the target server's
                // ResourceEndpointReferenceId.
                response = Request.CreateResponse(HttpStatusCode.Conflict);
                throw new HttpResponseException(response);
            }

            // The server role resource for the website supplies the endpoint reference id that
            // Migrate receives alongside the server.
            var serverRoleDetails = _serversTransaction.GetTargetServerRoleResourceByWebsiteId(input.WebsiteId);
            serverRoleDetails.CheckNullObject("ServerRole",null, input.WebsiteId);
            

            //Migrate website
            _webSiteTransaction.Migrate(server, serverRoleDetails.ResourceEndpointReferenceId, input.WebsiteId, ApiUserInfo.UserId, ApiUserInfo.OwnerId, input.Cname);
            
            //temp queue and save operation
            _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
               server.ResourceRecord.ResourceId, ApiUserInfo.UserId, (int)OperationList.ImportWebsite, new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            // By this point Migrate has already run, so ImportWebsite is queued
                            // after the migration rather than before the work as in most other
                            // actions. The entry carries the website id and the target server's
                            // ResourceEndpointReferenceId.
                            Tag = "WebsiteId",
                            Value = input.WebsiteId.ToString()
                        },
                        new QuedOperationInputs
                        {
                            Tag = "TargetServerId",
                            Value = server.ResourceEndpointReferenceId.ToString()
                        }
                    });
            
            //   return website status change to 'Importing'
            var websiteDetails = _webSiteTransaction.GetWebsiteDetails(input.WebsiteId);
            websiteDetails.CheckNullObject("Website", null, input.WebsiteId);

            // The body is the website record re-read after Migrate and the queued operation, so it
            // reflects any status Migrate set.
            response = Request.CreateResponse(HttpStatusCode.OK, websiteDetails);

            // The log uses the DisplayName from the request body, since no website record was
            // loaded before the import began.
            _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                LogActionConstants.ModifyWebsite, input.DisplayName, LogMessagesConstants.WebsiteStartImportMessage,
                LogMessagesConstants.SuccessStatus);

            return response;

        }
        #endregion
        #region transfer

        /// <summary>
        /// Transfer a website in cloudassistant by providing website id to another server.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="input">Transfer Dto</param>
        /// <returns>Current State Of Websites.</returns>
        /// <remarks>
        /// This method Transfer a website in cloudassistant by providing website id.
        /// </remarks>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/transfer")]
        [Audit("Websites", "TransferWebsite", "websiteId", "")]
        [HttpPut]
        public HttpResponseMessage TransferWebsite(int websiteId, TransferWebsiteDto input)
        {
            // Owner-only check, done before any destination is resolved.
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (ApiUserInfo != null && website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // The response defaults to 200. If the body has neither DataCenterId nor ServerId, no
            // branch runs and this 200 is returned without transferring or logging anything.
            HttpResponseMessage response = Request.CreateResponse(HttpStatusCode.OK);
            //validate against provisioning based on user type
            var apiUserId = ApiUserInfo.UserType.IsInEnum(AccountType.Reseller, AccountType.User)
                ? ApiUserInfo.UserId
                : 0;
            //if transfering to physical DC, get the server's details here.
            if (input.DataCenterId != null)
            {
                // With a datacenter given, the destination is resolved from the datacenter id,
                // zone, server role id and apiUserId, and the resulting ProximityServer is the
                // target. DataCenterId wins when both it and ServerId are set, because ServerId is
                // read only in the else branch.
                var destinatonDcDetails = _providersTransaction.GetDestinationDatacenterDetails(Convert.ToInt32(input.DataCenterId),
                   input.Zone, Convert.ToInt32(input.ServerRoleId), apiUserId);

                // A null result, or one without a ProximityServer, is reported as 404 before any
                // capacity check.
                if (destinatonDcDetails?.ProximityServer == null)
                {
                    response = Request.CreateErrorResponse(HttpStatusCode.NotFound,
                        "Destination server could not be retrieved.");
                    return response;
                }

                // ValidateServerCapacity must return true for the proximity server; false is also
                // reported as 404, with its own message.
                if (!_serversTransaction.ValidateServerCapacity(destinatonDcDetails.ProximityServer))
                {
                    response = Request.CreateErrorResponse(HttpStatusCode.NotFound,
                        "Sorry, destination server is out of resources :(.");
                    return response;
                }
                // ValidateMaxVirtualDirectories returning true means the limit is reached. True
                // therefore blocks the transfer with 500 and a message naming the configured
                // maximum.
                if (_serversTransaction.ValidateMaxVirtualDirectories(destinatonDcDetails))
                {
                    response = Request.CreateErrorResponse(HttpStatusCode.InternalServerError,
                        "Virtual Directory count on destination server can't exceed " + ConfigConstants.MaxVirtualDirectories + ".");
                    return response;
                }

                // The chosen server role's web server type must equal the proximity server's
                // socket WebServerTypeId; a mismatch is rejected with 500 before anything changes.
                if (destinatonDcDetails.WebServerTypeId != destinatonDcDetails.ProximityServer.SocketDetails.WebServerTypeId)
                {
                    response = Request.CreateErrorResponse(HttpStatusCode.InternalServerError,
                        "Selected Server Role and Server Web Application should be of same type.");
                    return response;
                }

                // The datacenter path transfers through the websites transaction, while the
                // ServerId path below transfers through the servers transaction.
                _webSiteTransaction.TransferWebsite(website, destinatonDcDetails.ProximityServer, ApiUserInfo.UserId);
                response = Request.CreateResponse(HttpStatusCode.OK);
                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.WebsiteTransferStartMessage,
                    LogMessagesConstants.SuccessStatus);
            }
            else if (input.ServerId != null)
            {
                // With an explicit ServerId the destination is loaded directly. It is then checked
                // in three steps: virtual directory limit, load, and web server type.
                var destineationServer = _serversTransaction.GetServerResourceDetails(Convert.ToInt32(input.ServerId));
                if (_serversTransaction.ValidateMaxVirtualDirectories(destineationServer))
                {
                    response = Request.CreateErrorResponse(HttpStatusCode.InternalServerError,
                        "Virtual Directory count on destination server can't exceed " + ConfigConstants.MaxVirtualDirectories + ".");
                    return response;
                }
                // Only a ServerLoadPercentage exactly equal to the integer value of
                // ServerLoad.Overloaded blocks the transfer; every other value passes this check.
                if (destineationServer.SocketDetails.ServerLoadPercentage == Convert.ToInt32(ServerLoad.Overloaded))
                {
                    response = Request.CreateErrorResponse(HttpStatusCode.InternalServerError,
                        "The selected server is overloaded and cannot provision any new website.");
                    return response;
                }
                // This path compares the destination's web server type with the website's current
                // type, whereas the datacenter path compares the server role with the server.
                if (destineationServer.SocketDetails.WebServerTypeId != website.WebServerType.Id)
                {
                     response = Request.CreateErrorResponse(HttpStatusCode.InternalServerError,
                        "Selected Server Role and Server Web Application should be of same type.");
                    return response;
                }

                if (_serversTransaction != null)
                {
                    // The servers transaction moves the website to the chosen server on behalf of
                    // the caller's UserId.
                    _serversTransaction.TransferWebsite(website, destineationServer, ApiUserInfo.UserId);
                }
                response = Request.CreateResponse(HttpStatusCode.OK);
                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName,
                    LogMessagesConstants.WebsiteTransferStartMessage, LogMessagesConstants.SuccessStatus);
            }
            // Failed checks return early with 404 or 500. Reaching this line means either a
            // transfer was started or neither destination was given.
            return response;
        }

        #endregion

        #region Stats

        /// <summary>
        /// Enable statistics for a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <returns>Response messsage.</returns>
        /// <remarks>
        /// This method enable statistics for a website.
        /// </remarks>
        [Audit("websites", "EnableStats", "websiteId", "")]
        [Route("{websiteId:int:min(1)}/stats/enable")]
        [HttpPut]
        public HttpResponseMessage EnableStats(int websiteId)
        {

            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            // Ownership is compared only when the website was found.
            if (website != null && website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // A missing server ends in 400 without queuing anything.
            var serverResourceDetails = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            if (serverResourceDetails != null)
            {
                // The third queue argument here is ResourceEndpointReferenceId, whereas most
                // actions in this controller pass ResourceRecord.ResourceId.
                _queuedOperationTransaction.SaveQueuedOperation(
                    Convert.ToInt32(serverResourceDetails.ImplementationServerId),
                    Convert.ToInt32(serverResourceDetails.ResourceRecord.ResourceTypeId),
                    serverResourceDetails.ResourceEndpointReferenceId,
                    ApiUserInfo.UserId, (int)OperationList.EnableStats,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        }
                    });
                //return here if change requested by the web server 
                _webSiteTransaction.EnableStats(websiteId, website, serverResourceDetails);
                // The server is disposed right after EnableStats returns and before the response
                // and log are built, since neither of those reads the server. EnableStats' outcome
                // is not read, so the answer is 200 unless it throws.
                serverResourceDetails.Dispose();
                var response = Request.CreateResponse(HttpStatusCode.OK);

                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.EnableStatsStatus,
                    LogMessagesConstants.SuccessStatus);
                return response;
            }
            return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to enable stats");
        }

        /// <summary>
        /// Disable statistics for a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <returns>Response message.</returns>
        /// <remarks>
        /// This method disable statistics for a website.
        /// </remarks>
        [Audit("websites", "DisableStats", "websiteId", "")]
        [Route("{websiteId:int:min(1)}/stats/disable")]
        [HttpPut]
        public HttpResponseMessage DisableStats(int websiteId)
        {

            // Same structure as EnableStats, with the DisableStats operation and call in their
            // place.
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website != null && website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // Without a server the action ends in 400 and nothing is queued.
            var serverResourceDetails = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            if (serverResourceDetails != null)
            {
                // As in EnableStats, the resource id queued is ResourceEndpointReferenceId.
                _queuedOperationTransaction.SaveQueuedOperation(
                    Convert.ToInt32(serverResourceDetails.ImplementationServerId),
                    Convert.ToInt32(serverResourceDetails.ResourceRecord.ResourceTypeId),
                    serverResourceDetails.ResourceEndpointReferenceId,
                    ApiUserInfo.UserId, (int)OperationList.DisableStats,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        }
                    });
                //return here if change requested by the web server 
                _webSiteTransaction.DisableStats(websiteId, website, serverResourceDetails);
                // Disposed once DisableStats returns; the response is 200 unless that call throws.
                serverResourceDetails.Dispose();
                var response = Request.CreateResponse(HttpStatusCode.OK);
                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.DisableStatsStatus,
                    LogMessagesConstants.SuccessStatus);
                return response;
            }
            return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to disable stats.");
        }

        /// <summary>
        /// View statistics for a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method view statistics for a website.
        /// </remarks>
        [Route("{websiteId:int:min(1)}/stats/view")]
        [HttpGet]
        public HttpResponseMessage ViewStats(int websiteId)
        {
            // Owner-only check. Whatever the server lookup returns, null included, is handed to
            // ViewStats.
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            HttpResponseException responseException;
            // ViewStats either returns a ready response, which is passed straight to the caller,
            // or leaves it null and may set responseException through the out parameter.
            var response = _webSiteTransaction.ViewStats(website, server, out responseException);
            if (response !=null)
                return response;
            // When the transaction reported an exception, a bare 400 with no body is returned; the
            // exception's own response is not used.
            if (responseException != null) 
                return new HttpResponseMessage(HttpStatusCode.BadRequest);

            // If there is neither a response nor an exception, the result is 400 with a fixed
            // message.
            return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to view Stats");

        }

        #endregion

        #region SSLs

        /// <summary>
        /// Attach shared ssl to website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="input">SslDto</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method attach shared ssl to website.
        /// </remarks>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/shared-ssl")]
        [Audit("websites", "AddSharedSsl", "websiteId", "")]
        [HttpPost]
        public HttpResponseMessage AddSharedSsl(int websiteId, SslDto input)
        {

            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // Shared SSL actions use a dedicated server lookup,
            // GetServerDetailsForSharedSslByWebsiteId, rather than GetServerDetailsByWebsiteId.
            var server = _serversTransaction.GetServerDetailsForSharedSslByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            // AddSharedSsl is queued, with the system user name and the SSL id, only when the
            // server has an ImplementationServerId. The transaction call and the 200 below happen
            // whether or not it was queued.
            if (server.ImplementationServerId != null)
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int) OperationList.AddSharedSsl,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        },
                        new QuedOperationInputs
                        {
                            Tag = "SslId",
                            Value = input.SslId.ToString()
                        }
                    });
            //return here if change requested by the web server 
            _webSiteTransaction.AddSharedSsl(websiteId, input, website, server);
            // AddSharedSsl returns nothing that is read here, so the action answers 200 unless
            // that call throws.
            var response = Request.CreateResponse(HttpStatusCode.OK);
            _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.SharedSslStatus,
                LogMessagesConstants.SuccessStatus);
            return response;

        }

        /// <summary>
        /// Delete shared ssl from website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="sslId">Unique identifier representing a sslId</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method delete shared ssl from website.
        /// </remarks>
        [Audit("websites", "DeleteSharedSsl", "sslId", "")]
        [Route("{websiteId:int:min(1)}/shared-ssl/{sslId:int:min(1)}")]
        [HttpDelete]
        public HttpResponseMessage DeleteSharedSsl(int websiteId, int sslId)
        {

            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var server = _serversTransaction.GetServerDetailsForSharedSslByWebsiteId(websiteId,
                LogActionConstants.ModifyWebsite);
            // Deleting needs the server, its socket details and its SharedSslHelpers. If any is
            // missing, the action stops with 400 before queuing or removing anything.
            if (server == null || server.SocketDetails==null || server.SocketDetails.SharedSslHelpers == null)
            {
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "No shared ssl helper or shared ssl state is set on this server.");
            }
             // Queued only when an ImplementationServerId exists, with the SSL id from the route
             // and the system user name.
             if (server.ImplementationServerId != null)
                 _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                     Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                     server.ResourceRecord.ResourceId,
                     ApiUserInfo.UserId, (int) OperationList.DeleteSharedSsl,
                     new List<QuedOperationInputs>()
                     {
                         new QuedOperationInputs
                         {
                             Tag = "SslId",
                             Value = sslId.ToString()
                         },
                         new QuedOperationInputs
                         {
                             Tag = "SystemUserName",
                             Value = website.SystemUserName.ToString()
                         }
                     });
             //return here if change requested by the web server 
            _webSiteTransaction.RemoveSharedSsl(sslId, website, server);
             // As with adding, the removal's outcome is not read; a 200 means RemoveSharedSsl did
             // not throw.
             var response = Request.CreateResponse(HttpStatusCode.OK);
             _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                 LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.SharedSslStatus,
                 LogMessagesConstants.SuccessStatus);
             return response;
        }

        /// <summary>
        /// View api for all shared ssls of a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <returns>All the shared ssls of the website</returns>
        /// <remarks>
        /// This method provides all the shared ssls of a website.
        /// </remarks>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/shared-ssl")]
        [HttpGet]
        public HttpResponseMessage GetAllSharedSsls(int websiteId)
        {

            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // The SSLs are materialized into a list before being serialized, and an empty list is
            // still returned as 200.
            var sharedSsls = _webSiteTransaction.GetAllSharedSslsByWebsiteId(websiteId).ToList();
            var response = Request.CreateResponse(HttpStatusCode.OK, sharedSsls);
            return response;
        }
        #endregion

        #region Dedicated Ssl

        /// <summary>
        /// Attach dedicated ssl to website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="input">DedicatedSslDto</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method attach dedicated ssl to website.
        /// </remarks>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/dedicated-ssl")]
        [Audit("websites", "AddDedicatedSsl", "websiteId", "")]
        [HttpPost]
        public HttpResponseMessage AddDedicatedSsl(int websiteId, DedicatedSslDto input)
        {

            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            // Ownership is compared only when the website was found.
            if (website != null && website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            // Without a server, neither path runs and the action ends with 400.
            if (server != null)
            {
                //GenerateCSROnly
                if (Convert.ToBoolean(input.Flag))
                {
                    // A true Flag takes the direct path: the InstallSsl request template is filled
                    // by string replacement and sent straight to the server, with no queued
                    // operation and no action log. Convert.ToBoolean treats a null Flag as false,
                    // which selects the queued path.
                    var request = AmazonRequestConstants.InstallSsl;
                    // Each Replace swaps every occurrence of one tag in the template. The SSL type
                    // tag gets the integer value of DedicatedSslType.DvSan as text.
                    request = request.Replace(AmazonRequestConstants.DedicatedSslTypeValueTag,
                        ((int) DedicatedSslType.DvSan).ToString());
                    request = request.Replace(AmazonRequestConstants.CertContentsValueTag, input.CertificateText);
                    request = request.Replace(AmazonRequestConstants.PkeyContentsValueTag, input.PrivateKeyText);
                    // The IP address, domain name, site name and old thumbprint tags are replaced
                    // with empty strings, so those parts of the request carry no value.
                    request = request.Replace(AmazonRequestConstants.IpAddressValueTag, "");
                    request = request.Replace(AmazonRequestConstants.DomainNameValueTag, "");
                    request = request.Replace(AmazonRequestConstants.SiteNameValueTag, "");
                    request = request.Replace(AmazonRequestConstants.OldThumbprintValueTag, "");
                    request = request.Replace(AmazonRequestConstants.BindingInfoValueTag,
                        DataHelper.SerializeObject(website.CommonName + ":443:"));
                    // The store tag gets the integer value of the WebHosting key store location as
                    // text.
                    request = request.Replace(AmazonRequestConstants.StoreNameTag,
                        ((int) AmazonKeyStoreLocation.WebHosting).ToString());
                    // The web server helper tag is also blanked.
                    request = request.Replace(AmazonRequestConstants.WebServerHelperTag, "");
                    // The socket state is loaded by the server's ResourceEndpointReferenceId, the
                    // same id passed to InvokeIoOperation, rather than by ImplementationServerId
                    // as in the backup actions.
                    var serverSocket = _serversTransaction.GetServerSocketState<WindowsServerHelper>(server.ResourceEndpointReferenceId);
                    // The IO operation's result is passed to CreateResponseMessage, which builds
                    // the response this path returns.
                    return CreateResponseMessage(_ioTransaction.InvokeIoOperation(server.Hostname, serverSocket, server.UserID, server.ResourceEndpointReferenceId,
                        request, AmazonOperationList.InstallSsl));
                }
                else
                {
                    // The queued path records AddDedicatedSsl with the certificate and private key
                    // text as inputs, then installs through the websites transaction.
                    _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                        Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                        server.ResourceRecord.ResourceId,
                        ApiUserInfo.UserId, (int) OperationList.AddDedicatedSsl,
                        new List<QuedOperationInputs>()
                        {
                            new QuedOperationInputs
                            {
                                Tag = "CertText",
                                Value = input.CertificateText
                            },
                            new QuedOperationInputs
                            {
                                Tag = "PkeyText",
                                Value = input.PrivateKeyText
                            }
                        });
                    //return here if change requested by the web server 
                    if (!_webSiteTransaction.AddDedicatedSsl(websiteId, input, server))
                    {
                        // A false result from AddDedicatedSsl gives 417 and skips the log entry;
                        // only a true result is logged and answered with 200.
                        return Request.CreateErrorResponse(HttpStatusCode.ExpectationFailed,
                            "Site can only be updated from its hosting web server at this time.");
                    }
                    _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                        LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.DedicatedSslStatus,
                        LogMessagesConstants.SuccessStatus);
                    return Request.CreateResponse(HttpStatusCode.OK);
                }
            }
            // Reached only when no server was found.
            return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to add dedicated ssl");
        }

        /// <summary>
        /// Generate Dedicated Csr
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/dedicated-ssl/csr")]
        [Audit("websites", "GenerateCSR", "websiteId", "")]
        [HttpPost]
        public HttpResponseMessage GenerateCSR(int websiteId, CSRDto input)
        {
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            // Owner-only check. The website must pass it before its IP address and host headers
            // are read into the CSR request.
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // The hosting server is both the target of the CSR generation and the source of the
            // socket state used for it.
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);

            // Without a server the action returns 400 and generates nothing.
            if (server != null)
            {
                // The CSR request starts as the GenerateCsrFormat template and is completed tag by
                // tag below.
                var request = AmazonRequestConstants.GenerateCsrFormat;
                // The IP value defaults to the empty string. It stays empty when the website has
                // no IP record id or when that record cannot be found.
                var ipaddressStr = String.Empty;
                if (website.IpAddressRecordId != null)
                {
                    var ipaddress = _serversTransaction.GetIPAddressRecordDetails(Convert.ToInt32(website.IpAddressRecordId));
                    if (ipaddress != null)
                        ipaddressStr = ipaddress.IpAddress;
                }

                // The common name always comes from the website; country, state, city, company and
                // department come from the body.
                request = request.Replace(AmazonRequestConstants.CsrIpAddressValueTag, ipaddressStr);
                request = request.Replace(AmazonRequestConstants.CsrCommonNameValueTag, website.CommonName);
                request = request.Replace(AmazonRequestConstants.CsrCountryValueTag, input.Country);
                request = request.Replace(AmazonRequestConstants.CsrStateValueTag, input.State);
                request = request.Replace(AmazonRequestConstants.CsrCityValueTag, input.City);
                // The website tag takes the first host header's name when the website has any host
                // headers, otherwise the common name. With host headers shop.example.com and
                // blog.example.com, it is shop.example.com.
                request = request.Replace(AmazonRequestConstants.CsrWebsiteValueTag, website.HostHeaders.Any() ? website.HostHeaders[0].HostHeaderName : website.CommonName);
                request = request.Replace(AmazonRequestConstants.CsrCompanyValueTag, input.Company);
                request = request.Replace(AmazonRequestConstants.CsrDepartmentValueTag, input.Department);

                //return here if change requested by the web server 
                var result = _dnsTransaction.GetCsrResultFromWsWillSubmitForm(website.CommonName, ApiUserInfo.UserId);
                // An existing result from GetCsrResultFromWsWillSubmitForm, keyed by common name
                // and caller, is returned as is. Only when none exists is CSR generation sent to
                // the server, and that call's result is not returned.
                if (result == null)
                {
                    var serverSocket = _serversTransaction.GetServerSocketState<WindowsServerHelper>(server.ResourceEndpointReferenceId);
                    _ioTransaction.InvokeIoOperation(server.Hostname, serverSocket, server.UserID, server.ResourceEndpointReferenceId,
                        request, AmazonOperationList.GenerateCsr);
                }
                // When generation had to be started, result is still null here, so the caller gets
                // 200 with an empty body.
                return Request.CreateResponse(HttpStatusCode.OK, result);
            }
            return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to generate the csr");
            
        }

        /// <summary>
        /// Delete dedicated ssl from website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method delete dedicated ssl from website.
        /// </remarks>
        [Audit("websites", "DeleteDedicatedSsl", "websiteId", "")]
        [Route("{websiteId:int:min(1)}/dedicated-ssl")]
        [HttpDelete]
        public HttpResponseMessage DeleteDedicatedSsl(int websiteId)
        {

            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            // Ownership is compared only when the website was found.
            if (website != null && website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            if (server != null)
            {
                // The DeleteDedicatedSsl operation is queued with null in place of an input list.
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int) OperationList.DeleteDedicatedSsl, null);
                //return here if change requested by the web server 
                _webSiteTransaction.DeleteDedicatedSsl(websiteId, server);
                // DeleteDedicatedSsl's outcome is not read, so a call that does not throw always
                // ends in 200.
                var response = Request.CreateResponse(HttpStatusCode.OK);
                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName,
                    LogMessagesConstants.DeleteDedicatedSslStatus,
                    LogMessagesConstants.SuccessStatus);
                return response;
            }
            // Reached only when no server was found.
            return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to delete dedicated ssl.");
        }

        #endregion

        #region website actions

        /// <summary>
        /// Update IP Address and Default Flag of a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="input">IPAddressDto</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method update ipaddress of a website.
        /// </remarks>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/ipaddress")]
        [Audit("websites", "UpdateIPAddress", "websiteId", "")]
        [HttpPut]
        public HttpResponseMessage UpdateIPAddress(int websiteId, IPAddressDto input)
        {

            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            // The 200 response is created before the work and passed into UpdateIpAddress; it is
            // the same message object this action later returns.
            var response = Request.CreateResponse(HttpStatusCode.OK);
            // UpdateIpAddress is queued, with the IP address id and Flag as strings, only when the
            // server has an ImplementationServerId. This happens before the IP is validated.
            if (server.ImplementationServerId != null)
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int) OperationList.UpdateIpAddress,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "IpAddressId",
                            Value = input.IPAddressId.ToString()
                        },
                        new QuedOperationInputs
                        {
                            Tag = "Flag",
                            Value = input.Flag.ToString()
                        }
                    });
            // IsValidIPAddress checks the requested IP address id against the caller's owner. A
            // rejected id replaces the prepared response with 400, and UpdateIpAddress is not
            // called.
            var validIp = _serversTransaction.IsValidIPAddress(input.IPAddressId, ApiUserInfo.OwnerId);
            if (validIp)
            {
                //return here if change requested by the web server 
                _webSiteTransaction.UpdateIpAddress(website, server, input, response);
            }
            else
            {
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Incorrect ip address");
            }
            // The log entry is written on both outcomes, with SuccessStatus.
            _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.IpAddressMessage,
                LogMessagesConstants.SuccessStatus);
            return response;
        }


        /// <summary>
        /// Update a website in cloudassistant.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="input">WebsiteUpdateDto</param>
        /// <returns>Current State Of Websites.</returns>
        /// <remarks>
        /// This method update a website in cloudassistant by providing website id.
        /// </remarks>
        [Route("{websiteId:int:min(1)}")]
        [Audit("websites", "EditWebsite", "websiteId", "")]
        [HttpPut]
        public HttpResponseMessage EditWebsite(int websiteId, WebsiteUpdateDto input)
        {
            // The route's websiteId overwrites any WebsiteId in the body, so all lookups and the
            // update use the route id.
            input.WebsiteId = websiteId;
            var webSite = _webSiteTransaction.GetWebsiteDetails(input.WebsiteId);
            if (webSite.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // An edit that changes neither tag nor notes returns an error response carrying status
            // 204 and a message, and nothing is saved or logged.
            if (input.WebsiteTagId == webSite.WebsiteTagId && input.Notes == webSite.Notes)
            {
                return Request.CreateErrorResponse(HttpStatusCode.NoContent,
                    "No revisions made to save.");
            }
            // A tag id greater than 0 is kept; any other value becomes null, which clears the tag.
            // For example, 5 stays 5, while 0 is stored as no tag.
            webSite.WebsiteTagId = input.WebsiteTagId > 0 ? Convert.ToInt32(input.WebsiteTagId) : (int?)null;
            webSite.Notes = input.Notes;
            webSite.LastModifiedBy = ApiUserInfo.UserId;
            // UpdateWebsite receives the normalized tag from the website object and the notes from
            // the body. The changes made to the loaded object above feed this call and the log
            // entry.
            if (_webSiteTransaction.UpdateWebsite(Convert.ToInt32(input.WebsiteId), webSite.WebsiteTagId, input.Notes, ApiUserInfo.UserId))
            {
                var response = Request.CreateResponse(HttpStatusCode.OK);

                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, webSite.DisplayName, LogMessagesConstants.WebsiteUpdateMessage,
                    LogMessagesConstants.SuccessStatus);

                return response;
            }

            // A false result from UpdateWebsite gives 400 with no log entry.
            return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to update website");
        }

        #endregion

        #region Parked Domain

        /// <summary>
        /// Add parked domain to website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="input">ParkedDomainDto</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method add parked domain to website.
        /// </remarks>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/parked-domains")]
        [Audit("Websites", "AddParkedDomain", "", "input.ParkedDomainName")]
        [HttpPost]
        public HttpResponseMessage AddParkedDomain(int websiteId, ParkedDomainDto input)
        {

            // Here the server is looked up before the ownership check, so the lookup runs even for
            // a caller who is then refused.
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // The parked domain name is queued only when a server was found. AddParkedDomain runs
            // either way and receives the server as found, which may be null.
            if (server != null)
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int) OperationList.AddParkedDomain,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "ParkedDomainName",
                            Value = input.ParkedDomainName
                        }
                    });
            //return here if change requested by the web server 
            _webSiteTransaction.AddParkedDomain(websiteId, input, website, server);
            // AddParkedDomain's outcome is not read; reaching this line means it did not throw.
            var response = Request.CreateResponse(HttpStatusCode.OK);

            _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.ParkedDomainMessage,
                LogMessagesConstants.SuccessStatus);
            return response;
        }

        /// <summary>
        /// View api for all parked domains of a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <returns>All the parked domains of the website</returns>
        /// <remarks>
        /// This method provides all the parked domains of a website.
        /// </remarks>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/parked-domains")]
        [HttpGet]
        public HttpResponseMessage GetAllParkedDomains(int websiteId)
        {

            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var parkedDomainDetails = _webSiteTransaction.GetAllParkedDomains(websiteId);
            // An empty list gives an error response carrying status 204 and a message, whereas
            // GetAllHostHeaders answers an empty list with a bare 204.
            if (parkedDomainDetails.Any())
            {
                var response = Request.CreateResponse(HttpStatusCode.OK, parkedDomainDetails);

                return response;
            }
            return Request.CreateErrorResponse(HttpStatusCode.NoContent, "No parked domain exist for talio website.");

        }

        /// <summary>
        /// Delete parked domain from website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="parkedDomainId">Unique identifier representing a parkedDomainId</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method Delete parked domain from website.
        /// </remarks>
        [Audit("websites", "DeleteParkedDomain", "parkedDomainId", "")]
        [Route("{websiteId:int:min(1)}/parked-domains/{parkedDomainId:int:min(1)}")]
        [HttpDelete]
        public HttpResponseMessage DeleteParkedDomain(int websiteId, int parkedDomainId)
        {
            // The stored parked domain setting is loaded first, by parked domain id and the
            // caller's UserId. Its DomainName becomes the queued input, and the setting itself is
            // passed to DeleteParkedDomain.
            var setting = _customerSettingTransaction.GetCustomerParkedDomainSetting(parkedDomainId,
                ApiUserInfo.UserId);
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // The 200 is prepared up front and returned whatever DeleteParkedDomain does, unless
            // that call throws.
            var response = Request.CreateResponse(HttpStatusCode.OK);
            if (server != null)
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                   Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                   server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int) OperationList.DeleteParkedDomain,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "ParkedDomainName",
                            Value = setting.DomainName
                        }
                    });
            //return here if change requested by the web server 
            _webSiteTransaction.DeleteParkedDomain(parkedDomainId, website, setting, server);
                   
            _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.ParkedDomainMessage,
                LogMessagesConstants.SuccessStatus);
            return response;
        }

        #endregion

        #region Host Header

        /// <summary>
        /// Add host header to website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="input">HostHeaderDto</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method add host header to website.
        /// </remarks>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/host-headers")]
        [Audit("Websites", "AddHostHeader", "", "input.HostHeaderName")]
        [HttpPost]
        public HttpResponseMessage AddHostHeader(int websiteId, HostHeaderDto input)
        {

            // As with parked domains, the server is resolved before ownership is checked.
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // The host header name from the body is queued only when a server was found;
            // AddHostHeader runs in either case.
            if (server != null)
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int) OperationList.AddHostHeader,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "HostHeaderName",
                            Value = input.HostHeaderName
                        }
                    });
            //return here if change requested by the web server 
            _webSiteTransaction.AddHostHeader(websiteId, input, website, server);
            // AddHostHeader's outcome is not read, so the answer is 200 unless it throws.
            var response = Request.CreateResponse(HttpStatusCode.OK);

            _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.HostHeaderAddMessage,
                LogMessagesConstants.SuccessStatus);
            return response;
        }


        /// <summary>
        /// View api for all host headers of a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <returns>All the host headers of the website</returns>
        /// <remarks>
        /// This method provides all the host headers of a website.
        /// </remarks>
        [Route("{websiteId:int:min(1)}/host-headers")]
        [HttpGet]
        public HttpResponseMessage GetAllHostHeaders(int websiteId)
        {
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var hostHeaders = _webSiteTransaction.GetAllHostHeaders(websiteId);
            // No host headers gives a bare 204 with no body; otherwise the result is 200 with the
            // list.
            if (hostHeaders.Any())
            {
                var response = Request.CreateResponse(HttpStatusCode.OK, hostHeaders);
                return response;
            }
            return Request.CreateResponse(HttpStatusCode.NoContent);

        }


        /// <summary>
        /// Delete host header from website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="hostHeaderName">Name of the host header</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method Delete host header from website.
        /// </remarks>
        [Audit("websites", "DeleteParkedDomain", "", "hostHeaderName")]
        [Route("{websiteId:int:min(1)}/host-headers/{hostHeaderName}")]
        [HttpDelete]
        public HttpResponseMessage DeleteHostHeader(int websiteId, string hostHeaderName)
        {
            // The host header setting is looked up by the route name and the caller's UserId.
            // DeleteHostHeader removes the setting's HostHeaderId, and the setting's stored
            // HostHeaderName, not the route text, is what gets queued.
            var setting = _customerSettingTransaction.GetCustomerHostHeaderSettingByName(hostHeaderName,
                ApiUserInfo.UserId);
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // The prepared 200 is returned whatever DeleteHostHeader does, unless it throws.
            var response = Request.CreateResponse(HttpStatusCode.OK);
            if(server != null)
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                   Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                   server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int) OperationList.DeleteHostHeader,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "HostHeaderName",
                            Value = setting.HostHeaderName
                        }
                    });
            //return here if change requested by the web server 
            _webSiteTransaction.DeleteHostHeader(setting.HostHeaderId, website, setting, server);

            _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.HostHeaderDelMessage,
                LogMessagesConstants.SuccessStatus);

            return response;
        }

        #endregion

        #region Virtual Directories

        /// <summary>
        /// Add Virtual Directory to website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="input">VirtualDirectoryDto</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method add Virtual Directory to website.
        /// </remarks>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/virtual-directories")]
        [Audit("Websites", "AddVirtualDirectory", "", "input.VirtualDirectoryName")]
        [HttpPost]
        public HttpResponseMessage AddVirtualDirectory(int websiteId, VirtualDirectoryDto input)
        {
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // The queued AddVirtualDirectory inputs are the website's system user name and the
            // SysUserPassword from the body, recorded only when a server was found.
            if (server != null)
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int) OperationList.AddVirtualDirectory,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName
                        },
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserPassword",
                            Value = input.SysUserPassword
                        }
                    });
            //return here if change requested by the web server 
              _webSiteTransaction.AddVirtualDirectory(website, server, input);
                
               // The log entry and 200 follow AddVirtualDirectory unconditionally, since its
               // result is not read.
               _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.AddVirtualDirectoryMessage,
                LogMessagesConstants.SuccessStatus);
               return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// Update Virtual Directory to website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="input">VirtualDirectoryDto</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method update Virtual Directory to website.
        /// </remarks>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/virtual-directories")]
        [Audit("Websites", "AddVirtualDirectory", "", "input.VirtualDirectoryName")]
        [HttpPut]
        public HttpResponseMessage UpdateVirtualDirectory(int websiteId, VirtualDirectoryDto input)
        {

            // After loading the server and the website and checking ownership, this action only
            // writes a log entry and returns 405. No virtual directory is changed and nothing is
            // queued.
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }

            // The entry uses the add-virtual-directory message and SuccessStatus.
            _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.AddVirtualDirectoryMessage,
                LogMessagesConstants.SuccessStatus);
            // 405 Method Not Allowed is the only response apart from the 403 above.
            return Request.CreateResponse(HttpStatusCode.MethodNotAllowed);

        }


        /// <summary>
        /// View api for all virtual directories of a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <returns>All the virtual directories of the website</returns>
        /// <remarks>
        /// This method provides all the virtual directories of a website.
        /// </remarks>
        [Route("{websiteId:int:min(1)}/virtual-directories")]
        [HttpGet]
        public HttpResponseMessage GetAllVirtualDirectories(int websiteId)
        {

            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var virtualDirectories = _webSiteTransaction.GetAllVirtualDirectories(websiteId);
            // No virtual directories gives a bare 204 rather than an empty array.
            if (virtualDirectories.Any())
            {
                var response = Request.CreateResponse(HttpStatusCode.OK, virtualDirectories);
                return response;
            }
            return Request.CreateResponse(HttpStatusCode.NoContent);

        }


        /// <summary>
        /// View api for Virtual Directory Fromm website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="virtualDirectoryName">Unique name representing a virtual directory name</param>
        /// <returns>Details of virtual directory name</returns>
        /// <remarks>
        /// This method provides details of a virtual directory of a website.
        /// </remarks>
        [Route("{websiteId:int:min(1)}/virtual-directories/vdName/{virtualDirectoryName}")]
        [HttpGet]
        public HttpResponseMessage GetVirtualDirectoryDetails(int websiteId, string virtualDirectoryName)
        {

            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // The virtual directory is found by website id and the name from the route; a null
            // result gives a bare 204.
            var virtualDirectory = _webSiteTransaction.GetVirtualDirectoryDetails(websiteId, virtualDirectoryName);
            if (virtualDirectory != null)
            {
                var response = Request.CreateResponse(HttpStatusCode.OK, virtualDirectory);
                return response;
            }
            return Request.CreateResponse(HttpStatusCode.NoContent);
        }

        /// <summary>
        /// Delete Virtual Directory  from website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="virtualDirectoryName">Name of the Virtual Directory</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method Delete Virtual Directory  from website.
        /// </remarks>
        [Audit("websites", "DeleteVirtualDirectory", "", "virtualDirectoryName")]
        [Route("{websiteId:int:min(1)}/virtual-directories/vdName/{virtualDirectoryName}")]
        [HttpDelete]
        public HttpResponseMessage DeleteVirtualDirectory(int websiteId, string virtualDirectoryName)
        {
            // The virtual directory setting is loaded by name and the caller's UserId, and its
            // stored name is what gets queued.
            var setting = _customerSettingTransaction.GetCustomerVirtualDirectoryByName(virtualDirectoryName,
                ApiUserInfo.UserId);
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var response = Request.CreateResponse(HttpStatusCode.OK);
            if (server != null)
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                  server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int) OperationList.DeleteVirtualdirectory,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "VirtualDirectoryName",
                            Value = setting.VirtualDirectoryName
                        }
                    });
            //return here if change requested by the web server 
            _webSiteTransaction.DeleteVirtualDirectory(website, setting, server);
                
               // The action is logged and answered with the 200 prepared above;
               // DeleteVirtualDirectory's outcome is not read.
               _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.VirtualDirectoryDelMessage,
                LogMessagesConstants.SuccessStatus);

            return response;
        }

        /// <summary>
        /// View api for Changing System User Password.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="input"></param>
        /// <returns></returns>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/virtual-directories/change-password")]
        [Audit("Websites", "ChangeSysUserPassword", "websiteId", "")]
        [HttpPut]
        public HttpResponseMessage ChangeSysUserPassword(int websiteId, SysUserChangePasswordDto input)
        {

            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            string errMessage;
            // The transaction reports success and returns an error message through its out
            // parameter. The response carries only the status, 200 or 400, and the log records
            // SuccessStatus or FailStatus to match. No queued operation is recorded for this
            // change.
            var success = _webSiteTransaction.ChangeSysUserPassword(website, input, ApiUserInfo.UserId, out errMessage);
            var response = Request.CreateResponse(success ? HttpStatusCode.OK : HttpStatusCode.BadRequest);

            _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                LogActionConstants.ModifyWebsite, website.DisplayName,
                LogMessagesConstants.ChangedSysUserPasswordMessage,
                success ? LogMessagesConstants.SuccessStatus : LogMessagesConstants.FailStatus);
            return response;
        }

        #endregion

        #region Application Pool

        /// <summary>
        /// View api for AppPool details.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <returns>Details of App Pool</returns>
        /// <remarks>
        /// This method provides details of the App Pool of a website.
        /// </remarks>
        [Route("{websiteId:int:min(1)}/app-pools")]
        [HttpGet]
        public HttpResponseMessage GetApplicationPool(int websiteId)
        {
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // A missing server gives 400. Otherwise GetWebsiteAppPoolDetails is queued, using
            // ResourceEndpointReferenceId as the resource id.
            var serverResourceDetails = _serversTransaction.GetServerDetailsByWebsiteId(websiteId,
                LogActionConstants.ModifyWebsite);
            if (serverResourceDetails != null)
            {
                _queuedOperationTransaction.SaveQueuedOperation(
                    Convert.ToInt32(serverResourceDetails.ImplementationServerId),
                    Convert.ToInt32(serverResourceDetails.ResourceRecord.ResourceTypeId),
                    serverResourceDetails.ResourceEndpointReferenceId,
                    ApiUserInfo.UserId, (int)OperationList.GetWebsiteAppPoolDetails,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        }
                    });
                //return here if change requested by the web server 
                var serverHelperResource = ServerHelper.GetWebsiteAppPoolObject(website.WebServerType, website.SystemUserName);
                // The app pool object is produced by ServerHelper from the website's WebServerType
                // and SystemUserName alone; the server found above is used only for the queue
                // entry.
                serverHelperResource.Dispose();
                var response = Request.CreateResponse(HttpStatusCode.OK, serverHelperResource);

                return response;
            }
            return Request.CreateErrorResponse(HttpStatusCode.BadRequest,"Unable to retrieve app pool details");
        }

        /// <summary>
        /// View api for AppPool details.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="appPoolName">AppPool name</param>
        /// <returns>Details of App Pool</returns>
        /// <remarks>
        /// This method provides details of a app pool(by name) of a website.
        /// </remarks>
        [Route("{websiteId:int:min(1)}/app-pools/{appPoolName}")]
        [HttpGet]
        public HttpResponseMessage GetApplicationPoolDetails(int websiteId, string appPoolName)
        {
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var serverResourceDetails = _serversTransaction.GetServerDetailsByWebsiteId(websiteId,
                LogActionConstants.ModifyWebsite);
            if (serverResourceDetails != null)
            {
                _queuedOperationTransaction.SaveQueuedOperation(
                    Convert.ToInt32(serverResourceDetails.ImplementationServerId),
                    Convert.ToInt32(serverResourceDetails.ResourceRecord.ResourceTypeId),
                    serverResourceDetails.ResourceEndpointReferenceId,
                    ApiUserInfo.UserId, (int) OperationList.GetWebsiteAppPoolDetails,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        }
                    });
                //return here if change requested by the web server 
                var serverHelperResource = ServerHelper.GetWebsiteAppPoolObject(website.WebServerType, website.SystemUserName);
                // The route name must equal the helper's ApplicationPoolName exactly.
                // string.Equals is ordinal and case-sensitive, so MyPool compared with mypool
                // gives 400.
                if (serverHelperResource.ApplicationPoolName.Equals(appPoolName))
                {
                    var response = Request.CreateResponse(HttpStatusCode.OK, serverHelperResource);
                    // Disposal happens after the response has been created around the object.
                    serverHelperResource.Dispose();
                    return response;
                }
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "No Application pool exists with the name of: "+appPoolName);
            }
            return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to retrieve app pool details");
        }

        /// <summary>
        /// Update a app pool details related to a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="input">ApplicationPoolDto</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method update a app pool details related to a website
        /// </remarks>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/app-pools")]
        [Audit("Websites", "UpdateApplicationPoolDetails", "", "input.ApplicationPoolName")]
        [HttpPost]
        public HttpResponseMessage UpdateApplicationPoolDetails(int websiteId, ApplicationPoolDto input)
        {
            HttpResponseMessage response;

            // The server is looked up before ownership is checked.
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // The queued inputs are the system user name and the whole ApplicationPoolDto
            // serialized by DataHelper.SerializeObject. The entry is keyed by
            // ResourceEndpointReferenceId, like the other app pool actions.
            if (server != null)
                _queuedOperationTransaction.SaveQueuedOperation(
                    Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                   server.ResourceEndpointReferenceId,
                    ApiUserInfo.UserId, (int) OperationList.UpdateWebsiteAppPoolDetails,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        },
                        new QuedOperationInputs
                        {
                            Tag = "AppPoolInfo",
                            Value = DataHelper.SerializeObject(input)
                        }
                    });
            //return here if change requested by the web server 
            var success = _webSiteTransaction.UpdateWebsiteAppPoolDetails(website, server, input);

            // A false result from UpdateWebsiteAppPoolDetails gives 417 with a retry message, and
            // the log status follows the same result.
            if(success)
                response = Request.CreateResponse(HttpStatusCode.OK);
            else
                response = Request.CreateErrorResponse(HttpStatusCode.ExpectationFailed,
                    "We're unable to update Application Pool in time. Please try again after some time.");

            _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.WebsiteAppPoolMessage,
                success ? LogMessagesConstants.SuccessStatus : LogMessagesConstants.FailStatus);
           
            return response;
        }

        /// <summary>
        /// Recycle a application pool related to a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="appPoolName">ApplicationPool (SNI) Name</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method update a app pool details related to a website
        /// </remarks>
        [Audit("websites", "RecycleApplicationPool", "websiteId", "appPoolName")]
        [Route("{websiteId:int:min(1)}/app-pools/{appPoolName}/recycle")]
        [HttpPut]
        public HttpResponseMessage RecycleApplicationPool(int websiteId, string appPoolName)
        {
            // The initial 200 is replaced below by the outcome of the recycle.
            var response = Request.CreateResponse(HttpStatusCode.OK);
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            // Queued only when a server was found. RecycleWebsiteApplicationPool is then called
            // with the website and the server as found.
            if (server != null) _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                   Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                  server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int) OperationList.RecycleApplicationpool,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        }
                    });
            //return here if change requested by the web server 
            var success = _webSiteTransaction.RecycleWebsiteApplicationPool(website, server);

            // A true result gives 200 and a false one 417; the log status follows the same result.
            if (success)
                response = Request.CreateResponse(HttpStatusCode.OK);
            else
                response = Request.CreateErrorResponse(HttpStatusCode.ExpectationFailed,
                    "We're unable to recycle Application Pool in time. Please try again after some time.");

            _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.RecycleAppPoolMessage,
                success ? LogMessagesConstants.SuccessStatus : LogMessagesConstants.FailStatus);
            return response;
        }

        /// <summary>
        /// GetApplicationPoolInfo
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="appPoolName"></param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/app-pools/{appPoolName}/process-info", Name="GetApplicationPoolProcessInfo")]
        [HttpGet]
        public HttpResponseMessage GetApplicationPoolProcessInfo(int websiteId, string appPoolName)
        {
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var serverResourceDetails = _serversTransaction.GetServerDetailsByWebsiteId(websiteId,
                LogActionConstants.ModifyWebsite);
            if (serverResourceDetails != null)
            {
                // ImplementationServerId.Value throws InvalidOperationException when the server
                // has no implementation id, so this action requires one. The socket state it loads
                // replaces the server's own before the IO call.
                serverResourceDetails.SocketDetails =
                    _serversTransaction.GetServerSocketState<WindowsServerHelper>(serverResourceDetails.ImplementationServerId.Value);

                _queuedOperationTransaction.SaveQueuedOperation(
                    Convert.ToInt32(serverResourceDetails.ImplementationServerId),
                    Convert.ToInt32(serverResourceDetails.ResourceRecord.ResourceTypeId),
                    serverResourceDetails.ResourceEndpointReferenceId,
                    ApiUserInfo.UserId, (int)OperationList.GetApplicationPoolProcessInformation,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        }
                    });
                //return here if change requested by the web server 
                _ioTransaction.InvokeIoOperation(serverResourceDetails.Hostname, serverResourceDetails.SocketDetails,
                    serverResourceDetails.UserID, serverResourceDetails.ResourceEndpointReferenceId,
                    website.SystemUserName, AmazonOperationList.GetApplicationPoolProcessInformation, true);
                // The pool info is read from the same SocketDetails object that was just passed to
                // InvokeIoOperation, keyed by the website's system user name.
                var applicationPoolInfoDto =
                    serverResourceDetails.SocketDetails.GetApplicationPool(website.SystemUserName);
                Request.CreateResponse(HttpStatusCode.OK, serverResourceDetails.SocketDetails);
                HttpStatusCode code;
                WebsiteOperationStatus socketStatus;

                // There are four outcomes. No WebsiteApplicationPoolInfoId entry gives 400, and an
                // entry holding null gives an error with status 206. A Code that does not parse to
                // an HttpStatusCode, or parses to anything but OK, gives an error message with
                // status 200. Only a Code of OK gives 200 with the data. Enum.TryParse accepts
                // names and numbers, so "OK" and "200" both pass, while "404" or "NotFound" falls
                // into the third case.
                return !applicationPoolInfoDto.TryGetValue(WebsiteApplicationPoolInfo.WebsiteApplicationPoolInfoId,
                    out socketStatus)
                    ? Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                        "No Application pool info retrieved for: " + appPoolName)
                    : socketStatus == null
                        ? Request.CreateErrorResponse(HttpStatusCode.PartialContent,
                            "No Application pool info retrieved for: " + appPoolName)
                        : !Enum.TryParse(socketStatus.Code, out code) || code != HttpStatusCode.OK
                            ? Request.CreateErrorResponse(HttpStatusCode.OK,
                                "No Application pool info retrieved for: " + appPoolName)
                            : Request.CreateResponse(HttpStatusCode.OK, applicationPoolInfoDto);
                
            }

            // Reached only when no server was found.
            return Request.CreateErrorResponse(HttpStatusCode.ExpectationFailed,
                    "We're unable to get Application Pool info in time. Please try again after some time.");
        }
        #endregion

        #region URL Redirection Module

        /// <summary>
        /// Add Redirection Info to website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="input">Redirection Dto</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method add Url Redirection Info to website.
        /// </remarks>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/url-redirection")]
        [Audit("Websites", "SaveURLRedirectionSettings", "input.WebsiteId", "")]
        [HttpPost]
        public HttpResponseMessage SaveUrlRedirectionSettings(int websiteId, UrlRedirectionDto input)
        {
            HttpResponseMessage response=null;
            
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // Only when a server was found is anything queued or saved; without one the action
            // returns 400 after the ownership check.
            if (server != null)
            {
                // The queued inputs are the system user name and the serialized redirection DTO.
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int)OperationList.SaveUrlRedirectionSettings,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName
                        },
                        new QuedOperationInputs
                        {
                            Tag = "UrlRedirectionInfo",
                            Value = DataHelper.SerializeObject(input)
                        }
                    });
                // return here if change requested by the web server 
                if (website.SetupCompleted)
                    _webSiteTransaction.SaveUrlRedirectionInfo(website, server, input);
                // The 200 and the success log follow whether or not SaveUrlRedirectionInfo ran,
                // which it does only when the website's SetupCompleted is true.
                response = Request.CreateResponse(HttpStatusCode.OK);

                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.UrlRedirectionMessage,
                    LogMessagesConstants.SuccessStatus);
            }
            else
            {
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "Unable to retrieve server details, request incomplete.");
            }
            return response;
        }

        /// <summary>
        /// View api for UrlRedirection Settings of a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <returns>UrlRedirection of the website</returns>
        /// <remarks>
        /// This method provides UrlRedirection of a website.
        /// </remarks>
        [Route("{websiteId:int:min(1)}/url-redirection", Name = "GetURLRedirectionSettings)")]
        [HttpGet]
        public HttpResponseMessage GetUrlRedirectionSettings(int websiteId)
        {
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // Whatever the transaction returns, including null, is sent with 200.
            var urlRedirectionDetails = _webSiteTransaction.GetUrlRedirectionSettings(website);
            var response = Request.CreateResponse(HttpStatusCode.OK, urlRedirectionDetails);

            return response;
        }

        #endregion

        #region Access Permissions Module

        /// <summary>
        /// Attach Access Permissions Settings to website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="input">AccessPermissonsDto</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method attach Access Permission Setting to website.
        /// </remarks>
        [Route("{websiteId:int:min(1)}/access-permissions")]
        [Audit("Websites", "SaveAccessPermissionsSettings", "input.WebsiteId", "")]
        [ValidateModel]
        [HttpPost]
        public HttpResponseMessage SaveAccessPermissionsSettings(int websiteId, AccessPermissionDto input)
        {
            HttpResponseMessage response=null;
            
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            // Ownership is compared only when the website was found.
            if (website != null && website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            if (server != null)
            {
                // The queued inputs are the system user name and the serialized access permission
                // DTO.
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int)OperationList.SaveAccessPermissionsSettings,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName
                        },
                        new QuedOperationInputs
                        {
                            Tag = "AccessPermissionSettings",
                            Value = DataHelper.SerializeObject(input)
                        }
                    });
                // return here if change requested by the web server 
                string errorMessage;
                // The transaction signals failure through errorMessage rather than through a
                // return value.
                _webSiteTransaction.SaveAccessPermissionsSettings(website, server, input, out errorMessage);
                // A non-blank errorMessage becomes the body of a 400 built with CreateResponse, so
                // the caller receives the raw message string. The log's status follows the same
                // test.
                response = !string.IsNullOrWhiteSpace(errorMessage)
                    ? Request.CreateResponse(HttpStatusCode.BadRequest, errorMessage)
                    : Request.CreateResponse(HttpStatusCode.OK);

                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.AccessPermissionsMessage,
                    !string.IsNullOrWhiteSpace(errorMessage)
                        ? LogMessagesConstants.FailStatus
                        : LogMessagesConstants.SuccessStatus);
            }
            else
            {
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "Unable to retrieve server details, request incomplete.");
            }
            return response;
            
        }


        /// <summary>
        /// View api for AccessPermission Settings of a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <returns>AccessPermissions of the website</returns>
        /// <remarks>
        /// This method provides AccessPermissions of a website.
        /// </remarks>
        [Route("{websiteId:int:min(1)}/access-permissions", Name = "GetAccessPermissionsSettings)")]
        [HttpGet]
        public HttpResponseMessage GetAccessPermissionsSettings(int websiteId)
        {
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website != null && website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var accessPermissionsDetails = _webSiteTransaction.GetAccessPermissionsSettings(website);
            // A null result gives 400 with a fixed message instead of an empty 200.
            if (accessPermissionsDetails!=null)
            {
                var response = Request.CreateResponse(HttpStatusCode.OK, accessPermissionsDetails);

                return response;
            }
            return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to get AccessPermissions Details");

        }

        #endregion

        #region custom errors
        /// <summary>
        /// Attach custom error info to a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="input">CustomErrorDto</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method attach custom error info to a website.
        /// </remarks>
        [Route("{websiteId:int:min(1)}/custom-errors")]
        [ValidateModel]
        [HttpPost]
        [Audit("Websites", "UpdateCustomErrors", "input.WebsiteId", "")]
        public HttpResponseMessage UpdateCustomErrors(int websiteId, CustomErrorDto input)
        {
            HttpResponseMessage response=null;
            
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // Without a server the action returns 400 and neither queues nor saves.
            if (server != null)
            {
                // The queued inputs are the system user name and the serialized custom error DTO.
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int) OperationList.UpdateCustomErrors,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName
                        },
                        new QuedOperationInputs
                        {
                            Tag = "CustomErrorInfo",
                            Value = DataHelper.SerializeObject(input)
                        }
                    });
                // return here if change requested by the web server 
                _webSiteTransaction.SaveCustomErrors(website, server, input);
                // SaveCustomErrors' outcome is not read, so the answer is 200 unless it throws.
                response = Request.CreateResponse(HttpStatusCode.OK);
                
                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.CustomErrorMessage,
                    LogMessagesConstants.SuccessStatus);
            }
            else
            {
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "Unable to retrieve server details, request incomplete.");
            }
            return response;
        }

        /// <summary>
        /// Get custom errors info related to a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <returns>All the website reports</returns>
        /// <remarks>
        /// This method provides all the website reports info.
        /// </remarks>
        [Route("{websiteId:int:min(1)}/custom-errors", Name = "GetCustomErrorsList)")]
        [HttpGet]
        public HttpResponseMessage GetCustomErrorsList(int websiteId)
        {
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var listCustomError = _webSiteTransaction.GetCustomErrorsList(website);
            // An empty CustomErrors collection gives a bare 204; otherwise the whole list object
            // is returned.
            if (listCustomError.CustomErrors.Any())
            {
                var response = Request.CreateResponse(HttpStatusCode.OK, listCustomError);
                return response;
            }
            return Request.CreateResponse(HttpStatusCode.NoContent);
        }

        #endregion

        #region PHP Configuration Module

        /// <summary>
        /// Attach PHP Configuration Settings to website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="input">PHPConfigurationStateDto</param>
        /// <returns>None</returns>
        /// <remarks>
        /// This method attach PHP Configuration Settings to website.
        /// </remarks>
        [Route("{websiteId:int:min(1)}/php-configurations")]
        [Audit("Websites", "SavePHPConfigurations", "input.WebsiteId", "")]
        [ValidateModel]
        [HttpPost]
        public HttpResponseMessage SavePHPConfigurations(int websiteId, PHPConfigurationDto input)
        {
            HttpResponseMessage response=null;
            
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // Without a server the action returns 400 and neither queues nor saves.
            if (server != null)
            {
                // The queued inputs are the system user name and the serialized PHP configuration
                // DTO.
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int) OperationList.SavePHPConfiguration,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName
                        },
                        new QuedOperationInputs
                        {
                            Tag = "PhpConfigInfo",
                            Value = DataHelper.SerializeObject(input)
                        }
                    });
                // return here if change requested by the web server 
                _webSiteTransaction.SavePHPConfigurationsInfo(website, server, input);
                // SavePHPConfigurationsInfo's outcome is not read, so the answer is 200 unless it
                // throws.
                response = Request.CreateResponse(HttpStatusCode.OK);

                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.PHPConfigurationMessage,
                    LogMessagesConstants.SuccessStatus);
            }
            else
            {
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "Unable to retrieve server details, request incomplete.");
            }
            return response;
        }

        /// <summary>
        /// View api for PHP Configuration Settings of a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <returns>PHP Configuration Settings of the website</returns>
        /// <remarks>
        /// This method provides PHP Configuration Settings of a website.
        /// </remarks>
        [Route("{websiteId:int:min(1)}/php-configurations", Name = "GetPHPConfigurations)")]
        [HttpGet]
        public HttpResponseMessage GetPHPConfigurations(int websiteId)
        {
            // Every exception inside the try, from loading the website through reading the
            // settings, is turned into the same 400 message as a null result.
            try
            {
                var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
                if (website.OwnerId != ApiUserInfo.OwnerId)
                {
                    throw new HttpResponseException(HttpStatusCode.Forbidden);
                }
                var phpConfigSetting = _webSiteTransaction.GetPhpConfigSettings(website);
                if (phpConfigSetting != null)
                {
                    var response = Request.CreateResponse(HttpStatusCode.OK, phpConfigSetting);
                    return response;
                }
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "Unable to get PHP Configuration Details.");
                
            }
            catch (Exception)
            {
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "Unable to get PHP Configuration Details.");
            }

        }

        #endregion

        #region FTP Users
        /// <summary>
        /// Add FTPUser to Website
        /// </summary>
        /// <param name="websiteId">Website id</param>
        /// <param name="input">User Information</param>
        /// <returns>Ftp User Id</returns>
        [HttpPost]
        [Audit("FtpUsers", "AddFtpUser", "", "input.FtpUserName")]
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/ftp-users")]
        public HttpResponseMessage AddFtpUser(int websiteId, FtpUserDto input)
        {

            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }

            HttpResponseMessage response;

            // A missing server gives 400 after the ownership check, with nothing queued.
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            if (server != null)
            {
                // The queued inputs are the system user name and the whole FTP user DTO,
                // serialized.
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int)OperationList.AddFtpUser,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        },
                        new QuedOperationInputs
                        {
                            Tag = "FtpUserInfo",
                            Value = DataHelper.SerializeObject(input)
                        }
                    });

                // return here if change requested by the web server 
                var success = _webSiteTransaction.AddFtpUser(website, server, input);
                // A true result from AddFtpUser gives 200 and a false one 417; the log status
                // follows the same result.
                response = success
                    ? Request.CreateResponse(HttpStatusCode.OK)
                    : Request.CreateErrorResponse(HttpStatusCode.ExpectationFailed,
                        "Something went wrong while importing FTP user in our system, Please contact support team.");

                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.FtpUserAddMessage,
                    success ? LogMessagesConstants.SuccessStatus : LogMessagesConstants.FailStatus);

            }
            else
            {
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "Unable to retrieve server details, request incomplete.");
            }
            return response;
        }

        /// <summary>
        /// List All Ftp Users of Website
        /// </summary>
        /// <param name="websiteId">Website Id</param>
        /// <param name="searchDto">Unique id representing website</param>
        /// <returns>Ftp User List</returns>
        [HttpGet]
        [Route("{websiteId:int:min(1)}/ftp-users")]
        [ValidateModel]
        public HttpResponseMessage ListAllFtpUsers(int websiteId, [FromUri] FtpUserSearchDto searchDto)
        {
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // The website is loaded only to compare owners. The list itself comes from the search
            // DTO passed to GetFtpUsersList, and ToPaging is then applied as in GetAllWebsites.
            var ftpUsersList = _webSiteTransaction.GetFtpUsersList(searchDto);
            searchDto.ToPaging(ftpUsersList);
            var response = Request.CreateResponse(HttpStatusCode.OK, ftpUsersList);
            return response;
        }

        /// <summary>
        /// Get a single ftp user details
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="ftpUserId"></param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/ftp-users/{ftpUserId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetFtpUserDetail(int websiteId, int ftpUserId)
        {
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // The single user is found through a Filter named FtpUserId, holding the route id as
            // text, together with the caller's UserId.
            var filter = new Filter() { Name = "FtpUserId", Value = ftpUserId.ToString() };
            var ftpUsersList = _webSiteTransaction.GetFtpUserDetail(filter, ApiUserInfo.UserId);

            // No match gives 400 naming the requested id, for example "No ftp user with the id:
            // 9".
            var response = ftpUsersList != null ? 
                Request.CreateResponse(HttpStatusCode.OK, ftpUsersList) : 
                Request.CreateErrorResponse(HttpStatusCode.BadRequest, "No ftp user with the id: " + ftpUserId);
            return response;
        }

        /// <summary>
        /// Update Ftp Account To Enable/Disabled
        /// </summary>
        /// <param name="websiteId">Unique identifier for Website</param>
        /// <param name="ftpUserId">ftp user Id</param>
        /// <param name="input">Status Dto</param>
        /// <returns>Success with website</returns>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/ftp-users/{ftpUserId:int:min(1)}/status")]
        [Audit("FtpUser", "UpdateFtpUserStatus", "", "")]
        [HttpPut]
        public HttpResponseMessage UpdateFtpUserStatus(int websiteId, int ftpUserId, UpdateFtpUserStatusDto input)
        {
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            HttpResponseMessage response;
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            if (server != null)
            {
                // The route's ftpUserId is written into the DTO before serialization, so the
                // queued input and the transaction both carry the route id whatever the body said.
                input.FtpUserId = ftpUserId;
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int)OperationList.UpdateFtpUserStatus,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        },
                        new QuedOperationInputs
                        {
                            Tag = "UpdateFtpUserStatusDto",
                            Value = DataHelper.SerializeObject(input)
                        }
                    });
                // return here if change requested by the web server 
                var success = _webSiteTransaction.UpdateFtpUserStatus(website, server, input);
                // True gives 200 and false gives 417; the log status follows the same result.
                response = success
                    ? Request.CreateResponse(HttpStatusCode.OK)
                    : Request.CreateErrorResponse(HttpStatusCode.ExpectationFailed,
                        "Something went wrong while updating ftp user in our system, Please contact support team.");

                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName,
                    LogMessagesConstants.FtpUserStatusUpdateMessage,
                    success ? LogMessagesConstants.SuccessStatus : LogMessagesConstants.FailStatus);
            }
            else
            {
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "Unable to retrieve server details, request incomplete.");
            }
            return response;
        }

        /// <summary>
        /// Update Ftp Account Password
        /// </summary>
        /// <param name="ftpUserId">Unique Id for ftp user</param>
        /// <param name="websiteId">Unique Id for website</param>
        /// <param name="input">Password Input</param>
        /// <returns>Success on Update</returns>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/ftp-users/{ftpUserId:int:min(1)}")]
        [Audit("FtpUser", "UpdateFtpUserPassword", "", "")]
        [HttpPut]
        public HttpResponseMessage UpdateFtpUserPassword(int websiteId, int ftpUserId, UpdateFtpUserPasswordDto input)
        {
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            HttpResponseMessage response;
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            if (server != null)
            {
                // As with the status update, the route id is copied into the DTO before it is
                // serialized into the queue entry.
                input.FtpUserId = ftpUserId;
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int)OperationList.UpdateFtpUserPassword,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        },
                        new QuedOperationInputs
                        {
                            Tag = "UpdateFtpUserPasswordDto",
                            Value = DataHelper.SerializeObject(input)
                        }
                    });
                // return here if change requested by the web server 
                bool success = _webSiteTransaction.UpdateFtpUserPassword(website, server, input);
                // True gives 200 and false gives 417; the log status follows the same result.
                response = success
                    ? Request.CreateResponse(HttpStatusCode.OK)
                    : Request.CreateErrorResponse(HttpStatusCode.ExpectationFailed,
                        "Something went wrong while updating ftp user password in our system, Please contact support team.");

                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName,
                    LogMessagesConstants.FtpUserPasswordUpdateMessage,
                    success? LogMessagesConstants.SuccessStatus : LogMessagesConstants.FailStatus);
            }
            else
            {
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "Unable to retrieve server details, request incomplete.");
            }
            return response;
        }

        /// <summary>
        /// Update Ftp Account Permission
        /// </summary>
        /// <param name="ftpUserId">Unique Id for ftp user</param>
        /// <param name="websiteId">Unique Id for website</param>
        /// <param name="input">Permission Input</param>
        /// <returns>Success on Update</returns>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/ftp-users/{ftpUserId:int:min(1)}/permissions")]
        [Audit("FtpUser", "UpdateFtpUserPermission", "", "")]
        [HttpPut]
        public HttpResponseMessage UpdateFtpUserPermission(int websiteId, int ftpUserId, UpdateFtpUserPermissionDto input)
        {
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            HttpResponseMessage response;
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            if (server != null)
            {
                // The route id is copied into the permission DTO before it is serialized and
                // queued.
                input.FtpUserId = ftpUserId;
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int)OperationList.UpdateFtpUserPermission,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        },
                        new QuedOperationInputs
                        {
                            Tag = "UpdateFtpUserPermissionDto",
                            Value = DataHelper.SerializeObject(input)
                        }
                    });
                // return here if change requested by the web server 
                var success = _webSiteTransaction.UpdateFtpUserPermission(ftpUserId, input);
                // Unlike the status and password updates, the permission update was given only the
                // user id and the DTO, not the website or server. Its result picks between 200 and
                // 417.
                response = success ? Request.CreateResponse(HttpStatusCode.OK)
                    : Request.CreateErrorResponse(HttpStatusCode.ExpectationFailed,
                        "Something went wrong while updating ftp user permission in our system, Please contact support team.");

                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName,
                    LogMessagesConstants.FtpUserPermissionUpdateMessage,
                    success ? LogMessagesConstants.SuccessStatus : LogMessagesConstants.FailStatus);
            }
            else
            {
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "Unable to retrieve server details, request incomplete.");
            }
            return response;
        }

        /// <summary>
        /// Delete Ftp User
        /// </summary>
        /// <param name="ftpUserId">Unique id for ftp user</param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/ftp-users/{ftpUserId:int:min(1)}")]
        [Audit("FtpUser", "DeleteFtpUser", "ftpUserId", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteFtpUser(int ftpUserId)
        {
            HttpResponseMessage response;
            // The route's websiteId is not a parameter of this action. The FTP user is loaded
            // first, and its own WebsiteId drives the ownership check, server lookup and log, so a
            // user is always judged by the website it belongs to.
            var ftpUser = _webSiteTransaction.GetFtpUserById(ftpUserId);
            if (ftpUser != null)
            {
                var website = _webSiteTransaction.GetWebsiteDetails(ftpUser.WebsiteId);
                if (website.OwnerId != ApiUserInfo.OwnerId)
                {
                    throw new HttpResponseException(HttpStatusCode.Forbidden);
                }

                var server = _serversTransaction.GetServerDetailsByWebsiteId(ftpUser.WebsiteId, LogActionConstants.ModifyWebsite);
                if (server != null)
                {
                    _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                        Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                        server.ResourceRecord.ResourceId,
                        ApiUserInfo.UserId, (int)OperationList.DeleteFtpUser,
                        new List<QuedOperationInputs>()
                        {
                            new QuedOperationInputs
                            {
                                Tag = "SystemUserName",
                                Value = website.SystemUserName.ToString()
                            },
                            new QuedOperationInputs
                            {
                                Tag = "FtpUserId",
                                Value = ftpUserId.ToString()
                            }
                        });
                    // return here if change requested by the web server 
                    _webSiteTransaction.DeleteFtpUser(ftpUserId);
                    // DeleteFtpUser's outcome is not read, so 200 follows any call that does not
                    // throw.
                    response = Request.CreateResponse(HttpStatusCode.OK);

                    _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                        LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.FtpUserDeleteMessage,
                        LogMessagesConstants.SuccessStatus);
                }
                else
                {
                    response = Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                        "Unable to retrieve server details, request incomplete.");
                }
            }
            else
            {
                // An unknown FTP user id gives 400 with the id in the message, for example "Unable
                // to get ftp user where id=9, request incomplete.".
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                        $"Unable to get ftp user where id={ftpUserId}, request incomplete.");
            }
            return response;
        }
        #endregion

        #region DotNet Helper

        /// <summary>
        /// get installed .net versions
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="vdirName"></param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/dotnetversions")]
        [HttpGet]
        public HttpResponseMessage GetDotNetInstalledVersions(int websiteId, [FromUri]string vdirName="")
        {
            // The server is resolved first, and ownership is checked only inside the found-server
            // branch. Without a server the action returns 400 without loading the website.
            var serverResourceDetails = _serversTransaction.GetServerDetailsByWebsiteId(websiteId,
                LogActionConstants.ModifyWebsite);
            if (serverResourceDetails != null)
            {
                var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
                if (website.OwnerId != ApiUserInfo.OwnerId)
                {
                    throw new HttpResponseException(HttpStatusCode.Forbidden);
                }

                _queuedOperationTransaction.SaveQueuedOperation(
                    Convert.ToInt32(serverResourceDetails.ImplementationServerId),
                    Convert.ToInt32(serverResourceDetails.ResourceRecord.ResourceTypeId),
                    serverResourceDetails.ResourceEndpointReferenceId,
                    ApiUserInfo.UserId, (int) OperationList.GetDotNetInstalledVersions,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            // An empty or missing vdirName falls back to the website's
                            // SystemUserName, both in the queued input and in the lookup below.
                            // vdirName=api gives api; no vdirName gives the system user name.
                            Tag = "VirtualDirectory",
                            Value = !string.IsNullOrEmpty(vdirName)? vdirName: website.SystemUserName.ToString()
                        }
                    });
                //return here if change requested by the web server 
                var serverHelperResource = _webSiteTransaction.GetDotNetInstalledVersions(serverResourceDetails.ResourceEndpointReferenceId,
                    !string.IsNullOrEmpty(vdirName) ? vdirName : website.SystemUserName);
                Request.CreateResponse(HttpStatusCode.OK, serverHelperResource);
                // A null result from GetDotNetInstalledVersions gives 404; otherwise the result is
                // 200 with the details.
                return serverHelperResource != null? Request.CreateResponse(HttpStatusCode.OK, serverHelperResource): Request.CreateErrorResponse(HttpStatusCode.NotFound,
                    "failed to get .net details");
            }
            return Request.CreateErrorResponse(HttpStatusCode.BadRequest, "Unable to retrieve .net details");
        }

        #endregion

        #region Scripting
        /// <summary>
        /// scripting api to change website config to enable/disable scripting,
        /// can set authorization type, install fastcgi, etc
        /// </summary>
        /// <param name="websiteId">able to find the correct server to modify</param>
        /// <param name="input">contains information about authorization type and fastcgi information</param>
        /// <param name="scriptingType">scripting type</param>
        /// <returns>success with updated website</returns>
        [Route("{websiteId:int:min(1)}/scripting/{scriptingType}")]
        [ValidateModel]
        [HttpPut]
        [Audit("websites", "Scripting", "websiteId", "")]
        public HttpResponseMessage Scripting(int websiteId, ScriptingInputModel input, string scriptingType)
        {

            // Server and website are both loaded before the ownership check, which applies only
            // when the website was found.
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            var webSite = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (webSite != null && webSite.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            if (server != null)
            {
                HttpResponseMessage response;

                // Five inputs are queued: the system user name, the scripting type from the route,
                // the whole input serialized, its Command, and its arguments flattened into one
                // string. Arguments become name=value pairs joined by commas, so arguments a=1 and
                // b=2 are stored as "a=1,b=2", and an empty list as the empty string.
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int) OperationList.Scripting,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = webSite.SystemUserName.ToString()
                        },
                        new QuedOperationInputs
                        {
                            Tag = "ScriptingType",
                            Value = scriptingType
                        },
                        new QuedOperationInputs
                        {
                            Tag = "ScriptingInfo",
                            Value = DataHelper.SerializeObject(input)
                        },
                        new QuedOperationInputs
                        {
                            Tag = "Command",
                            Value = input.Command
                        },
                        new QuedOperationInputs
                        {
                            Tag = "ArgumentsList",
                            Value =String.Join(",",input.ArgumentsList.Select(e => e.Name + "=" + e.Value).ToArray())
                        }
                    });
                // The finally block hands the server's resource record to SaveResourceChanges even
                // when Scripting or the logging throws.
                try
                {
                    var success = _webSiteTransaction.Scripting(webSite, server, input, scriptingType);

                    // True gives 200 and false gives 417 with a support message; the log status
                    // follows the same result.
                    response = success
                        ? Request.CreateResponse(HttpStatusCode.OK)
                        : Request.CreateErrorResponse(HttpStatusCode.ExpectationFailed,
                            "Something went wrong while installing/uninstalling scripting language in our system, Please contact support team.");

                    _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                        LogActionConstants.ModifyWebsite, webSite.DisplayName,
                        LogMessagesConstants.ScriptingEnableMessage,
                        success ? LogMessagesConstants.SuccessStatus : LogMessagesConstants.FailStatus);
                }
                finally
                {
                    _serversTransaction.SaveResourceChanges(server.ResourceRecord);
                }
                return response;
            }
            else
            {
                // Without a server nothing is queued and the action returns 400.
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "Unable to retrieve server details, request incomplete.");
            }

        }
        #endregion

        #region recycle website
        /// <summary>
        /// recycle all app pools of a website as a batch in iis.
        /// </summary>
        /// <param name="websiteId"></param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/app-pools-recycle")]
        [HttpPut]
        [Audit("websites", "RecycleApplicationPool", "websiteId", "")]
        public HttpResponseMessage RecycleWebsiteApplicationPool(int websiteId)
        {
            HttpResponseMessage response;
            var websiteDetails = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (websiteDetails.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            
            // BatchRecycleApplicationPool is called with the website id and the caller's UserId;
            // no server is looked up and nothing is queued here.
            var success = _webSiteTransaction.BatchRecycleApplicationPool(websiteId, ApiUserInfo.UserId);

            response = success
                ? Request.CreateResponse(HttpStatusCode.OK)
                : Request.CreateErrorResponse(HttpStatusCode.ExpectationFailed,
                    "Something went wrong while recycling websites application pool, Please contact support team.");
            // Only a successful batch is logged; a failure returns 417 with no log entry.
            if (success)
            {
                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, websiteDetails.DisplayName,
                    LogMessagesConstants.WebsiteAppPoolRecycleMessage,
                    success ? LogMessagesConstants.SuccessStatus : LogMessagesConstants.FailStatus);
            }
            return response;
        }
        #endregion

        #region Restore Default
        /// <summary>
        /// Restore a website in cloudassistant by providing website id.
        /// This is a queued operation which does the following
        /// 2.Rebuild the vdir and restore back the website.
        /// </summary>
        /// <param name="websiteId">Website Id of the website whose details are to be return.</param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/restore-default")]
        [HttpPut]
        [Audit("websites", "RestoreDefault", "websiteId", "")]
        public HttpResponseMessage RestoreDefault(int websiteId)
        {
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }

            // The initial 200 is only a starting value: the found-server path sets it again, and
            // the missing-server path returns 400 instead.
            var response = Request.CreateResponse(HttpStatusCode.OK);

            // The server lookup uses the AddWebsite log action, like the backup, restore and
            // start/stop actions.
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.AddWebsite);
            if (server != null)
            {
                website.CheckNullObject("Website",null,websiteId);
                // RestoreWebsite is queued with the system user name and the website's stored
                // SysUserPassword before DoRestoreDefault runs.
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int)OperationList.RestoreWebsite, new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName
                        },
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserPassword",
                            Value = website.SysUserPassword
                        }
                    });
                
                // DoRestoreDefault's outcome is not read; the 200 and the WebsiteResumedMessage
                // log follow any call that does not throw.
                _webSiteTransaction.DoRestoreDefault(website, server);
                response = Request.CreateResponse(HttpStatusCode.OK);
                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.WebsiteResumedMessage,
                    LogMessagesConstants.SuccessStatus);
            }
            else
            {
                return Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "Unable to retrieve server details, request incomplete.");
            }
            
            return response;
        }
        #endregion

        #region System Users

        /// <summary>
        /// get list of all system users of a website
        /// </summary>
        /// <param name="websiteId"></param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/system-users")]
        [ValidateModel]
        [HttpGet]
        public HttpResponseMessage GetSystemUsers(int websiteId)
        {
            // The system users come from a separate lookup, GetSysUsersByWebsiteId, whose result
            // also carries the OwnerId used for the check. When that result is null, the check is
            // skipped and null is passed to GetSystemWebsiteUsers.
            var website = _webSiteTransaction.GetSysUsersByWebsiteId(websiteId);
            if (website!=null && website.OwnerId != ApiUserInfo.OwnerId )
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }

            return  Request.CreateResponse(HttpStatusCode.OK,ServerHelper.GetSystemWebsiteUsers(website));
        }

        #endregion

        #region Website CronJobs

        #region POST
        /// <summary>
        /// Add a cron job to a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <param name="input">cron job dto</param>
        /// <returns></returns>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/cronjob")]
        [Audit("Websites", "AddCronJob", "websiteId", "")]
        [HttpPost]
        public HttpResponseMessage AddCronJob(int websiteId, CronJobDto input)
        {
            // The server is looked up before the ownership check, as in the other add actions.
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // Queued only when a server was found. The inputs include the command, the repeat
            // count, and the repeat interval converted to an integer before becoming text, so the
            // interval is stored as a number.
            if (server != null)
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int) OperationList.AddCronJob,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        },
                        new QuedOperationInputs
                        {
                            Tag = "Command",
                            Value = input.Command
                        },
                        new QuedOperationInputs
                        {
                            Tag = "RepeatEveryCount",
                            Value = input.RepeatEveryCount.ToString()
                        },
                        new QuedOperationInputs
                        {
                            Tag = "RepeatEveryInterval",
                            Value = Convert.ToInt32(input.RepeatEveryInterval).ToString()
                        }
                    });
            //return here if change requested by the web server 
            _webSiteTransaction.AddCronJob(website, server, input);
            // AddCronJob's outcome is not read, so the response is 200 unless it throws.
            var response = Request.CreateResponse(HttpStatusCode.OK);

            _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.AddCronJobMessage,
                LogMessagesConstants.SuccessStatus);
            return response;
        }
        #endregion
        #region GET ALL
        /// <summary>
        /// View api for getting all cron jobs of a website.
        /// </summary>
        /// <param name="websiteId">Unique identifier representing a websiteId</param>
        /// <returns>All the cron jobs of the website</returns>
        /// <remarks>
        /// This method provides all the cron jobs of a website.
        /// </remarks>
        [Route("{websiteId:int:min(1)}/cronjob")]
        [HttpGet]
        public HttpResponseMessage GetAllCronJobs(int websiteId)
        {
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            // Returned with 200 whatever the transaction yields.
            var cronjobs = _webSiteTransaction.GetWebsiteCronJobs(websiteId);
            var response = Request.CreateResponse(HttpStatusCode.OK, cronjobs);
            return response;
        }
        #endregion

        #region delete
        /// <summary>
        /// Delete cron job of a website
        /// </summary>
        /// <param name="websiteId">Unique id for any website of customer</param>
        /// <param name="cronJobId">Unique id for any cron job of a website</param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/cronjob/{cronJobId:int:min(1)}")]
        [Audit("websites", "DeleteCronJob", "cronJobId", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteCronJob(int websiteId,int cronJobId)
        {
            HttpResponseMessage response;
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            if (server != null)
            {
                // The queued inputs are the system user name and the cron job id from the route.
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int)OperationList.DeleteCronJob,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        },
                        new QuedOperationInputs
                        {
                            Tag = "CronJobId",
                            Value = cronJobId.ToString()
                        }
                    });
                // return here if change requested by the web server 
                var success = _webSiteTransaction.DeleteCronJob(website, server, cronJobId);
                // True gives 200 and false gives 417; the log status follows the same result.
                response = success
                    ? Request.CreateResponse(HttpStatusCode.OK)
                    : Request.CreateErrorResponse(HttpStatusCode.ExpectationFailed,
                        "Something went wrong while updating cron job in our system, Please contact support team.");

                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName,
                    LogMessagesConstants.CronJobDelMessage,
                    success ? LogMessagesConstants.SuccessStatus : LogMessagesConstants.FailStatus);
            }
            else
            {
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "Unable to retrieve server details, request incomplete.");
            }
            return response;

        }
        #endregion

        #region update
        /// <summary>
        /// Update cron job of a website
        /// </summary>
        /// <param name="websiteId">Unique id for any website of customer</param>
        /// <param name="cronJobId">Unique id for any cron job of a website</param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/cronjob/{cronJobId:int:min(1)}")]
        [ValidateModel]
        [Audit("websites", "UpdateCronJob", "cronJobId", "")]
        [HttpPut]
        public HttpResponseMessage UpdateCronJob(int websiteId, int cronJobId, CronJobDto input)
        {
            HttpResponseMessage response;
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            if (server != null)
            {
                // The operation code queued for an update is CronJobEnableDisable. The DTO is
                // stored through input.ToString() rather than DataHelper.SerializeObject, so the
                // text is whatever CronJobDto's ToString produces.
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int)OperationList.CronJobEnableDisable,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        },
                        new QuedOperationInputs
                        {
                            Tag = "CronJobDto",
                            Value = input.ToString()
                        }
                    });
                // return here if change requested by the web server 
                var success = _webSiteTransaction.UpdateCronJob(website, server, cronJobId, input);
                // True gives 200 and false gives 417; the log status follows the same result.
                response = success
                    ? Request.CreateResponse(HttpStatusCode.OK)
                    : Request.CreateErrorResponse(HttpStatusCode.ExpectationFailed,
                        "Something went wrong while updating cron job in our system, Please contact support team.");

                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.CronJobModifiedMessage,
                    success ? LogMessagesConstants.SuccessStatus : LogMessagesConstants.FailStatus);

            }
            else
            {
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "Unable to retrieve server details, request incomplete.");
            }
            return response;
        }

        #endregion

        #region GET
        /// <summary>
        /// Get cron job of a website
        /// </summary>
        /// <param name="websiteId">Unique id for any website of customer</param>
        /// <param name="cronJobId">Unique id for any cron job of a website</param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/cronjob/{cronJobId:int:min(1)}", Name = "GetCronJobDetails)")]
        [HttpGet]
        public HttpResponseMessage GetCronJobDetails(int websiteId, int cronJobId)
        {
            // The cron job is loaded by its own id before any website is read. Its WebsiteId, not
            // the route's websiteId, decides ownership.
            var cronjobs = _webSiteTransaction.GetWebsiteCronJob(cronJobId);
            // No cron job with that id gives 400 before any ownership check is made.
            if (cronjobs == null) return Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                "Unable to retrieve cron job details, request incomplete.");
            var website = _webSiteTransaction.GetWebsiteDetails(cronjobs.WebsiteId);
            if (website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            var response = Request.CreateResponse(HttpStatusCode.OK, cronjobs);
            return response;
        }

        #endregion
        #endregion
        #region Automated ssl

        /// <summary>
        /// install automated ssl
        /// </summary>
        /// <param name="websiteId">website id</param>
        /// <param name="input">AutomatedSsl information</param>
        /// <returns>success message</returns>
        [ValidateModel]
        [Route("{websiteId:int:min(1)}/automated-ssl")]
        [HttpPost]
        [Audit("websites", "InstallAutomatedSsl", "websiteId", "")]
        public HttpResponseMessage InstallAutomatedSsl(int websiteId, AutomatedSslDto input)
        {


            // The server and the website are loaded before the ownership check, which applies only
            // when the website was found.
            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website != null && website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            HttpResponseMessage response;
            if (server != null)
            {
                // Besides ownership, the server object must grant the InstallAutomatedSsl
                // permission. Without it the action returns 403 with a message before anything is
                // queued.
                if (!server.CheckPermission(Permissions.InstallAutomatedSsl))
                    return Request.CreateErrorResponse(HttpStatusCode.Forbidden,
                        "You don't have permission to access this service.");
                // The route's websiteId is written into the DTO before serialization, so the
                // queued input and InstallAutomatedSsl see the same id.
                input.WebsiteId = websiteId;
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int) OperationList.InstallAutomatedSsl,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        },
                        new QuedOperationInputs
                        {
                            Tag = "AutomatedSsl",
                            Value = DataHelper.SerializeObject(input)
                        }
                    });
                // return here if change requested by the web server 
                var success = _webSiteTransaction.InstallAutomatedSsl(input);
                // True gives 200 and false gives 417; the log status follows the same result.
                response = success
                    ? Request.CreateResponse(HttpStatusCode.OK)
                    : Request.CreateErrorResponse(HttpStatusCode.ExpectationFailed,
                        "Something went wrong while updating website in our system, Please contact support team.");

                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName, LogMessagesConstants.WebsiteAutomatedSslMessage,
                    success ? LogMessagesConstants.SuccessStatus : LogMessagesConstants.FailStatus);
            }
            else
            {
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "Unable to retrieve server details, request incomplete.");
            }
            return response;
            
            
        }

        /// <summary>
        /// delete automated ssl
        /// </summary>
        /// <param name="websiteId">website id</param>
        /// <returns>success message</returns>
        [Route("{websiteId:int:min(1)}/automated-ssl")]
        [HttpDelete]
        [Audit("websites", "UninstallAutomatedSsl", "websiteId", "")]
        public HttpResponseMessage UninstallAutomatedSsl(int websiteId)
        {

            var server = _serversTransaction.GetServerDetailsByWebsiteId(websiteId, LogActionConstants.ModifyWebsite);
            var website = _webSiteTransaction.GetWebsiteDetails(websiteId);
            if (website != null && website.OwnerId != ApiUserInfo.OwnerId)
            {
                throw new HttpResponseException(HttpStatusCode.Forbidden);
            }
            HttpResponseMessage response;
            if (server != null)
            {
                // Removal is gated by the same InstallAutomatedSsl permission as installation.
                if (!server.CheckPermission(Permissions.InstallAutomatedSsl))
                    return Request.CreateErrorResponse(HttpStatusCode.Forbidden,
                        "You don't have permission to access this service.");

                // The queued inputs are the system user name and the website id;
                // UninstallAutomatedSsl itself is called with the website id alone.
                _queuedOperationTransaction.SaveQueuedOperation(Convert.ToInt32(server.ImplementationServerId),
                    Convert.ToInt32(server.ResourceRecord.ResourceTypeId),
                    server.ResourceRecord.ResourceId,
                    ApiUserInfo.UserId, (int) OperationList.UninstallAutomatedSsl,
                    new List<QuedOperationInputs>()
                    {
                        new QuedOperationInputs
                        {
                            Tag = "SystemUserName",
                            Value = website.SystemUserName.ToString()
                        },
                        new QuedOperationInputs
                        {
                            Tag = "WebsiteId",
                            Value = websiteId.ToString()
                        }
                    });
                // return here if change requested by the web server 
                var success = _webSiteTransaction.UninstallAutomatedSsl(websiteId);
                // True gives 200 and false gives 417; the log status follows the same result.
                response = success
                    ? Request.CreateResponse(HttpStatusCode.OK)
                    : Request.CreateErrorResponse(HttpStatusCode.ExpectationFailed,
                        "Something went wrong while updating website in our system, Please contact support team.");

                _webSiteTransaction.WriteToUserActionLog(ApiUserInfo.UserId, Request.RequestUri.ToString(),
                    LogActionConstants.ModifyWebsite, website.DisplayName,
                    LogMessagesConstants.WebsiteAutomatedSslRemoveMessage,
                    success ? LogMessagesConstants.SuccessStatus : LogMessagesConstants.FailStatus);
            }
            else
            {
                response = Request.CreateErrorResponse(HttpStatusCode.BadRequest,
                    "Unable to retrieve server details, request incomplete.");
            }
            return response;
    
    
        }
        #endregion
    }
}
