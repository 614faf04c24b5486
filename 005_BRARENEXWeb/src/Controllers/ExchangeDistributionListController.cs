/*
 * Provides the MVC pages and JSON endpoints that create, list, inspect and change distribution
 * lists for an organization. The directory work goes through
 * ExchangeDistributionListServiceClient, and some writes and log entries go through NlAppHelper
 * endpoints. Many actions read the current organization id from Session, resolve its name and
 * domain with GetOrganizationFromId, and then query or update recipients scoped to that domain.
 * Bulk creation uses three actions: CheckFeasibility stores an uploaded CSV,
 * CheckBulkDistributionListFeasibility parses a named CSV and flags repeated or existing
 * addresses, and SaveBulkDistributionList repeats the duplicate checks against local and directory
 * lists before queuing the save. Picker pages carry state in Session and ViewBag. Write actions
 * answer with JSON that holds a success flag and usually a message, often after a log entry has
 * been written through CreateLogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Attributes.ActionFilter;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.Helpers;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Constants.Global;
using BRARENEX.Web.Constants.Resources.Messages;
using BRARENEX.Web.Models.CResource;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.Organizations;
using BRARENEX.Web.Models.Reports;
using BRARENEX.Web.Models.Setting;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.User;

namespace BRARENEX.Web.Controllers
{
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public partial class ExchangeDistributionListController : BaseController
    {
        /// <summary>
        /// Client shared by every action of this controller for organization lookups, recipient
        /// queries, saves and log writes; it is created once per controller instance and reused
        /// within the request.
        /// </summary>
        private readonly ExchangeDistributionListServiceClient _exchangeDistributionListServiceClient;
        private readonly PermissionsServiceClient _permissionsServiceClient;

        /// <summary>
        /// Creates the service clients when the controller is built; with the default MVC
        /// controller factory, each request gets a new controller and therefore new clients.
        /// </summary>
        public ExchangeDistributionListController()
        {
            _exchangeDistributionListServiceClient = new ExchangeDistributionListServiceClient();
            _permissionsServiceClient = new PermissionsServiceClient();
        }

        /// <summary>
        /// Renders the dashboard in the detail layout; the action gives the view no model and no
        /// ViewBag data.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult DistributionListDashboard(int listId)
        {
            return View();
        }

        /// <summary>
        /// Renders the list page only after ValidateRights allows the
        /// GetAllExchangeDistributionLists right; the view receives no model from this action.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        [ValidateRights("ExchangeDistributionList-GetAllExchangeDistributionLists", PermissionActions.Alert)]
        public ActionResult Index(int organizationId, string organizationName = "")
        {
            return View();
        }

        /// <summary>
        /// Returns the grid partial for the list page. The service is queried only when the bound
        /// SearchBtnClick equals the exact string "true"; any other value, including null, returns
        /// an empty grid without a service call.
        /// </summary>
        public PartialViewResult ListDistributionList(
            ExchangeDistributionListSearchModel distributions)
        {
            // The organization filter always comes from the session and overwrites any
            // OrganizationId posted by the client; the unboxing cast throws if the session value
            // is missing or is not an int.
            distributions.OrganizationId =
                (int) Session[SessionKeys.CurrentOrganizationId];

            var distributionlist = new List<ExchangeDistributionListModel>();

            // String comparison is exact and case-sensitive, so "True" is treated as not
            // searching.
            if (distributions.SearchBtnClick == "true")
            {
                // The total starts at 1, so the grid gets a positive record count even when the
                // search returns no rows.
                var total = 1;
                var lists =
                    _exchangeDistributionListServiceClient
                        .GetAllExchangeDistributionLists(
                            distributions);

                distributionlist = lists;
                if (distributionlist.Count > 0)
                {
                    // The service puts the overall match count on every returned row, and the
                    // first row's Count becomes RecordsCount. Example: three rows that each carry
                    // Count 42 give RecordsCount 42 while Data holds only the three rows.
                    total = distributionlist[0].Count;
                }
                else
                {
                    total = 1;
                }

                // Resets the flag only on this bound model instance; the next request binds a
                // fresh model from its own form values.
                distributions.SearchBtnClick = "";

                // A successful search always reports PageCount 1 and an empty message, whatever
                // the number of rows.
                return
                    PartialView(PageTemplates.List,
                                new ResultModel<ExchangeDistributionListModel>
                                    {
                                        Data =
                                            distributionlist,
                                        IsSuccess =
                                            true,
                                        RecordsCount
                                            =
                                            total,
                                        Message
                                            ="",
                                        PageCount
                                            =
                                            1
                                    });
            }

            // The no-search reply uses RecordsCount 1 and PageCount 0 with an empty Data list; the
            // grid can tell this case from a search with no matches, which reports PageCount 1.
            return
                PartialView(PageTemplates.List,
                            new ResultModel<ExchangeDistributionListModel>
                                {
                                    Data =
                                        new
                                            List<ExchangeDistributionListModel>(),
                                    IsSuccess
                                        =
                                        true,
                                    RecordsCount
                                        =
                                        1,
                                    Message
                                        ="",
                                    PageCount
                                        =
                                        0
                                });
        }

        /// <summary>
        /// Opens the create form after the AddExchangeDistributionList rights check. Two
        /// configuration values are passed through ViewBag, and the ActionResult view-data flag is
        /// set to true before the view renders.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        [HttpGet]
        [ValidateRights("ExchangeDistributionList-AddExchangeDistributionList", PermissionActions.Alert)]
        public ActionResult AddDistributionList(int organizationId)
        {
            // The Group and User configuration keys are read on every request, so a changed
            // configuration value shows up on the next form load.
            var strExchangeGroup = ConfigurationHelper.GetKeyValue(ConfigurationKeys.Group);
            var strExchangeUser = ConfigurationHelper.GetKeyValue(ConfigurationKeys.User);
            ViewBag.ExchangeGroup = strExchangeGroup;
            ViewBag.ExchangeUser = strExchangeUser;
            ViewData[ViewDataKeys.ActionResult] = true;
            return View();
        }

        /// <summary>
        /// Shows the bulk upload page for the given organization and hands over a CSV file name
        /// left in session.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddBulkDistributionList(int organizationId)
        {
            ViewBag.OrganizationId = organizationId;
            // The session file name is shown once and then cleared, so reloading the page no
            // longer shows it.
            if (Session["CsvFileName"] != null)
            {
                ViewBag.CsvFileName =
                    Session["CsvFileName"].ToString();
                Session["CsvFileName"] = null;
            }
            return View();
        }

        /// <summary>
        /// Opens the file browser in the browse layout; the organization id is the only value
        /// passed to the view.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult BrowseCSVFile(int organizationId)
        {
            ViewBag.OrganizationId = organizationId;
            return View();
        }

        /// <summary>
        /// Parses a named CSV from the configured folder, drops its first row, and flags addresses
        /// that the service marks as existing as well as addresses repeated within the file.
        /// ViewBag.Success ends true only when both checks find nothing. The parsed rows go to the
        /// view both as the model and as ExchangeDistributionListCsvFileData.
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult CheckBulkDistributionListFeasibility(string fileName,
                                                                  int organizationId)
        {
            // Success starts false, so every early exit and every failed check leaves it false.
            ViewBag.Success = false;

            ViewBag.FileName = fileName;
            ViewBag.OrganizationId = organizationId;

            // Both the folder and the combined path go through GetFullPath, which resolves
            // relative segments such as ".." in fileName before the prefix comparison.
            var csvFolder =
                System.IO.Path.GetFullPath(
                    Server.MapPath(ConfigurationHelper.GetKeyValue(ConfigurationKeys.ExchangeCsvPath)));
            var strFilePath =
                System.IO.Path.GetFullPath(csvFolder +
                @"\" + fileName);
            // The resolved path must start with the folder plus one backslash, compared
            // case-insensitively; trimming first avoids a doubled separator when the setting ends
            // with a slash. Example: folder C:\csv with fileName ..\x.csv resolves to C:\x.csv,
            // fails the test, and returns an empty list with the generic error.
            if (!strFilePath.StartsWith(csvFolder.TrimEnd('\\', '/') + @"\",
                                        StringComparison.OrdinalIgnoreCase))
            {
                // The rejection reuses the empty-file TempData key, so the view shows the same
                // message as for a CSV with no rows.
                TempData[TempDataKeys.CheckBulkDistributionEmptyFile]
                    =
                    string.Format(MessageConstants.
                                      SomethingWentWrong,
                                  "");
                var emptyList = new List<ExchangeBulkDistributionModel>();
                ViewBag.ExchangeDistributionListCsvFileData =
                    emptyList;
                return
                    View(emptyList);
            }
            // The service returns one model per parsed row, and each row carries AlreadyExist text
            // that is compared below.
            var distributionListList =
                _exchangeDistributionListServiceClient.GetBulkDataFromCsv(
                    strFilePath,
                    organizationId);
            // The first parsed row is always discarded before any check, so a file that parses to
            // a single row is treated as empty.
            if (distributionListList.Count > 0)
            {
                distributionListList.RemoveAt(0);
            }
            // The duplicate checks run only when rows remain after the first row was removed.
            if (distributionListList.Count > 0)
            {
                var duplicateEntryList = string.Empty;

                if (distributionListList.Any(e => e.AlreadyExist == MessageConstants.DistributionListEmailAlreadyExists))
                {
                    duplicateEntryList=       distributionListList.Where(e => e.AlreadyExist == MessageConstants.DistributionListEmailAlreadyExists)
                          .Select(e => e.DistributionListEmailAddress)
                          .Aggregate((m, n) => m + ", " + n);
                }
                

                IEnumerable
                    <IGrouping<string, ExchangeBulkDistributionModel
                        >> idDupListResult = distributionListList
                    .GroupBy(
                     n => n.DistributionListEmailAddress.Trim().ToLower()).Where(n => n.Count() > 1);
                // The keys of the repeated groups are kept so the final success test can check for
                // in-file repeats by length.
                var ary =
                    idDupListResult.Select(
                        n => n.Key).ToArray();


                // In-file repeats set the duplicate message and force Success false.
                if (idDupListResult.Count() > 0)
                {
                    TempData[TempDataKeys.CheckBulkDistributionFeasibility]
                        =
                        MessageConstants.
                            DuplicateExchageAddressFound;
                    ViewBag.Success = false;
                }

                // This runs after the in-file check and writes the same TempData key, so when both
                // conditions hold the repeated-address message replaces the duplicate message; the
                // flagged addresses go to ViewBag for display.
                if (string.IsNullOrEmpty(duplicateEntryList) == false)
                {
                    TempData[TempDataKeys.CheckBulkDistributionFeasibility]
                         =
                         MessageConstants.RepeatedemailAddresses;
                    ViewBag.EmailAddresses = duplicateEntryList;
                    ViewBag.Success = false;
                }


                if (duplicateEntryList.Length == 0 && (ary.Length == 0))
                {
                    ViewBag.Success = true;
                }
            }
            else
            {
                // Reached when the file had no rows left after the first row was dropped; the
                // generic error goes to the empty-file key.
                TempData[TempDataKeys.CheckBulkDistributionEmptyFile]
                    =
                    string.Format(MessageConstants.
                                      SomethingWentWrong,
                                  "");
            }

            // The remaining rows are exposed twice, once in ViewBag and once as the model,
            // whatever the outcome of the checks.
            ViewBag.ExchangeDistributionListCsvFileData =
                distributionListList;
            return
                View(distributionListList);
        }

        /// <summary>
        /// Handles a CSV upload post and always renders the _SwitchFeasibilityList partial. Only
        /// the first posted file is used. An empty file or an extension other than ".csv" records a
        /// validation message in TempData, ModelState and ViewBag. Otherwise the file is stored
        /// through FileManagement and, when storage returns at least two entries, the stored file
        /// is parsed and its rows go to ViewBag.CsvAddressList. ViewBag.Success is only ever set to
        /// false in this action.
        /// </summary>
        public ActionResult CheckFeasibility(
            IEnumerable<HttpPostedFileBase> files, int organizationId)
        {
            ViewBag.Success = false;
            const string strExistsMessage =
                "ExistsMessage";
            // A null file collection or an empty one skips every step and renders the partial with
            // Success false.
            if (files != null && files.Count() > 0)
            {
                var csvFile = files.FirstOrDefault();
                if (csvFile != null)
                {
                    if (csvFile.ContentLength > 0)
                    {
                        // The extension is taken from the path returned by
                        // FileHelpers.CurrentPath(), and the comparison below is case-sensitive,
                        // so ".CSV" is rejected.
                        var extn =
                            new
                                System.IO.FileInfo(
                                FileHelpers
                                    .CurrentPath());
                        var ext = extn.Extension;
                        if (ext != ".csv")
                        {
                            // The same validation text is written to three places (TempData,
                            // ModelState under the ExistsMessage key, and ViewBag.IdentityExists),
                            // so the partial can read it from any of them.
                            TempData[
                                TempDataKeys
                                    .BulkDistributionListFileExtensionValidation] =
                                MessageConstants.
                                    FileExtensionTypeValidation;
                            ViewBag.Success = false;
                            ModelState.AddModelError(strExistsMessage,
                                                     MessageConstants.
                                                         FileExtensionTypeValidation);
                            ViewBag.IdentityExists = MessageConstants.
                                FileExtensionTypeValidation;
                        }
                        else
                        {
                            // Files are stored under the folder from the SwitchingDataFilePath
                            // setting, mapped to a physical path.
                            var objFileManagement =
                                new FileManagement();
                            var strCorsFilePath =
                                ConfigurationHelper.GetKeyValue(
                                    ConfigurationKeys.SwitchingDataFilePath);
                            var path =
                                Server.MapPath(strCorsFilePath);

                            // GetPersonalMailFiles receives the folder and the posted file and
                            // returns a string array; only element 1 is used, both as the message
                            // and as the stored file name.
                            var
                                getCsvFiles =
                                objFileManagement
                                    .GetPersonalMailFiles(
                                        path,
                                        csvFile);
                            // Parsing needs at least two entries, because element 1 must exist; a
                            // shorter result renders the partial without CsvAddressList.
                            if (getCsvFiles.Length > 1)
                            {
                                ViewBag.Message =
                                    getCsvFiles[1];
                                // The path is built by plain concatenation of the mapped
                                // ExchangeCsvPath folder, a backslash and the returned name, with
                                // no GetFullPath normalisation here.
                                var strFilePath =
                                    Server.MapPath(
                                        ConfigurationHelper
                                            .GetKeyValue(
                                                ConfigurationKeys
                                                    .ExchangeCsvPath)) +
                                    @"\" + getCsvFiles[1];

                                // The rows are parsed with organization id 1 instead of the
                                // organizationId parameter.
                                var distributionListList =
                                    _exchangeDistributionListServiceClient
                                        .GetBulkDataFromCsv(
                                            strFilePath, 1);
                                ViewBag.CsvAddressList =
                                    distributionListList;
                            }
                        }
                    }
                    else
                    {
                        // A file with zero content length gets the empty-file message under the
                        // same keys that the extension check uses.
                        TempData[
                            TempDataKeys
                                .BulkDistributionListFileExtensionValidation] =
                            MessageConstants.
                                FileEmptyValidation;
                        ViewBag.Success = false;
                        ModelState.AddModelError(strExistsMessage,
                                                 MessageConstants.
                                                     FileEmptyValidation);
                        ViewBag.IdentityExists = MessageConstants.
                            FileEmptyValidation;
                    }
                }
            }

            return PartialView("_SwitchFeasibilityList");
        }

        /// <summary>
        /// Validates a posted batch of bulk rows and queues it through
        /// SaveExchangeDistributionGroup. Each check returns JSON early, in this order: the domain
        /// must contain a dot; a server-role check for MavenMailBoxId 0 or 3; exact repeats inside
        /// the batch; matches against local lists; matches against directory lists; and a second
        /// directory join just before saving. An empty batch skips all checks.
        /// </summary>
        [HttpPost]
        public ActionResult SaveBulkDistributionList(
            ExchangeBulkDistributionListModel model)
        {
            var stringEmailAddress = new List<string>();

            // The organization comes from the posted OrganizationId, not from the session.
            var organizationModel =
                _exchangeDistributionListServiceClient
                    .GetOrganizationFromId(model.OrganizationId);

            var organizationName = organizationModel.Name;
            var domainName = organizationModel.DomainName;

            // A domain without a dot stops the save with the generic message. The JSON data field
            // carries ViewBag.Success, which is not set yet at this point, so it is null.
            if (!domainName.Contains('.'))
            {
                TempData[TempDataKeys
                             .BulkDistributionListSave] =
                    string.Format(
                        MessageConstants
                            .SomethingWentWrong,
                        "");

                return
                    Json(
                        new
                            {
                                data = ViewBag.Success
                            },
                        JsonRequestBehavior
                            .AllowGet);
            }

            // Server roles for the distribution-list role type are fetched before the batch is
            // checked; they are consulted only by the MavenMailBoxId test below.
            var exchagneMailBoxes = _exchangeDistributionListServiceClient.GetServerRoles(RoleTypes.DistributionList, model.OrganizationId);

            // An empty batch goes straight to the final reply, whose success value is the unset
            // ViewBag.Success, which is null.
            if (model.ExchangeBulkDistributionModel.Any())
            {
                // For MavenMailBoxId 0 or 3, the organization needs at least one server role whose
                // SelectedServerCountry, lowercased, equals "finland"; otherwise the reply carries
                // the GotAllErrorCode message. A role with a null country throws here.
                if ((model.MavenMailBoxId == 0 || model.MavenMailBoxId == 3) && exchagneMailBoxes.Count(a => a.SelectedServerCountry.ToLower() == "finland") == 0)
                {
                    return Json(new
                                    {
                                        success = false,
                                        data =
                                            MessageConstants
                                                .GotAllErrorCode
                                    },
                           JsonRequestBehavior.AllowGet);

                }

                // Local lists are looked up by organization name and feed both the local duplicate
                // join and the later Except comparison.
                var localDistributionListEmailAddresses = _exchangeDistributionListServiceClient.GetLocalExchangeDistributionList(
                    organizationName);

                var disLocalAddressesList = localDistributionListEmailAddresses
                    .GroupBy(dl => dl.PrimaryEmailAddress)
                    .Select(d => d.LastOrDefault())
                    .ToList();

                // Directory lists of type MailUniversalDistributionGroup are fetched once and used
                // by both directory joins.
                var distributionListEmailAddresses =
                    _exchangeDistributionListServiceClient
                        .GetExchangeDistributionList(
                            organizationName,
                            RecipientTypesConst.MailUniversalDistributionGroup);

                var idDupListResult =
                    model.ExchangeBulkDistributionModel
                        .GroupBy(
                            n =>
                            n.DistributionListEmailAddress)
                        .Where(n => n.Count() > 1);
                var ary =
                    idDupListResult.Select(
                        n => n.Key).ToArray();


                // Any repeat returns success false (the ViewBag value just set) and the array of
                // repeated addresses in data.
                if (idDupListResult.Count() > 0)
                {
                    TempData[TempDataKeys.CheckBulkDistributionFeasibility]
                        =
                        MessageConstants.
                            DuplicateExchageAddressFound;
                    ViewBag.Success = false;

                    return Json(new
                    {
                        success = ViewBag.Success,
                        data = ary
                    }, JsonRequestBehavior.AllowGet);
                }

                // Batch addresses are joined case-insensitively with the deduplicated local
                // addresses. Any match returns success false, isLocalGroup true, and the matching
                // batch addresses. A null address on either side throws in ToLower.
                if (disLocalAddressesList != null)
                {
                    // Because local addresses were deduplicated above, each batch row appears at
                    // most once in this join.
                    var exchangeDuplicateDisListGroup =
                        from bulkdistro in
                            model
                            .ExchangeBulkDistributionModel
                        join exchange in
                            disLocalAddressesList
                            on
                            bulkdistro
                            .DistributionListEmailAddress
                            .ToLower()
                            equals
                            exchange
                            .PrimaryEmailAddress
                            .ToLower()


                        select
                            bulkdistro;

                    if (exchangeDuplicateDisListGroup
                        .Any())
                    {
                        TempData[
                            TempDataKeys
                                .BulkDistributionListSave] =
                            string.Format(
                                MessageConstants
                                    .DuplicateEmailAddressFound,
                                "");
                        ViewBag.DisLocalAddressList = exchangeDuplicateDisListGroup.Select(d => d.DistributionListEmailAddress).ToList();
                        ViewBag.Success = false;

                        return
                            Json(
                                new
                                {
                                    success = false,
                                    data =
                                       exchangeDuplicateDisListGroup
                                        .Select(
                                            d =>
                                            d.DistributionListEmailAddress)
                                        .ToList(),
                                    isLocalGroup = true,
                                },
                                JsonRequestBehavior
                                    .AllowGet);
                    }
                }

                // Directory entries keep several addresses in EmailAddresses, separated by '|'.
                if (distributionListEmailAddresses != null)
                {
                    var exchangeDuplicateDisListGroup =
                        from bulkdistro in
                            model
                            .ExchangeBulkDistributionModel
                        join exchange in
                            distributionListEmailAddresses
                            on
                            bulkdistro
                            .DistributionListEmailAddress
                            .ToLower()
                            equals
                            exchange.EmailAddresses
                                ?.ToLower()
                                .Split('|')
                                .LastOrDefault()
                                .Substring(
                                    exchange.EmailAddresses.ToLower().Split('|').LastOrDefault()
                                    .IndexOf(":", StringComparison.CurrentCulture) + 1)
                        where exchange.EmailAddresses != null
                        select
                            bulkdistro;
                    // On a directory match, the shape of the reply depends on whether every batch
                    // address is also among the raw local PrimaryEmailAddress values.
                    if (exchangeDuplicateDisListGroup
                        .Any())
                    {
                        TempData[
                            TempDataKeys
                                .BulkDistributionListSave] =
                            string.Format(
                                MessageConstants
                                    .DuplicateEmailAddressFound,
                                "");

                        ViewBag.Success = false;

                        // The batch addresses are compared without lowercasing against the local
                        // addresses, which are not deduplicated here.
                        var localList = model.ExchangeBulkDistributionModel
                            .Select(x => x.DistributionListEmailAddress)
                            .ToList();

                        if (localList.Any())
                        {
                            var exchangeList = localDistributionListEmailAddresses.Select(x => x.PrimaryEmailAddress)
                                .ToList();

                            var diffCount = localList.Except(exchangeList).ToList().Count;
                            if (diffCount == 0)
                            {
                                return
                             Json(
                                 new
                                 {
                                     success = false,
                                     data =
                                         exchangeDuplicateDisListGroup
                                             .Select(
                                                 d =>
                                                 d.DistributionListEmailAddress)
                                             .ToList(),
                                     isLocalGroup = true,
                                 },
                                 JsonRequestBehavior
                                     .AllowGet);
                            }

                            return
                Json(
                    new
                    {
                        success = false,
                        data =
                            exchangeDuplicateDisListGroup
                                .Select(
                                    d =>
                                    d.DistributionListEmailAddress)
                                .ToList(),

                    },
                    JsonRequestBehavior
                        .AllowGet);

                        }
                    }
                }

                // Before saving, the bulk type id for "DistributionList" and its status id are
                // looked up and stamped onto the model, so the save call carries both.
                if (model.ExchangeBulkDistributionModel.Count() > 0)
                {
                    var bulkTypeServiceClient =
                        new BulkTypesServiceClient();
                    // A new BulkTypesServiceClient is created for these two lookups and is not
                    // shared with other actions.
                    var bulkTypeId =
                        bulkTypeServiceClient
                            .GetBulkTypeId("DistributionList");
                    var status =
                        bulkTypeServiceClient
                            .GetStatusIDFromBulkTypeID(bulkTypeId);
                    model.BulkTypeId = bulkTypeId;
                    model.StatusId = status;

                    // Group join: each batch row is paired with the directory entries that have
                    // the same parsed address key, and rows with at least one partner are kept.
                    // Element-level nulls are guarded by eContact?. and EmailAddresses?., but the
                    // directory list itself is not null-checked here, so a null list throws in
                    // Join.
                    var exchangeDistributionGroup =
                        from bulkdistro in
                            model
                            .ExchangeBulkDistributionModel
                        join eContact in
                                distributionListEmailAddresses
                            on
                            bulkdistro
                            .DistributionListEmailAddress
                            .ToLower()
                            equals
                            eContact
                                ?.EmailAddresses
                                ?.ToLower()
                                .Split('|')
                                .LastOrDefault()
                                .Substring(
                                    eContact.EmailAddresses.ToLower().Split('|').LastOrDefault()
                                    .IndexOf(":", StringComparison.CurrentCulture) + 1)

                        into distHrEx
                        where
                            distHrEx
                                .Any()
                        select bulkdistro;
                    // Any match stops the save; success carries ViewBag.Success, which is unset
                    // (null) on this path, and data lists the matching batch addresses.
                    if (exchangeDistributionGroup
                        .Any())
                    {
                        TempData[TempDataKeys
                                     .BulkDistributionListSave] =
                            string.Format(MessageConstants
                                              .DuplicateEmailAddressFound,
                                          "");

                        return
                            Json(new
                                     {
                                         success = ViewBag.Success,
                                         data =
                                             exchangeDistributionGroup
                                                 .Select(
                                                     b =>
                                                     b.DistributionListEmailAddress)
                                                 .ToList()
                                     },
                                 JsonRequestBehavior
                                     .AllowGet);
                    }

                    // The save is reached only after every check above has passed; the service
                    // returns IsSuccess, IsStaged, GotErrorCode and Message.
                    var result =
                        _exchangeDistributionListServiceClient
                            .SaveExchangeDistributionGroup(
                                model);

                    // Staged and immediate saves are handled the same way: both set Success true
                    // and store result.Message in TempData.
                    if (result.IsSuccess)
                    {
                        ViewBag.Success = true;
                        if (result.IsStaged)
                        {
                            TempData[
                                   TempDataKeys
                                       .BulkDistributionListSave] =
                               result.Message;
                        }
                        else
                        {
                            TempData[
                                    TempDataKeys
                                        .BulkDistributionListSave] =
                                result.Message;
                        }
                    }
                    else
                    {
                        // A failure that carries an error code returns JSON with only a data field
                        // holding GotAllErrorCode, without a success field.
                        if (result.GotErrorCode == true)
                        {
                            return Json(
                                new
                                {
                                    data = MessageConstants
                                        .GotAllErrorCode,
                                },
                                JsonRequestBehavior.AllowGet);
                        }
                        TempData[TempDataKeys
                                     .BulkDistributionListSave] =
                            string.Format(MessageConstants
                                              .SomethingWentWrong,
                                          "");
                    }
                }
            }

            // The common final reply; success is true only after a successful save, false after a
            // failed save without an error code, and null when the batch was empty.
            return Json(
                new
                {
                    success = ViewBag.Success
                },
                JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Prepares the send-on-behalf picker. Candidates are the domain's user mailboxes plus
        /// mail-enabled universal security groups. Recipients whose Name matches an entry from
        /// GetDistributionSendOnBehalf move from UserMailboxList to AssignedDistributionList.
        /// </summary>
        public ActionResult DistributionListSendOnBehalf(
            int distributionListId)
        {
            ViewBag.DistributionListId =
                distributionListId;

            // The unboxing cast requires an int CurrentOrganizationId in session and throws when
            // it is absent.
            var organizationId =
                (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];
            ViewBag.OrganizationId =
                organizationId;

            var organizationModel =
                _exchangeDistributionListServiceClient
                    .GetOrganizationFromId(organizationId);

            var organizationName =
                organizationModel.Name;
            var domainName =
                organizationModel.DomainName;


            // An empty search text is passed, so the full user mailbox list for the domain is
            // loaded.
            var distributionListMailBoxes =
                _exchangeDistributionListServiceClient
                    .GetExchangeDistributionMailBoxList(
                        domainName, "",
                        RecipientTypesConst
                            .UserMailbox);

            // Security groups are appended to the mailbox list so both kinds can be granted from
            // one picker.
            var distributionListMailUniversal =
                _exchangeDistributionListServiceClient
                    .GetExchangeDistributionMailUniversalList(
                        domainName, "",
                        RecipientTypesConst
                            .MailUniversalSecurityGroup);
            distributionListMailBoxes.AddRange(distributionListMailUniversal);

            if (distributionListMailBoxes == null)
            {
                TempData[
                    TempDataKeys
                        .DistributionListSendOnBehalf] =
                    String.Format(
                        MessageConstants
                            .SomethingWentWrong,
                        "");

                return
                    View();
            }

            ViewBag.UserMailboxList =
                distributionListMailBoxes;

            var distributionListMailBoxes1 =
                _exchangeDistributionListServiceClient
                    .GetExchangeDistributionMailBoxList(
                        domainName, "",
                        RecipientTypesConst
                            .UserMailbox);

            var distributionListMailUniversal1 =
                _exchangeDistributionListServiceClient
                    .GetExchangeDistributionMailUniversalList(
                        domainName, "",
                        RecipientTypesConst
                            .MailUniversalSecurityGroup);
            distributionListMailBoxes1.AddRange(distributionListMailUniversal1);

            if (distributionListMailBoxes1 == null)
            {
                TempData[
                    TempDataKeys
                        .DistributionListSendOnBehalf] =
                    String.Format(
                        MessageConstants
                            .SomethingWentWrong,
                        "");

                return
                    View();
            }

            ViewBag.UserMailboxList =
                distributionListMailBoxes;
            // Current grants are read by list id; when this returns null, AssignedDistributionList
            // is never set and UserMailboxList keeps every candidate.
            var distributionListSendAsList =
                _exchangeDistributionListServiceClient
                    .GetDistributionSendOnBehalf(
                        distributionListId);

            if (distributionListSendAsList != null)
            {
                // Cross join filtered on exact Name equality; a candidate that matches several
                // grant entries appears several times. The query is lazy and runs again for Any,
                // for Except, and whenever the view enumerates it.
                var userMailBoxGroup =
                    from
                            recipient
                        in
                            (IEnumerable<
                                ExchangeRecipientsModel
                                >)
                            ViewBag
                                .UserMailboxList
                        from
                            sendOnBehalf
                        in
                            (IEnumerable<
                                ExchangeRecipientsModel
                                >)
                            distributionListSendAsList
                        where
                            recipient
                                .Name ==
                            sendOnBehalf
                                .Name
                        select
                            recipient;

                if (userMailBoxGroup.Any(
                    ))
                {
                    // Except removes the assigned candidates using ExchangeRecipientsModel's
                    // equality and also collapses duplicates, because it is a set operation.
                    ViewBag.UserMailboxList =
                        ((IEnumerable<ExchangeRecipientsModel>)ViewBag
                            .UserMailboxList).Except
                        (
                         userMailBoxGroup);
                    ViewBag
                            .AssignedDistributionList =
                        userMailBoxGroup;
                }
                else
                {
                    // When there is a grant list but nothing matches, the view still gets an empty
                    // assigned list instead of null.
                    ViewBag.AssignedDistributionList =
                        new
                            List
                            <
                                ExchangeRecipientsModel
                                >();
                }
            }


            return
                View();
        }

        /// <summary>
        /// Prepares the accepted-senders picker. Candidates are user mailboxes only, and recipients
        /// matched by Name against GetDistributionGroupAcceptedSenderList move to
        /// AssignedDistributionList.
        /// </summary>
        public ActionResult DistributionListAcceptedSenders(
            int distributionListId)
        {
            ViewBag.DistributionListId =
                distributionListId;

            var organizationId =
                (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];
            ViewBag.OrganizationId =
                organizationId;

            var organizationModel =
                _exchangeDistributionListServiceClient
                    .GetOrganizationFromId(organizationId);

            var organizationName =
                organizationModel.Name;
            var domainName =
                organizationModel.DomainName;

            // Unlike the send-on-behalf page, security groups are not added, so only user
            // mailboxes can be chosen as accepted senders.
            var distributionListMailBoxes =
                _exchangeDistributionListServiceClient
                    .GetExchangeDistributionMailBoxList(
                        domainName, "",
                        RecipientTypesConst
                            .UserMailbox);


            if (distributionListMailBoxes == null)
            {
                TempData[
                    TempDataKeys
                        .DistributionListAcceptedSenders] =
                    String.Format(
                        MessageConstants
                            .SomethingWentWrong,
                        "");

                return View();
            }

            ViewBag.UserMailboxList =
                distributionListMailBoxes;

            var distributionListMailBoxes1 =
                _exchangeDistributionListServiceClient
                    .GetExchangeDistributionMailBoxList(
                        domainName, "",
                        RecipientTypesConst
                            .UserMailbox);


            if (distributionListMailBoxes1 == null)
            {
                TempData[
                    TempDataKeys
                        .DistributionListAcceptedSenders] =
                    String.Format(
                        MessageConstants
                            .SomethingWentWrong,
                        "");

                return View();
            }

            ViewBag.UserMailboxList =
                distributionListMailBoxes;
            // The accepted-sender list for this list id drives the assigned side, using the same
            // Name match and Except as the send-on-behalf page.
            var distributionListSendAsList =
                _exchangeDistributionListServiceClient
                    .GetDistributionGroupAcceptedSenderList(
                        distributionListId);

            if (distributionListSendAsList != null)
            {
                // Matching is by exact Name, so an accepted sender whose name differs in case
                // stays on the unassigned side.
                var userMailBoxGroup =
                    from
                            recipient
                        in
                            (IEnumerable<
                                ExchangeRecipientsModel
                                >)
                            ViewBag
                                .UserMailboxList
                        from
                            sendOnBehalf
                        in
                            (IEnumerable<
                                ExchangeRecipientsModel
                                >)
                            distributionListSendAsList
                        where
                            recipient
                                .Name ==
                            sendOnBehalf
                                .Name
                        select
                            recipient;

                if (userMailBoxGroup.Any(
                    ))
                {
                    ViewBag.UserMailboxList =
                        ((IEnumerable<ExchangeRecipientsModel>)ViewBag
                            .UserMailboxList).Except
                        (
                         userMailBoxGroup);
                    ViewBag
                            .AssignedDistributionList =
                        userMailBoxGroup;
                }
                else
                {
                    ViewBag.AssignedDistributionList =
                        new
                            List
                            <
                                ExchangeRecipientsModel
                                >();
                }
            }



            return View();
        }

        /// <summary>
        /// Prepares the rejected-senders picker with the domain's user mailboxes only. No current
        /// rejected-sender list is loaded here, so AssignedDistributionList is not set by this
        /// action.
        /// </summary>
        public ActionResult DistributionListRejectedSenders(
            int distributionListId)
        {
            ViewBag.DistributionListId =
                distributionListId;

            var organizationId =
                (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];
            ViewBag.OrganizationId =
                organizationId;

            var organizationModel =
                _exchangeDistributionListServiceClient
                    .GetOrganizationFromId(organizationId);

            var organizationName =
                organizationModel.Name;
            var domainName =
                organizationModel.DomainName;

            // Same empty-search mailbox query as the accepted-senders page; a null result shows
            // the generic message under the rejected-senders TempData key.
            var distributionListMailBoxes =
                _exchangeDistributionListServiceClient
                    .GetExchangeDistributionMailBoxList(
                        domainName, "",
                        RecipientTypesConst
                            .UserMailbox);


            if (distributionListMailBoxes == null)
            {
                TempData[
                    TempDataKeys
                        .DistributionListRejectedSenders] =
                    String.Format(
                        MessageConstants
                            .SomethingWentWrong,
                        "");

                return View();
            }

            ViewBag.UserMailboxList =
                distributionListMailBoxes;

            var distributionListMailBoxes1 =
                _exchangeDistributionListServiceClient
                    .GetExchangeDistributionMailBoxList(
                        domainName, "",
                        RecipientTypesConst
                            .UserMailbox);


            if (distributionListMailBoxes1 == null)
            {
                TempData[
                    TempDataKeys
                        .DistributionListRejectedSenders] =
                    String.Format(
                        MessageConstants
                            .SomethingWentWrong,
                        "");

                return View();
            }


            ViewBag.UserMailboxList =
                distributionListMailBoxes;


            return View();
        }

        /// <summary>
        /// Loads the administrator data for the list and renders it for editing. The organization
        /// id comes from the session.
        /// </summary>
        public ActionResult
            EditDistributionListAdministrator(
            int distributionListId)
        {
            int organizationId = (int)Session[SessionKeys.CurrentOrganizationId];
            ViewBag.OrganizationId =
                organizationId;

            // Before rendering, the list id is stamped as ExchangeObjectId and IsModuleAdmin is
            // set to true, so the POST handler receives both back.
            var model = _exchangeDistributionListServiceClient.GetDistributionGroupadmin(distributionListId);
            model.ExchangeObjectId = distributionListId;
            model.IsModuleAdmin = true;
            return View(model);
        }

        /// <summary>
        /// Builds one view row per current member of the list. Each row also carries the full
        /// member list and the MemberOf list, so any single row holds the whole context. When
        /// Members is null the view gets an empty list.
        /// </summary>
        public ActionResult EditDistributionListMember(
            int distributionListId)
        {
            // The organization id comes from the query string here; a missing value converts to 0
            // rather than throwing.
            var organizationId =
                Convert.ToInt32(Request.QueryString[QueryStringKeys.OrganizationId]);
            ViewBag.OrganizationId =
                organizationId;


            var model =
                _exchangeDistributionListServiceClient
                    .GetDistributionGroup(
                        distributionListId);

            var distributionListMailMembers = new List<DistributionListMemberModel>();

            // MemberOf must be non-null whenever Members is, because every row calls
            // MemberOf.ToList().
            if (model.Members != null)
            {
                distributionListMailMembers = new List<DistributionListMemberModel>();

                foreach (var member in model.Members)
                {
                    // Example: three members produce three rows, each with
                    // DistributionListMembersALL holding all three members and the same list and
                    // organization ids.
                    distributionListMailMembers.Add(new DistributionListMemberModel
                    {
                        DistributionListMembers = member,
                        DistributionListMembersALL = model.Members.ToList(),
                        DistributionListId = distributionListId,
                        OrganizationId = organizationId,
                        MemberOf = model.MemberOf,
                        MemberOfALL = model.MemberOf.ToList()
                    });
                }
            }
            

            return View(distributionListMailMembers);
        }

        /// <summary>
        /// Opens the member picker. When HasToBeRedirectedToManager returns true, it redirects to
        /// itself with the current user id as parentId; otherwise it renders an
        /// ExchangeRecipientType model built from id, formId and containerId.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetDistributionListMembers(int id,
                                                       string formId,
                                                       string containerId, string returnProperty)
        {
            // The redirect carries id, formId, containerId and parentId but not returnProperty, so
            // the redirected request renders with IsActiveDirectory left false.
            if (HasToBeRedirectedToManager(id, formId, containerId))
            {
                return RedirectToAction("GetDistributionListMembers",
                                        new
                                        {
                                            id = id,
                                            formId = formId,
                                            containerId = containerId,
                                            parentId =
                                        Session[
                                              SessionKeys.CurrentUserId]
                                        });
            }

            var uiDesign = new ExchangeRecipientType(id, formId, containerId);

            // Any non-null returnProperty, including an empty string, switches the picker to
            // Active Directory mode.
            if (returnProperty != null)
            {
                uiDesign.IsActiveDirectory = true;
            }

            return View(uiDesign);
        }

        /// <summary>
        /// Returns the candidate recipients as JSON for a picker, chosen by RecipientType: group
        /// members, group managers, or by default user mailboxes or existing administrators. Every
        /// query is scoped to the session organization's domain and the search text.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult ListDistributionListMembers(
            UserMailboxRecipientsModel recipientsModel, bool isAdmin = false)
        {
            // The organization always comes from the session and overwrites any value bound from
            // the request.
            recipientsModel.OrganizationId =
                (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];

            var organizationModel =
                _exchangeDistributionListServiceClient
                    .GetOrganizationFromId(
                        recipientsModel
                            .OrganizationId);

            var domainName =
                organizationModel.DomainName;

            // RecipientType selects one of three query sets; every branch returns JSON directly.
            switch (recipientsModel.RecipientType)
            {
                // The member branch gathers user mailboxes (or role assignments for admins),
                // security groups, distribution groups and contacts, then removes entries that
                // would appear twice.
                case RecipientConst
                    .DistributionListGroupMember:
                    var exchangeDlUserMailbox =
                        !isAdmin
                            ? _exchangeDistributionListServiceClient
                                .ListExchangeDistributionMailBoxList(
                                    domainName,
                                    recipientsModel
                                        .SearchText,
                                    RecipientTypesConst
                                        .UserMailbox)
                            : _exchangeDistributionListServiceClient
                                .ListExchangeDistributionManagementRoleAssignment(
                                    recipientsModel.SearchText,
                                    recipientsModel.Name,
                                    RoleTypeConstants
                                        .GroupMailManagementRole);

                    // Two universal-list queries are made, one for security groups and one for
                    // distribution groups.
                    var exchangeDlUniversalGroup =
                        _exchangeDistributionListServiceClient
                            .ListExchangeDistributionMailUniversalList(
                                domainName,
                                recipientsModel
                                    .SearchText,
                                RecipientTypesConst
                                    .MailUniversalSecurityGroup);

                    var exchangeDlUniversalDistGroup =
                        _exchangeDistributionListServiceClient
                            .ListExchangeDistributionMailUniversalList(
                                domainName,
                                recipientsModel
                                    .SearchText,
                                RecipientTypesConst
                                    .MailUniversalDistributionGroup);

                    var exchangeDlMailContact =
                        _exchangeDistributionListServiceClient
                            .ListExchangeDistributionMailContactList(
                                domainName,
                                recipientsModel
                                    .SearchText,
                                RecipientTypesConst
                                    .MailContact);

                    var distUserMailGroup =
                        from exuser
                            in
                                exchangeDlUserMailbox
                        join exusgroup
                            in
                                exchangeDlUniversalGroup.Where(
                                    a => a.CountryCode.ToLower() != "fi" )
                            on
                                exuser
                                    .PrimarySmtpAddress
                                    .ToLower()
                            equals
                                exusgroup
                                    .PrimarySmtpAddress
                                    .ToLower()
                        select
                            exuser;

                    // The as-cast reuses the join result when it is already an array; otherwise it
                    // is materialised once, so the join does not run again for Any and Except.
                    var enumerable = distUserMailGroup as
                                     ExchangeMailboxModel[] ??
                                     distUserMailGroup.ToArray();
                    if (enumerable.Any())
                    {
                        exchangeDlUserMailbox =
                            exchangeDlUserMailbox.Except(
                                enumerable);
                    }

                    // Distribution groups whose address equals any security group's address,
                    // whatever its country, are removed from the distribution-group part of the
                    // result.
                    var distDistGroup =
                        from exdgroup
                            in
                                exchangeDlUniversalDistGroup
                        join exugroup
                            in
                                exchangeDlUniversalGroup
                            on
                                exdgroup
                                    .PrimarySmtpAddress
                                    .ToLower()
                            equals
                                exugroup
                                    .PrimarySmtpAddress
                                    .ToLower()
                        select
                            exdgroup;

                    // The result is the remaining users, then contacts, then non-"fi" security
                    // groups minus the matched users, then the distribution groups not shadowed by
                    // security groups. The Except against users compares group entries with user
                    // entries under the element type's equality.
                    var exchangeDistributionListRecipients =
                        exchangeDlUserMailbox.Concat
                            (exchangeDlMailContact)
                            .Concat(
                             exchangeDlUniversalGroup
                                 .Where(a => a.CountryCode.ToLower() != "fi" )
                                 .Except(
                                     distUserMailGroup)
                                 .Concat(
                                  exchangeDlUniversalDistGroup
                                      .Except(
                                          distDistGroup)));

                    return Json(exchangeDistributionListRecipients,
                                JsonRequestBehavior
                                    .AllowGet);

                // The manager branch offers user mailboxes and non-"fi" security groups, and
                // removes users that match a security group whose address contains the literal
                // "SG-SUL1".
                case RecipientConst
                    .DistributionListGroupManager:
                    IEnumerable<ExchangeMailboxModel> exchangeDlUserMailbox1 =
                        _exchangeDistributionListServiceClient
                            .ListExchangeDistributionMailBoxList(
                                domainName,
                                recipientsModel
                                    .SearchText,
                                RecipientTypesConst
                                    .UserMailbox);
                    var exchangeDlUniversalGroup1 =
                        _exchangeDistributionListServiceClient
                            .ListExchangeDistributionMailUniversalList(
                                domainName,
                                recipientsModel
                                    .SearchText,
                                RecipientTypesConst
                                    .MailUniversalSecurityGroup);

                    // The "SG-SUL1" test uses Contains on the original casing, so it is
                    // case-sensitive, while the join on addresses is not.
                    var distUserMailGroup1 =
                        from exuser
                            in
                                exchangeDlUserMailbox1
                        join exusgroup
                            in
                                exchangeDlUniversalGroup1.Where(
                                    a =>
    a.CountryCode.ToLower() != "fi" && a.PrimarySmtpAddress.Contains("SG-SUL1"))
                            on
                                exuser
                                    .PrimarySmtpAddress
                                    .ToLower()
                            equals
                                exusgroup
                                    .PrimarySmtpAddress
                                    .ToLower()
                        select
                            exuser;

                    // The users are materialised once; when there are none, the Except step is
                    // skipped and the empty array is used as it is.
                    var arrayExchengeTotalMembers = exchangeDlUserMailbox1 as
                                     ExchangeMailboxModel[] ??
                                     exchangeDlUserMailbox1.ToArray();
                    if (arrayExchengeTotalMembers.Any())
                    {
                        exchangeDlUserMailbox1 =
                            arrayExchengeTotalMembers.Except(
                                distUserMailGroup1);
                    }

                    UseridEmailAddress(exchangeDlUserMailbox1);
                    // Every non-"fi" security group is appended, including those whose users were
                    // removed above, so the group stands in for the user.
                    var exchangeDistributionListManagerRecipients =
                        exchangeDlUserMailbox1.Concat(
                         exchangeDlUniversalGroup1.Where(
                             a =>
    a.CountryCode.ToLower() != "fi"));

                    return
                        Json(
                            exchangeDistributionListManagerRecipients,
                            JsonRequestBehavior
                                .AllowGet);
                // Default branch: with isAdmin, the existing administrators of the list named in
                // recipientsModel.Name are used; otherwise the domain's user mailboxes filtered by
                // search text.
                default:
                    var exchangeDlUserMailbox2 =
                        isAdmin ? _exchangeDistributionListServiceClient.GetExistingDLAdmins(recipientsModel.Name) : _exchangeDistributionListServiceClient
                            .ListExchangeDistributionMailBoxList(
                                domainName,
                                recipientsModel
                                    .SearchText,
                                RecipientTypesConst
                                    .UserMailbox);


                    // The admin path concatenates the materialised array with its own source and
                    // applies Distinct. When the service returns an array, the same references
                    // appear twice and Distinct brings each back to one.
                    if (isAdmin)
                    {
                        var arrayExchengeTotalMember2 = exchangeDlUserMailbox2 as
                                     ExchangeManagementRoleAssignmentModel[] ??
                                     exchangeDlUserMailbox2.ToArray();

                        UseridEmailAddress(arrayExchengeTotalMember2);
                        var exchangeDistributionListManagerRecipients1 =
                            arrayExchengeTotalMember2.Concat(
                             exchangeDlUserMailbox2);


                        if (exchangeDistributionListManagerRecipients1.Any())
                        {
                            exchangeDistributionListManagerRecipients1 = exchangeDistributionListManagerRecipients1.Distinct();
                        }


                        return Json(exchangeDistributionListManagerRecipients1, JsonRequestBehavior.AllowGet);

                    }

                    else
                    {
                        // The non-admin path self-joins the mailbox list against its own entries
                        // whose country is not "fi" and whose lowercased address contains
                        // "sg-sul1"; those entries are then removed.
                        var distUserMailGroup2 =
                       from exuser
                           in
                               exchangeDlUserMailbox2
                       join exusgroup
                           in
                               exchangeDlUserMailbox2.Where(
                                   a =>
a.CountryCode.ToLower() != "fi" && a.PrimarySmtpAddress.ToLower().Contains("sg-sul1"))
                           on
                               exuser
                                   .PrimarySmtpAddress
                                   .ToLower()
                           equals
                               exusgroup
                                   .PrimarySmtpAddress
                                   .ToLower()
                       select
                           exuser;

                        var arrayExchengeTotalMember2 = exchangeDlUserMailbox2 as
                                     ExchangeMailboxModel[] ??
                                     exchangeDlUserMailbox2.ToArray();
                        if (arrayExchengeTotalMember2.Any())
                        {
                            exchangeDlUserMailbox2 =
                                arrayExchengeTotalMember2.Except(
                                    distUserMailGroup2);
                        }
                        UseridEmailAddress(exchangeDlUserMailbox2);
                        // The list is concatenated with itself and then made distinct, so the
                        // reply has one entry per recipient under the element type's equality.
                        // Example: [u1] becomes [u1, u1] and then [u1].
                        var exchangeDistributionListManagerRecipients1 =
                            exchangeDlUserMailbox2.Concat(
                             exchangeDlUserMailbox2);


                        if (exchangeDistributionListManagerRecipients1.Any())
                        {
                            exchangeDistributionListManagerRecipients1 = exchangeDistributionListManagerRecipients1.Distinct();
                        }


                        return
                            Json(
                                exchangeDistributionListManagerRecipients1,
                                JsonRequestBehavior
                                    .AllowGet);
                    }
            }
        }

        /// <summary>
        /// Opens the administrator picker. The redirect rule is the same as in the member picker,
        /// but the model's RecipientType is DistributionListManager, so later list requests take
        /// the manager branch.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetDistributionListAdministrators(int id,
                                                              string formId,
                                                              string containerId, string returnProperty)
        {
            if (HasToBeRedirectedToManager(id, formId, containerId))
            {
                return RedirectToAction("GetDistributionListAdministrators",
                                        new
                                        {
                                            id = id,
                                            formId = formId,
                                            containerId = containerId,
                                            parentId =
                                        Session[
                                              SessionKeys.CurrentUserId]
                                        });
            }

            // Setting RecipientType here is the only difference from the member picker's model.
            var uiDesign = new ExchangeRecipientType(id, formId, containerId)
            {
                RecipientType = RecipientConst.DistributionListManager
            };

            if (returnProperty != null)
            {
                uiDesign.IsActiveDirectory = true;
            }

            return View(uiDesign);
        }

        /// <summary>
        /// Builds the drop-down sources for the recipient picker from one
        /// GetExchangeRecipientsListData call for the session domain. Each list starts with a fixed
        /// placeholder text. The names list depends on isActiveDirectory and isManager, while the
        /// type, department and country lists always come from the entries that are not mailboxes.
        /// </summary>
        public JsonResult GetRecipientType(bool isActiveDirectory = false, bool isManager = false)
        {
            ExchangeRecipientsModel model = new ExchangeRecipientsModel();
            var organizationId =
                (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];

            var organizationModel =
                _exchangeDistributionListServiceClient
                    .GetOrganizationFromId(
                        organizationId);

            var domainName =
                organizationModel.DomainName;

            // The second argument is passed as true; the result feeds every list built below.
            var distributionListMailBoxes1 =
                _exchangeDistributionListServiceClient
                    .GetExchangeRecipientsListData(domainName, true);

            // A null result returns failure JSON with the EntityAddFailed text under both message
            // keys.
            if (distributionListMailBoxes1 == null)
            {
                return Json(new
                {
                    success = false,
                    responseText =
                       ResourceHelper.GetMessage
                        (
                         MessagesKeys
                             .EntityAddFailed),
                    responseMessage =
                      ResourceHelper.GetMessage
                        (
                         MessagesKeys
                             .EntityAddFailed)
                }, JsonRequestBehavior
                                        .AllowGet);
            }

            // Contains is case-sensitive, so types such as "UserMailbox" or "RoomMailbox" are left
            // out of the non-mailbox set.
            var exUserContactList = distributionListMailBoxes1.Where(a => !a.RecipientType.Contains("Mailbox")).ToList();

            if (!isActiveDirectory)
            {
                // Manager mode names only entries whose type is exactly "UserMailbox", whose
                // DomainName lacks "msp" and whose EmailAddress contains "SG-SUL1"; a null
                // DomainName or EmailAddress throws.
                if (isManager)
                {
                    var exchangeDlUserMailbox1 =
                        distributionListMailBoxes1.Where(e => e.RecipientType == "UserMailbox" && (e.DomainName.Contains("msp") == false && e.EmailAddress.Contains("SG-SUL1")))?.ToList();

                    model.RecipientData = new[] { "Select Recipient Type" }
                        .Concat(exchangeDlUserMailbox1?.Select(a => a.Name))
                        .ToList();
                }
                else
                {
                    // The normal mode names the non-mailbox entries whose DomainName does not
                    // contain "msp".
                    model.RecipientData = new[] { "Select Recipient Type" }
                     .Concat(exUserContactList.Where(d => d.DomainName.Contains("msp") == false)?.Select(a => a.Name))
                     .ToList();
                }
            }
            else
            {
                // Active Directory mode skips every filter and names all returned entries.
                model.RecipientData = new[] { "Select Recipient Type" }
                        .Concat(distributionListMailBoxes1.Select(a => a.Name))
                        .ToList();
            }
            // Types are deduplicated after the placeholder is prepended. Example: types
            // [MailContact, MailContact, MailUser] give ["Select Recipient Type", "MailContact",
            // "MailUser"].
            model.RecipientTypeData =
                new[] { "Select Recipient Type" }
                    .Concat(exUserContactList.Select(a => a.RecipientType)
                                .Distinct())
                    .ToList();
            // Departments and country codes use the same prepend-and-distinct pattern; a null
            // department or code stays in the list as a null item.
            model.RecipientDepartmentData =
                new[] { "Select Department" }
                    .Concat(exUserContactList.Select(a => a.DepartmentName)
                                .Distinct())
                    .ToList();
            model.RecipientCountryData =
                new[] { "Select Country Code" }
                    .Concat(exUserContactList.Select(a => a.CountryCode)
                                .Distinct())
                    .ToList();

            return Json(model, JsonRequestBehavior
                                        .AllowGet);
        }

        /// <summary>
        /// Loads one distribution list for the advanced-properties form. For organizations with an
        /// MSOL record it also lists subscribed SKU names in ViewBag.IsOnMicrosoft, then adjusts
        /// the hidden flag, State and display name before rendering.
        /// </summary>
        public ActionResult EditAdvanceProperties(
            int distributionListId)
        {

            var organizationGetId =
                (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];
            ViewBag.OrganizationId = Session[
                            SessionKeys.CurrentOrganizationId];

            var userProfileModelList = new List<UserProfileModel>();
            var organizationId = (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];
                        var organizationModel =
                    _exchangeDistributionListServiceClient
                        .GetOrganizationFromId(
                            organizationGetId);

                        var domainName =
                            organizationModel.DomainName;

            var msolModel = _exchangeDistributionListServiceClient
                .GetOrganizationMSOLById(domainName);
            // The SKU lookup runs only when the MSOL record has a non-zero OrganizationId;
            // otherwise the view gets an empty list.
            if (msolModel.OrganizationId != 0)
            {
                // The quota query filters on the session organization id, sorts by Name ascending,
                // and returns the list id and name columns.
                var optionsin1 = new AyncComboboxOptionModel
                {
                    EntityColumns =
                        new[]
                        {
                            new KeyModel
                                { Key = ColumnKeys.Name, Value = "", IsDescending = false }
                        },
                    ColumnsToReturn =
                        new[] { ColumnKeys.DistributionListId, ColumnKeys.Name },
                    Filters = new List<KeyModel>
                    {
                        new KeyModel
                            { Key = ColumnKeys.OrganizationId, Value = organizationId.ToString() }
                    }
                };
                // The second query searches by domain name only.
                var options = new AyncComboboxOptionModel
                {
                    searchstring = domainName,
                };
                AyncComboboxSumModel comboboxSumModel =
                    new AyncComboboxSumModel();
                // The names and key columns of the first result are passed as two lists in the
                // same order to the master-quota lookup, so position i in one matches position i
                // in the other.
                comboboxSumModel = new ManageOrganizationServiceClient()
                .GetQuotaServicesByQuotaIdAndOrganizationId(optionsin1, null, true);
                var Clients = comboboxSumModel.ComboboxData;
                var ssubscribedSkuName = Clients.Select(x => x.Name).ToList();
                var skuId = Clients.Select(x => x.KeyColumn).ToList();

                comboboxSumModel = new ManageOrganizationServiceClient()
                 .GetMasterQuotaServicesByAccountSKUIdAndDomainName(options, ssubscribedSkuName, skuId);
                var Clients1 = comboboxSumModel.ComboboxData;

                // Ids follow result order starting at 1. Example: master names [A, B] become
                // entries with Id 1 and Id 2.
                int index = 0;
                foreach (var item in Clients1)
                {
                    index++;
                    var isPresent = userProfileModelList.Any(a => a.Id == index);
                    if (!isPresent)
                    {
                        userProfileModelList.Add(
                        new UserProfileModel
                        {
                            Name = item.Name,
                            Id = index
                        });
                    }
                }
            }
            // QuotaId is fixed at 1 for the view.
            ViewBag.IsOnMicrosoft = userProfileModelList;
            ViewBag.QuotaId = 1;


            // The list record is loaded by id, independently of the SKU lookup above.
            var distributionListMailBox =
                _exchangeDistributionListServiceClient
                    .GetDistribution(
                        distributionListId);
            // A Warning of exactly "NULL" means the list is not hidden; any other value, including
            // null, turns HiddenFromAddressListsEnabled on. The POST action writes "Hide" or
            // "NULL" into Warning, which keeps the two in step.
            distributionListMailBox.HiddenFromAddressListsEnabled = (distributionListMailBox.Warning == "NULL") ? false : true;
            distributionListMailBox.Notes = distributionListMailBox.Notes;
            distributionListMailBox.ManagedBy = distributionListMailBox.ManagedBy;
            // State is fixed at 1 before the view renders.
            distributionListMailBox.State = 1;
            // The simple display name is looked up by the list's primary address among
            // MailUniversalDistributionGroup recipients in the domain.
            var simpleDisplayName =
                        _exchangeDistributionListServiceClient
                            .GetExchangeSimpleDisplayName(
                            domainName, distributionListMailBox.PrimaryEmailAddress,
                                RecipientTypesConst
                                    .MailUniversalDistributionGroup);
            // When several names come back, the last one wins; with none, DisplayName keeps the
            // loaded value.
            foreach (var element in simpleDisplayName)
            {
                distributionListMailBox.DisplayName = element.SimpleDisplayName;
            }

            return View(distributionListMailBox);
        }

        /// <summary>
        /// Returns resource combobox data as JSON for GET requests; the organizationId parameter is
        /// not passed to the service.
        /// </summary>
        [HttpGet]
        public JsonResult GetAllExgCResources(int organizationId)
        {
            // The query asks for the first 1000 rows (0 to 999) with the resource name, mail X500
            // and two room-list columns.
            var options = new AyncComboboxOptionModel
            {
                ColumnsToReturn = new[] { ColumnKeys.ResourceName, ColumnKeys.ResourceMailX500 , ColumnKeys.RoomListWithNoOwner , ColumnKeys.RoomListWithOwners},
                LimitStart = 0,
                LimitEnd = 999
            };
            AyncComboboxSumModel comboboxSumModel =
                _exchangeDistributionListServiceClient
                    .GetManageResourceData(null, options);

            return Json(comboboxSumModel, JsonRequestBehavior.AllowGet); ;
        }

        /// <summary>
        /// Only the list id reaches the view; the address grid is loaded by
        /// ListDistributionListEmailAddresses.
        /// </summary>
        public ActionResult EditDistributionListEmailAddresses(
            int distributionListId)
        {
            ViewBag.DistributionListId =
                distributionListId;
            return View();
        }

        /// <summary>
        /// Creates one distribution list from the posted form. In order, it checks server roles, an
        /// inactive UPN and the country code, builds the full address, may return early when the
        /// service reports the group already created, rejects existing or over-long addresses,
        /// normalises optional fields, limits extra addresses to 10, and queues creation through
        /// the NlApp distribution-list endpoint. Each outcome is answered as JSON.
        /// </summary>
        [HttpPost]
        public ActionResult AddDistributionList(
            ExchangeDistributionListModel model)
        {
            // Name and domain come from the session organization.
            var organizationGetId =
                (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];

            var organizationModel =
                _exchangeDistributionListServiceClient
                    .GetOrganizationFromId(
                        organizationGetId);

            var organizationName =
                organizationModel.Name;
            var domainName =
                organizationModel.DomainName;

            // Server roles and the country lookup use the posted model.OrganizationId instead of
            // the session id.
            var exchageMailBoxes = _exchangeDistributionListServiceClient.GetServerRoles(RoleTypes.DistributionList, model.OrganizationId);
            var strNlMailPath1 = ConfigurationHelper.GetKeyValue(
                    ConfigurationKeys.NlAppServer);
            var objNlMailContollerProvider = new NlAppHelper(strNlMailPath1, EndpointResources.ContactFolder);
            // This result is used only by the sender-authentication check further down.
            var anyCountryAvailable = _exchangeDistributionListServiceClient.GetCountryCodePerOrganization(model.OrganizationId);

            // For MavenMailBoxId 0 or 3, at least one role must have a SelectedServerCountry that
            // lowercases to "finland". A null country throws, and the exception is not caught
            // here.
            if ((model.MavenMailBoxId == 0 || model.MavenMailBoxId == 3) && exchageMailBoxes.Count(a => a.SelectedServerCountry.ToLower() == "finland" ) == 0)
            {
                return Json(new
                                {
                                    success = false,
                                    data =
                                        MessageConstants
                                            .GotAllErrorCode,
                                },
                    JsonRequestBehavior.AllowGet);

            }
            // The UPN check runs only when a UserPrincipalName is posted.
            if (!string.IsNullOrEmpty(model.UserPrincipalName))
            {
                var path = ConfigurationHelper.GetKeyValue(
                   ConfigurationKeys.NlAppServer);
                var nlMailController =
                    new NlAppHelper(path, EndpointResources
                                              .MailBoxFolder);
                // Contact UPNs for the session organization are fetched through the mailbox
                // endpoint with the GetContactUpns method id.
                var upnStatus =
                    nlMailController.ExecuteMailApp<List<UserModel>>(
                        (int)
                        EnumUi.DataSetMethods
                              .GetContactUpns,
                        new object[] { organizationGetId });

                // Creation stops when any returned entry has the same user name, compared ignoring
                // case, and a false UserAccountStatus.
                if (upnStatus.Any(u => !u.UserAccountStatus && string.Equals(u.UserName, model.UserPrincipalName, StringComparison.OrdinalIgnoreCase)))
                {
                    return Json(new
                    {
                        success = false,
                        responseText =
                          ResourceHelper.GetMessage
                            (
                             MessagesKeys
                                 .UpnNotActive),
                        responseMessage =
                          ResourceHelper.GetMessage
                            (
                             MessagesKeys
                                 .UpnNotActive)
                    }, JsonRequestBehavior
                                            .AllowGet);
                }
            }

            // The flag is compared as the exact string "false"; when sender authentication is off
            // and the organization has no country code, creation stops with CountryCodeRequired.
            if (model.RequireSenderAuthenticationEnabled == "false" && anyCountryAvailable == false)
            {
                return Json(new
                {
                    success = false,
                    responseText =
                      MessageConstants.CountryCodeRequired,
                    responseMessage =
                      MessageConstants.CountryCodeRequired
                }, JsonRequestBehavior
                                        .AllowGet);
            }

            // The existence check uses the address exactly as posted, before the domain is
            // appended below; its result is only consulted after the created-group shortcut.
            var validateExchangeDistributionList =
                _exchangeDistributionListServiceClient
                    .CheckExistingExchangeDistributionList(
                        organizationName,
                        RecipientTypesConst
                            .MailUniversalDistributionGroup,
                        model.EmailAddress);
            if (model.EmailAddress.Contains("NX"))
            {
                model.EmailAddress = model.EmailAddress;
                model.TempList = model.EmailAddress;
            }
            else
            {
                model.EmailAddress = model.EmailAddress + "@" + domainName;
                model.TempList = model.EmailAddress;
            }

            // GetDistributionGroup(model) reports through IsDistributionGroupCreated whether the
            // group already exists in the service.
            var distributionListMailBoxes =
                _exchangeDistributionListServiceClient
                    .GetDistributionGroup(model);
            // When the group is reported as created and logs exist, a log entry is sent through
            // the NlApp contact endpoint; a return value of 0 ends the action with success.
            if (distributionListMailBoxes.IsDistributionGroupCreated)
            {
                var exchangeLog =
                    _exchangeDistributionListServiceClient
                        .GetExchangeLogs(organizationGetId);
                if (exchangeLog != null)
                {
                    var exchagneLogValues =
                        new ExchangeLogModel
                            {
                                UserAccountId =
                                    (int)
                                    Session[
                                        SessionKeys
                                            .CurrentUserAccountId],
                                OrganizationId =
                                    organizationGetId,
                                Message =
                                   "DL Created with all false",
                                LogDateTime =
                                    System.DateTime.Now,
                                LogType =
                                    AppStatus
                                        .HyperVLog
                            };
                    // HCBaseException from the log call is swallowed, and a non-zero return also
                    // falls through to the checks below.
                    try
                    {
                        if (objNlMailContollerProvider.ExecuteMailApp<int>((int)EndpointResources.CreateLogs, new object[] { exchagneLogValues }) == 0)
                            return
                            Json(new
                            {
                                success = true
                            },
                                JsonRequestBehavior
                                    .AllowGet);
                    }
                    catch (HCBaseException e)
                    {

                    }

                }
            }

            // Any existing list with the posted address fails with
            // ExchangeDistributionAlreadyExist.
            if (validateExchangeDistributionList.Any())
            {
                return
                    Json(new
                             {
                                 success
                                     =
                                     false,
                                 responseText
                                     =
                                    ResourceHelper.GetMessage
                                    (
                                     MessagesKeys
                                         .ExchangeDistributionAlreadyExist),
                                 responseMessage
                                     =
                                    ResourceHelper.GetMessage
                                    (
                                     MessagesKeys
                                         .ExchangeDistributionAlreadyExist)
                             },
                         JsonRequestBehavior
                             .AllowGet);
            }
            // The length is checked on the full address after the domain was added. Example: a
            // 55-character local part plus "@x.test" gives 62 and passes, while a 60-character
            // local part gives 67 and fails with the SAM account length message.
            if (model.EmailAddress.Length > 64)
            {
                return
                    Json(new
                    {
                        success
                            =
                            false,
                        responseText
                            =
                           ResourceHelper.GetMessage
                           (
                            MessagesKeys
                                .SamAccountLengthValidation),
                        responseMessage
                            =
                           ResourceHelper.GetMessage
                           (
                            MessagesKeys
                                .SamAccountLengthValidation)
                    },
                        JsonRequestBehavior
                            .AllowGet);
            }



            // A form with no bookmarked list id and no bookmarked organization gets -1 as its
            // bookmark id.
            if (model.BookmarkedDistributionListId == 0
                && model.BookmarkedOrganization
                == null)
            {
                model.BookmarkedDistributionListId =
                    -1;
            }
            // A blank name defaults to the full address.
            if (string.IsNullOrWhiteSpace(model.Name))
            {
                model.Name = model.EmailAddress;
            }

            // An SMS value of "-1" clears the number and turns the SMS flag off; any other value,
            // including null, turns the flag on.
            if (model.MobileSms == "-1")
            {
                model.MobileSms = null;
                model.IsMobileSms = false;
            }
            else
            {
                model.IsMobileSms = true;
            }
            
            var orgGetVaiEmail = new List<ExchangeDistributionListEmailAddressModel>();

            // Extra addresses arrive in one string separated by '|'.
            if (string.IsNullOrEmpty(model.EmailAddressesStr) == false)
            {

                var emailaData = model.EmailAddressesStr.Split('|');
                // More than 10 parts are rejected. Example: eleven addresses fail with
                // RecipientEmailLengthExceeded, while ten pass.
                if (emailaData.Length > 10)
                {
                    return
                    Json(new
                    {
                        success
                            =
                            false,
                        data = MessageConstants.RecipientEmailLengthExceeded,
                    },
                        JsonRequestBehavior
                            .AllowGet);
                }

                model.EmailAddressesStr = emailaData.Aggregate((i, j) => i + "^" + j);
                orgGetVaiEmail = _exchangeDistributionListServiceClient.GetOrgByEmail(model.EmailAddressesStr);
            }
            

            var strNlPath = ConfigurationHelper.GetKeyValue(
                   ConfigurationKeys.NlAppServer);
            // Creation goes to the NlApp server at the configured NlAppServer path, using the
            // distribution-list folder endpoint.
            var objNlControllerProvider =
                new NlAppHelper(
                    strNlPath,
                    EndpointResources
                        .DistributionListFolder);

            // The endpoint value is also passed as the method id, with the model and two null
            // arguments.
            var result =
                    objNlControllerProvider
                        .ExecuteMailApp<MailCreateQueueResultMode>((int)EndpointResources.DistributionListFolder, new object[] { model, null, null });

            // On success, a log entry is written through the service when logs exist, a log
            // failure is ignored, and the reply is success true.
            if (result.IsSuccess)
            {
                var exchangeLog =
                    _exchangeDistributionListServiceClient
                        .GetExchangeLogs(organizationGetId);
                if (exchangeLog != null)
                {
                    var exchagneLogValues =
                        new ExchangeLogModel
                            {
                                UserAccountId =
                                    (int)
                                    Session[
                                        SessionKeys
                                            .CurrentUserAccountId],
                                OrganizationId =
                                    organizationGetId,
                                Message =
                                    AppConstants
                                        .NewMethodCreated,
                                LogDateTime =
                                    System.DateTime.Now,
                                LogType =
                                    AppStatus
                                        .HyperVLog
                            };
                    // Exceptions from logging are swallowed so that a log failure cannot turn a
                    // successful creation into an error reply.
                    try
                    {
                        _exchangeDistributionListServiceClient
                            .CreateLogs(
                                exchagneLogValues);
                    }
                    catch (Exception e)
                    {
                    }

                }
                return Json(new { success = true }, JsonRequestBehavior.AllowGet);
            }
            else
            {
                // On failure, an error log entry is sent through the NlApp endpoint. Whether that
                // call returns 0, returns another value or throws HCBaseException, the client gets
                // the same generic failure reply.
                var exchangeLog =
                    _exchangeDistributionListServiceClient
                        .GetExchangeLogs(organizationGetId);
                if (exchangeLog != null)
                {
                    var exchagneLogValues =
                        new ExchangeLogModel
                            {
                                UserAccountId =
                                    (int)
                                    Session[
                                        SessionKeys
                                            .CurrentUserAccountId],
                                OrganizationId =
                                    organizationGetId,
                                Message =
                                    AppConstants
                                        .FailedToCreateExchangeMethod,
                                LogDateTime =
                                    System.DateTime.Now,
                                LogType =
                                    AppStatus
                                        .HyperVLogError
                            };
                    try
                    {
                        // The early return applies only when the log call returns 0; otherwise the
                        // generic failure below is reached.
                        if(objNlControllerProvider.ExecuteMailApp<int>((int) EndpointResources.CreateLogs, new object[] { exchagneLogValues }) == 0)
                        return Json(new
                                        {
                                            success =
                                                false,
                                            responseText =
                                                ResourceHelper.GetMessage
                                                    (
                                                     MessagesKeys
                                                         .SomethingWentWrong),
                                            responseMessage =
                                                   ResourceHelper.GetMessage
                                                (
                                                 MessagesKeys
                                                     .SomethingWentWrong)
                                        }, JsonRequestBehavior
                                                .AllowGet);
                    }
                    catch (HCBaseException e)
                    {

                    }

                }
            }
            // The common failure reply with the SomethingWentWrong text under both message keys.
            return Json(new
                            {
                                success = false,
                                responseText =
                                    ResourceHelper.GetMessage
                                (
                                 MessagesKeys
                                     .SomethingWentWrong),
                                responseMessage =
                                    ResourceHelper.GetMessage
                                (
                                 MessagesKeys
                                     .SomethingWentWrong)
                            }, JsonRequestBehavior
                                    .AllowGet);
        }

        /// <summary>
        /// Saves send-on-behalf grants for a list: names in SelectedList are added and names in
        /// UnassignedList are removed in one service call. The outcome is logged when the
        /// organization has exchange logs, and the client gets success or the generic failure.
        /// </summary>
        [HttpPost]
        public ActionResult SaveDistributionListSendOnBehalf(
            ExchangeDistributionListSendOnBehalfModel
                distributionListRecipients)
        {
            var organizationGetId =
                (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];

            ViewBag.OrganizationId =
                organizationGetId;

            var organizationModel =
                _exchangeDistributionListServiceClient
                    .GetOrganizationFromId(
                        organizationGetId);

            var organizationName =
                organizationModel.Name;
            var domainName =
                organizationModel.DomainName;

            // Null selections become empty arrays, so the service always receives two arrays, even
            // when the form posts only additions or only removals.
            var addList =
                distributionListRecipients
                    .SelectedList;
            if (addList == null)
            {
                addList = new string[0];
            }

            var removeList =
                distributionListRecipients
                    .UnassignedList;
            if (removeList == null)
            {
                removeList = new string[0];
            }

            // Arguments: the managed-by address, the list name, then the additions and the
            // removals.
            var result =
                _exchangeDistributionListServiceClient
                    .SaveExchangeDistributionGroupOnBehalf(
                        distributionListRecipients
                            .ManagedByEmailAddr,
                        distributionListRecipients
                            .DistributionListName,
                        addList, removeList);

            // A success is logged with ReadMethodCreated and a failure with
            // FailedToReadExchangeMethod; logging exceptions are swallowed in both cases.
            if (result.IsSuccess == true)
            {
                var exchangeLog =
                    _exchangeDistributionListServiceClient
                        .GetExchangeLogs(organizationGetId);
                if (exchangeLog != null)
                {
                    var exchagneLogValues =
                        new ExchangeLogModel
                            {
                                UserAccountId =
                                    (int)
                                    Session[
                                        SessionKeys
                                            .CurrentUserAccountId],
                                OrganizationId =
                                    organizationGetId,
                                Message =
                                    AppConstants
                                        .ReadMethodCreated,
                                LogDateTime =
                                    System.DateTime.Now,
                                LogType =
                                    BRARENEX.Web.Common.Enums.AppStatus
                                        .HyperVLog
                            };
                    // A logging exception must not change the reply, so it is caught and dropped.
                    try
                    {
                        _exchangeDistributionListServiceClient
                            .CreateLogs(
                                exchagneLogValues);
                    }
                    catch (Exception e)
                    {
                    }

                }




                return
                    Json(new
                             {
                                 success
                                     = true
                             },
                         JsonRequestBehavior
                             .AllowGet);
            }
            else
            {
                // After the failure log, control reaches the generic failure reply below.
                var exchangeLog =
                    _exchangeDistributionListServiceClient
                        .GetExchangeLogs(organizationGetId);
                if (exchangeLog != null)
                {
                    var exchagneLogValues =
                        new ExchangeLogModel
                            {
                                UserAccountId =
                                    (int)
                                    Session[
                                        SessionKeys
                                            .CurrentUserAccountId],
                                OrganizationId =
                                    organizationGetId,
                                Message =
                                    AppConstants
                                        .FailedToReadExchangeMethod,
                                LogDateTime =
                                    System.DateTime.Now,
                                LogType =
                                    BRARENEX.Web.Common.Enums.AppStatus
                                        .HyperVLogError
                            };
                    try
                    {
                        _exchangeDistributionListServiceClient
                            .CreateLogs(
                                exchagneLogValues);
                    }
                    catch (Exception e)
                    {
                    }

                }

            }
            // Shared failure reply for this action.
            return Json(new
                            {
                                success = false,
                                responseText =
                                    ResourceHelper.GetMessage
                                (
                                 MessagesKeys
                                     .SomethingWentWrong),
                                responseMessage =
                                    ResourceHelper.GetMessage
                                (
                                 MessagesKeys
                                     .SomethingWentWrong)
                            }, JsonRequestBehavior
                                    .AllowGet);
        }

        /// <summary>
        /// Saves accepted senders with the same add and remove arrays, logging and replies as the
        /// send-on-behalf save.
        /// </summary>
        [HttpPost]
        public ActionResult
            DistributionListAcceptedSenders(
            ExchangeDistributionListAcceptedSenderModel
                distributionListAcceptedSender)
        {
            var organizationGetId =
                (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];

            ViewBag.OrganizationId =
                organizationGetId;

            var organizationModel =
                _exchangeDistributionListServiceClient
                    .GetOrganizationFromId(
                        organizationGetId);

            var organizationName =
                organizationModel.Name;
            var domainName =
                organizationModel.DomainName;

            var addList =
                distributionListAcceptedSender
                    .SelectedList;
            if (addList == null)
            {
                addList = new string[0];
            }

            var removeList =
                distributionListAcceptedSender
                    .UnassignedList;
            if (removeList == null)
            {
                removeList = new string[0];
            }

            // The add and remove arrays go to DistributionListAcceptedSenders together with the
            // managed-by address and the list name.
            var result =
                _exchangeDistributionListServiceClient
                    .DistributionListAcceptedSenders(
                        distributionListAcceptedSender
                            .ManagedByEmailAddr,
                        distributionListAcceptedSender
                            .DistributionListName,
                        addList, removeList);

            // The same log messages are used as for send-on-behalf, so the log does not show which
            // grant type changed.
            if (result.IsSuccess == true)
            {
                var exchangeLog =
                    _exchangeDistributionListServiceClient
                        .GetExchangeLogs(organizationGetId);
                if (exchangeLog != null)
                {
                    var exchagneLogValues =
                        new ExchangeLogModel
                            {
                                UserAccountId =
                                    (int)
                                    Session[
                                        SessionKeys
                                            .CurrentUserAccountId],
                                OrganizationId =
                                    organizationGetId,
                                Message =
                                    AppConstants
                                        .ReadMethodCreated,
                                LogDateTime =
                                    System.DateTime.Now,
                                LogType =
                                    AppStatus
                                        .HyperVLog
                            };
                    try
                    {
                        _exchangeDistributionListServiceClient
                            .CreateLogs(
                                exchagneLogValues);
                    }
                    catch (Exception)
                    {
                    }

                }




                return
                    Json(new
                             {
                                 success
                                     = true
                             },
                         JsonRequestBehavior
                             .AllowGet);
            }
            else
            {
                // On failure, logging is attempted and the generic failure is returned.
                var exchangeLog =
                    _exchangeDistributionListServiceClient
                        .GetExchangeLogs(organizationGetId);
                if (exchangeLog != null)
                {
                    var exchagneLogValues =
                        new ExchangeLogModel
                            {
                                UserAccountId =
                                    (int)
                                    Session[
                                        SessionKeys
                                            .CurrentUserAccountId],
                                OrganizationId =
                                    organizationGetId,
                                Message =
                                    AppConstants
                                        .FailedToReadExchangeMethod,
                                LogDateTime =
                                    System.DateTime.Now,
                                LogType =
                                    AppStatus
                                        .HyperVLogError
                            };
                    try
                    {
                        _exchangeDistributionListServiceClient
                            .CreateLogs(
                                exchagneLogValues);
                    }
                    catch (Exception)
                    {
                    }

                }

            }
            return Json(new
                            {
                                success = false,
                                responseText =
                                    ResourceHelper.GetMessage
                                (
                                 MessagesKeys
                                     .SomethingWentWrong),
                                responseMessage =
                                    ResourceHelper.GetMessage
                                (
                                 MessagesKeys
                                     .SomethingWentWrong)
                            }, JsonRequestBehavior
                                    .AllowGet);
        }

        /// <summary>
        /// Saves rejected senders with the same add and remove arrays, logging and replies as the
        /// accepted-senders save.
        /// </summary>
        [HttpPost]
        public ActionResult
            DistributionListRejectedSenders(
            ExchangeDistributionListRejectedSenderModel
                distributionListRejectedSender)
        {
            var organizationGetId =
                (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];

            ViewBag.OrganizationId =
                organizationGetId;

            var organizationModel =
                _exchangeDistributionListServiceClient
                    .GetOrganizationFromId(
                        organizationGetId);

            var organizationName =
                organizationModel.Name;
            var domainName =
                organizationModel.DomainName;

            var addList =
                distributionListRejectedSender
                    .SelectedList;
            if (addList == null)
            {
                addList = new string[0];
            }

            var removeList =
                distributionListRejectedSender
                    .UnassignedList;
            if (removeList == null)
            {
                removeList = new string[0];
            }

            // Null selections were turned into empty arrays above, so this call always receives
            // arrays.
            var result =
                _exchangeDistributionListServiceClient
                    .DistributionListRejectedSenders(
                        distributionListRejectedSender
                            .ManagedByEmailAddr,
                        distributionListRejectedSender
                            .DistributionListName,
                        addList, removeList);


            // Success is logged and answered with success true; failure is logged and falls
            // through to the generic reply.
            if (result.IsSuccess == true)
            {
                var exchangeLog =
                    _exchangeDistributionListServiceClient
                        .GetExchangeLogs(organizationGetId);
                if (exchangeLog != null)
                {
                    var exchagneLogValues =
                        new ExchangeLogModel
                            {
                                UserAccountId =
                                    (int)
                                    Session[
                                        SessionKeys
                                            .CurrentUserAccountId],
                                OrganizationId =
                                    organizationGetId,
                                Message =
                                    AppConstants
                                        .ReadMethodCreated,
                                LogDateTime =
                                    System.DateTime.Now,
                                LogType =
                                    AppStatus
                                        .HyperVLog
                            };
                    try
                    {
                        _exchangeDistributionListServiceClient
                            .CreateLogs(
                                exchagneLogValues);
                    }
                    catch (Exception)
                    {
                    }

                }




                return
                    Json(new
                             {
                                 success
                                     = true
                             },
                         JsonRequestBehavior
                             .AllowGet);
            }
            else
            {
                var exchangeLog =
                    _exchangeDistributionListServiceClient
                        .GetExchangeLogs(organizationGetId);
                if (exchangeLog != null)
                {
                    var exchagneLogValues =
                        new ExchangeLogModel
                            {
                                UserAccountId =
                                    (int)
                                    Session[
                                        SessionKeys
                                            .CurrentUserAccountId],
                                OrganizationId =
                                    organizationGetId,
                                Message =
                                    AppConstants
                                        .FailedToReadExchangeMethod,
                                LogDateTime =
                                    System.DateTime.Now,
                                LogType =
                                    AppStatus
                                        .HyperVLogError
                            };
                    try
                    {
                        _exchangeDistributionListServiceClient
                            .CreateLogs(
                                exchagneLogValues);
                    }
                    catch (Exception)
                    {
                    }

                }

            }



            return Json(new
                            {
                                success = false,
                                responseText =
                                    ResourceHelper.GetMessage
                                (
                                 MessagesKeys
                                     .SomethingWentWrong),
                                responseMessage =
                                    ResourceHelper.GetMessage
                                (
                                 MessagesKeys
                                     .SomethingWentWrong)
                            }, JsonRequestBehavior
                                    .AllowGet);
        }

        /// <summary>
        /// Saves administrator-level properties. ManagedBy is validated first. For
        /// AuthenticationType 2 the country code is derived from the address, and the properties
        /// are then saved through UpdateExchangeProperties1. Any exception inside the try block
        /// becomes the generic failure reply.
        /// </summary>
        [HttpPost]
        public ActionResult
            EditDistributionListAdministrator(
            ExchangeDistributionListAdminModel model)
        {
            var organizationGetId =
                (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];

            ViewBag.OrganizationId =
                organizationGetId;

            var organizationModel =
                _exchangeDistributionListServiceClient
                    .GetOrganizationFromId(
                        organizationGetId);

            var organizationName =
                organizationModel.Name;
            var domainName =
                organizationModel.DomainName;
            try
            {
                // ManagedBy is validated only when it is posted.
                if (string.IsNullOrEmpty(model.ManagedBy) == false)
                {
                    var managedByResult =
                    _exchangeDistributionListServiceClient
                        .GetRecipient(model.ManagedBy);
                    // The recipient found for ManagedBy must have exactly that Name, compared
                    // case-sensitively; otherwise the ManagedBy error is returned. A null lookup
                    // result throws and is turned into the generic failure by the outer catch.
                    if (managedByResult.Name !=
                        model.ManagedBy)
                    {
                        return
                            Json(new
                            {
                                success = false,
                                responseText =
                           ResourceHelper.GetMessage
                            (MessagesKeys
                                 .DistributionListEditManagedByError),
                                responseMessage =
                           ResourceHelper.GetMessage
                            (MessagesKeys
                                 .DistributionListEditManagedByError)
                            },
                                JsonRequestBehavior
                                    .AllowGet);
                    }
                }

                // Only AuthenticationType 2 derives a country code; other types save the posted
                // CountryCode unchanged.
                if (model.AuthenticationType == 2)
                {
                    var requireSenderAuthenticationEnabled = false;
                    // Up to 500 account type codes are requested, sorted ascending by code.
                    var options = new AyncComboboxOptionModel
                    {
                        ColumnsToReturn =
                            new[] { ColumnKeys.AccountTypeCode },
                        SortColumn = new KeyModel
                        {
                            Key = ColumnKeys.AccountTypeCode,
                            IsDescending = false
                        },
                        Filters =
                                        new List<KeyModel>(),
                        LimitStart = 0,
                        LimitEnd = 500
                    };
                    var accountTypeCodeData =
                    new QuoteTypesServiceClient()
                        .GetQuoteForUsers(options);
                    // The address is composed from the posted EmailAddress and the session domain.
                    var emailAddress = model.EmailAddress +
                                               "@" +
                                               domainName;

                    // CountryCode becomes the KeyColumn of the first code row whose Name occurs
                    // anywhere inside the composed address. Example: EmailAddress "sales", domain
                    // "se.x.test" and a row named "se" match, so CountryCode is that row's
                    // KeyColumn.
                    model.CountryCode = accountTypeCodeData.ComboboxData.Where(a => emailAddress.Contains(a.Name)).Select(a => a.KeyColumn).FirstOrDefault();

                    // With no matching row, CountryCode is null, which marks sender authentication
                    // as required.
                    if(model.CountryCode == null)
                        requireSenderAuthenticationEnabled= true;

                    // The save is refused only when the radio value is the exact string "false"
                    // and no code was found.
                    if (model.RequireSenderAuthenticationEnabledRadioButton == "false" && requireSenderAuthenticationEnabled)
                    {
                        return Json(new
                        {
                            success = false,
                            data = MessageConstants.CountryCodeRequired
                        }, JsonRequestBehavior
                                                .AllowGet);
                    }
                }

                // Arguments in order: alias, object id, SAM name, country code, two nulls,
                // organization id, null, ManagedBy, notes and the hidden flag.
                var result =
                   _exchangeDistributionListServiceClient
                       .UpdateExchangeProperties1(
                           model.Alias,
                           model.ExchangeObjectId,
                           model.SamAccoutName,
                           model.CountryCode,
                           null, null, model.OrganizationId,
                           null, model.ManagedBy,
                           model.Notes,
                           model.HiddenFromAddressListsEnabled);


                // Success returns success true after the log check.
                if (result.IsSuccess == true)
                {
                    var exchangeLog =
                    _exchangeDistributionListServiceClient
                        .GetExchangeLogs(organizationGetId);
                    if (exchangeLog != null)
                    {
                        var exchagneLogValues =
                        new ExchangeLogModel
                        {
                            UserAccountId =
                                    (int)
                                    Session[
                                        SessionKeys
                                            .CurrentUserAccountId],
                            OrganizationId =
                                    organizationGetId,
                            Message =
                                    AppConstants
                                        .ExchangeUpdated,
                            LogDateTime =
                                    System.DateTime.Now,
                            LogType =
                                    AppStatus
                                        .HyperVLog
                        };

                    }




                    return
                        Json(new
                             {
                                 success
                                     = true
                             },
                            JsonRequestBehavior
                                .AllowGet);
                }
                else
                {
                    // On failure, an error log is written when logs exist, and exceptions from it
                    // are swallowed.
                    var exchangeLog =
                        _exchangeDistributionListServiceClient
                            .GetExchangeLogs(organizationGetId);
                    if (exchangeLog != null)
                    {
                        var exchagneLogValues =
                            new ExchangeLogModel
                                {
                                    UserAccountId =
                                        (int)
                                        Session[
                                            SessionKeys
                                                .CurrentUserAccountId],
                                    OrganizationId =
                                        organizationGetId,
                                    Message =
                                        AppConstants
                                            .
                                            FailedToUpdateExchange,
                                    LogDateTime =
                                        System.DateTime.Now,
                                    LogType =
                                        AppStatus
                                            .HyperVLogError
                                };
                        try
                        {
                            _exchangeDistributionListServiceClient
                                .CreateLogs(
                                    exchagneLogValues);
                        }
                        catch (Exception)
                        {
                        }

                    }

                }
                // Generic failure when the update does not succeed.
                return Json(new
                                {
                                    success = false,
                                    responseText =
                                ResourceHelper.GetMessage
                                (
                                 MessagesKeys
                                     .SomethingWentWrong),
                                    responseMessage =
                                ResourceHelper.GetMessage
                                (
                                 MessagesKeys
                                     .SomethingWentWrong)
                                }, JsonRequestBehavior
                                        .AllowGet);
            }
            catch (Exception ex)
            {
                // Any exception raised inside the try block, including a failed ManagedBy lookup,
                // is reported with the same generic failure reply.
                return Json(new
                {
                    success = false,
                    responseText =
                                ResourceHelper.GetMessage
                                (
                                 MessagesKeys
                                     .SomethingWentWrong),
                    responseMessage =
                                ResourceHelper.GetMessage
                                (
                                 MessagesKeys
                                     .SomethingWentWrong)
                }, JsonRequestBehavior
                                        .AllowGet);
            }

        }


        /// <summary>
        /// Saves list membership with the same add and remove array pattern as the sender saves,
        /// and also passes the posted Id.
        /// </summary>
        [HttpPost]
        public ActionResult EditDistributionListMember(
            ExchangeDistributionListMemberModel
                distributionListMembers)
        {
            var organizationGetId =
                (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];
            ViewBag.OrganizationId =
                organizationGetId;

            var organizationModel =
                _exchangeDistributionListServiceClient
                    .GetOrganizationFromId(
                        organizationGetId);

            var organizationName =
                organizationModel.Name;
            var domainName =
                organizationModel.DomainName;

            var addList =
                distributionListMembers
                    .SelectedList;
            if (addList == null)
            {
                addList = new string[0];
            }

            var removeList =
                distributionListMembers
                    .UnassignedList;
            if (removeList == null)
            {
                removeList = new string[0];
            }

            // The fifth argument, distributionListMembers.Id, is passed only to the membership
            // call, unlike the sender saves.
            var result =
                _exchangeDistributionListServiceClient
                    .SaveExchangeDistributionGroupMembership(
                        distributionListMembers
                            .ManagedByEmailAddr,
                        distributionListMembers
                            .DistributionListName,
                        addList, removeList, distributionListMembers.Id);

            // Logging and replies follow the same success and failure pattern as the other
            // membership-style saves.
            if (result.IsSuccess == true)
            {
                var exchangeLog =
                    _exchangeDistributionListServiceClient
                        .GetExchangeLogs(organizationGetId);
                if (exchangeLog != null)
                {
                    var exchagneLogValues =
                        new ExchangeLogModel
                            {
                                UserAccountId =
                                    (int)
                                    Session[
                                        SessionKeys
                                            .CurrentUserAccountId],
                                OrganizationId =
                                    organizationGetId,
                                Message =
                                    AppConstants
                                        .ReadMethodCreated,
                                LogDateTime =
                                    System.DateTime.Now,
                                LogType =
                                    AppStatus
                                        .HyperVLog
                            };
                    try
                    {
                        _exchangeDistributionListServiceClient
                            .CreateLogs(
                                exchagneLogValues);
                    }
                    catch (Exception)
                    {
                    }

                }




                return
                    Json(new
                             {
                                 success
                                     = true
                             },
                        JsonRequestBehavior
                            .AllowGet);
            }
            else
            {
                var exchangeLog =
                    _exchangeDistributionListServiceClient
                        .GetExchangeLogs(organizationGetId);
                if (exchangeLog != null)
                {
                    var exchagneLogValues =
                        new ExchangeLogModel
                            {
                                UserAccountId =
                                    (int)
                                    Session[
                                        SessionKeys
                                            .CurrentUserAccountId],
                                OrganizationId =
                                    organizationGetId,
                                Message =
                                    AppConstants
                                        .FailedToReadExchangeMethod,
                                LogDateTime =
                                    System.DateTime.Now,
                                LogType =
                                    AppStatus
                                        .HyperVLogError
                            };
                    try
                    {
                        _exchangeDistributionListServiceClient
                            .CreateLogs(
                                exchagneLogValues);
                    }
                    catch (Exception)
                    {
                    }

                }

            }
            return Json(new
                            {
                                success = false,
                                responseText =
                                    ResourceHelper.GetMessage
                                (
                                 MessagesKeys
                                     .SomethingWentWrong),
                                responseMessage =
                                    ResourceHelper.GetMessage
                                (
                                 MessagesKeys
                                     .SomethingWentWrong)
                            }, JsonRequestBehavior
                                    .AllowGet);
        }

        /// <summary>
        /// Removes a distribution list by id. On success it writes a log entry and asks the NlApp
        /// contact endpoint to delete contacts tied to this list id, then answers with success; on
        /// failure it logs and returns the generic failure.
        /// </summary>
        public ActionResult DeleteDistributionList(
            int distributionListId)
        {
            var organizationGetId =
                (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];

            ViewBag.OrganizationId =
                organizationGetId;

            var organizationModel =
                _exchangeDistributionListServiceClient
                    .GetOrganizationFromId(
                        organizationGetId);

            var organizationName =
                organizationModel.Name;
            var domainName =
                organizationModel.DomainName;

            // Removal uses only the list id; the organization lookup above feeds the logging.
            var result =
                _exchangeDistributionListServiceClient
                    .RemoveDistributionGroup(
                        distributionListId);


            // Contact cleanup runs only after a successful removal, so a failed removal leaves the
            // contacts untouched.
            if (result.IsSuccess == true)
            {
                var exchangeLog =
                    _exchangeDistributionListServiceClient
                        .GetExchangeLogs(organizationGetId);
                if (exchangeLog != null)
                {
                    var exchagneLogValues =
                        new ExchangeLogModel
                            {
                                UserAccountId =
                                    (int)
                                    Session[
                                        SessionKeys
                                            .CurrentUserAccountId],
                                OrganizationId =
                                    organizationGetId,
                                Message =
                                    AppConstants
                                        .DeleteMethodCreated,
                                LogDateTime =
                                    System.DateTime.Now,
                                LogType =
                                    AppStatus
                                        .HyperVLog
                            };
                    try
                    {
                        _exchangeDistributionListServiceClient
                            .CreateLogs(
                                exchagneLogValues);
                    }
                    catch (Exception)
                    {
                    }

                }



                var strNlMailPath1 = ConfigurationHelper.GetKeyValue(
                    ConfigurationKeys.NlAppServer);

                var nlMailContollerHelper =
                    new NlAppHelper(
                        strNlMailPath1,
                        EndpointResources
                            .ContactFolder);

                // The cleanup passes the list id and the MailUniversalDistributionGroup type; its
                // integer result is not checked, so the reply is success even if cleanup reports
                // nothing.
                nlMailContollerHelper
                    .ExecuteMailApp<int>((int)
                                         EndpointResources
                                             .DeleteContactsFromMailEntities,
                                         new object[]
                                             {
                                                 distributionListId,
                                                 ExchangeRecipientTypesDetail
                                                     .MailUniversalDistributionGroup
                                             });


                
                return Json(new
                                {
                                    success =
                                        true
                                },
                            JsonRequestBehavior
                                .AllowGet);
            }
            else
            {
                // On failure, an error entry is logged and its exceptions are ignored.
                var exchangeLog =
                    _exchangeDistributionListServiceClient
                        .GetExchangeLogs(organizationGetId);
                if (exchangeLog != null)
                {
                    var exchagneLogValues =
                        new ExchangeLogModel
                            {
                                UserAccountId =
                                    (int)
                                    Session[
                                        SessionKeys
                                            .CurrentUserAccountId],
                                OrganizationId =
                                    organizationGetId,
                                Message =
                                    AppConstants
                                        .
                                        FailedToDeleteExchangeMethod,
                                LogDateTime =
                                    System.DateTime.Now,
                                LogType =
                                    AppStatus
                                        .HyperVLogError
                            };
                    try
                    {
                        _exchangeDistributionListServiceClient
                            .CreateLogs(
                                exchagneLogValues);
                    }
                    catch (Exception)
                    {
                    }

                }

            }
            // Generic failure reply for a failed removal.
            return Json(new
                            {
                                success = false,
                                responseText =
                                    ResourceHelper.GetMessage
                                (
                                 MessagesKeys
                                     .SomethingWentWrong),
                                responseMessage =
                                    ResourceHelper.GetMessage
                                (
                                 MessagesKeys
                                     .SomethingWentWrong)
                            },
                        JsonRequestBehavior
                            .AllowGet);
        }

        /// <summary>
        /// Decides whether a picker request must be redirected to itself with the current user as
        /// parentId. It returns true only when all of these hold: the session ManagerId is positive
        /// and equals id, the referrer comes from a different controller, the session role is
        /// neither ITGroupMember nor AccountManager, a referrer exists, and the current query
        /// string is empty.
        /// </summary>
        private bool HasToBeRedirectedToManager(int id, string formId, string containerId, string parentId = "")
        {
            // A ManagerId equal to the text "undefined" counts as 0. Other values go through
            // Convert.ToInt32, which turns null into 0 and throws on text that is not numeric.
            var mananagerId = Convert.ToInt32(Equals(Session[SessionKeys.ManagerId], "undefined") ? 0 : Session[SessionKeys.ManagerId]);

            #region Determine the source of the request

            // The default is "same controller", so a request without a referrer never redirects.
            bool isRefferedFromSameController = true;
            var urlReffererRequest = Request.UrlReferrer;
            string destinationControllerTitle = Request.QueryString[QueryStringKeys.Controller];

            string referrerControllerTitle = null;
            if (urlReffererRequest != null)
            {
                // The first path segment after the leading slash is the referrer's controller.
                // Example: "/ExchangeDistributionList/Index" splits into ["",
                // "ExchangeDistributionList", "Index"], so index 1 is taken. A bare "/" gives an
                // empty segment.
                referrerControllerTitle = string.IsNullOrWhiteSpace(urlReffererRequest.AbsolutePath) ? null
                                                                                           : urlReffererRequest.AbsolutePath.Split('/')[1];
                // The comparison is ordinal and case-sensitive with the controller value from the
                // query string; a null segment counts as a different controller.
                isRefferedFromSameController = referrerControllerTitle != null
                                               && referrerControllerTitle.Equals(destinationControllerTitle, StringComparison.Ordinal);
            }

            #endregion

            // The role values are read only when the earlier conditions hold; a missing RoleName
            // in session then throws a NullReferenceException.
            bool hasToBeRedirectedToManager = mananagerId > 0 && mananagerId == id && !isRefferedFromSameController
                                              && (!Session[SessionKeys.RoleName].Equals(RoleTypeConstants.ITGroupMember)
                                                  && !Session[SessionKeys.RoleName].Equals(RoleTypeConstants.AccountManager));
            if (hasToBeRedirectedToManager)
            {
                // The final test requires a referrer and an empty query string. The redirect adds
                // its values as query parameters, so the follow-up request returns false and
                // renders the view instead of redirecting again.
                isRefferedFromSameController = Request.UrlReferrer != null && string.IsNullOrWhiteSpace(Request.QueryString.ToString());
                return isRefferedFromSameController;
            }

            return false;
        }

        /// <summary>
        /// Saves the advanced properties. HiddenFromAddressLists is turned into Warning "Hide" or
        /// "NULL" and the properties are saved through UpdateExchangeProperties1. Lists edited for
        /// Microsoft with an MSOL id are also updated through UpdateDistributionListProperties. A
        /// successful save of a linked room triggers a GdiListener sync read.
        /// </summary>
        [HttpPost]
        public ActionResult EditAdvanceProperties(ExchangeDistributionListAdvancePropertiesModel distributionListPropertiesModel)
        {
            var organizationGetId =
                (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];

            ViewBag.OrganizationId =
                organizationGetId;

            // The Warning text is what the GET action later reads back; only the exact value
            // "NULL" means not hidden.
            if (distributionListPropertiesModel.HiddenFromAddressLists == true)
            {
                distributionListPropertiesModel.Warning = "Hide";
            }
            else
            {
                distributionListPropertiesModel.Warning = "NULL";
            }

            var distributionListMailBox =
                _exchangeDistributionListServiceClient
                    .GetDistribution(
                        distributionListPropertiesModel
                            .DistributionListId);

            // Arguments in order: alias, list id, SAM name, country code, display name,
            // organization id, null, ManagedByEmpNo, notes and the Warning text.
            var result =
                _exchangeDistributionListServiceClient
                    .UpdateExchangeProperties1(
                        distributionListPropertiesModel
                            .Alias,
                        distributionListPropertiesModel
                            .DistributionListId,
                        distributionListPropertiesModel
                            .SamAccoutName,
                        distributionListPropertiesModel
                            .CountryCode,
                        distributionListPropertiesModel
                            .DisplayName,
                        distributionListPropertiesModel
                            .OrganizationId,
                        null,
                        distributionListPropertiesModel.ManagedByEmpNo,
                        distributionListPropertiesModel
                            .Notes, distributionListPropertiesModel
                                        .Warning);

            // The Microsoft update needs a successful save, IsMicrosoftEdit true and a non-null
            // OrganizationMSOLID.
            if (result.IsSuccess == true && distributionListPropertiesModel
                    .IsMicrosoftEdit == true && distributionListPropertiesModel
                    .OrganizationMSOLID != null)
            {
                // The MSOL id is looked up again from the organization id, and the cast requires
                // OrganizationId to have a value.
                var microsoftId = _exchangeDistributionListServiceClient.GetMSOLIdByOrganizationId((int)distributionListPropertiesModel.OrganizationId);

                var msolresult =
                        _exchangeDistributionListServiceClient
                            .UpdateDistributionListProperties(
                                distributionListPropertiesModel.DisplayName,
                                distributionListPropertiesModel.SamAccoutName,
                                null,
                                distributionListPropertiesModel.ObjectID,
                                microsoftId);
            }

            // Success logging and the linked-room step run only after a successful save; the
            // Microsoft update result does not change the reply.
            if (result.IsSuccess == true)
            {
                var exchangeLog =
                _exchangeDistributionListServiceClient
                    .GetExchangeLogs(organizationGetId);
                if (exchangeLog != null)
                {
                    var exchagneLogValues =
                new ExchangeLogModel
                {
                    UserAccountId =
                            (int)
                            Session[
                                SessionKeys
                                    .CurrentUserAccountId],
                    OrganizationId =
                            organizationGetId,
                    Message =
                            AppConstants
                                .ExchangeUpdated,
                    LogDateTime =
                            System.DateTime.Now,
                    LogType =
                            AppStatus
                                .HyperVLog
                };

                }


                // For linked rooms, AppInstanceContainer.ReadSyncProcessor runs with the key
                // "GdiListener" before the success reply is sent.
                if (result.IsLinkedRoom)
                {

                    AppInstanceContainer.ReadSyncProcessor(
                        "GdiListener");
                    var s =
                        AppInstanceContainer.ResultError;
                }


                return
                    Json(new
                    {
                        success
                           = true
                    },
                    JsonRequestBehavior
                        .AllowGet);
            }
            else
            {
                // On failure, an error entry is logged and its exceptions are ignored before the
                // generic failure reply.
                var exchangeLog =
                    _exchangeDistributionListServiceClient
                        .GetExchangeLogs(organizationGetId);
                if (exchangeLog != null)
                {
                    var exchagneLogValues =
                        new ExchangeLogModel
                            {
                                UserAccountId =
                                    (int)
                                    Session[
                                        SessionKeys
                                            .CurrentUserAccountId],
                                OrganizationId =
                                    organizationGetId,
                                Message =
                                    AppConstants
                                        .FailedToReadExchangeMethod,
                                LogDateTime =
                                    System.DateTime.Now,
                                LogType =
                                    AppStatus
                                        .HyperVLogError
                            };
                    try
                    {
                        _exchangeDistributionListServiceClient
                            .CreateLogs(
                                exchagneLogValues);
                    }
                    catch (Exception)
                    {
                    }

                }


            }



            return Json(new
                            {
                                success = false,
                                responseText =
                                    ResourceHelper.GetMessage
                                    (
                                     MessagesKeys
                                         .SomethingWentWrong),
                                responseMessage =
                                    ResourceHelper.GetMessage
                                    (
                                     MessagesKeys
                                         .SomethingWentWrong)
                            }, JsonRequestBehavior
                                    .AllowGet);
        }

        /// <summary>
        /// Returns the address grid partial for one list, using the service's address list as the
        /// model.
        /// </summary>
        public PartialViewResult ListDistributionListEmailAddresses(int distributionListId)
        {
            
            var emailAddressLists = _exchangeDistributionListServiceClient.GetEmailAddresses(distributionListId);
            
            return PartialView(PageTemplates.List, emailAddressLists);
        }

        /// <summary>
        /// Adds an address to a list. Result codes 2, 3 and 6 are reported as address exists,
        /// invalid address and user license issue even when the call returned true; any other
        /// failure gives the generic message. After a success with an MSOL id, the list's current
        /// display name and external directory object id are sent to
        /// UpdateDistributionListProperties.
        /// </summary>
        public JsonResult AddDistributionListEmailAddresses(int distributionListId, string emailaddress, string organizationMSOLId = "")
        {
            // The organization id comes from the query string; a missing value becomes 0.
            var organizationId = Convert.ToInt32(Request.QueryString[QueryStringKeys.OrganizationId]);
            int result;

            // The service reports through both its boolean return and the out code.
            bool addResult = _exchangeDistributionListServiceClient.AddEmailAddress(distributionListId, emailaddress, organizationId, out result);

            // Example: a true return with result 3 still fails with the invalid-address message,
            // while a true return with result 0 succeeds.
            if (addResult && result != 2 && result != 3 && result != 6)
            {

                // The Microsoft update is skipped for blank MSOL ids; its result does not change
                // the reply.
                if (string.IsNullOrWhiteSpace(organizationMSOLId) == false)
                {
                    var model =
                         _exchangeDistributionListServiceClient
                             .GetDistributionGroup(
                                 distributionListId);

                    var changeResult =
                        _exchangeDistributionListServiceClient
                            .UpdateDistributionListProperties(
                                model.DisplayName,
                                model.DisplayName,
                                null,
                                model.ExternalDirectoryObjectId,
                                organizationMSOLId);
                }


                return Json(new
                            {
                                success
                                    = true
                            },
                            JsonRequestBehavior
                                .AllowGet);
            }
            else
            {
                var strMessage = string.Empty;

                // Codes outside 2, 3 and 6 map to the generic message.
                switch (result)
                {
                    case 2:
                        strMessage = MessageConstants.EmailAddressExist;
                        break;
                    case 3:
                        strMessage = MessageConstants.EmailAddressInValid;
                        break;
                    case 6:
                        strMessage = MessageConstants.UserLicenseIssue;
                        break;
                    default:
                        strMessage = ResourceHelper.GetMessage(MessagesKeys.SomethingWentWrong);
                        break;
                }
                return
                            Json(new
                            {
                                success
                                    = false,
                                responseText
                                    =
                                   strMessage,
                                responseMessage
                                    =
                                   strMessage
                            },
                            JsonRequestBehavior
                                .AllowGet);
            }
        }

        /// <summary>
        /// Deletes an address from a list. Result codes 4, 5 and 7 map to the empty-domain,
        /// invalid-address and primary-address-change messages; other failures give the generic
        /// message. Success with an MSOL id is followed by the same display-name update as the add
        /// action.
        /// </summary>
        public JsonResult DeleteDistributionListEmailAddresses(int distributionListId, string emailaddress, string organizationMSOLId = "")
        {
            var organizationId = Convert.ToInt32(Request.QueryString[QueryStringKeys.OrganizationId]);
            int result;

            bool deleteResult = _exchangeDistributionListServiceClient.DeleteEmailAddress(distributionListId, emailaddress, organizationId, out result);

            // Example: a true return with result 7 fails with PrimaryEmailAddressChange.
            if (deleteResult && result != 4 && result != 5 && result != 7)
            {
                if (string.IsNullOrWhiteSpace(organizationMSOLId) == false)
                {
                    var model =
                         _exchangeDistributionListServiceClient
                             .GetDistributionGroup(
                                 distributionListId);

                    var changeResult =
                        _exchangeDistributionListServiceClient
                            .UpdateDistributionListProperties(
                                model.DisplayName,
                                model.DisplayName,
                                null,
                                model.ExternalDirectoryObjectId,
                                organizationMSOLId);
                }

                return Json(new
                            {
                                success
                                    = true
                            },
                            JsonRequestBehavior
                                .AllowGet);
            }
            else
            {
                var strMessage = string.Empty;

                // Each code gets its own message text; unknown codes fall back to the generic
                // message.
                switch (result)
                {
                    case 4:
                        strMessage = MessageConstants.EmailAddressDomainEmpty;
                        break;
                    case 5:
                        strMessage = MessageConstants.EmailAddressInValid;
                        break;
                    case 7:
                        strMessage = MessageConstants.PrimaryEmailAddressChange;
                        break;
                    default:
                        strMessage = ResourceHelper.GetMessage(MessagesKeys.SomethingWentWrong);
                        break;
                }
                return
                            Json(new
                            {
                                success
                                    = false,
                                responseText
                                    =
                                   strMessage,
                                responseMessage
                                    =
                                   strMessage
                            },
                            JsonRequestBehavior
                                .AllowGet);
            }
        }

        /// <summary>
        /// Makes the given address the list's primary address; the service returns only a boolean,
        /// so failures get the generic message.
        /// </summary>
        public JsonResult SetPrimaryDistributionListEmailAddresses(int distributionListId, string emailaddress, string organizationMSOLId = "")
        {
            var organizationId = Convert.ToInt32(Request.QueryString[QueryStringKeys.OrganizationId]);
            // A missing organization id in the query string becomes 0 before the service call.
            bool result = _exchangeDistributionListServiceClient.SetPrimaryEmailAddress(distributionListId, emailaddress, organizationId);

            if (result)
            {
                // With an MSOL id, the display name and external object id are sent again after
                // the change.
                if (string.IsNullOrWhiteSpace(organizationMSOLId) == false)
                {
                    var model =
                         _exchangeDistributionListServiceClient
                             .GetDistributionGroup(
                                 distributionListId);

                    var changeResult =
                        _exchangeDistributionListServiceClient
                            .UpdateDistributionListProperties(
                                model.DisplayName,
                                model.DisplayName,
                                null,
                                model.ExternalDirectoryObjectId,
                                organizationMSOLId);
                }
                return Json(new
                            {
                                success
                                    = true
                            },
                            JsonRequestBehavior
                                .AllowGet);
            }
            else
            {
                return
                            Json(new
                            {
                                success
                                    = false,
                                responseText
                                    =
                                   ResourceHelper.GetMessage
                                   (
                                    MessagesKeys
                                        .SomethingWentWrong),
                                responseMessage
                                    =
                                   ResourceHelper.GetMessage
                                   (
                                    MessagesKeys
                                        .SomethingWentWrong)
                            },
                            JsonRequestBehavior
                                .AllowGet);
            }
        }

        /// <summary>
        /// Opens the mailbox picker for a list. The current grants (send-on-behalf when flag is
        /// false, accepted senders when true) go to ViewBag.IsAssigned. The view renders only when
        /// the session holds ControllerActionName; otherwise the request redirects to ListMbxUsers.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetUserMailboxRecipients(int distributionListId,
                                                     string formId, bool flag = false)
        {
            var uiDesign = new
                                UserMailboxRecipientsModel
                                    (distributionListId, formId);

            ExchangeDistributionListSendOnBehalfModel distbutionLists = new ExchangeDistributionListSendOnBehalfModel();

            // flag chooses which grant list is loaded; a null result leaves Members unset on the
            // model.
            if (flag == false)
            {

                var distributionListSendAsList =
                    _exchangeDistributionListServiceClient
                        .GetDistributionSendOnBehalf(
                            distributionListId);

                if (distributionListSendAsList != null)
                {
                    distbutionLists.Members = distributionListSendAsList;
                }
            }
            else
            {
                var distributionListSendAsList =
                    _exchangeDistributionListServiceClient
                        .GetDistributionGroupAcceptedSenderList(
                            distributionListId);

                if (distributionListSendAsList != null)
                {
                    distbutionLists.Members = distributionListSendAsList;
                }
            }

            // The model is stored in ViewBag for this request only.
            ViewBag.IsAssigned = distbutionLists;

            // The session marker is cleared before rendering, so the marker allows one render;
            // without it, the request redirects.
            if (Session[SessionKeys.ControllerActionName] != null)
            {
                Session[SessionKeys.ControllerActionName] = null;

                return View(uiDesign);
            }

            // The redirect passes only the list id and search text, so ViewBag.IsAssigned from
            // this request is not part of it.
            return RedirectToAction(MvcConstants.ActionListMbxUsers,
                                    new
                                        {
                                            distributionListId =
                                        distributionListId,
                                            searchText =
                                        uiDesign.SearchText
                                        });
        }

        /// <summary>
        /// Returns JSON of mailboxes of the requested recipient type for the session domain. A
        /// mailbox is kept when it is not yet a member of the list and either its CountryCode is
        /// not "fi" or its address is among the assigned entries.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult ListMbxUsers(
            UserMailboxRecipientsModel
                userMailboxRecipientsModel)
        {
            userMailboxRecipientsModel
                    .OrganizationId =
                (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];

            var organizationModel =
                _exchangeDistributionListServiceClient
                    .GetOrganizationFromId(
                        userMailboxRecipientsModel
                            .OrganizationId);

            var domainName =
                organizationModel.DomainName;
            // ViewBag.IsAssigned is read if this request set it; when it is unset, isAssigned is
            // null and only the country rule applies.
            ExchangeDistributionListSendOnBehalfModel distbutionLists = ViewBag.IsAssigned;
            var isAssigned = distbutionLists?.Members?.Select(a => a.EmailAddresses).ToList();
            // The list's current members are loaded so that existing members can be left out of
            // the candidates.
            var exchangeDistributionMembers = _exchangeDistributionListServiceClient.GetDistributionGroup(userMailboxRecipientsModel.DistributionListId);

            var exchangeRecipientTypeUserMailbox =
                           _exchangeDistributionListServiceClient
                               .ListExchangeDistributionMailBoxList(
                                   domainName,
                                   userMailboxRecipientsModel
                                       .SearchText,
                                   userMailboxRecipientsModel
                                       .RecipientType);

            exchangeRecipientTypeUserMailbox = exchangeRecipientTypeUserMailbox.Where(a => (a.CountryCode.ToLower() != "fi" || (isAssigned != null && isAssigned.Contains(a.PrimarySmtpAddress))) && !exchangeDistributionMembers.Members.Contains(a.PrimarySmtpAddress)).ToList();

            return
                Json(exchangeRecipientTypeUserMailbox,
                     JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Opens the recipient picker for an organization, marks project-room mode when the session
        /// entity type is Project, and uses the same session-marker render-or-redirect rule as
        /// GetUserMailboxRecipients, redirecting to ListRecipients.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetRecipients(int organizationId)
        {
            ViewBag.IsProjectRooms = false;
            // The session entity type is unboxed as an int, and only the Project value sets the
            // flag.
            if (Session[SessionKeys.ExchangeMailEntityType] != null)
            {
                if ((int)Session[SessionKeys.ExchangeMailEntityType] == EntityTypeConstants.Project)
                    ViewBag.IsProjectRooms = true;
            }

            var uiDesign = new
                                UserMailboxRecipientsModel(organizationId);

            // One render per marker; without it the request redirects with the organization id and
            // the search text.
            if (Session[SessionKeys.ControllerActionName] != null)
            {
                Session[SessionKeys.ControllerActionName] = null;

                return View(uiDesign);
            }

            return RedirectToAction(MvcConstants.ActionListRecipients,
                                    new
                                        {
                                            organizationId =
                                        organizationId,
                                            searchText =
                                        uiDesign.SearchText
                                        });
        }

        /// <summary>
        /// Collects candidates per RecipientType into separate lists, all empty by default, then
        /// merges them into one JSON list. CountryCode defaults to "FI". Most directory queries
        /// keep only entries whose CountryCode equals the requested code exactly, while contacts,
        /// mail users and the GDI lookups without a code are not filtered by country.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult ListRecipients(
            UserMailboxRecipientsModel
                userMailboxRecipientsModel)
        {
            userMailboxRecipientsModel
                    .OrganizationId =
                (int)Session[
                    SessionKeys
                        .CurrentOrganizationId];

            var organizationModel =
                _exchangeDistributionListServiceClient
                    .GetOrganizationFromId(
                        userMailboxRecipientsModel
                            .OrganizationId);

            var domainName =
                organizationModel.DomainName;

            var mailBoxEqipments = new List<ExchangeMailboxModel>();

            var mailBoxUsers = new List<ExchangeMailboxModel>();

            var groups = new List<ExchangeMailboxModel>();

            var universalDistributionGroups =
                new List<ExchangeMailboxModel>();

            var mailContact =
                new List
                    <ExchangeMailboxModel>();

            var mailUser = new List<ExchangeMailboxModel>();

            var gdiUsers = new List<ExchangeMailboxModel>();

            var gdiMailUniversalGroup =
                new List<ExchangeMailboxModel>();

            var gdiRoomEquipment =
                new List<ExchangeRoomResourceModel>();

            // Project-room mode is read from the same session value that GetRecipients uses.
            bool isProjectRooms = false;

            if (Session[SessionKeys.ExchangeMailEntityType] != null)
            {
                if ((int)Session[SessionKeys.ExchangeMailEntityType] == EntityTypeConstants.Project)
                    isProjectRooms = true;
            }

            // With no code posted, "FI" is used, and the comparisons below are exact and
            // case-sensitive, so an entry stored as "fi" does not match.
            if(string.IsNullOrEmpty(userMailboxRecipientsModel.CountryCode))
            {
                userMailboxRecipientsModel.CountryCode = "FI";
            }

            
            // RecipientType values that match none of the cases leave every list empty, so the
            // reply is an empty array.
            switch (userMailboxRecipientsModel.RecipientType)
            {
                case RecipientConst.AllRecipients:
                    // In project-room mode, AllRecipients loads only distribution groups and keeps
                    // those whose CountryCode is not blank and not "fi".
                    if (isProjectRooms)
                    {
                        universalDistributionGroups =
                        _exchangeDistributionListServiceClient
                            .ListExchangeDistributionMailUniversalList(
                                domainName,
                                userMailboxRecipientsModel
                                    .SearchText,
                                RecipientTypesConst
                                    .MailUniversalDistributionGroup);
                        var arrDgGroup = universalDistributionGroups.ToArray();
                        if (arrDgGroup.Any())
                        {
                            // Example: groups with codes [null, "FI", "SE"] keep only the "SE"
                            // group.
                            universalDistributionGroups = arrDgGroup.Where(a => !((string.IsNullOrWhiteSpace(a.CountryCode) || a.CountryCode.ToLower() == "fi") && isProjectRooms) && isProjectRooms).ToList();
                        }
                    }
                    else
                    {
                        // The normal mode loads room mailboxes, user mailboxes, security groups
                        // and distribution groups filtered by country, plus unfiltered contacts
                        // and mail users.
                        mailBoxEqipments = _exchangeDistributionListServiceClient
                           .ListExchangeDistributionMailBoxList(
                                   domainName,
                                   userMailboxRecipientsModel
                                       .SearchText,
                                   RecipientTypesConst.
                                       RoomMailbox).Where(a => a.CountryCode == userMailboxRecipientsModel.CountryCode).ToList();

                        mailBoxUsers =
                               _exchangeDistributionListServiceClient
                                   .ListExchangeDistributionMailBoxList(
                                       domainName,
                                       userMailboxRecipientsModel
                                           .SearchText,
                                       RecipientTypesConst
                                           .UserMailbox).Where(a => a.CountryCode == userMailboxRecipientsModel.CountryCode).ToList();

                        groups = _exchangeDistributionListServiceClient
                               .ListExchangeDistributionMailUniversalList(
                                   domainName,
                                   userMailboxRecipientsModel
                                       .SearchText,
                                       RecipientTypesConst
                                       .MailUniversalSecurityGroup).Where(a => a.CountryCode == userMailboxRecipientsModel.CountryCode).ToList();

                        universalDistributionGroups =
                            _exchangeDistributionListServiceClient
                                .ListExchangeDistributionMailUniversalList(
                                    domainName,
                                    userMailboxRecipientsModel
                                        .SearchText,
                                    RecipientTypesConst
                                        .MailUniversalDistributionGroup).Where(a => a.CountryCode == userMailboxRecipientsModel.CountryCode).ToList();

                        // Contacts and mail users are taken for every country.
                        mailContact =
                            _exchangeDistributionListServiceClient
                                .ListExchangeDistributionMailContactList(
                                    domainName,
                                    userMailboxRecipientsModel
                                        .SearchText,
                                    RecipientTypesConst
                                        .MailContact);

                        mailUser =
                                _exchangeDistributionListServiceClient
                                    .ListExchangeDistributionMailBoxList(
                                        domainName,
                                        userMailboxRecipientsModel
                                            .SearchText,
                                        RecipientTypesConst
                                            .MailUser);
                    }

                    // The GDI equipment, team and group lookups run for AllRecipients in both
                    // modes, and team and group lookups pass null as the country.
                    gdiRoomEquipment = _exchangeDistributionListServiceClient.GetDistributionEquipmentMember(userMailboxRecipientsModel
                            .SearchText);

                    gdiUsers = _exchangeDistributionListServiceClient.GetDistributionTeamMember(userMailboxRecipientsModel
                            .SearchText, null);

                    gdiMailUniversalGroup = _exchangeDistributionListServiceClient.GetAllDistributionGroups(userMailboxRecipientsModel
                            .SearchText,null);



                    break;

                // Each single-type case fills only its own list; the rest stay empty and add
                // nothing to the merge.
                case RecipientConst.EquipmentMailboxes:
                    mailBoxEqipments =
                        _exchangeDistributionListServiceClient
                            .ListExchangeDistributionMailBoxList(
                                domainName,
                                userMailboxRecipientsModel
                                    .SearchText,
                                RecipientTypesConst
                                    .RoomMailbox).Where(a => a.CountryCode == userMailboxRecipientsModel.CountryCode).ToList();
                    break;


                case RecipientConst.Groups:
                    groups =
                        _exchangeDistributionListServiceClient
                            .ListExchangeDistributionMailUniversalList(
                                domainName,
                                userMailboxRecipientsModel
                                    .SearchText,
                                RecipientTypesConst
                                    .MailUniversalSecurityGroup).Where(a => a.CountryCode == userMailboxRecipientsModel.CountryCode).ToList();

                    break;
                case RecipientConst.DistributionGroups:


                    // Distribution groups follow the same project-room rule as AllRecipients.
                    if (isProjectRooms)
                    {
                        universalDistributionGroups =
                        _exchangeDistributionListServiceClient
                            .ListExchangeDistributionMailUniversalList(
                                domainName,
                                userMailboxRecipientsModel
                                    .SearchText,
                                RecipientTypesConst
                                    .MailUniversalDistributionGroup);
                        var arrDgGroup = universalDistributionGroups.ToArray();
                        if (arrDgGroup.Any())
                        {
                            universalDistributionGroups = arrDgGroup.Where(a => !((string.IsNullOrWhiteSpace(a.CountryCode) || a.CountryCode.ToLower() == "fi") && isProjectRooms) && isProjectRooms).ToList();
                        }

                    }
                    else
                    {
                        universalDistributionGroups =
                            _exchangeDistributionListServiceClient
                                .ListExchangeDistributionMailUniversalList(
                                    domainName,
                                    userMailboxRecipientsModel
                                        .SearchText,
                                    RecipientTypesConst
                                        .MailUniversalDistributionGroup).Where(a => a.CountryCode == userMailboxRecipientsModel.CountryCode).ToList();
                    }
                    break;
                case RecipientConst.UserMailboxes:
                    mailBoxUsers =
                            _exchangeDistributionListServiceClient
                                .ListExchangeDistributionMailBoxList(
                                    domainName,
                                    userMailboxRecipientsModel
                                        .SearchText,
                                    RecipientTypesConst
                                        .UserMailbox).Where(a => a.CountryCode == userMailboxRecipientsModel.CountryCode).ToList();
                    break;
                // Mail-only recipients are skipped entirely in project-room mode.
                case RecipientConst.MailOnlyRecipients:
                    if (!isProjectRooms)
                    {
                        mailContact =
                            _exchangeDistributionListServiceClient
                                .ListExchangeDistributionMailContactList(
                                    domainName,
                                    userMailboxRecipientsModel
                                        .SearchText,
                                    RecipientTypesConst
                                        .MailContact);

                        mailUser =
                            _exchangeDistributionListServiceClient
                                .ListExchangeDistributionMailBoxList(
                                    domainName,
                                    userMailboxRecipientsModel
                                        .SearchText,
                                    RecipientTypesConst
                                        .MailUser);
                    }

                    break;
                // GDI equipment is searched by text only, without a country.
                case RecipientConst.EquipmentInstanceMerdian:
                    gdiRoomEquipment = _exchangeDistributionListServiceClient.GetDistributionEquipmentMember(userMailboxRecipientsModel
                            .SearchText);
                    break;
                // The GDI team and group cases pass the requested country code.
                case RecipientConst.TeamInstanceMerdian:
                    gdiUsers = _exchangeDistributionListServiceClient.GetDistributionTeamMember(userMailboxRecipientsModel
                             .SearchText, userMailboxRecipientsModel
                            .CountryCode);
                    break;
                case RecipientConst.DgInstanceMerdian:
                    gdiMailUniversalGroup = _exchangeDistributionListServiceClient.GetAllDistributionGroups(userMailboxRecipientsModel
                            .SearchText, userMailboxRecipientsModel
                            .CountryCode);
                    break;
            }

            // The merge starts with contacts followed by GDI users.
            var exchangeRecipientTypeModelRecipients = mailContact.Concat(gdiUsers);

            // ViewBag.IsAssigned is read if set during this request; when it is unset, the final
            // country filter below is skipped.
            ExchangeDistributionListSendOnBehalfModel distbutionLists = ViewBag.IsAssigned;

            var isAssigned = distbutionLists?.Members?.Select(a => a.EmailAddresses).ToList();

            var exchangeDistributionMembers = _exchangeDistributionListServiceClient.GetDistributionGroup(userMailboxRecipientsModel.DistributionListId);
            
            // Order: contacts, GDI users, mail users, GDI equipment, room mailboxes, user
            // mailboxes, security groups, distribution groups, then GDI groups. Each Except
            // removes items equal to those about to be appended, and, being a set operation, it
            // also drops duplicates already present on the left.
            exchangeRecipientTypeModelRecipients =
                exchangeRecipientTypeModelRecipients.Except(gdiRoomEquipment)
                    .Concat(mailUser)
                    .Concat(gdiRoomEquipment)
                    .Concat(mailBoxEqipments)
                    .Concat(mailBoxUsers)
                    .Concat(groups)
                    .Except(universalDistributionGroups)
                    .Concat(universalDistributionGroups)
                    .Except(gdiMailUniversalGroup)
                    .Concat(gdiMailUniversalGroup.Select(e =>
                                     new ExchangeRecipientsModel
                                     {
                                         Name =e.Name.Contains(@"|") ? e.Name.Split('|')[1] : e.Name,
                                         RecipientType =e.Name.Contains(@"|")
                                                            ? e.Name.
                                                                  Split('|')[2]
                                                            : ExchangeRecipientTypesDetail.
                                                                  MailUniversalDistributionGroup,
                                         EmailAddress =e.PrimarySmtpAddress
                                     })).ToList();
            // With assignments present, an entry is kept when its CountryCode is non-null and not
            // "fi", or when its address is assigned. Example: an entry with a null code survives
            // only if assigned.
            if (isAssigned != null)
                exchangeRecipientTypeModelRecipients = exchangeRecipientTypeModelRecipients.Where(a => ((a.CountryCode != null && a.CountryCode.ToLower() != "fi") || isAssigned.Contains(a.PrimarySmtpAddress))).ToList();

            return
                Json(exchangeRecipientTypeModelRecipients
                     , JsonRequestBehavior.AllowGet);

        }

        /// <summary>
        /// Opens the linking picker; all five parameters are carried in the view model.
        /// </summary>
        [LayoutInjecter(Layouts.Browse)]
        public ActionResult GetExistingDistributionList(int organizationId, int serverRoleId, string organizationName, string listType, string mailDomainName)
        {
            var uiDesign = new ExchangeDistributionListLinking(organizationId, serverRoleId, organizationName, listType, mailDomainName);

            return View(uiDesign);

        }

        /// <summary>
        /// Only serverRoleId and recipientName (empty by default) reach the service, and the
        /// existing lists are returned as JSON.
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult ListExistingDistributionLists(int organizationId, int serverRoleId, string organizationName, string listType, string mailDomainName, string recipientName = "")
        {
            var mailDistributionList = _exchangeDistributionListServiceClient.GetExchangeDistributionList(serverRoleId, recipientName);
            return Json(mailDistributionList, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Prepares the send-as picker with the same candidates and layout as the send-on-behalf
        /// page, but the assigned entries come from GetDistributionSendAsPermission.
        /// </summary>
        public ActionResult DlSendAsPermission(int distributionListId)
        {
            ViewBag.DistributionListId = distributionListId;

            var organizationId = (int)Session[SessionKeys.CurrentOrganizationId];
            ViewBag.OrganizationId = organizationId;

            var organizationModel = _exchangeDistributionListServiceClient.GetOrganizationFromId(organizationId);

            var organizationName = organizationModel.Name;
            var domainName = organizationModel.DomainName;

            var distributionListMailBoxes = _exchangeDistributionListServiceClient.GetExchangeDistributionMailBoxList(domainName, "", RecipientTypesConst.UserMailbox);

            var distributionListMailUniversal = _exchangeDistributionListServiceClient.GetExchangeDistributionMailUniversalList(domainName, "", RecipientTypesConst.MailUniversalSecurityGroup);
            distributionListMailBoxes.AddRange(distributionListMailUniversal);

            if (distributionListMailBoxes == null)
            {
                TempData[TempDataKeys.DistributionListSendOnBehalf] = String.Format(MessageConstants.SomethingWentWrong, "");

                return View();
            }

            ViewBag.UserMailboxList = distributionListMailBoxes;

            var distributionListMailBoxes1 = _exchangeDistributionListServiceClient.GetExchangeDistributionMailBoxList(domainName, "", RecipientTypesConst.UserMailbox);

            var distributionListMailUniversal1 = _exchangeDistributionListServiceClient.GetExchangeDistributionMailUniversalList(domainName, "", RecipientTypesConst.MailUniversalSecurityGroup);
            distributionListMailBoxes1.AddRange(distributionListMailUniversal1);

            if (distributionListMailBoxes1 == null)
            {
                TempData[TempDataKeys.DistributionListSendOnBehalf] = String.Format(MessageConstants.SomethingWentWrong, "");

                return View();
            }

            ViewBag.UserMailboxList = distributionListMailBoxes;
            var distributionListSendAsList = _exchangeDistributionListServiceClient.GetDistributionSendAsPermission(distributionListId);

            if (distributionListSendAsList != null)
            {
                // A candidate counts as assigned when its Name equals the permission entry's
                // EmailAddresses value, unlike the send-on-behalf page, which compares Name with
                // Name.
                var userMailBoxGroup = from recipient in (IEnumerable<ExchangeRecipientsModel>)ViewBag.UserMailboxList from sendOnBehalf in (IEnumerable<ExchangeRecipientsModel>)distributionListSendAsList where recipient.Name == sendOnBehalf.EmailAddresses select recipient;

                if (userMailBoxGroup.Any())
                {
                    ViewBag.UserMailboxList = ((IEnumerable<ExchangeRecipientsModel>)ViewBag.UserMailboxList).Except(userMailBoxGroup);
                    ViewBag.AssignedDistributionList = userMailBoxGroup;
                }
                else
                {
                    ViewBag.AssignedDistributionList = new List<ExchangeRecipientsModel>();
                }
            }

            return View();
        }


        /// <summary>
        /// Saves send-as permissions with the add and remove arrays; there is no logging, and the
        /// reply is success true or the generic failure.
        /// </summary>
        [HttpPost]
        public ActionResult SaveDistributionListSendAsPermission(ExchangeDistributionListSendOnBehalfModel distributionListRecipients)
        {
            var organizationGetId = (int)Session[SessionKeys.CurrentOrganizationId];

            ViewBag.OrganizationId = organizationGetId;

            var organizationModel = _exchangeDistributionListServiceClient.GetOrganizationFromId(organizationGetId);

            var organizationName = organizationModel.Name;
            var domainName = organizationModel.DomainName;

            var addList = distributionListRecipients.SelectedList;
            if (addList == null)
            {
                addList = new string[0];
            }

            var removeList = distributionListRecipients.UnassignedList;
            if (removeList == null)
            {
                removeList = new string[0];
            }

            // The last two arguments are IsAccepted and a second flag that is true only when
            // IsAccepted equals false, so the two are opposites whenever IsAccepted is true or
            // false.
            var result = _exchangeDistributionListServiceClient.SaveExchangeDistributionGroupSendAsPermission(distributionListRecipients.ManagedByEmailAddr, distributionListRecipients.DistributionListName, addList, removeList, distributionListRecipients.IsAccepted, distributionListRecipients.IsAccepted == false ? true : false);

            if (result.IsSuccess == true)
            {
                return Json(new { success = true }, JsonRequestBehavior.AllowGet);
            }

            // Any result without IsSuccess true gets the generic failure text under both message
            // keys.
            return Json(new
            {
                success = false,
                responseText = ResourceHelper.GetMessage(MessagesKeys.SomethingWentWrong),
                responseMessage = ResourceHelper.GetMessage(MessagesKeys.SomethingWentWrong)
            }, JsonRequestBehavior.AllowGet);
        }

    }
}
