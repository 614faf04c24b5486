/*
 * Serves the HTTP endpoints for one website's files and folders on its hosting server: listing,
 * creating folders, uploading, editing and reading content, renaming, zipping, unzipping,
 * deleting, copying, and reading or setting access rights. Each action loads the website record by
 * id and rejects it if it is missing, logically deleted or owned by another API account. It then
 * requires the website's IIS user and server records, applies the caller's file rights in most
 * actions, and calls a UncUser built with admin credentials and aimed at the server's id. Client
 * paths are mostly appended to DirectoryPhysicalPath and passed through EnsureWithinBase, so a
 * path that resolves outside the website folder raises an ApiException before the file call. The
 * four injected transactions are the only shared state and are only read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Common.FileTransfer;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Constants;
using BRARENEX.Workflow.Apis.Exceptions;
using BRARENEX.Workflow.Apis.Models.IO;
using BRARENEX.Workflow.Apis.Models.Website;
using BRARENEX.Workflow.Apis.Models.WebsiteIO;
using BRARENEX.Workflow.Apis.Models.WebsiteIO.Responses;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using BRARENEX.Workflow.Services.Common.Dto.Common;
using Newtonsoft.Json;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Every action below hangs off this prefix, and each route's int:min(1) constraint stops ids
    /// below 1 from matching at all.
    /// </summary>
    [RoutePrefix("websites")]
    [ValidateRights]
    public class WebsiteIOController : BaseController
    {
        #region Privates Members
        /// <summary>
        /// Gives the file actions the local and remote file-system operations they need; none of
        /// the actions shown here calls it directly.
        /// </summary>
        readonly IIOTransaction _ioTransaction;
        /// <summary>
        /// Source of the website record that supplies the owner account, the IIS user, the physical
        /// and application paths, and the server id.
        /// </summary>
        readonly IWebsitesTransaction _webSiteTransaction;
        /// <summary>
        /// Looks up the caller's per-owner file permission record; a null result means the rights
        /// defaults below apply.
        /// </summary>
        readonly IUserPermissionsTransaction _userPermTransaction;
        /// <summary>
        /// Resolves the website's server, whose Id selects the machine for every UNC file call.
        /// </summary>
        private readonly IServersTransaction _serversTransaction;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ioTransaction"></param>
        /// <param name="userPermTransaction"></param>
        /// <param name="webSiteTransaction"></param>
        /// <param name="serversTransaction"></param>
        public WebsiteIOController(IIOTransaction ioTransaction, IUserPermissionsTransaction userPermTransaction, IWebsitesTransaction webSiteTransaction, IServersTransaction serversTransaction)
        {
            // Each dependency is stored unchanged and shared by every action for the controller's
            // lifetime.
            _ioTransaction = ioTransaction;
            _userPermTransaction = userPermTransaction;
            _webSiteTransaction = webSiteTransaction;
            _serversTransaction = serversTransaction;
        }

        /// <summary>
        /// Guards a combined physical path against leaving the website folder. It resolves both
        /// paths with Path.GetFullPath, so "..", "." and mixed separators are collapsed before
        /// comparing, and it throws ApiException when the result is neither the folder itself nor
        /// inside it. It returns the caller's original string, not the resolved one.
        /// </summary>
        private static string EnsureWithinBase(string basePath, string path)
        {
            // With no base folder recorded there is nothing to compare against, so the path is
            // returned with no check at all.
            if (string.IsNullOrEmpty(basePath))
                return path;

            // Trailing separators are trimmed so that "D:\sites\a\" and "D:\sites\a" compare equal
            // as roots.
            var root = Path.GetFullPath(basePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // A null path is checked as the base itself and therefore always passes.
            var full = Path.GetFullPath(path ?? basePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            // Comparison ignores case. With root "D:\sites\a", "D:\sites\a\img" passes,
            // "D:\sites\a\..\b" resolves to "D:\sites\b" and throws, and "D:\sites\ab" throws
            // because the prefix test requires root plus a separator rather than root alone.
            if (!string.Equals(full, root, StringComparison.OrdinalIgnoreCase) &&
                !full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                throw new ApiException("The path is outside the website folder.", true);
            }
            // Callers receive the unresolved input, for example "D:\sites\a\x\..\y", and pass it
            // on to the remote call as is. Only the check uses the resolved form.
            return path;
        }

        /// <summary>
        /// Used to get all files and folders of a website path
        /// </summary>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/io")]
        [HttpGet]
        public HttpResponseMessage GetAllFilesAndFolders(int websiteId, [FromUri] WebsiteFilesSearchDto websiteContents)
        {
            // The client's relative path is kept here only to be echoed back in the response DTO.
            var basePath = websiteContents.Path;

            // A non-positive id is reported as ArgumentException, unlike the ApiException used by
            // the checks that follow.
            if (websiteId <= 0)
            {
                throw new ArgumentException("Please provide a valid website id.");
            }

            #region getting website object

            // A null record and an explicitly deleted one are rejected the same way; the "== true"
            // comparison means only a true flag counts as deleted.
            var websiteDb = _webSiteTransaction.GetEntityById(websiteId);
            if (websiteDb == null || websiteDb.LogicallyDeleted == true)
            {
                throw new ApiException("This website does not exists.", true);
            }

            // check website belong to current api account
            if (websiteDb.ApiUserId != ApiContext.ApiUserId)
            {
                throw new ApiException("Not allowed this website operation.", true);
            }

            #endregion getting website object
           
            // The IIS user is required because its ApiUserId is one of the ways a caller passes
            // the rights check further down.
            var webUser = websiteDb.IISUser ?? null;
            if (webUser == null)
            {
                throw new ApiException("This website usuer not exists.", true);
            }

            // ServerId goes through the ToInt extension before lookup; the resulting server's Id
            // is what targets the listing call.
            var serverObj = _serversTransaction.GetServerById(websiteDb.ServerId.ToInt());
            if (serverObj == null)
            {
                throw new ApiException("This website server not exists.", true);
            }

            //##################### GET FILES AND FOLDERS API #############
            UncUser uncModel = null;
            // The UncUser is filled with the static admin credentials inside an Impersonation
            // scope that is disposed immediately, so the listing call runs after the scope has
            // ended.
            using (var impersonation = new BRARENEX.Common.Impersonation.Impersonation())
            {
                uncModel = new UncUser() { Username = BRARENEX.Common.Impersonation.Impersonation.AdminUser, Password = BRARENEX.Common.Impersonation.Impersonation.AdminPassword };
            }

            // The website folder and the adjusted client path are joined by plain string
            // concatenation, not Path.Combine, so they must meet with exactly one separator for
            // the result to point where intended. The combined path is then checked against the
            // folder.
            var reholeBasePath = EnsureWithinBase(websiteDb.DirectoryPhysicalPath, websiteDb.DirectoryPhysicalPath + (websiteContents.Path.ToSlashFirstOnly()));
            // A single listing call returns both files and folders in FileInfoList.
            var fileResponse=uncModel.GetFilesFromUncPathByServerId(reholeBasePath, serverObj.Id);

            // prepare files and folders
            var files = fileResponse.FileInfoList.Where(f => f.Extension != null).ToList();
            // Except compares the FileInformation items by their equality, so folders holds the
            // remaining entries of the same listing.
            var folders = fileResponse.FileInfoList.Except(files).ToList();

            // check if any
            if (files.IsAny())
                ((List<FileInformation>)orderSortByName(files)).ForEach(f => f.Path = f.Path.Substring(websiteDb.DirectoryPhysicalPath.Length).ToSlashStartOnly().ToSlashEndOnly());

            // Folders get the same relative-path rewrite as files, applied to the entries returned
            // by orderSortByName.
            if (folders.IsAny())
                ((List<FileInformation>)orderSortByName(folders)).ForEach(f => f.Path = f.Path.Substring(websiteDb.DirectoryPhysicalPath.Length).ToSlashStartOnly().ToSlashEndOnly());


            // Files and Folders hold the rewritten relative paths, and Path holds the client's
            // original relative path unchanged.
            var listDto = new FilesAndFolderListDto()
            {
                Files = files,
                Folders = folders,
                Path = basePath,
            };

            //##################### END //#################

            //#################### USER RIGHTS #################
            var userObj = _userPermTransaction.GetByApiUserIdAndOwnerId(ApiContext.ApiUserId, ApiContext.ConditionalApiUserId.Value);
            // A caller passes if it owns the website's IIS user, or equals ConditionalApiUserId,
            // or has a permission record. With caller 7 and IIS user owner 7 this passes even
            // without a record, and a caller matching neither with no record is rejected. The
            // listing has already been built by this point, and the exception discards it.
            if (ApiContext.ApiUserId != webUser.ApiUserId && ApiContext.ApiUserId != ApiContext.ConditionalApiUserId && userObj == null)
            {
                throw new ApiException("Current user does not have permissions to view this information", true);
            }

            // When a record exists, its specific flag decides even for an owner. A record with
            // IsWebsiteFilesView false is rejected here.
            if (userObj != null && !userObj.IsWebsiteFilesView)
            {
                throw new ApiException("Current user does not have permissions to view website file", true);
            }

            // The rights object is returned so the client can tell which file operations are
            // allowed. Each flag copies the record's value, or true when no record exists, so
            // owners without a record get every right.
            UserRightsDto userAccessRightsObj = new UserRightsDto();
            // IsFirstOrDefault is passed straight through from the query string and is not used
            // for any decision here.
            userAccessRightsObj.IsFirstOrDefault = websiteContents.IsFirstOrDefault;
            userAccessRightsObj.IsWebsiteFilesCreate = userObj?.IsWebsiteFilesCreate ?? true;
            userAccessRightsObj.IsWebsiteFilesDelete = userObj?.IsWebsiteFilesDelete ?? true;
            userAccessRightsObj.IsWebsiteFilesMove = userObj?.IsWebsiteFilesMove ?? true;
            userAccessRightsObj.IsWebsiteFilesRename = userObj?.IsWebsiteFilesRename ?? true;
            userAccessRightsObj.IsWebsiteFilesUpdate = userObj?.IsWebsiteFilesUpdate ?? true;
            userAccessRightsObj.IsWebsiteFilesView = userObj?.IsWebsiteFilesView ?? true;
            //#################### USER RIGHTS #################
            return GetSuccessResponse(new { Rights = userAccessRightsObj, WebsiteFiles = listDto });
        }

        /// <summary>
        /// Used to create a new folder in website path
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="inputDto"></param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/io/new")]
        [HttpPost]
        public HttpResponseMessage Create(int websiteId, [FromBody] WebsiteIoDto inputDto)
        {
            // Unlike the listing, the path is used exactly as sent, without the ToSlashFirstOnly
            // adjustment.
            var VirutalPath = inputDto.Path;
            if (websiteId <= 0)
            {
                // Ids of zero or below are rejected before any lookup.
                throw new ArgumentException("Please provide a valid website id.");
            }

            #region getting website object

            // Same existence and soft-delete rule as the other actions: a null record or
            // LogicallyDeleted true ends the request.
            var websiteDb = _webSiteTransaction.GetEntityById(websiteId);
            if (websiteDb == null || websiteDb.LogicallyDeleted == true)
            {
                throw new ApiException("This website does not exists.", true);
            }

            // check website belong to current api account
            if (websiteDb.ApiUserId != ApiContext.ApiUserId)
            {
                throw new ApiException("Not allowed this website operation.", true);
            }

            #endregion getting website object

            // The IIS user's ApiUserId feeds the ownership branch of the rights check below.
            var webUser = websiteDb.IISUser ?? null;
            if (webUser == null)
            {
                throw new ApiException("This website usuer not exists.", true);
            }

            // The server's Id routes the directory creation to the website's own machine.
            var serverObj = _serversTransaction.GetServerById(websiteDb.ServerId.ToInt());
            if (serverObj == null)
            {
                throw new ApiException("This website server not exists.", true);
            }

            //#################### USER RIGHTS #################
            var userObj = _userPermTransaction.GetByApiUserIdAndOwnerId(ApiContext.ApiUserId, ApiContext.ConditionalApiUserId.Value);
            // Same three-way pass rule as the listing: IIS user owner, conditional user, or an
            // existing permission record.
            if (ApiContext.ApiUserId != webUser.ApiUserId && ApiContext.ApiUserId != ApiContext.ConditionalApiUserId && userObj == null)
            {
                throw new ApiException("Current user does not have permissions to create folders", true);
            }
            // Folder creation is governed by the IsWebsiteFilesCreate flag when a record exists.
            if (userObj != null && !userObj.IsWebsiteFilesCreate)
            {
                throw new ApiException("Current user does not have permissions to create folder", true);
            }
            //#################### USER RIGHTS #################

            //##################### WRITING FOLDER API #############
            UncUser uncModel = null;
            // Credentials are copied into the UncUser while the impersonation object is alive. The
            // directory call itself happens after the using block.
            using (var impersonation = new BRARENEX.Common.Impersonation.Impersonation())
            {
                uncModel = new UncUser() { Username = BRARENEX.Common.Impersonation.Impersonation.AdminUser, Password = BRARENEX.Common.Impersonation.Impersonation.AdminPassword };
            }
            // Example: base "D:\sites\a" and path "\new" give "D:\sites\a\new". A path of "\..\b"
            // resolves outside the folder and throws before anything is created.
            var reholeBasePath = EnsureWithinBase(websiteDb.DirectoryPhysicalPath, websiteDb.DirectoryPhysicalPath + VirutalPath);
            // Creates the directory on the website's server at the checked, unresolved path.
            uncModel.CreateDirectoryInUncPathByServerId(reholeBasePath, serverObj.Id);
            //##################### END //#################

            return GetSuccessResponse();

        }

        /// <summary>
        /// Used to create a new file in website path
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="inputDto"></param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/io")]
        [HttpPost]
        public HttpResponseMessage Upload(int websiteId, [FromBody] WebsiteFileUploadDto inputDto)
        {

            // The whole client path is parsed before any validation, so a null Path fails here
            // with a NullReferenceException rather than an ApiException.
            var fileFullPath = inputDto.Path;
            // Only backslashes split the path; the last segment is the raw file name. A path using
            // forward slashes only yields the whole string as the name.
            var fileName1 = inputDto.Path.Split('\\')[inputDto.Path.Split('\\').Length - 1];
            // The name is lowercased before "_eq_" is replaced with "=", so "Logo_EQ_1.png"
            // becomes "logo=1.png". Uploaded names are therefore always stored in lower case.
            var fileName = fileName1.ToLower().Replace("_eq_", "=");
            // The folder part is everything before the raw name: "\img\Logo_EQ_1.png" gives
            // "\img\".
            var filePath = fileFullPath.Substring(0, fileFullPath.Length - fileName1.Length);

            // Id validation happens only after the file name has been parsed.
            if (websiteId <= 0)
            {
                throw new ArgumentException("Please provide a valid website id.");
            }

            #region getting website object

            // The website must exist and not be logically deleted.
            var websiteDb = _webSiteTransaction.GetEntityById(websiteId);
            if (websiteDb == null || websiteDb.LogicallyDeleted == true)
            {
                throw new ApiException("This website does not exists.", true);
            }

            // check website belong to current api account
            if (websiteDb.ApiUserId != ApiContext.ApiUserId)
            {
                throw new ApiException("Not allowed this website operation.", true);
            }

            #endregion getting website object

            // The website must have an IIS user for the ownership rule below.
            var webUser = websiteDb.IISUser ?? null;
            if (webUser == null)
            {
                throw new ApiException("This website usuer not exists.", true);
            }

            // The upload is written to the website's own server, looked up from its ServerId.
            var serverObj = _serversTransaction.GetServerById(websiteDb.ServerId.ToInt());
            if (serverObj == null)
            {
                throw new ApiException("This website server not exists.", true);
            }


            //#################### USER RIGHTS #################
            var userObj = _userPermTransaction.GetByApiUserIdAndOwnerId(ApiContext.ApiUserId, ApiContext.ConditionalApiUserId.Value);
            // Same pass rule as the other actions; only the message differs.
            if (ApiContext.ApiUserId != webUser.ApiUserId && ApiContext.ApiUserId != ApiContext.ConditionalApiUserId && userObj == null)
            {
                throw new ApiException("Current user does not have permissions to upload files", true);
            }
            // Uploading is controlled by IsWebsiteFilesCreate, the same flag as folder creation.
            if (userObj != null && !userObj.IsWebsiteFilesCreate)
            {
                throw new ApiException("Current user does not have permissions to create file", true);
            }
            //#################### USER RIGHTS #################

            //##################### WRITING FILE API #############
            UncUser uncModel = null;
            // Admin credentials are copied into the UncUser inside a short-lived impersonation
            // scope.
            using (var impersonation = new BRARENEX.Common.Impersonation.Impersonation())
            {
                uncModel = new UncUser() { Username = BRARENEX.Common.Impersonation.Impersonation.AdminUser, Password = BRARENEX.Common.Impersonation.Impersonation.AdminPassword };
            }
            // The folder part is checked first. Example: base "D:\sites\a" plus "\img\" passes.
            var reholeBasePath = EnsureWithinBase(websiteDb.DirectoryPhysicalPath, websiteDb.DirectoryPhysicalPath + filePath);
            // The file name is checked again after combining because forward slashes survive the
            // backslash split. A name like "x/../../y" resolves above the folder only once it is
            // combined. The return value is discarded, since only the throw matters.
            EnsureWithinBase(websiteDb.DirectoryPhysicalPath, Path.Combine(reholeBasePath, fileName));

            // Writes the raw request bytes under the lowercased, "=" substituted name inside the
            // checked folder.
            uncModel.AddFileInUncPathByServerId(reholeBasePath, fileName, inputDto.Bytes, serverObj.Id);

            return GetSuccessResponse();

        }

        /// <summary>
        /// Used to modify the existing file in website path
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="inputDto"></param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/io/content")]
        [HttpPut]
        public HttpResponseMessage Update(int websiteId, [FromBody] WebsiteFileContentDto inputDto)
        {
            // The path names the folder, and the file name comes separately in FileName.
            var VirutalPath = inputDto.Path;
            if (websiteId <= 0)
            {
                // Non-positive ids fail fast with ArgumentException.
                throw new ArgumentException("Please provide a valid website id.");
            }

            #region getting website object

            // Missing or soft-deleted websites end the request before any rights work.
            var websiteDb = _webSiteTransaction.GetEntityById(websiteId);
            if (websiteDb == null || websiteDb.LogicallyDeleted == true)
            {
                throw new ApiException("This website does not exists.", true);
            }

            // check website belong to current api account
            if (websiteDb.ApiUserId != ApiContext.ApiUserId)
            {
                throw new ApiException("Not allowed this website operation.", true);
            }

            #endregion getting website object

            // The IIS user must exist; its owner is one route through the rights check.
            var webUser = websiteDb.IISUser ?? null;
            if (webUser == null)
            {
                throw new ApiException("This website usuer not exists.", true);
            }

            // The server record decides where the content is written.
            var serverObj = _serversTransaction.GetServerById(websiteDb.ServerId.ToInt());
            if (serverObj == null)
            {
                throw new ApiException("This website server not exists.", true);
            }

            //#################### USER RIGHTS #################
            var userObj = _userPermTransaction.GetByApiUserIdAndOwnerId(ApiContext.ApiUserId, ApiContext.ConditionalApiUserId.Value);
            // Same pass rule as the other actions: owner of the IIS user, conditional user, or a
            // permission record.
            if (ApiContext.ApiUserId != webUser.ApiUserId && ApiContext.ApiUserId != ApiContext.ConditionalApiUserId && userObj == null)
            {
                throw new ApiException("Current user does not have permissions to update content or create files", true);
            }
            // Editing content is gated by IsWebsiteFilesCreate, not IsWebsiteFilesUpdate.
            if (userObj != null && !userObj.IsWebsiteFilesCreate)
            {
                throw new ApiException("Current user does not have permissions to create file", true);
            }
            //#################### USER RIGHTS #################

            //##################### WRITING FILE API #############
            UncUser uncModel = null;
            // The UncUser gets the admin credentials; the write happens after the scope is
            // disposed.
            using (var impersonation = new BRARENEX.Common.Impersonation.Impersonation())
            {
                uncModel = new UncUser() { Username = BRARENEX.Common.Impersonation.Impersonation.AdminUser, Password = BRARENEX.Common.Impersonation.Impersonation.AdminPassword };
            }

            // FileContents must be valid Base64; anything else makes Convert.FromBase64String
            // throw FormatException after the rights checks have passed.
            var contentBytes = Convert.FromBase64String(inputDto.FileContents);
            // The folder path gets the same ToSlashFirstOnly adjustment as the listing before it
            // is joined and checked.
            var reholeBasePath = EnsureWithinBase(websiteDb.DirectoryPhysicalPath, websiteDb.DirectoryPhysicalPath + (VirutalPath.ToSlashFirstOnly()));
            // The combined check runs only when a file name is supplied. A null FileName skips it
            // and is passed on unchanged.
            if (inputDto.FileName != null)
            {
                EnsureWithinBase(websiteDb.DirectoryPhysicalPath, Path.Combine(reholeBasePath, inputDto.FileName));
            }
            // The decoded bytes are written through the same call Upload uses, this time without
            // any lowercasing of the name.
            uncModel.AddFileInUncPathByServerId(reholeBasePath, inputDto.FileName, contentBytes, serverObj.Id);
            //##################### END //#################

            return GetSuccessResponse();

        }

        /// <summary>
        /// Used to fetch a file contents or download a file
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="inputDto"></param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/io/content")]
        [HttpGet]
        public HttpResponseMessage Download(int websiteId, [FromUri] WebsiteContentInputDto inputDto)
        {
            // Ids below 1 are refused before the lookup.
            if (websiteId <= 0)
            {
                throw new ArgumentException("Please provide a valid website id.");
            }

            #region getting website object

            // The website must exist and must not be marked deleted.
            var websiteDb = _webSiteTransaction.GetEntityById(websiteId);
            if (websiteDb == null || websiteDb.LogicallyDeleted == true)
            {
                throw new ApiException("This website does not exists.", true);
            }

            // check website belong to current api account
            if (websiteDb.ApiUserId != ApiContext.ApiUserId)
            {
                throw new ApiException("Not allowed this website operation.", true);
            }

            #endregion getting website object

            // The IIS user is needed for the owner branch of the rights check.
            var webUser = websiteDb.IISUser ?? null;
            if (webUser == null)
            {
                throw new ApiException("This website usuer not exists.", true);
            }

            // The server record selects the machine the file is read from.
            var serverObj = _serversTransaction.GetServerById(websiteDb.ServerId.ToInt());
            if (serverObj == null)
            {
                throw new ApiException("This website server not exists.", true);
            }
            //##################### READING FILE API #############
            UncUser uncModel = null;
            // The admin credentials are copied in, and the read runs after the using block ends.
            using (var impersonation = new BRARENEX.Common.Impersonation.Impersonation())
            {
                uncModel = new UncUser() { Username = BRARENEX.Common.Impersonation.Impersonation.AdminUser, Password = BRARENEX.Common.Impersonation.Impersonation.AdminPassword };
            }

            var filePath = inputDto.Path;
            // Example: base "D:\sites\a" and "\web.config" give "D:\sites\a\web.config", which
            // passes the folder check.
            var reholeBasePath = EnsureWithinBase(websiteDb.DirectoryPhysicalPath, websiteDb.DirectoryPhysicalPath + filePath);

            // The whole file is read into memory before the rights checks below.
            var bytes = uncModel.ReadBytesFromUncPathByIdServerId(reholeBasePath, serverObj.Id);
            //##################### END //#################

            //#################### USER RIGHTS #################

            var userObj = _userPermTransaction.GetByApiUserIdAndOwnerId(ApiContext.ApiUserId, ApiContext.ConditionalApiUserId.Value);
            // The pass rule matches the other actions, but ConditionalApiUserId is compared here
            // after ToInt rather than directly.
            if (ApiContext.ApiUserId != webUser.ApiUserId && ApiContext.ApiUserId != ApiContext.ConditionalApiUserId.ToInt() && userObj == null)
            {
                throw new ApiException("Current user does not have permissions to view file", true);
            }
            // IsWebsiteFilesView is enforced only when OperationType is Read.
            if (userObj != null && !userObj.IsWebsiteFilesView && inputDto.OperationType == (int) WebsiteFileOperationType.Read)
            {
                throw new ApiException("Current user does not have permissions to view file", true);
            }

            // IsWebsiteFilesUpdate is enforced only when OperationType is Write. Any other
            // OperationType value needs just the base pass rule above.
            if (userObj != null && !userObj.IsWebsiteFilesUpdate && inputDto.OperationType == (int) WebsiteFileOperationType.Write)
            {
                throw new ApiException("Current user does not have permissions to update file", true);
            }
            //#################### USER RIGHTS #################

            return GetSuccessResponse(Encoding.UTF8.GetString(bytes));

        }

        /// <summary>
        /// Used to rename the folder or file
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="inputDto"></param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/io/rename")]
        [HttpPut]
        public HttpResponseMessage Rename(int websiteId, [FromBody] WebsiteObjectRenameDto inputDto)
        {
            if (websiteId <= 0)
            {
                // Same id guard as the other actions, with a slightly different message.
                throw new ArgumentException("Please provide a valid websiteId");
            }

            #region getting website object

            // A rename needs a live website record.
            var websiteDb = _webSiteTransaction.GetEntityById(websiteId);
            if (websiteDb == null || websiteDb.LogicallyDeleted == true)
            {
                throw new ApiException("This website does not exists.", true);
            }

            // check website belong to current api account
            if (websiteDb.ApiUserId != ApiContext.ApiUserId)
            {
                throw new ApiException("Not allowed this website operation.", true);
            }

            #endregion getting website object


            // The IIS user supplies one of the ways a caller passes the rights check below.
            var webUser = websiteDb.IISUser ?? null;
            if (webUser == null)
            {
                throw new ApiException("This website usuer not exists.", true);
            }

            // The server record selects where the rename is performed.
            var serverObj = _serversTransaction.GetServerById(websiteDb.ServerId.ToInt());
            if (serverObj == null)
            {
                throw new ApiException("This website server not exists.", true);
            }

            //#################### USER RIGHTS #################

            var userObj = _userPermTransaction.GetByApiUserIdAndOwnerId(ApiContext.ApiUserId, ApiContext.ConditionalApiUserId.Value);
            // The base pass rule runs first; its message refers to viewing although the operation
            // is a rename.
            if (ApiContext.ApiUserId != webUser.ApiUserId && ApiContext.ApiUserId != ApiContext.ConditionalApiUserId.ToInt() && userObj == null)
            {
                throw new ApiException("Current user does not have permissions to view file", true);
            }
            // Renaming is gated by its own IsWebsiteFilesRename flag.
            if (userObj != null && !userObj.IsWebsiteFilesRename)
            {
                throw new ApiException("Current user does not have permissions to rename", true);
            }

            //#################### USER RIGHTS #################

            //##################### RENAME FILE API #############
            UncUser uncModel = null;
            // Credentials are copied into the UncUser inside the impersonation scope.
            using (var impersonation = new BRARENEX.Common.Impersonation.Impersonation())
            {
                uncModel = new UncUser() { Username = BRARENEX.Common.Impersonation.Impersonation.AdminUser, Password = BRARENEX.Common.Impersonation.Impersonation.AdminPassword };
            }


            // OldName is a relative path to the existing file or folder and is checked like any
            // other client path.
            var reholeBasePath = EnsureWithinBase(websiteDb.DirectoryPhysicalPath, websiteDb.DirectoryPhysicalPath + inputDto.OldName);
            // The new name is checked against the old item's parent folder. For
            // "D:\sites\a\img\old.png" the parent is "D:\sites\a\img". "new.png" then passes,
            // while "..\..\x" resolves to "D:\sites\x" and throws.
            if (inputDto.NewName != null)
            {
                // Trailing separators are trimmed first so that a folder path like
                // "D:\sites\a\img\" yields its parent "D:\sites\a" rather than itself. The
                // fallback covers GetDirectoryName returning null for a root path.
                var parentPath = Path.GetDirectoryName(reholeBasePath.TrimEnd('\\', '/')) ?? reholeBasePath;
                EnsureWithinBase(websiteDb.DirectoryPhysicalPath, Path.Combine(parentPath, inputDto.NewName));
            }


            // Only the old path and the bare new name are sent; the new location is derived on the
            // server side.
            uncModel.RenameObjectInUncPathByIdServerId(reholeBasePath, inputDto.NewName, serverObj.Id);

            //##################### END //#################

            return GetSuccessResponse();

        }

        /// <summary>
        /// Used to transfer to zip with in website
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="inputDto"></param>
        /// <returns></returns>
        [HttpPut]
        [Route("{websiteId:int:min(1)}/io/zip")]
        public HttpResponseMessage Zip(int websiteId, [FromBody]WebsiteFilesZipDto inputDto)
        {
            // Non-positive ids are rejected first.
            if (websiteId <= 0)
            {
                throw new ArgumentException("Please provide a valid websiteId");
            }

            #region getting website object

            // The website must exist and not be soft-deleted.
            var websiteDb = _webSiteTransaction.GetEntityById(websiteId);
            if (websiteDb == null || websiteDb.LogicallyDeleted == true)
            {
                throw new ApiException("This website does not exists.", true);
            }

            // check website belong to current api account
            if (websiteDb.ApiUserId != ApiContext.ApiUserId)
            {
                throw new ApiException("Not allowed this website operation.", true);
            }

            #endregion getting website object

            // The IIS user must exist for the rights check.
            var webUser = websiteDb.IISUser ?? null;
            if (webUser == null)
            {
                throw new ApiException("This website usuer not exists.", true);
            }

            // The archive is made on the website's server.
            var serverObj = _serversTransaction.GetServerById(websiteDb.ServerId.ToInt());
            if (serverObj == null)
            {
                throw new ApiException("This website server not exists.", true);
            }
            //#################### USER RIGHTS #################

            var userObj = _userPermTransaction.GetByApiUserIdAndOwnerId(ApiContext.ApiUserId, ApiContext.ConditionalApiUserId.Value);
            // Same base pass rule as the other actions.
            if (ApiContext.ApiUserId != webUser.ApiUserId && ApiContext.ApiUserId != ApiContext.ConditionalApiUserId.ToInt() && userObj == null)
            {
                throw new ApiException("Current user does not have permissions to view this information", true);
            }

            // Creating an archive is gated by IsWebsiteFilesCreate; the messages speak of viewing.
            if (userObj != null && !userObj.IsWebsiteFilesCreate)
            {
                throw new ApiException("Current user does not have permissions to view website file", true);
            }

            //#################### USER RIGHTS #################

            //##################### ZIP API #################
            UncUser uncModel = null;
            // Admin credentials are captured for the remote zip call.
            using (var impersonation = new BRARENEX.Common.Impersonation.Impersonation())
            {
                uncModel = new UncUser() { Username = BRARENEX.Common.Impersonation.Impersonation.AdminUser, Password = BRARENEX.Common.Impersonation.Impersonation.AdminPassword };
            }


            var basePath = websiteDb.DirectoryPhysicalPath;
            // The destination is checked before the call, but the source Select is lazy. Each
            // source is checked only when ZipFilesInUncPath enumerates it, so an out-of-folder
            // source throws during that call rather than before it.
            uncModel.ZipFilesInUncPath(inputDto.SourceVirtualPaths.Select(p => EnsureWithinBase(basePath, basePath + p)), EnsureWithinBase(basePath, basePath + inputDto.DestinationVirtualPath), serverObj.Id);

            //##################### END #################
            return GetSuccessResponse();

        }

        /// <summary>
        /// UNZIP THE ZIP FILE WITH IN THE SAME WEBSITE
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="inputDto"></param>
        /// <returns></returns>
        [HttpPut]
        [Route("{websiteId:int:min(1)}/io/unzip")]
        public HttpResponseMessage Unzip(int websiteId, [FromBody]WebsiteIoDto inputDto)
        {
            // Ids below 1 fail fast.
            if (websiteId <= 0)
            {
                throw new ArgumentException("Please provide a valid websiteId");
            }

            #region getting website object

            // The website must exist and not be marked deleted.
            var websiteDb = _webSiteTransaction.GetEntityById(websiteId);
            if (websiteDb == null || websiteDb.LogicallyDeleted == true)
            {
                throw new ApiException("This website does not exists.", true);
            }

            // check website belong to current api account
            if (websiteDb.ApiUserId != ApiContext.ApiUserId)
            {
                throw new ApiException("Not allowed this website operation.", true);
            }

            #endregion getting website object

            // The IIS user record must be present.
            var webUser = websiteDb.IISUser ?? null;
            if (webUser == null)
            {
                throw new ApiException("This website usuer not exists.", true);
            }

            // The archive is extracted on the website's own server.
            var serverObj = _serversTransaction.GetServerById(websiteDb.ServerId.ToInt());
            if (serverObj == null)
            {
                throw new ApiException("This website server not exists.", true);
            }

            //#################### USER RIGHTS #################

            var userObj = _userPermTransaction.GetByApiUserIdAndOwnerId(ApiContext.ApiUserId, ApiContext.ConditionalApiUserId.Value);
            // Same base pass rule as the other actions.
            if (ApiContext.ApiUserId != webUser.ApiUserId && ApiContext.ApiUserId != ApiContext.ConditionalApiUserId.ToInt() && userObj == null)
            {
                throw new ApiException("Current user does not have permissions to view this information", true);
            }
            // Extraction counts as creating files, so IsWebsiteFilesCreate is required when a
            // record exists.
            if (userObj != null && !userObj.IsWebsiteFilesCreate)
            {
                throw new ApiException("Current user does not have permissions to view website file", true);
            }
            //#################### USER RIGHTS #################

            //##################### UNZIP API #################

            var rehosebasePath = websiteDb.DirectoryPhysicalPath;
            // The UncUser is prepared only after all rights checks pass.
            UncUser uncModel = null;
            using (var impersonation = new BRARENEX.Common.Impersonation.Impersonation())
            {
                uncModel = new UncUser() { Username = BRARENEX.Common.Impersonation.Impersonation.AdminUser, Password = BRARENEX.Common.Impersonation.Impersonation.AdminPassword };
            }

            // Only the archive path is checked against the folder; the remote call receives no
            // separate destination.
            uncModel.UnzipFileInUncPath(EnsureWithinBase(rehosebasePath, rehosebasePath + inputDto.Path), serverObj.Id);

            //##################### END #################
            return GetSuccessResponse();

        }

        /// <summary>
        /// Used to delete both file and folder inside it (specific to the folder delete)
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="inputDto"></param>
        /// <param name="emptyFolder">Optional to specify this (True - To empty the folder's content (files) but not folder, False - to delete files and folder)</param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/io")]
        [HttpDelete]
        public HttpResponseMessage Delete(int websiteId, [FromUri] WebsiteIoDto inputDto, bool emptyFolder = false)
        {
            // The relative path is read before validation and normalized further down.
            var virtualPath = inputDto.Path;
            if (websiteId <= 0)
            {
                // Non-positive ids are rejected.
                throw new ArgumentException("Please provide a valid website id.");
            }

            #region getting website object

            // Deletion needs an existing, not soft-deleted website.
            var websiteDb = _webSiteTransaction.GetEntityById(websiteId);
            if (websiteDb == null || websiteDb.LogicallyDeleted == true)
            {
                throw new ApiException("This website does not exists.", true);
            }

            // check website belong to current api account
            if (websiteDb.ApiUserId != ApiContext.ApiUserId)
            {
                throw new ApiException("Not allowed this website operation.", true);
            }

            #endregion getting website object

            // The IIS user must exist for the ownership rule.
            var webUser = websiteDb.IISUser ?? null;
            if (webUser == null)
            {
                throw new ApiException("This website usuer not exists.", true);
            }
            // The server record decides where the delete runs.
            var serverObj = _serversTransaction.GetServerById(websiteDb.ServerId.ToInt());
            if (serverObj == null)
            {
                throw new ApiException("This website server not exists.", true);
            }

            // The path gets the same ToSlashFirstOnly adjustment as the listing before it is
            // joined.
            virtualPath = virtualPath.ToSlashFirstOnly();
            // The folder check runs before the rights checks, so an out-of-folder path is reported
            // as such even to a caller without delete rights.
            var basePhysicalPath = EnsureWithinBase(websiteDb.DirectoryPhysicalPath, websiteDb.DirectoryPhysicalPath + virtualPath);

            //#################### USER RIGHTS #################

            var userObj = _userPermTransaction.GetByApiUserIdAndOwnerId(ApiContext.ApiUserId, ApiContext.ConditionalApiUserId.Value);
            // Same pass rule as the other actions.
            if (ApiContext.ApiUserId != webUser.ApiUserId && ApiContext.ApiUserId != ApiContext.ConditionalApiUserId.ToInt() && userObj == null)
            {
                throw new ApiException("Current user does not have permissions to delete file or folder", true);
            }
            // Deletion is governed by IsWebsiteFilesDelete.
            if (userObj != null && !userObj.IsWebsiteFilesDelete)
            {
                throw new ApiException("Current user does not have permissions to delete file or folder", true);
            }
            //#################### USER RIGHTS #################

            //##################### DELETE API #############

            UncUser uncModel = null;
            // Admin credentials are copied in before the delete calls.
            using (var impersonation = new BRARENEX.Common.Impersonation.Impersonation())
            {
                uncModel = new UncUser() { Username = BRARENEX.Common.Impersonation.Impersonation.AdminUser, Password = BRARENEX.Common.Impersonation.Impersonation.AdminPassword };
            }


            // When emptyFolder is true, the folder is listed and every returned entry is deleted.
            // In GetAllFilesAndFolders that listing includes subfolders as well as files, so both
            // go while the folder itself stays. The listed paths come from the server and are not
            // passed through EnsureWithinBase.
            if (emptyFolder)
                uncModel.DeleteMultipleFileObjectInUncPath(uncModel.GetFilesFromUncPathByServerId(basePhysicalPath, serverObj.Id).FileInfoList.Select(f => f.Path), serverObj.Id);
            else
                uncModel.DeleteFileObjectInUncPath(basePhysicalPath, serverObj.Id);

            //##################### END #################

            return GetSuccessResponse();
        }


        /// <summary>
        /// Used to delete multiple files and folders
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="inputDto"></param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/io/DeleteMultiple")]
        [HttpDelete]
        public HttpResponseMessage DeleteMultiple(int websiteId, FilesDto inputDto)
        {
            // Ids below 1 are refused.
            if (websiteId <= 0)
            {
                throw new ArgumentException("Please provide a valid website id.");
            }

            #region getting website object

            // The website must exist and not be soft-deleted.
            var websiteDb = _webSiteTransaction.GetEntityById(websiteId);
            if (websiteDb == null || websiteDb.LogicallyDeleted == true)
            {
                throw new ApiException("This website does not exists.", true);
            }

            // check website belong to current api account
            if (websiteDb.ApiUserId != ApiContext.ApiUserId)
            {
                throw new ApiException("Not allowed this website operation.", true);
            }

            #endregion getting website object

            // The IIS user must be present.
            var webUser = websiteDb.IISUser ?? null;
            if (webUser == null)
            {
                throw new ApiException("This website usuer not exists.", true);
            }
            // The server record targets the bulk delete.
            var serverObj = _serversTransaction.GetServerById(websiteDb.ServerId.ToInt());
            if (serverObj == null)
            {
                throw new ApiException("This website server not exists.", true);
            }

            // prepare the files full paths
            var basePath = websiteDb.DirectoryPhysicalPath;
            // Each relative path becomes "base + path" and is checked eagerly through ToList, so
            // one bad entry aborts the request before any file is touched. The DTO's list is
            // replaced with the full paths. The DTO has no binding attribute, so Web API reads it
            // from the request body.
            inputDto.Files = inputDto.Files.Select(f => EnsureWithinBase(basePath, basePath + f)).ToList();

            //#################### USER RIGHTS #################

            var userObj = _userPermTransaction.GetByApiUserIdAndOwnerId(ApiContext.ApiUserId, ApiContext.ConditionalApiUserId.Value);
            // Same base pass rule as the other actions.
            if (ApiContext.ApiUserId != webUser.ApiUserId && ApiContext.ApiUserId != ApiContext.ConditionalApiUserId.ToInt() && userObj == null)
            {
                throw new ApiException("Current user does not have permissions to delete file or folder", true);
            }
            // IsWebsiteFilesDelete must be set when a permission record exists.
            if (userObj != null && !userObj.IsWebsiteFilesDelete)
            {
                throw new ApiException("Current user does not have permissions to delete file or folder", true);
            }
            //#################### USER RIGHTS #################

            //##################### DELETE API #############

            UncUser uncModel = null;
            // Credentials are copied into the UncUser before the bulk delete.
            using (var impersonation = new BRARENEX.Common.Impersonation.Impersonation())
            {
                uncModel = new UncUser() { Username = BRARENEX.Common.Impersonation.Impersonation.AdminUser, Password = BRARENEX.Common.Impersonation.Impersonation.AdminPassword };
            }


            // All the already checked full paths are sent in one call.
            uncModel.DeleteMultipleFileObjectInUncPath(inputDto.Files, serverObj.Id);

            //##################### END #################

            return GetSuccessResponse();
        }

        /// <summary>
        /// Used to get the permissions of the file or folder
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="input"></param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/io/permissions")]
        [HttpGet]
        public HttpResponseMessage GetAclPermission(int websiteId, [FromUri]PermissionsDto input)
        {
            // The id is checked before the path is read.
            if (websiteId <= 0)
            {
                throw new ArgumentException("Please provide a valid websiteId");
            }

            // The path is relative to the website folder.
            var virtualPath = input.Path;

            #region getting website object

            // The website must exist and not be marked deleted.
            var websiteDb = _webSiteTransaction.GetEntityById(websiteId);
            if (websiteDb == null || websiteDb.LogicallyDeleted == true)
            {
                throw new ApiException("This website does not exists.", true);
            }

            // check website belong to current api account
            if (websiteDb.ApiUserId != ApiContext.ApiUserId)
            {
                throw new ApiException("Not allowed this website operation.", true);
            }

            #endregion getting website object
            
            // The IIS user must exist even though no rights check uses it here.
            var webUser = websiteDb.IISUser ?? null;
            if (webUser == null)
            {
                throw new ApiException("This website usuer not exists.", true);
            }

            // The server record selects where the rights are inspected.
            var serverObj = _serversTransaction.GetServerById(websiteDb.ServerId.ToInt());
            if (serverObj == null)
            {
                throw new ApiException("This website server not exists.", true);
            }
            
            // Admin credentials are used for the inspection.
            UncUser uncModel = null;
            using (var impersonation = new BRARENEX.Common.Impersonation.Impersonation())
            {
                uncModel = new UncUser() { Username = BRARENEX.Common.Impersonation.Impersonation.AdminUser, Password = BRARENEX.Common.Impersonation.Impersonation.AdminPassword };
            }

            // The queried path must stay inside the website folder.
            var physicalPath = EnsureWithinBase(websiteDb.DirectoryPhysicalPath, websiteDb.DirectoryPhysicalPath + virtualPath);

            // Asks whether the given User lacks the given Permission on the path.
            var unAuthorized = uncModel.GetUnauthorizedAccessFileObjectInUncPathByIdServerIdAndPermissions(physicalPath, input.User, input.Permission, serverObj.Id);

            // The boolean is mapped to a code: -1 when access is unauthorized, 0 otherwise.
            return GetSuccessResponseDto(new { Type = unAuthorized ? -1 : 0 });
        }

        /// <summary>
        /// Used to set the permissions 
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="inputDto"></param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/io/permissions")]
        [HttpPut]
        public HttpResponseMessage SetAclPermission(int websiteId, [FromBody] PermissionsDto inputDto)
        {
            // The relative path of the folder whose rights are changed.
            var VirutalPath = inputDto.Path;
            if (websiteId <= 0)
            {
                // Non-positive ids are rejected first.
                throw new ArgumentException("Please provide a valid website id.");
            }

            #region getting website object

            // The website must exist and not be soft-deleted.
            var websiteDb = _webSiteTransaction.GetEntityById(websiteId);
            if (websiteDb == null || websiteDb.LogicallyDeleted == true)
            {
                throw new ApiException("This website does not exists.", true);
            }

            // check website belong to current api account
            if (websiteDb.ApiUserId != ApiContext.ApiUserId)
            {
                throw new ApiException("Not allowed this website operation.", true);
            }

            #endregion getting website object

            // The IIS user must be present for the rights rule.
            var webUser = websiteDb.IISUser ?? null;
            if (webUser == null)
            {
                throw new ApiException("This website usuer not exists.", true);
            }

            // The server record targets the rights change.
            var serverObj = _serversTransaction.GetServerById(websiteDb.ServerId.ToInt());
            if (serverObj == null)
            {
                throw new ApiException("This website server not exists.", true);
            }

            //#################### USER RIGHTS #################
            var userObj = _userPermTransaction.GetByApiUserIdAndOwnerId(ApiContext.ApiUserId, ApiContext.ConditionalApiUserId.Value);
            // Same base pass rule as the other actions.
            if (ApiContext.ApiUserId != webUser.ApiUserId && ApiContext.ApiUserId != ApiContext.ConditionalApiUserId && userObj == null)
            {
                throw new ApiException("Current user does not have permissions to set permissions", true);
            }
            // Changing rights is gated by IsWebsiteFilesUpdate.
            if (userObj != null && !userObj.IsWebsiteFilesUpdate)
            {
                throw new ApiException("Current user does not have permissions to update file", true);
            }
            //#################### USER RIGHTS #################

            //##################### WRITING FOLDER API #############
            UncUser uncModel = null;
            // Admin credentials are copied in before the rights call.
            using (var impersonation = new BRARENEX.Common.Impersonation.Impersonation())
            {
                uncModel = new UncUser() { Username = BRARENEX.Common.Impersonation.Impersonation.AdminUser, Password = BRARENEX.Common.Impersonation.Impersonation.AdminPassword };
            }

            // The path is joined and checked against the folder before any rights change.
            var reholeBasePath = EnsureWithinBase(websiteDb.DirectoryPhysicalPath, websiteDb.DirectoryPhysicalPath + VirutalPath);
            // User, Permission and the Recursive flag are passed straight through; Recursive
            // decides whether subfolders are included.
            uncModel.SetAclPermissionForDirectoryAndSubInUncPath(reholeBasePath, inputDto.User, inputDto.Permission, inputDto.Recursive, serverObj.Id);
            //##################### END //#################

            return GetSuccessResponse();

        }

        /// <summary>
        /// Used to download file
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="inputDto"></param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/io/transfer-for-download")]
        [HttpGet]
        public HttpResponseMessage DownloadFile(int websiteId, [FromUri] WebsiteIoDto inputDto)
        {
            // Ids below 1 fail fast.
            if (websiteId <= 0)
            {
                throw new ArgumentException("Please provide a valid website id.");
            }

            #region getting website object

            // The website must exist and not be marked deleted.
            var websiteDb = _webSiteTransaction.GetEntityById(websiteId);
            if (websiteDb == null || websiteDb.LogicallyDeleted == true)
            {
                throw new ApiException("This website does not exists.", true);
            }

            // check website belong to current api account
            if (websiteDb.ApiUserId != ApiContext.ApiUserId)
            {
                throw new ApiException("Not allowed this website operation.", true);
            }

            #endregion getting website object
            
            // The IIS user must exist for the ownership branch.
            var webUser = websiteDb.IISUser ?? null;
            if (webUser == null)
            {
                throw new ApiException("This website usuer not exists.", true);
            }

            // The server record selects the source machine.
            var serverObj = _serversTransaction.GetServerById(websiteDb.ServerId.ToInt());
            if (serverObj == null)
            {
                throw new ApiException("This website server not exists.", true);
            }


            //##################### READING FILE API #############
            UncUser uncModel = null;
            // Admin credentials are captured for the read.
            using (var impersonation = new BRARENEX.Common.Impersonation.Impersonation())
            {
                uncModel = new UncUser() { Username = BRARENEX.Common.Impersonation.Impersonation.AdminUser, Password = BRARENEX.Common.Impersonation.Impersonation.AdminPassword };
            }

            var filePath = inputDto.Path;
            // Example: base "D:\sites\a" and "\files\a.zip" give "D:\sites\a\files\a.zip".
            var reholeBasePath = EnsureWithinBase(websiteDb.DirectoryPhysicalPath, websiteDb.DirectoryPhysicalPath + filePath);

            // The whole file is loaded into memory before the rights checks.
            var bytes = uncModel.ReadBytesFromUncPathByIdServerId(reholeBasePath, serverObj.Id);
            //##################### END //#################


            //#################### USER RIGHTS #################

            var userObj = _userPermTransaction.GetByApiUserIdAndOwnerId(ApiContext.ApiUserId, ApiContext.ConditionalApiUserId.Value);
            // Same base pass rule, comparing ConditionalApiUserId after ToInt.
            if (ApiContext.ApiUserId != webUser.ApiUserId && ApiContext.ApiUserId != ApiContext.ConditionalApiUserId.ToInt() && userObj == null)
            {
                throw new ApiException("Current user does not have permissions to view file", true);
            }

            // Downloading requires IsWebsiteFilesView when a permission record exists, whatever
            // the file type.
            if (userObj != null && !userObj.IsWebsiteFilesView)
            {
                throw new ApiException("Current user does not have permissions to view website file", true);
            }

            //#################### USER RIGHTS #################

            return GetSuccessResponse(bytes);

        }

        /// <summary>
        /// Used to apply the the user rights to the website files
        /// </summary>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/io/ws-permissions")]
        [HttpPut]
        public HttpResponseMessage SetWSPermissoions(int websiteId, WsPermissionDto inputDto)
        {
            // The path is relative to the website's application path, not its physical folder.
            var virtualPath = inputDto.Path;

            // Non-positive ids are rejected.
            if (websiteId <= 0)
            {
                throw new ArgumentException("Please provide a valid website id.");
            }

            #region getting website object

            // The website must exist and not be soft-deleted.
            var websiteDb = _webSiteTransaction.GetEntityById(websiteId);
            if (websiteDb == null || websiteDb.LogicallyDeleted == true)
            {
                throw new ApiException("This website does not exists.", true);
            }

            // check website belong to current api account
            if (websiteDb.ApiUserId != ApiContext.ApiUserId)
            {
                throw new ApiException("Not allowed this website operation.", true);
            }

            #endregion getting website object


            // The IIS user must be present.
            var webUser = websiteDb.IISUser ?? null;
            if (webUser == null)
            {
                throw new ApiException("This website usuer not exists.", true);
            }
            // The server record is required here, although the rights calls below do not use it.
            var serverObj = _serversTransaction.GetServerById(websiteDb.ServerId.ToInt());
            if (serverObj == null)
            {
                throw new ApiException("This website server not exists.", true);
            }

            //#################### USER RIGHTS #################
            var userObj = _userPermTransaction.GetByApiUserIdAndOwnerId(ApiContext.ApiUserId, ApiContext.ConditionalApiUserId.Value);
            // Same base pass rule as the other actions.
            if (ApiContext.ApiUserId != webUser.ApiUserId && ApiContext.ApiUserId != ApiContext.ConditionalApiUserId && userObj == null)
            {
                throw new ApiException("Current user does not have permissions to set permissions", true);
            }
            // Applying rights is gated by IsWebsiteFilesUpdate.
            if (userObj != null && !userObj.IsWebsiteFilesUpdate)
            {
                throw new ApiException("Current user does not have permissions to update file", true);
            }
            //#################### USER RIGHTS #################

            //##################### WRITING FOLDER API #############
            var iisApiprovider = new IISManager.WebApiConsumer.IISApiProvider();

            // ApplicationPath and the relative path are joined by concatenation; unlike the file
            // actions, EnsureWithinBase is not applied.
            var webSitePath = websiteDb.ApplicationPath + virtualPath;

            // The user's existing rights on this path are removed before the new entry is added.
            // Nothing here restores them if the add call fails.
            iisApiprovider.RemoveUserRight(webSitePath, inputDto.Username);

            // The list holds exactly one entry, which is sent in a single add call.
            var iislist = new List<IISManager.Users.UsersItemApiDto>();
            IISManager.Users.UsersItemApiDto newItem = new IISManager.Users.UsersItemApiDto();

            // The entry targets the named user, with Folders set to the relative path, while the
            // remove call above used the application-prefixed path.
            newItem.Users = inputDto.Username;
            // The access level is fixed at read and execute, whatever the caller asks for.
            newItem.AccessFlags = "Read, Execute";
            newItem.Folders = virtualPath;
            // The rule is an allow rule for that specific user, applied to this folder only with
            // no inheritance for the user.
            newItem.OwnerTypeFoundation = IISManager.Users.OwnerTypeFoundationApi.SpecificUser;
            newItem.RightsFoundation = IISManager.Users.RightsFoundationApi.Allow;
            newItem.InheritanceFoundation = IISManager.Users.InheritanceFoundationApi.ThisFolderOnly;
            newItem.InheritanceInUserFoundation = IISManager.Users.InheritanceFoundationApi.None;


            iislist.Add(newItem);

            // Applies the single prepared entry.
            iisApiprovider.AddUserRight(iislist);

            //##################### END //#################

            return GetSuccessResponse();

        }

        /// <summary>
        /// Used to merge the files into a website
        ///  SELECTED SOURCE FILES/FOLDERS TO COPY INTO DESTINATION
        /// </summary>
        /// <param name="websiteId"></param>
        /// <param name="inputDto"></param>
        /// <returns></returns>
        [Route("{websiteId:int:min(1)}/io/copy")]
        [HttpPut]
        public HttpResponseMessage Copy(int websiteId, [FromBody] WebsiteObjectCopyDto inputDto)
        {
            // Ids below 1 fail fast.
            if (websiteId <= 0)
            {
                throw new ArgumentException("Please provide a valid website id.");
            }

            #region getting website object
            
            // The website must exist and not be marked deleted.
            var websiteDb = _webSiteTransaction.GetEntityById(websiteId);
            if (websiteDb == null || websiteDb.LogicallyDeleted == true)
            {
                throw new ApiException("This website does not exists.", true);
            }

            // check website belong to current api account
            if (websiteDb.ApiUserId != ApiContext.ApiUserId)
            {
                throw new ApiException("Not allowed this website operation.", true);
            }

            #endregion getting website object

            // The IIS user must exist for the rights rule.
            var webUser = websiteDb.IISUser ?? null;
            if (webUser == null)
            {
                throw new ApiException("This website usuer not exists.", true);
            }
            // The copy runs on the website's own server.
            var serverObj = _serversTransaction.GetServerById(websiteDb.ServerId.ToInt());
            if (serverObj == null)
            {
                throw new ApiException("This website server not exists.", true);
            }

            //#################### USER RIGHTS #################
            var userObj = _userPermTransaction.GetByApiUserIdAndOwnerId(ApiContext.ApiUserId, ApiContext.ConditionalApiUserId.Value);
            // Same base pass rule as the other actions.
            if (ApiContext.ApiUserId != webUser.ApiUserId && ApiContext.ApiUserId != ApiContext.ConditionalApiUserId && userObj == null)
            {
                throw new ApiException("Current user does not have permissions to copy files", true);
            }
            // Copying counts as creating files, so IsWebsiteFilesCreate is required.
            if (userObj != null && !userObj.IsWebsiteFilesCreate)
            {
                throw new ApiException("Current user does not have permissions to create file", true);
            }
            //#################### USER RIGHTS #################

            //##################### WRITING FOLDER API #############
            UncUser uncModel = null;
            // Admin credentials are copied in before the copy call.
            using (var impersonation = new BRARENEX.Common.Impersonation.Impersonation())
            {
                uncModel = new UncUser() { Username = BRARENEX.Common.Impersonation.Impersonation.AdminUser, Password = BRARENEX.Common.Impersonation.Impersonation.AdminPassword };
            }
            
            var basePath = websiteDb.DirectoryPhysicalPath;
            // DestinationFullPath is still relative and gets the same base prefix. It is checked
            // before the call, while the lazy source Select checks each source only as
            // CopyFilesInUncPath enumerates it.
            uncModel.CopyFilesInUncPath(inputDto.SourceVirtualPaths.Select(p => EnsureWithinBase(basePath, basePath + p)), EnsureWithinBase(basePath, basePath + inputDto.DestinationFullPath), serverObj.Id);
            //##################### END //#################
            
            return GetSuccessResponse();

        }
    }
}
