/*
 * Serves the pages and AJAX endpoints for managing databases, database users, backups, restores
 * and instance assignments. Each action copies request or route values into a model, makes one or
 * a few calls on the service clients built in the constructor, and shapes the answer as a full
 * view, a partial view, or a JSON object that mostly carries success, error and message. List
 * actions return a DataTableResultModel: totals, the echoed sEcho value, and one row list per
 * record. A restore runs in order: UploadFileBackup shows the form, UploadDatabaseFile stores the
 * backup under the website path, RestoreDatabase shows the form, and RestoreDatabaseFile copies
 * the chosen file into a restore folder before asking the service to restore it. No state is kept
 * between requests apart from what the base class's Notify and Nofification record.
 */
using DynamicExpresso;
using BRARENEX.Common.Constants;
using BRARENEX.Common.ErrorManager;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Common.ServiceResponses;
using BRARENEX.Web.Models.Base;
using BRARENEX.Web.Models.Databases;
using BRARENEX.Web.Models.Providers;
using BRARENEX.Web.Models.Servers;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Services.Account;
using BRARENEX.Web.Services.Websites;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using System.Web.SessionState;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// Read-only session state means requests from the same session do not queue behind one another
    /// on the session lock.
    /// </summary>
    [SessionState(SessionStateBehavior.ReadOnly)]
    public class DatabaseController : BaseController
    {
        /// <summary>
        /// All actions use these clients. ASP.NET MVC's default controller factory creates a new
        /// controller for each request, so these fields never carry a client from one request to
        /// the next.
        /// </summary>
        private readonly DatabaseServiceClient _databaseServiceClient;
        private readonly WebsitesServiceClient _websitesServiceClient;
        private readonly WebsiteIOServiceClient _websiteIoServiceClient;
        private readonly UsersServiceClient _usersServiceClient;
        private readonly CustomerSettingsServiceClient _customerSettingsServiceClient;
        private readonly ServersServiceClient _serversServiceClient;
        /// <summary>
        /// Creates each concrete client directly. Every action can rely on all six fields being
        /// non-null.
        /// </summary>
        public DatabaseController()
            : base()
        {
            _databaseServiceClient = new DatabaseServiceClient();
            _websitesServiceClient = new WebsitesServiceClient();
            _websiteIoServiceClient = new WebsiteIOServiceClient();
            _usersServiceClient = new UsersServiceClient();
            _customerSettingsServiceClient = new CustomerSettingsServiceClient();
            _serversServiceClient = new ServersServiceClient();
        }
        /// <summary>
        /// Builds the list page model. userName goes to the view unchanged. A null system-info
        /// answer is replaced with an empty ServerSystemInfoModel, so the view never gets a null
        /// SystemInfo.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult Index(string userName = "")
        {
            ViewBag.Title = StaticContentConstants.FGScriptDatabases;
            DatabaseIndexModels taskData = new DatabaseIndexModels();
            taskData.Username = userName;
            taskData.SystemInfo = _databaseServiceClient.GetServerSystemInfo() ?? new ServerSystemInfoModel();
            return View(StaticContentConstants.FGScriptDatabaseIndex, taskData);
        }
        /// <summary>
        /// Answers a paged-table request for databases. It copies the name, type and owner filters
        /// into the service search model, runs the search, and turns each result into a fixed-order
        /// row. A null UName becomes an empty string before it is copied, so the service never sees
        /// a null username filter.
        /// </summary>
        public PartialViewResult ListDatabases(DatabaseSearchModel searchModel)
        {
            DatabaseSearchModels search = new DatabaseSearchModels();
            if (searchModel != null)
            {
                if (searchModel.UName == null)
                    searchModel.UName = "";
            }
            search.DatabaseName = searchModel.DatabaseName;
            search.Type = searchModel.Type;
            // Both flags are set to null on purpose rather than read from the request, so the
            // client can never drive these two filters on this endpoint.
            search.IsConfigured = null;
            search.IsActive = null;
            search.Username = searchModel.UName;
            int totalCount;
            // The service fills totalCount. The same number is used for both the total and the
            // displayed total, so the table shows no separate filtered count.
            var model = _databaseServiceClient.SearchDatabases(search, out totalCount);
            CreateDatabasesModel listDatabasesModel = new CreateDatabasesModel((IList<DatabaseModel>)model);
            DataTableResultModel tableResult = new DataTableResultModel();
            if (model != null)
            {
                tableResult.iTotalRecords = totalCount;
                tableResult.iTotalDisplayRecords = totalCount;
                tableResult.sEcho = searchModel.sEcho;
                // started is the 1-based page number and sets the starting stripe parity. For
                // example, iDisplayStart 20 and iDisplayLength 10 give 3, so the first row is odd
                // and then rows alternate because started goes up once per row.
                var started = (searchModel.iDisplayStart / searchModel.iDisplayLength) + 1;
                foreach (var dataModel in listDatabasesModel.DatabaseModels)
                {
                    var row = new List<dynamic>();
                    // Row layout, which the partial view and client table depend on by position:
                    // empty first cell, id as a string, name, owner, used size, allocated size,
                    // type label, used size again, backup size, active, configured, table count,
                    // then the CSS class. Adding or reordering cells shifts every column after it.
                    row.Add(null);
                    row.Add(dataModel.DatabaseId.ToString());
                    row.Add(dataModel.DatabaseName);
                    row.Add(dataModel.Username);
                    row.Add(ViewCommonHelper.GetspaceUsed(dataModel.SizeUsed, dataModel.Type));
                    row.Add(ViewCommonHelper.GetspaceUsed((dataModel.SizeAllocated), dataModel.Type, true));
                    row.Add(ViewCommonHelper.GetSpaceByName(dataModel.Type));
                    row.Add(ViewCommonHelper.GetspaceUsed(dataModel.SizeUsed, dataModel.Type));
                    row.Add(ViewCommonHelper.GetSpaceByName(dataModel.BackupSize.ToString()));
                    row.Add(dataModel.IsActive);
                    row.Add(dataModel.IsConfigured);
                    row.Add(dataModel.TotalTables);
                    // The class string pairs a stripe name with "d-" plus the id, e.g.
                    // "repeat-item odd d-42", so each row carries its database id as a class.
                    row.Add(started % 2 == 0 ? "even repeat-item d-" + dataModel.DatabaseId : "repeat-item odd d-" + dataModel.DatabaseId);
                    tableResult.aaData.Add(row);
                    started++;
                }
            }
            return PartialView(StaticContentConstants.DatabasesListPartialView, tableResult);
        }
        /// <summary>
        /// Starts the delete on a background task and redirects to Index at once without waiting.
        /// The list that loads next may still show the database, and nothing here sees the outcome
        /// of the delete.
        /// </summary>
        public ActionResult DeleteDatabase(int databaseId)
        {
            Task.Factory.StartNew(() =>
            _databaseServiceClient.DeleteUserDatabase(databaseId));
            return RedirectToAction("Index");
        }
        /// <summary>
        /// Serves both the add and the edit-through-add form. With the default databaseId of 0, or
        /// any id the service cannot resolve, a blank model is built and seeded with the type and
        /// website from the query string.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddDatabase(int databaseId = 0, string dbType = "", int websiteId = 0, string websiteName = "", bool webSiteDashBoard = false)
        {
            DatabaseModel model = _databaseServiceClient.GetDatabase(databaseId);
            // A missing record, a null id and an id of 0 all count as "no existing database" and
            // take the blank-model path.
            if (model == null || model.DatabaseId == null || model.DatabaseId == 0)
            {
                model = new DatabaseModel();
                model.DatabaseId = 0;
                model.Type = dbType;
                model.WebsiteId = websiteId;
                model.WebsiteName = websiteName;
            }
            // Applied to both found and blank models, so the caller's dashboard flag always wins
            // over any stored value.
            model.WebSiteDashBoard = webSiteDashBoard;
            return View(StaticContentConstants.DatabaseAdd, model);
        }
        /// <summary>
        /// Loads the stored database for the edit view and stamps the dashboard flag from the query
        /// string onto it.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditDatabase(int databaseId, bool webSiteDashBoard = false)
        {
            DatabaseModel model = _databaseServiceClient.GetDatabase(databaseId);
            model.WebSiteDashBoard = webSiteDashBoard;
            return View(StaticContentConstants.DatabaseEdit, model);
        }
        /// <summary>
        /// Saves a new or existing database and reports the outcome as JSON, or as a redirect when
        /// CallBack is set. After a successful save, the record is read back by the id the service
        /// returned, so success is confirmed only when that reload yields a non-zero id.
        /// </summary>
        [HttpPost]
        public ActionResult SetDatabase(DatabaseModel input)
        {
            if (input != null)
            {
                // A null id is set to 0 before isEdit is computed. Otherwise a null id would
                // compare as not equal to 0 and be treated as an edit.
                if (input.DatabaseId == null)
                    input.DatabaseId = 0;
                // Captured before the save because the outcome message depends on whether the
                // request was an add or an update, not on the id the save hands back.
                bool isEdit = input.DatabaseId != 0;
                var result = _databaseServiceClient.SaveDatabase(input);
                if (result == null)
                {
                    var message = "Unable to Configure Database";
                    return Json(new { DatabaseId = 0, error = true, message = message }, JsonRequestBehavior.AllowGet);
                }
                // The service marks a duplicate by setting Message to the exact text "Duplicate".
                // That case returns the service result itself under data, with the Duplicate
                // notification.
                if (result.Message != "Duplicate")
                {
                    if (string.IsNullOrEmpty(input.CallBack))
                    {
                        var model = _databaseServiceClient.GetDatabase((int)result.DatabaseId);
                        if (model != null && model.DatabaseId != null && model.DatabaseId != 0)
                        {
                            // A saved record whose message contains "sys.sp_executesql" is still
                            // returned as an error together with the reloaded model, so the client
                            // can show the service text.
                            if (result.Message.Contains("sys.sp_executesql"))
                            {
                                return Json(new { model, error = true, message = result.Message }, JsonRequestBehavior.AllowGet);
                            }
                            else if (isEdit == false)
                            {
                                Notify(Notifications.DatabaseSavedSuccessfully, false);
                                return Json(new { DatabaseId = model.DatabaseId, error = false, message = Notifications.DatabaseSavedSuccessfully }, JsonRequestBehavior.AllowGet);
                            }
                            else
                            {
                                Notify(Notifications.DatabaseUpdatedSuccessfully, false);
                                return Json(new { DatabaseId = model.DatabaseId, error = false, message = Notifications.DatabaseUpdatedSuccessfully }, JsonRequestBehavior.AllowGet);
                            }
                        }
                        else
                        {
                            // The reload found nothing usable. The message depends on whether the
                            // input id was 0 (save) or not (update).
                            if (input.DatabaseId == 0)
                            {
                                return Json(new { DatabaseId = 0, error = true, message = Notifications.FailedToSaveDatabase }, JsonRequestBehavior.AllowGet);
                            }
                            else
                            {
                                return Json(new { DatabaseId = 0, error = true, message = Notifications.FailedToUpdateDatabase }, JsonRequestBehavior.AllowGet);
                            }
                        }
                    }
                    else
                    {
                        // Only a local URL in CallBack is followed. Any other value sends the user
                        // to Index instead.
                        return Url.IsLocalUrl(input.CallBack) ? (ActionResult)Redirect(input.CallBack) : RedirectToAction("Index");
                    }
                }
                else
                {
                    return Json(new { data = result, error = true, message = Notifications.Duplicate }, JsonRequestBehavior.AllowGet);
                }
            }
            // Reached only when no model was bound (input is null).
            Notify(Notifications.DatabaseAddFailed);
            bool iseEdit = input != null && input.DatabaseId != 0;
            if (iseEdit == false)
            {
                return Json(new { DatabaseId = 0, error = false, message = Notifications.FailedToSaveDatabase }, JsonRequestBehavior.AllowGet);
            }
            return Json(new { DatabaseId = 0, error = false, message = Notifications.FailedToUpdateDatabase }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Applies a username and/or password change for a database, then shows the edit view again
        /// with fresh data. On failure it redirects back to EditDatabase for the same id.
        /// </summary>
        [HttpPost]
        public ActionResult UpdateDatabase(UpdateDatabaseModel databaseModel)
        {
            if (databaseModel != null)
            {
                DatabaseValidationModel validation = new DatabaseValidationModel();
                validation.DatabaseId = databaseModel.DatabaseId;
                validation.Password = databaseModel.Password;
                validation.NewUserName = databaseModel.NewUserName;
                validation.UserOption = databaseModel.UserOption;
                validation.Username = databaseModel.Username;
                validation.Type = databaseModel.Type;
                // No Username Change
                bool isSuccess = false;
                // Three cases: an empty NewUserName with a password calls the password-only
                // change; both empty makes no service call and counts as success; any NewUserName
                // calls the combined change, which also receives the password field.
                if (string.IsNullOrEmpty(databaseModel.NewUserName) == true)
                {
                    // Only Password Change
                    if (string.IsNullOrEmpty(databaseModel.Password) == false)
                    {
                        isSuccess = _databaseServiceClient.ChangeDatabaseUserPassword(validation);
                    }
                    else
                    {
                        isSuccess = true;
                    }
                }
                // Username and Password Change
                else
                {
                    isSuccess = _databaseServiceClient.ChangeDatabaseUserNameAndPassword(validation);
                }
                // On failure, an error notification is posted and the browser is redirected, so a
                // refresh will not post the form again.
                if (isSuccess == false)
                {
                    Nofification(Notifications.DatabaseUpdateFailed, NotificationType.Error);
                    return RedirectToAction("EditDatabase", new { databaseId = databaseModel.DatabaseId });
                }
                var model = _databaseServiceClient.GetDatabase(databaseModel.DatabaseId);
                if (model != null)
                {
                    // With UserOption set, the shown username and password are replaced by the
                    // DisableUserToUse text, and the password input becomes a text box so that
                    // text is readable.
                    if (databaseModel.UserOption == true)
                    {
                        model.Username = Notifications.DisableUserToUse;
                        model.Password = Notifications.DisableUserToUse;
                        model.PwdInputType = InputTypes.Text;
                    }
                    Notify(Notifications.DatabaseUpdatedSuccessfully, false);
                    return View(StaticContentConstants.DatabaseEdit, model);
                }
                else
                {
                    // If the reload fails, the edit view is shown with the submitted
                    // UpdateDatabaseModel instead of a DatabaseModel.
                    Notify(Notifications.FailedToUpdateDatabase);
                    return View(StaticContentConstants.DatabaseEdit, databaseModel);
                }
            }
            Notify(Notifications.DatabaseUpdateFailed);
            return RedirectToAction("EditDatabase");
        }
        /// <summary>
        /// Lists the databases of one website for a partial view. Each database's Username is
        /// replaced with the display name of its owner.
        /// </summary>
        public PartialViewResult ListWebsiteDatabases(string websiteName, int websiteId)
        {
            IEnumerable<StringKeyValuePair> userList = _usersServiceClient.GetUserForProviders();
            var response = _databaseServiceClient.GetDatabaseByWebsite(websiteId, false, null);
            var model = response;
            foreach (var database in model)
            {
                // The owner is found by comparing the user list's string Key with OwnerId, where a
                // null OwnerId counts as 0. For example, OwnerId 7 matches Key "7", and no match
                // gives "-". If the user list is null, usernames keep their stored values.
                if (userList != null)
                    database.Username = userList.Where(u => u.Key == (database.OwnerId ?? 0).ToString()).Count() > 0 ?
                        userList.Where(u => u.Key == (database.OwnerId ?? 0).ToString()).FirstOrDefault().Value : "-";
            }
            CreateDatabasesModel listDatabasesModel = new CreateDatabasesModel((IList<DatabaseModel>)model);
            return PartialView(StaticContentConstants.WebsiteDatabasesListPartialView, listDatabasesModel);
        }
        /// <summary>
        /// Lists the database users of one server role. The role is looked up by id when
        /// serverRoleId is given, otherwise by instance name and provider.
        /// </summary>
        public PartialViewResult ListDatabaseUsersPartialView(string instanceName = "", string provider = "", int ownerId =
            0, int serverRoleId = 0 )
        {
            ServerRoleModel model;
            // A zero serverRoleId is replaced with the id of the role found by name, so the user
            // query below always runs against a concrete role id.
            if (serverRoleId == 0)
            {
                model = _serversServiceClient.GetServerRoleByProviderName(instanceName, provider);
                serverRoleId = model.Id;
            }
            else
                model = _serversServiceClient.GetServerRole(serverRoleId);
            if (ownerId == 0)
            {
                ownerId = _serversServiceClient.GetServerRecord(model.ServerId ?? 0).OwnerId ?? 0;
            }
            // The service result is cast to List<DatabaseUserModel>, so it must be that concrete
            // type.
            List<DatabaseUserModel> users = (List<DatabaseUserModel>)_databaseServiceClient.GetDatabaseUsersByServerId(serverRoleId);
            foreach (var database in users)
            {
                // A user is deletable only when it is not configured to a website.
                database.IsDeletable = database.IsConfiguredToWebsite == false;
            }
            CreateDatabaseUsersModel databaseUsers = new CreateDatabaseUsersModel(users);
            return PartialView(StaticContentConstants.DatabaseUsersPartialView, databaseUsers);
        }
        /// <summary>
        /// Prepares the assign-users form for one database. It copies only the fields the form
        /// needs into a new model. An unknown id renders the default view without a model.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AssignUserstoDatabases(int databaseId)
        {
            var database = _databaseServiceClient.GetDatabase(databaseId);
            if (database != null)
            {
                DatabaseModel model = new DatabaseModel();
                model.DatabaseId = database.DatabaseId;
                model.ServerId = database.ServerId;
                model.Type = database.Type;
                model.WebsiteId = database.WebsiteId;
                model.InstanceName = database.InstanceName;
                model.Provider = database.Provider;
                model.OwnerId = database.OwnerId;
                return View(StaticContentConstants.AssignDatabasesUsersAdd, model);
            }
            return View();
        }
        /// <summary>
        /// Assigns the posted users to a database. An exception from the service is returned as its
        /// message with error set, instead of reaching the error pipeline.
        /// </summary>
        [HttpPost]
        public ActionResult AssignUsers2Database(AssignUserstoDatabaseModel model)
        {
            if (model != null)
            {
                var isSuccess = false;
                try
                {
                    isSuccess = _databaseServiceClient.AssignUsers2Database(model);
                }
                catch (Exception ex)
                {
                    return Json(new { success = isSuccess, error = true, message = ex.Message }, JsonRequestBehavior.AllowGet);
                }
                if (isSuccess == true)
                {
                    return Json(new { success = isSuccess, error = false, message = Notifications.UserAssignedToDatabaseSuccessfully }, JsonRequestBehavior.AllowGet);
                }
                return Json(new { success = isSuccess, error = true, message = Notifications.UserAssignToDatabaseFailed }, JsonRequestBehavior.AllowGet);
            }
            // A null model gets a prompt to pick a value from the combo box rather than an error.
            return Json(new { success = false, error = false, message = Notifications.PleaseSelectTheValueFromCombo }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Prepares the connection-test form from the stored database. An unknown id falls back to
        /// the add-database view.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult TestDatabaseConnection(int databaseId)
        {
            var database = _databaseServiceClient.GetDatabase(databaseId);
            if (database != null)
            {
                DatabaseConnectivityModel model = new DatabaseConnectivityModel();
                model.DatabaseId = database.DatabaseId;
                model.Type = database.Type;
                model.InstanceName = database.InstanceName;
                model.Server = database.Server;
                model.Username = database.Username;
                return View(StaticContentConstants.DatabaseConnectionTest, model);
            }
            return View(StaticContentConstants.DatabaseAdd);
        }
        /// <summary>
        /// Runs a connection test and returns its result as JSON. A thrown exception returns its
        /// message, and a false result returns the failure notification.
        /// </summary>
        [HttpPost]
        public ActionResult TestConnection(DatabaseConnectivityModel model)
        {
            if (model != null)
            {
                var isSuccess = false;
                try
                {
                    isSuccess = _databaseServiceClient.TestDatabaseConnection(model);
                }
                catch (Exception ex)
                {
                    return Json(new { success = false, error = false, message = ex.Message }, JsonRequestBehavior.AllowGet);
                }
                if (isSuccess == true)
                {
                    return Json(new { success = isSuccess, error = false, message = Notifications.TestDatabaseConnectionSuccessfully }, JsonRequestBehavior.AllowGet);
                }
                return Json(new { success = false, error = true, message = Notifications.TestDatabaseConnectionFailed }, JsonRequestBehavior.AllowGet);
            }
            return View(StaticContentConstants.DatabaseConnectionTest);
        }
        /// <summary>
        /// Shows the restore form for a database. It needs the owning website's path, so a database
        /// whose website has an empty path gets a notification and a 404. Files starts as null, and
        /// fileName can preselect a backup.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult RestoreDatabase(int databaseId, string fileName = "")
        {
            var database = _databaseServiceClient.GetDatabase(databaseId);
            if (database != null)
            {
                WebsitesModel website = _websitesServiceClient.GetWebsite((int)database.WebsiteId, false, false);
                if (!string.IsNullOrEmpty(website.WebsitePath))
                {
                    RestoreDatabaseModel model = new RestoreDatabaseModel();
                    model.DatabaseId = databaseId;
                    model.DatabaseName = database.DatabaseName;
                    model.Type = database.Type;
                    model.WebsiteId = (int)database.WebsiteId;
                    model.WebsitePath = website.WebsitePath;
                    model.InstanceName = database.InstanceName;
                    model.Files = null;
                    model.FileName = fileName;
                    return View(StaticContentConstants.RestoreDatabase, model);
                }
                else
                {
                    Notify("Unable to read Website Path", true);
                    return HttpNotFound();
                }
            }
            return View(StaticContentConstants.RestoreDatabase);
        }
        /// <summary>
        /// Shows the backup upload form. It is guarded by the same ValidateRights rule as
        /// UploadDatabaseFile.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        [ValidateRights("WebsiteIO-Upload", PermissionActions.Logout)]
        public ActionResult UploadFileBackup(int databaseId)
        {
            var database = _databaseServiceClient.GetDatabase(databaseId);
            if (database != null)
            {
                WebsitesModel website = _websitesServiceClient.GetWebsite((int)database.WebsiteId, false, false);
                if (!string.IsNullOrEmpty(website.WebsitePath))
                {
                    string path = Path.Combine(website.WebsitePath, FileLocations.DataBackup);
                    // BasePath is the backup folder under the website path, with every backslash
                    // replaced by "~". For example, C:\sites\shop\X becomes C:~sites~shop~X.
                    string fullPath = path.Replace(@"\", "~");
                    UploadDatabaseModel model = new UploadDatabaseModel();
                    model.DatabaseId = databaseId;
                    model.DatabaseName = database.DatabaseName;
                    model.Type = database.Type;
                    model.WebsiteId = (int)database.WebsiteId;
                    model.WebsitePath = website.WebsitePath;
                    model.InstanceName = database.InstanceName;
                    model.BasePath = fullPath;
                    return View(StaticContentConstants.UploadDatabaseBackup, model);
                }
            }
            return View(StaticContentConstants.UploadDatabaseBackup);
        }
        /// <summary>
        /// Receives an uploaded backup file. The target website is always taken from the stored
        /// database record, never from the posted websiteId or basePath.
        /// </summary>
        [HttpPost]
        [LayoutInjecter(Layouts.Browse)]
        [ValidateRights("WebsiteIO-Upload", PermissionActions.Logout)]
        public ActionResult UploadDatabaseFile(HttpPostedFileBase file, int databaseId, int websiteId, string basePath = "")
        {
            var database = _databaseServiceClient.GetDatabase(databaseId);
            if (database != null)
            {
                WebsitesModel website = _websitesServiceClient.GetWebsite((int)database.WebsiteId, false, false);
                if (!string.IsNullOrEmpty(website.WebsitePath))
                {
                    // The upload counts as successful only when the response dictionary contains
                    // the ExecStatus.Success key. A null response, or one without that key, falls
                    // through to the generic failure JSON.
                    var response = _websiteIoServiceClient.UploadFileByType(file, UploadTypes.Database, website.WebsitePath);
                    if (response != null && response.ContainsKey(ExecStatus.Success) == true)
                    {
                        string message = "Database backup uploaded successfully";
                        Notify(message, false);
                        return Json(new { success = true, error = false, message = message }, JsonRequestBehavior.AllowGet);
                    }
                }
            }
            return Json(new { success = false, error = true, message = "Unable to upload database backup file" }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Restores a database from a backup already uploaded to the website's backup folder. The
        /// file is first copied into the restore folder, and the service is called only after the
        /// copy succeeds. Every failure before the service call returns the same "Unable to read
        /// selected database file" message, so the client cannot tell which check failed.
        /// </summary>
        [HttpPost]
        public ActionResult RestoreDatabaseFile(RestoreDatabaseModel model)
        {
            if (model != null)
            {
                bool isSuccess = false;
                var database = _databaseServiceClient.GetDatabase((int)model.DatabaseId);
                if (database == null)
                {
                    return Json(new { success = false, error = true, message = "Unable to read selected database file" }, JsonRequestBehavior.AllowGet);
                }
                WebsitesModel website = _websitesServiceClient.GetWebsite((int)database.WebsiteId, false, false);
                if (website == null)
                {
                    return Json(new { success = false, error = true, message = "Unable to read selected database file" }, JsonRequestBehavior.AllowGet);
                }
                model.WebsitePath = website.WebsitePath;
                // A null website path is treated as empty, so both folders resolve relative to the
                // process's current directory.
                string backupFolder = Path.Combine(model.WebsitePath ?? "", FileLocations.DataBackup);
                string restoreFolder = Path.Combine(model.WebsitePath ?? "", FileLocations.RestoreTemp);
                string oldpath = Path.Combine(backupFolder, model.FileName);
                string tempPath = model.FileName;
                // The copy is prefixed with the database id. For example, database 12 and file
                // shop.bak give RestoreTemp\12_shop.bak, so restores of different databases from
                // files with the same name do not collide.
                string newPath = Path.Combine(restoreFolder, model.DatabaseId + "_" + tempPath);
                // Both paths must resolve inside their folders. A FileName such as ..\..\x
                // resolves outside the backup folder and is rejected before any file is touched.
                if (!IsInsideFolder(backupFolder, oldpath) || !IsInsideFolder(restoreFolder, newPath))
                {
                    return Json(new { success = false, error = true, message = "Unable to read selected database file" }, JsonRequestBehavior.AllowGet);
                }
                if (System.IO.File.Exists(oldpath) == true)
                {
                    // File.Copy without an overwrite flag throws when the target exists, so an
                    // earlier copy is deleted first. If that delete fails, the request stops with
                    // its own message.
                    if (System.IO.File.Exists(newPath))
                    {
                        try
                        {
                            System.IO.File.Delete(newPath);
                        }
                        catch
                        {
                            return Json(new { success = false, error = true, message = "Unable to replace current database file" }, JsonRequestBehavior.AllowGet);
                        }
                    }
                    System.IO.File.Copy(oldpath, newPath);
                    model.FileName = tempPath;
                }
                else
                {
                    return Json(new { success = false, error = true, message = "Unable to read selected database file" }, JsonRequestBehavior.AllowGet);
                }
                // The service gets the model with the original FileName. The copy under the
                // restore folder is the id-prefixed name built above.
                isSuccess = _databaseServiceClient.RestoreDatabaseFile(model);
                if (isSuccess == true)
                {
                    string message = Notifications.DatabaseRestoreSuccess;
                    Notify(message, false);
                    return Json(new { success = true, error = false, message = message }, JsonRequestBehavior.AllowGet);
                }
            }
            return Json(new { success = false, error = true, message = "Unable to restore selected database" }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Checks that path resolves to a location under folder. Both are normalized with
        /// Path.GetFullPath, which resolves "." and ".." segments.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            // The root always ends in exactly one separator. So C:\a\backup2\f does not count as
            // inside C:\a\backup, and the folder path itself (with no file name) is not inside
            // either.
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The comparison ignores case. For example, C:\A\Backup\f.bak is inside C:\a\backup.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult ImportDatabases()
        {
            return View();
        }
        /// <summary>
        /// Returns the import details partial. It passes only createForMe and the username through.
        /// </summary>
        public ActionResult ImportDatabaseDetails(bool createForMe, string username = "")
        {
            ImportDatabaseDetails detailId = new ImportDatabaseDetails();
            detailId.CreateForMe = createForMe;
            detailId.Username = username;
            return PartialView(StaticContentConstants.ImportDatabaseDetailsView, detailId);
        }
        /// <summary>
        /// Returns every database server as JSON. With configuredOnly, records whose Provider
        /// equals FGScriptDBTypes.MSSQL get a Select input, and all others get Hidden. Without it,
        /// InputType is left as the service set it.
        /// </summary>
        public JsonResult GetDatabaseProviders(bool configuredOnly = false)
        {
            var provider = _serversServiceClient.GetDatabaseServers();
            if (provider != null && configuredOnly == true)
            {
                foreach (var record in provider)
                {
                    if (record.Provider.Equals(FGScriptDBTypes.MSSQL))
                        record.InputType = InputTypes.Select;
                    else
                        record.InputType = InputTypes.Hidden;
                }
            }
            return Json(provider, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Builds combo-box options from the system databases of one server role. serverRoleId 0,
        /// or a null IsSqlServer answer, gives an empty list.
        /// </summary>
        public JsonResult GetSystemDatabases(string instanceName, int serverRoleId, string provider, int ownerId = 0)
        {
            List<AyncComboboxDataOptionModel> model = new List<AyncComboboxDataOptionModel>();
            var isSqlServer = _serversServiceClient.IsSqlServer(instanceName);
            // Only null against non-null is tested here. A true or a false answer both go on to
            // load databases.
            if (isSqlServer != null)
            {
                if (serverRoleId != 0)
                {
                    var databases = _databaseServiceClient.GetSystemDatabases(serverRoleId);
                    foreach (var database in databases)
                    {
                        // Value packs three fields as "name|role|owner". For example, shop, role 4
                        // and owner 0 give "shop|4|0", so a receiver must split on "|" and
                        // database names must not contain it. Every option is marked selected.
                        model.Add(new AyncComboboxDataOptionModel
                        {
                            Value = database.DatabaseName + "|" + serverRoleId + "|" + ownerId,
                            Text = database.DatabaseName,
                            Selected = "selected"
                        });
                    }
                    return Json(model, JsonRequestBehavior.AllowGet);
                }
            }
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Passes the import model to the service and returns its response as JSON unchanged.
        /// </summary>
        [HttpPost]
        public ActionResult ImportDatabase(ImportDatabaseModel model)
        {
            var response = _databaseServiceClient.ImportDatabases(model);
            return Json(response, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Lists one user's databases as table rows. The search model is built here from userId and
        /// userName alone, so sEcho, iDisplayStart and iDisplayLength keep the values the new
        /// object starts with.
        /// </summary>
        public PartialViewResult ListUserDatabases(int userId, string userName)
        {
            DatabaseSearchByUserModel searchModel = new DatabaseSearchByUserModel();
            searchModel.UserId = userId;
            searchModel.UserName = userName;
            int totalCount;
            var model = _databaseServiceClient.SearchDatabaseByUser(searchModel, out totalCount);
            CreateDatabasesModel listDatabasesModel = new CreateDatabasesModel((IList<DatabaseModel>)model);
            DataTableResultModel tableResult = new DataTableResultModel();
            if (model != null)
            {
                tableResult.iTotalRecords = totalCount;
                tableResult.iTotalDisplayRecords = totalCount;
                tableResult.sEcho = searchModel.sEcho;
                var started = (searchModel.iDisplayStart / searchModel.iDisplayLength) + 1;
                foreach (var dataModel in listDatabasesModel.DatabaseModels)
                {
                    var row = new List<dynamic>();
                    // This row layout has ten cells and no placeholder, id or owner cells. Its CSS
                    // class uses repeat-item2 instead of repeat-item.
                    row.Add(dataModel.DatabaseName);
                    row.Add(ViewCommonHelper.GetspaceUsed(dataModel.SizeUsed, dataModel.Type));
                    row.Add(ViewCommonHelper.GetspaceUsed(dataModel.SizeAllocated, dataModel.Type, true));
                    row.Add(ViewCommonHelper.GetSpaceByName(dataModel.Type));
                    row.Add(ViewCommonHelper.GetspaceUsed(dataModel.SizeUsed, dataModel.Type));
                    row.Add(ViewCommonHelper.GetSpaceByName(dataModel.BackupSize.ToString()));
                    row.Add(dataModel.IsActive);
                    row.Add(dataModel.IsConfigured);
                    row.Add(dataModel.TotalTables);
                    row.Add(started % 2 == 0 ? "even repeat-item2 d-" + dataModel.DatabaseId : "repeat-item2 odd d-" + dataModel.DatabaseId);
                    tableResult.aaData.Add(row);
                    started++;
                }
            }
            return PartialView(StaticContentConstants.UserDatabasesListPartialView, tableResult);
        }
        /// <summary>
        /// Returns the service's database-user combo data for a website as JSON, unchanged.
        /// </summary>
        public JsonResult GetAllDatabaseUsersCombo(int websiteId)
        {
            return Json(_databaseServiceClient.GetAllDatabaseUsersCombo(websiteId), JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Renders the database-user list page with its title. No data is loaded here.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult DatabaseUserIndex()
        {
            ViewBag.Title = StaticContentConstants.FGScriptDatabaseUsers;
            return View(StaticContentConstants.FGScriptDatabaseUserIndex);
        }
        /// <summary>
        /// Answers a paged-table request for database users. A null UName becomes an empty string,
        /// and IsActive is passed through as the only other filter.
        /// </summary>
        public PartialViewResult ListDatabaseUsers(DatabaseUserSearchModel searchModel)
        {
            DatabaseUserSearchModels search = new DatabaseUserSearchModels();
            if (searchModel != null)
            {
                if (searchModel.UName == null)
                    searchModel.UName = "";
            }
            search.Username = searchModel.UName;
            search.IsActive = searchModel.IsActive;
            int totalCount;
            var model = _databaseServiceClient.SearchDatabaseUsers(search, out totalCount);
            CreateDatabaseUsersModel databaseUsers = new CreateDatabaseUsersModel((IList<DatabaseUserModel>)model);
            DataTableResultModel tableResult = new DataTableResultModel();
            if (model != null)
            {
                tableResult.iTotalRecords = totalCount;
                tableResult.iTotalDisplayRecords = totalCount;
                tableResult.sEcho = searchModel.sEcho;
                var started = (searchModel.iDisplayStart / searchModel.iDisplayLength) + 1;
                foreach (var dataModel in databaseUsers.DatabaseUserModels)
                {
                    var row = new List<dynamic>();
                    row.Add(dataModel.DatabaseUserId.ToString());
                    row.Add(dataModel.DatabaseUserName);
                    // System users get "(System)" added to the owner name with no space, e.g.
                    // "admin(System)".
                    row.Add(dataModel.Username + (dataModel.IsSystemUser == true ? "(System)" : ""));
                    row.Add(dataModel.IsActive);
                    row.Add(started % 2 == 0 ? "even repeat-item d-" + dataModel.DatabaseUserId : "repeat-item odd d-" + dataModel.DatabaseUserId);
                    tableResult.aaData.Add(row);
                    started++;
                }
            }
            return PartialView(StaticContentConstants.DatabaseUserListPartialView, tableResult);
        }
        /// <summary>
        /// Deletes the user on a background task and redirects without waiting, so the index that
        /// loads next may still list the user.
        /// </summary>
        public ActionResult DeleteDatabaseUser(int databaseUserId)
        {
            Task.Factory.StartNew(() =>
            _databaseServiceClient.DeleteDatabaseUser(databaseUserId));
            return RedirectToAction("DatabaseUserIndex");
        }
        /// <summary>
        /// Starts AVGSyncDatabaseUser on a background task and redirects to the user index without
        /// waiting for it to finish.
        /// </summary>
        public ActionResult AVGSyncDatabaseUser(int databaseUserId)
        {
            Task.Factory.StartNew(() =>
            _databaseServiceClient.AVGSyncDatabaseUser(databaseUserId));
            return RedirectToAction("DatabaseUserIndex");
        }
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddDatabaseUser()
        {
            return View(StaticContentConstants.DatabaseUserAdd);
        }
        /// <summary>
        /// Loads one database user for the edit view. Any null handling is left to the view.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditDatabaseUser(int databaseUserId)
        {
            var model = _databaseServiceClient.GetDatabaseUser(databaseUserId);
            return View(StaticContentConstants.DatabaseUserEdit, model);
        }
        /// <summary>
        /// Shows the add-user dialog for a server role. The parent view-bag model marks the page as
        /// master.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult NewDatabaseUser(DatabaseUserModel userModel)
        {
            if (userModel != null)
            {
                var serverRecord = _serversServiceClient.GetServerRole(userModel.ServerRoleId);
                if (serverRecord != null)
                {
                    userModel.Username = serverRecord.Username;
                    userModel.Password = serverRecord.Password;
                }
                ParentViewBagModel parentModel = new ParentViewBagModel();
                parentModel.IsMaster = true;
                ViewBag.ParentObj = parentModel;
                // The view gets the server role record, fetched a second time, and not userModel.
                var eServer = _serversServiceClient.GetServerRole(userModel.ServerRoleId);
                return View(StaticContentConstants.AddNewDatabaseUser, eServer);
            }
            return Json(new { success = false, error = true, message = "Unable to load add form" }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Same as NewDatabaseUser but renders the master-user view and sets IsFromDatabasePage on
        /// the input.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult NewDatabaseUserFromDbPage(DatabaseUserModel input)
        {
            if (input != null)
            {
                var serverRecord = _serversServiceClient.GetServerRole(input.ServerRoleId);
                if (serverRecord != null)
                {
                    input.Username = serverRecord.Username;
                    input.Password = serverRecord.Password;
                }
                input.IsFromDatabasePage = true;
                ParentViewBagModel parentModel = new ParentViewBagModel();
                parentModel.IsMaster = true;
                ViewBag.ParentObj = parentModel;
                var eServer = _serversServiceClient.GetServerRole(input.ServerRoleId);
                return View(StaticContentConstants.AddNewMasterUser, eServer);
            }
            return Json(new { success = false, error = true, message = "Unable to load add form" }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Creates a database user for a server role from plain parameters. Request validation is
        /// turned off for this action, so values such as passwords containing "&lt;" reach the
        /// action instead of being rejected.
        /// </summary>
        [ValidateInput(false)]
        public JsonResult AddDatabaseUserAsync(int serverRoleId, string instanceName, string provider, string databaseUserName, string password, int ownerId = 0, string userPrefix = "")
        {
            if (serverRoleId != 0)
            {
                // An owner of 0 is resolved through the role's ServerId and then that server's
                // OwnerId. A null at either step becomes 0.
                if (ownerId == 0)
                {
                    ownerId = _serversServiceClient.GetServerRecord(_serversServiceClient.GetServerRole(serverRoleId).ServerId ?? 0).OwnerId ?? 0;
                }
                // Existence is checked by user name alone before the add. A name that already
                // exists returns the AlreadyExist message without calling AddMasterUser.
                var existingDatabaseUser = _databaseServiceClient.IsDatabaseUserExists(databaseUserName);
                if (existingDatabaseUser == false)
                {
                    var isSuccess =
                        _databaseServiceClient.AddMasterUser(databaseUserName, password, provider,
                            instanceName, serverRoleId, ownerId, userPrefix);
                    Notify(Notifications.DatabaseUserAddSuccess, false);
                    return Json(new { success = isSuccess, error = false, message = "User Added Succesfully" }, JsonRequestBehavior.AllowGet);
                }
                Notify(Notifications.DatabaseUserAlreadyExist);
                return Json(new { success = false, error = true, message = Notifications.DatabaseUserAlreadyExist }, JsonRequestBehavior.AllowGet);
            }
            Notify(Notifications.DatabaseUserAddFailed);
            return Json(new { success = false, error = true, message = Notifications.DatabaseUserAddFailed }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Saves a new or existing database user. It mirrors SetDatabase: a null id becomes 0,
        /// isEdit is captured before the save, and success is confirmed by reloading the user by
        /// the id the service returned.
        /// </summary>
        [HttpPost]
        public ActionResult SetDatabaseUser(DatabaseUserModel databaseModel)
        {
            if (databaseModel != null)
            {
                if (databaseModel.DatabaseUserId == null)
                    databaseModel.DatabaseUserId = 0;
                bool isEdit = databaseModel.DatabaseUserId != 0;
                var result = _databaseServiceClient.SaveDatabaseUser(databaseModel);
                if (result == null)
                {
                    // The failure responses here send DatabaseUserId as the string "0", while
                    // success responses send the numeric id.
                    return Json(new { DatabaseUserId = "0", error = true, message = Notifications.DatabaseUserUpdateFailed }, JsonRequestBehavior.AllowGet);
                }
                var model = _databaseServiceClient.GetDatabaseUser((int)result.DatabaseUserId);
                if (model != null && model.DatabaseUserId != null && model.DatabaseUserId != 0)
                {
                    if (isEdit == false)
                    {
                        Notify(Notifications.DatabaseUserSavedSuccessfully, false);
                        return Json(new { DatabaseUserId = model.DatabaseUserId, error = false, message = Notifications.DatabaseUserSavedSuccessfully }, JsonRequestBehavior.AllowGet);
                    }
                    else
                    {
                        Notify(Notifications.DatabaseUserUpdatedSuccessfully, false);
                        return Json(new { DatabaseUserId = model.DatabaseUserId, error = false, message = Notifications.DatabaseUserUpdatedSuccessfully }, JsonRequestBehavior.AllowGet);
                    }
                }
                else
                {
                    Notify(Notifications.DatabaseUserSavedFailed);
                    return Json(new { DatabaseUserId = "0", error = true, message = Notifications.DatabaseUserSaveFailed }, JsonRequestBehavior.AllowGet);
                }
            }
            Notify(Notifications.DatabaseUserUpdateFailed);
            return Json(new { DatabaseUserId = "0", error = true, message = Notifications.DatabaseUserUpdateFailed }, JsonRequestBehavior.AllowGet);
        }
        [HttpPost]
        public ActionResult ChangePassword(UpdateDatabaseUserModel model)
        {
            if (model != null)
            {
                DatabaseValidationModel validation = new DatabaseValidationModel();
                validation.DatabaseUserId = model.DatabaseUserId;
                validation.Password = model.Password;
                validation.Username = model.DatabaseUserName;
                validation.ServerId = model.ServerRoleId;
                validation.UserOption = model.UserOption;
                bool isSuccess = false;
                if (isSuccess == false)
                {
                    Nofification(Notifications.DatabaseUserUpdateFailed, NotificationType.Error);
                    return Json(new { success = false, error = true, message = Notifications.DatabaseUserUpdateFailed }, JsonRequestBehavior.AllowGet);
                }
                var userModel = _databaseServiceClient.GetDatabaseUser(model.DatabaseUserId);
                if (userModel != null)
                {
                    if (model.UserOption == true)
                    {
                        model.Username = Notifications.DisableUserToUse;
                        model.Password = Notifications.DisableUserToUse;
                        model.PwdInputType = InputTypes.Text;
                    }
                    Notify(Notifications.DatabaseUserUpdatedSuccessfully, false);
                    return Json(new { success = true, error = false, message = Notifications.DatabaseUserUpdatedSuccessfully }, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    Notify(Notifications.DatabaseUserUpdateFailed);
                    return Json(new { success = false, error = true, message = Notifications.DatabaseUserUpdateFailed }, JsonRequestBehavior.AllowGet);
                }
            }
            Notify(Notifications.DatabaseUserUpdateFailed);
            return Json(new { success = false, error = true, message = Notifications.DatabaseUserUpdateFailed }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Prepares the assign-databases form for one user. It reuses the AssignDatabasesUsersAdd
        /// view, this time with a DatabaseUserModel where AssignUserstoDatabases passes a
        /// DatabaseModel. DisplayActiveOnly is always true here.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AssignDatabasestoUser(int databaseUserId)
        {
            var user = _databaseServiceClient.GetDatabaseUser(databaseUserId);
            if (user != null)
            {
                DatabaseUserModel model = new DatabaseUserModel();
                model.DatabaseUserId = user.DatabaseUserId;
                model.DatabaseUserName = user.DatabaseUserName;
                model.DisplayActiveOnly = true;
                model.ServerRoleId = user.ServerRoleId;
                model.Website = user.Website;
                model.ServerId = user.ServerId;
                model.InstanceName = user.InstanceName;
                model.Provider = user.Provider;
                model.OwnerId = user.OwnerId;
                return View(StaticContentConstants.AssignDatabasesUsersAdd, model);
            }
            else
                return RedirectToAction("DatabaseUserIndex");
        }
        /// <summary>
        /// Assigns the posted databases to a user. Unlike AssignUsers2Database, it also posts a
        /// notification for every outcome, including the exception message.
        /// </summary>
        [HttpPost]
        public ActionResult AssignDatabases2User(AssignDatabasestoUserModel model)
        {
            if (model != null)
            {
                var isSuccess = false;
                try
                {
                    isSuccess = _databaseServiceClient.AssignDatabases2User(model);
                }
                catch (Exception ex)
                {
                    Notify(ex.Message);
                    return Json(new { success = false, error = true, message = ex.Message }, JsonRequestBehavior.AllowGet);
                }
                if (isSuccess == true)
                {
                    Notify(Notifications.DatabaseAssignedToUserSuccessfully, false);
                    return Json(new { success = isSuccess, error = false, message = Notifications.DatabaseAssignedToUserSuccessfully }, JsonRequestBehavior.AllowGet);
                }
                Notify(Notifications.DatabaseAssignToDatabaseFailed);
                return Json(new { success = false, error = true, message = Notifications.DatabaseAssignToDatabaseFailed }, JsonRequestBehavior.AllowGet);
            }
            Notify(Notifications.PleaseSelectTheValueFromCombo);
            return Json(new { success = false, error = false, message = Notifications.PleaseSelectTheValueFromCombo }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Lists the configured databases of a server role. When an owner is known, each stored
        /// database is matched against the live instance list so the view shows instance data where
        /// a match exists.
        /// </summary>
        public PartialViewResult ListDatabasesPartialView(string instanceName = "", string provider = "", int ownerId =
            0, int serverRoleId = 0)
        {
            ServerRoleModel model;
            ServerModel server;
            // Without a role id, the role is found by instance and provider, and the server by the
            // role's provider id and instance name. A missing server becomes an empty ServerModel,
            // so the owner below falls back to 0.
            if (serverRoleId == 0)
            {
                model = _serversServiceClient.GetServerRoleByProviderName(instanceName, provider);
                serverRoleId = model.Id;
                server = _serversServiceClient.GetServerIdByProvider(model.ProviderId ?? 0, instanceName) ??
                         new ServerModel();
            }
            else
            {
                model = _serversServiceClient.GetServerRole(serverRoleId);
                server = _serversServiceClient.GetServerRecord(model?.ServerId ?? 0) ?? new ServerModel();
            }
            if (ownerId == 0)
            {
                ownerId = server.OwnerId??0;
            }
            // The list is cast to List<DatabaseModel>, so the service must return that concrete
            // type. isConfigured: true limits it to configured databases.
            List<DatabaseModel> databases = (List<DatabaseModel>)_databaseServiceClient.GetDatabaseByServerRole(serverRoleId, isConfigured: true);
            ViewBag.IsSqlServer = _serversServiceClient.IsSqlServer(instanceName);
            // With owner 0 the comparison is skipped, and the stored list is rendered as returned.
            if (ownerId != 0)
            {
                IList<DatabaseModel> systemDatabase = new List<DatabaseModel>();
                // When the IsEnterpriseServer app setting is exactly "true", instance databases
                // are fetched for owner 0. Any other value, or a missing setting, fetches them for
                // the resolved owner.
                if (System.Configuration.ConfigurationManager.AppSettings["IsEnterpriseServer"] == "true")
                    systemDatabase = _databaseServiceClient.GetSqlInstanceDatabases(0, instanceName);
                else
                    systemDatabase = _databaseServiceClient.GetSqlInstanceDatabases(ownerId, instanceName);
                List<DatabaseModel> filtered = new List<DatabaseModel>();
                foreach (var db in databases)
                {
                    // MySqlDb records linked to a website (non-zero WebsiteId and a Website
                    // object) are kept as stored and never compared.
                    if (db is MySqlDb && db.WebsiteId != 0 && db.Website != null)
                    {
                        filtered.Add(db);
                    } //do not add mysql dbs to compare
                    else
                    {
                        bool isFound = false;
                        // A live database with the same name and server replaces the stored record
                        // in the output, so the view shows instance data for that entry.
                        var dataSys = systemDatabase.FirstOrDefault(p => p.DatabaseName == db.DatabaseName && p.Server == db.Server);
                        if (dataSys != null)
                        {
                            filtered.Add(dataSys);
                        }
                        else
                        {
                            bool isSet = false;
                            foreach (var dbSys in systemDatabase)
                            {

                                // The compare call is awaited through Result, one instance
                                // database at a time. The loop stops at the first answer that has
                                // a non-zero id and the same server as the instance database it
                                // was compared with.
                                var compared =
                                    _databaseServiceClient.CompareDatabasesFromServerAndSetAysnc(db, dbSys).Result;
                                if (compared != null && compared.DatabaseId != 0 && compared.Server == dbSys.Server)
                                {
                                    isSet = true;
                                    break;
                                }
                            }
                            if (isSet == true)
                            {
                                // After a successful compare, the same name-and-server lookup runs
                                // again. If it still finds nothing, the stored record is used.
                                var dataSys1 = systemDatabase.FirstOrDefault(p => p.DatabaseName == db.DatabaseName && p.Server == db.Server) ?? db;
                                filtered.Add(dataSys1);
                                isFound = true;
                            }
                            if (isFound == false)
                            {
                                filtered.Add(db); //has error or old data, therefore add with alter message
                            }
                        }
                    }
                }
                // Each stored database adds exactly one entry to filtered, in the original order,
                // so the count and order match the service list.
                databases = filtered;

                CreateDatabasesModel databaseModal = new CreateDatabasesModel((IList<DatabaseModel>)databases);
                return PartialView(StaticContentConstants.DatabasesPartialView, databaseModal);
            }
            CreateDatabasesModel database1 = new CreateDatabasesModel((IList<DatabaseModel>)databases);
            return PartialView(StaticContentConstants.DatabasesPartialView, database1);
        }
        /// <summary>
        /// Builds combo-box options for the users of one database on a server role, using the same
        /// "name|role|owner" value format as GetSystemDatabases.
        /// </summary>
        public JsonResult GetSystemDatabaseUsers(string instanceName, int serverRoleId, string provider, string databaseName, int ownerId = 0)
        {
            List<AyncComboboxDataOptionModel> model = new List<AyncComboboxDataOptionModel>();
            var isSqlServer = _serversServiceClient.IsSqlServer(instanceName);
            if (isSqlServer != null)
            {
                if (serverRoleId != 0)
                {
                    var databaseUsers = _databaseServiceClient.GetSystemDatabaseUsers(databaseName, serverRoleId);
                    foreach (var user in databaseUsers)
                    {
                        model.Add(new AyncComboboxDataOptionModel
                        {
                            Value = user.Username + "|" + serverRoleId + "|" + ownerId,
                            Text = user.Username,
                            Selected = "selected"
                        });
                    }
                    return Json(model, JsonRequestBehavior.AllowGet);
                }
            }
            else
            {
                // When IsSqlServer answers null, the only option is HCRoleTypes.PublicR, used as
                // both value and text.
                model.Add(new AyncComboboxDataOptionModel() { Value = HCRoleTypes.PublicR, Text = HCRoleTypes.PublicR, Selected = "selected" });
            }
            return Json(model, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Asks the service to back up one database. It posts a notification and returns JSON for
        /// both outcomes.
        /// </summary>
        [HttpPost]
        public ActionResult BackupDatabase(int databaseId)
        {
            bool result = _databaseServiceClient.BackupDatabase(databaseId);
            if (result == true)
            {
                Notify(Notifications.DatabaseBackupSuccessfully);
                return Json(new { success = result, error = false, message = Notifications.DatabaseBackupSuccessfully }, JsonRequestBehavior.AllowGet);
            }
            Notify(Notifications.DatabaseBackupFaild);
            return Json(new { success = result, error = true, message = Notifications.DatabaseBackupFaild }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Any non-null string from the service counts as success and is returned as the message.
        /// Only a null string counts as failure.
        /// </summary>
        [HttpPost]
        public ActionResult ShrinkDatabase(int databaseId)
        {
            string message = _databaseServiceClient.ShrinkDatabase(databaseId);
            if (message != null)
            {
                Notify(Notifications.DatabaseShrinkSuccessfully);
                return Json(new { success = true, error = false, message = message }, JsonRequestBehavior.AllowGet);
            }
            Notify(Notifications.DatabaseShrinkFaild);
            return Json(new { success = false, error = true, message = Notifications.DatabaseShrinkFaild }, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Renders the task list page for one database. The id and name come straight from the
        /// query string.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult DatabaseTaskIndex(int databaseId, string databaseName)
        {
            ViewBag.Title = StaticContentConstants.FGScriptTasks;
            DatabaseTaskIndexModel taskData = new DatabaseTaskIndexModel();
            taskData.DatabaseId = databaseId;
            taskData.DatabaseName = databaseName;
            return View(StaticContentConstants.DatabaseTaskIndex, taskData);
        }
        /// <summary>
        /// Answers a paged-table request for a database's tasks. Only DatabaseId is copied into the
        /// search. The rows have five cells: an empty first cell, title, status, time and the
        /// stripe class.
        /// </summary>
        public PartialViewResult ListDatabaseTasks(DatabaseTaskSearchModel searchModel)
        {
            DatabaseTaskSearchModels search = new DatabaseTaskSearchModels();
            DataTableResultModel tableResult = new DataTableResultModel();
            search.DatabaseId = searchModel.DatabaseId;
            int totalCount;
            var model = _databaseServiceClient.SearchDatabaseTasks(search, out totalCount);
            CreateDatabaseTaskModels listDatabaseTaskModel = new CreateDatabaseTaskModels((IList<DatabaseServerTaskModel>)model);
            if (model != null)
            {
                tableResult.iTotalRecords = totalCount;
                tableResult.iTotalDisplayRecords = totalCount;
                tableResult.sEcho = searchModel.sEcho;
                var started = (searchModel.iDisplayStart / searchModel.iDisplayLength) + 1;
                foreach (var dataModel in listDatabaseTaskModel.Tasks)
                {
                    var row = new List<dynamic>();
                    row.Add(null);
                    row.Add(dataModel.Title);
                    row.Add(dataModel.Status);
                    // Time is converted with ToString, so its format follows the server's current
                    // culture.
                    row.Add(dataModel.Time.ToString());
                    row.Add(started % 2 == 0 ? "even repeat-item d-" + dataModel.DatabaseId : "repeat-item odd d-" + dataModel.DatabaseId);
                    tableResult.aaData.Add(row);
                    started++;
                }
            }
            return PartialView(StaticContentConstants.DatabaseTaskListPartialView, tableResult);
        }
        /// <summary>
        /// Returns every database as JSON after wrapping the list in the presentation model.
        /// </summary>
        public JsonResult DatabasesList()
        {
            // Call Data Service
            IEnumerable<DatabaseModel> model = _databaseServiceClient.GetDatabases();
            // Build Presentation model
            CreateDatabasesModel listDatabasesModel = new CreateDatabasesModel(model);
            return Json(listDatabasesModel.DatabaseModels, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Returns every database user as JSON, using the same wrapping as DatabasesList.
        /// </summary>
        public JsonResult DatabaseUsersList()
        {
            // Call Data Service
            IEnumerable<DatabaseUserModel> model = _databaseServiceClient.GetDatabaseUsers();
            // Build Presentation model
            CreateDatabaseUsersModel listDatabaseUsersModel = new CreateDatabaseUsersModel(model);
            return Json(listDatabaseUsersModel.DatabaseUserModels, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Renders the assign-instance dialog and passes serverRoleId to it through
        /// ViewBag.Publish.
        /// </summary>
        [LayoutInjecter(Layouts.Dialog)]
        public ActionResult AssignInstanceToUser(int serverRoleId = 0)
        {
            ViewBag.Publish = serverRoleId;
            return View(StaticContentConstants.AssignInstanceToUser);
        }
        /// <summary>
        /// Collects the instances not yet assigned to userName, for both the "MSSQLSERVER" and
        /// "MySQL" server types. Any exception ends in success false with both data objects null.
        /// That includes the case where a list is non-empty but has no entry for userName, because
        /// the chained call after FirstOrDefault then throws.
        /// </summary>
        public ActionResult SqlInstanceToUser(string userName, int serverId, string serverName)
        {
            try
            {
                // From the first entry whose UserName matches, only instances with IsAdded false
                // are kept. An empty service list gives an empty instance list instead of
                // throwing.
                var sqlModel = _serversServiceClient.GetServerUsers(serverName, "MSSQLSERVER", serverId);
                var instances = new SqlInstanceModel()
                {
                    ServerName = serverName,
                    UserName = userName,
                    Instances =
                        sqlModel.Count > 0
                            ? sqlModel.FirstOrDefault(p => p.UserName == userName)
                                .SqlInstanceToUser.Where(p => p.IsAdded == false)
                                .ToList()
                            : new List<SqlInstanceToUserModel>()
                };
                var mysqlModel = _serversServiceClient.GetServerUsers(serverName, "MySQL", serverId);
                var mySqlinstances = new MySqlInstanceModel
                {
                    ServerName = serverName,
                    UserName = userName,
                    Instances =
                        mysqlModel.Count > 0
                            ? mysqlModel.FirstOrDefault(p => p.UserName == userName)
                                .SqlInstanceToUser.Where(p => p.IsAdded == false)
                                .ToList()
                            : new List<SqlInstanceToUserModel>()
                };
                // Both result objects carry the same encrypted form of userName and are marked
                // successful only after both lookups have completed.
                instances.EncryptedUserName = HCEncryptHelper.Instance.Encrypt(userName);
                instances.IsSuccess = true;
                mySqlinstances.EncryptedUserName = HCEncryptHelper.Instance.Encrypt(userName);
                mySqlinstances.IsSuccess = true;
                return Json(new { success = true, data = instances, data2 = mySqlinstances }, JsonRequestBehavior.AllowGet);
            }
            catch (Exception ex)
            {
                return Json(new { success = false, data = (SqlInstanceModel)null, data2 = (MySqlInstanceModel)null }, JsonRequestBehavior.AllowGet);
            }
        }
        /// <summary>
        /// Passes the posted user-instance selection to the server client. An exception gets a
        /// fixed error message, and the returned flag picks either the success message or the
        /// failure message.
        /// </summary>
        public ActionResult AssignUserInstances(UserInstanceModel userInstance)
        {
            bool result = false;
            try
            {
                result = _serversServiceClient.AssignInstanceToUser(userInstance);
            }
            catch (Exception ex)
            {
                return Json(new { success = false, error = true, message = "Error occured while assigning selected databases" }, JsonRequestBehavior.AllowGet);
            }
            return
                Json(
                    result
                        ? new
                        {
                            success = result,
                            error = false,
                            message = "Selected databases assigned successfully"
                        }
                        : new { success = result, error = true, message = "Failed to assign databases" },
                    JsonRequestBehavior.AllowGet);
        }
    }
}
