/*
 * Handles the admin pages and calls for an Exchange setup. These cover public folder (pf)
 * mailboxes, mailbox databases ("mail stores"), pools of those databases, ActiveSync policies,
 * Outlook Anywhere settings, organization sync and per-user policies. Most index actions return
 * only an empty shell view with an injected layout, and the page then fetches its list through a
 * separate AJAX action that renders a partial. Write actions check ModelState and stamp the
 * signed-in user's id where the model carries CrtdBy. They then forward the bound model to one of
 * two service clients and return the outcome through the shared "ActionResult" partial or as JSON.
 * When validation fails, the error ActionResultModel is built locally and no service call is made.
 */
namespace BRARENEX.Web.Controllers
{
    using BRARENEX.Common.Helpers;
    using BRARENEX.Common.Logging;
    using BRARENEX.Web.Attributes.ActionFilter;
    using BRARENEX.Web.Authentication;
    using BRARENEX.Web.Common;
    using BRARENEX.Web.Common.Data;
    using BRARENEX.Web.Common.Enums;
    using BRARENEX.Web.Common.ExceptionHandling;
    using BRARENEX.Web.Common.ServiceClients;
    using BRARENEX.Web.Data.RequestParameters.Exchange;
    using BRARENEX.Web.Data.RequestParameters.Servers;
    using BRARENEX.Web.Models;
    using BRARENEX.Web.Models.Exchange;
    using BRARENEX.Web.Models.ExchangeServer;
    using BRARENEX.Web.Models.Servers;
    using BRARENEX.Web.Models.Shared;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;

    /// <summary>
    /// Read-only session state lets these actions read session values but not write them, so
    /// ASP.NET does not hold an exclusive session lock and can serve parallel requests from the
    /// same session.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class ExgConfController : BaseController
    {
        /// <summary>
        /// Client for the configuration service calls: pf mailboxes, mailbox databases and their
        /// pools, ActiveSync policies, organization sync and user policies.
        /// </summary>
        readonly ExgConfServiceClient exgConfSvcClient;
        /// <summary>
        /// Client for the server-level calls: the server list, Outlook Anywhere reads and updates,
        /// and running a named command through InvokeExpCommand.
        /// </summary>
        readonly ExchangeServerServiceClient exgSvcClient;

        /// <summary>
        /// Both clients are created once per controller instance and reused by every action that
        /// instance serves; with the default controller factory that means one pair per request.
        /// </summary>
        public ExgConfController()
        {
            exgConfSvcClient = new ExgConfServiceClient();
            exgSvcClient = new ExchangeServerServiceClient();
        }


        /// <summary>
        /// Pf mailbox listeleme view'ini döndürür
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult PfMailboxesIndex()
        {
            // Renders only the page shell; the rows are loaded afterwards by ListPfMailboxes.
            return View();
        }


        /// <summary>
        /// Pf mailboxları listeler
        /// </summary>
        public ActionResult ListPfMailboxes(int serverRoleId = 0)
        {
            // Only AJAX requests reach the service; a direct browser request gets the partial with
            // a null model and causes no remote call. A missing serverRoleId arrives as 0 and is
            // passed on unchanged.
            if (Request.IsAjaxRequest())
            {
                // Only the Data part of the service response is handed to the view.
                return PartialView(exgConfSvcClient.ListPfMailboxes(serverRoleId).Data);
            }
            else
            {
                return PartialView();
            }
        }


        /// <summary>
        /// Pf mailbox ekleme view'ini döndürür
        /// </summary>
        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddPfMailbox()
        {

            return View();
        }


        /// <summary>
        /// Pf mailbox ekleme işlemini post eder
        /// </summary>
        [HttpPost]
        public ActionResult AddPfMailbox(ExchangePfMailboxModel exgPfMailboxModel)
        {
            // On valid input the creator is stamped, the service adds the mailbox, and its result
            // model is rendered; otherwise a local error result is rendered in the same partial.
            if (ModelState.IsValid)
            {
                // The creator id is taken from the signed-in identity, so any CrtdBy value posted
                // by the browser is overwritten before the service call.
                exgPfMailboxModel.CrtdBy = UserIdentity.Current.Id;
                var result = exgConfSvcClient.AddPfMailbox(exgPfMailboxModel);
                return PartialView("ActionResult", result);
            }


            // The local failure result carries the journal type ExgPfMailBoxAdd, so it is tagged
            // like a real add result even though nothing was sent.
            ActionResultModel actRes = new ActionResultModel("Hata oluştu.", JournalTypes.ExgPfMailBoxAdd);

            return PartialView("ActionResult", actRes);

        }


        /// <summary>
        /// Pf mailbox güncelleme işlemini post eder
        /// </summary>
        [HttpPost]
        public JsonResult EditPfMailbox(UpdateExchangePfMailboxModel exgPfMailboxModel)
        {
            if (ModelState.IsValid)
            {
                // Same stamping as the add action: the id of the user making the change replaces
                // whatever came in the form.
                exgPfMailboxModel.CrtdBy = UserIdentity.Current.Id;
                var result = exgConfSvcClient.EditPfMailbox(exgPfMailboxModel);
                // The service result is returned as JSON. The invalid branch below returns only
                // the string "Hata", so the calling script receives one of two different shapes.
                return Json(result, JsonRequestBehavior.AllowGet);
            }

            return Json("Hata");
        }


        /// <summary>
        /// Pf mailbox silme işlemini post eder
        /// </summary>
        [HttpPost]
        public ActionResult DeletePfMailbox(ExchangePfMailboxModel exgPfMailboxModel)
        {
            if (ModelState.IsValid)
            {
                // Delete forwards the bound model without stamping CrtdBy and renders the service
                // result in the shared partial.
                return PartialView("ActionResult", exgConfSvcClient.DeletePfMailbox(exgPfMailboxModel));
            }

            var result = new ActionResultModel("Hata", JournalTypes.ExgPfMailBoxDelete);
            // With no view name given, this fallback renders the view named after the action, not
            // the shared "ActionResult" partial used on success.
            return PartialView(result);
        }

        /// <summary>
        /// Pf mailbox atama view'ini döndürür
        /// </summary>
        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AssignPfMailbox()
        {
            return View();
        }


        /// <summary>
        /// Kullanıcının pf mailboxlarını döndürür
        /// </summary>
        [HttpPost]
        public ActionResult UsersPfMailboxes(string userName, int serverRoleId)
        {
            // The integer role id is cast straight to ServerRoles; a C# enum cast accepts any int,
            // so an unknown id reaches the service as an unnamed enum value.
            var res = exgConfSvcClient.UserPfMailboxes(new GetUserPfMailBoxRequestParameter()
            {
                UserName = userName,
                ServerRoleId = (ServerRoles)serverRoleId
            });

            return Json(res, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Pf mailbox atama işlemini post eder
        /// </summary>
        [HttpPost]
        public ActionResult AssignPfMailbox(AssignExchangePfMailboxModel exgPfMailboxModel)
        {
            if (ModelState.IsValid)
            {
                exgPfMailboxModel.CrtdBy = UserIdentity.Current.Id;
                // The model is stamped with the current user id first, then the service result is
                // rendered in the shared partial.
                return PartialView("ActionResult", exgConfSvcClient.AssignPfMailbox(exgPfMailboxModel));
            }

            // The ActionResultModel is built with a title and journal type, then its ResultMessage
            // is set to a prompt asking the user to fill in all fields.
            var result = new ActionResultModel("Pf Mailbox", JournalTypes.ExgPfMailBoxAssign) { ResultMessage = "Lütfen bilgileri tam giriniz..." };

            return PartialView("ActionResult", result);

        }


        /// <summary>
        /// Kullanıcı eposta havuzları view'ini getirir
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult ExgMailboxDbs()
        {
            return View();
        }


        /// <summary>
        /// Kullanıcı eposta havuzlarını listeler
        /// </summary>
        public ActionResult ExgUsersMailboxDbs(string userName, int serverRoleId)
        {

            // The database list is returned as JSON only to AJAX calls, using the same username
            // and role-cast pattern as UsersPfMailboxes.
            if (Request.IsAjaxRequest())
            {
                var exgMailboxDbList = exgConfSvcClient.GetUsersMailboxDatabase(new GetUserMailboxDatabasesRequestParameter()
                {
                    UserName = userName,
                    ServerRoleId = (ServerRoles)serverRoleId
                });


                return Json(exgMailboxDbList, JsonRequestBehavior.AllowGet);
            }

            // A non-AJAX request is journaled under a fixed id with a description saying the
            // request must be sent by AJAX, and then the shared _Error view is shown.
            new Journal(new Guid("8D498BD2-551A-4FCF-8AFB-9453F596F901"))
            {
                Description = "Kullanıcıya eposta havuzu atama işlemi ajax istek ile gönderilmelidir!"
            }.Send();

            return View("_Error");
        }

        /// <summary>
        /// Kullanıcıya eposta havuzu atar
        /// </summary>
        [HttpPost]
        public ActionResult AssignMailBoxDB2User(ExgMailboxDatabasesModel input)
        {
            // The service returns a plain bool, which is wrapped as { success = true|false } for
            // the caller.
            bool res = exgConfSvcClient.AssignMailBoxDb2User(input);

            return Json(new { success = res }, JsonRequestBehavior.AllowGet);

        }


        /// <summary>
        /// Kullanıcının ait olduğu exchange serverlar içindeki eposta havuzlarını listeler
        /// </summary>
        public JsonResult GetUserMailboxDatabases()
        {
            // The user id always comes from the current identity, so this call cannot be pointed
            // at another user's databases.
            int userId = UserIdentity.Current.Id;
            return Json(exgConfSvcClient.GetUserMailboxDatabases(userId), JsonRequestBehavior.AllowGet);
        }

        public JsonResult GetUserMailboxDatabasesForSync()
        {
            int userId = UserIdentity.Current.Id;
            // Admin status is an exact, case-sensitive match of the role name against
            // "Administrators"; any other role name, including a different casing, is treated as
            // non-admin.
            bool isAdmin = UserIdentity.Current.RoleName == "Administrators";
            return Json(exgConfSvcClient.GetUserMailboxDatabasesForSync(userId, isAdmin), JsonRequestBehavior.AllowGet);
        }



        /// <summary>
        /// Sunucu rolüne göre eposta havuzlarını combobox verisi olarak listeler
        /// </summary>
        public JsonResult GetAllMailboxDatabases(int serverRoleId, int userId = 0)
        {
            // Each database returned for the role is mapped to a combobox option, with Name as
            // Text and Id as Value. userId defaults to 0 when the caller omits it. The LINQ
            // projection is lazy and runs when Json serializes it.
            var data = exgConfSvcClient.GetAllMailboxDatabases2((ServerRoles)serverRoleId, userId)
            .Select(role => new BRARENEX.Web.Models.Shared.AyncComboboxDataOptionModel()
            {
                Text = role.Name,
                Value = role.Id
            });

            // The options are wrapped in an object with a single data property, the same envelope
            // GetExchangeServersJson uses.
            return Json(new { data = data }, JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Eposta havuzları listeleme view'ini döndürür
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult MailStoresIndex()
        {
            return View();
        }

        /// <summary>
        /// İstenilen serverRole için tüm mailbox databaseleri listeler
        /// </summary>
        public ActionResult ListAllMailStores(int serverRoleId = 0)
        {

            // Same AJAX-only loading as the other list actions; the role id is wrapped in a
            // request parameter object before the call.
            if (Request.IsAjaxRequest())
            {
                return PartialView(exgConfSvcClient.ListAllMailStores(new GetAllMailboxDatabasesRequestParameter()
                {
                    ServerRoleId = (ServerRoles)serverRoleId
                }
                ).Data);
            }

            return PartialView();
        }


        /// <summary>
        /// Eposta havuzu ekleme view'ini döndürür
        /// </summary>
        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddMailStore()
        {

            return View();
        }



        /// <summary>
        /// Eposta havuzu ekleme view'ini post eder
        /// </summary>
        [HttpPost]
        public ActionResult AddMailStore(ExgAddMailboxDatabaseModel exgMailboxModel)
        {
            // On valid input the record is stamped, sent to the service with its DAG and server
            // ids, journaled and rendered; otherwise an error result is returned.
            if (ModelState.IsValid)
            {
                // The creator is set on the nested Record, not on the outer model, because only
                // Record is sent to the service.
                exgMailboxModel.Record.CrtdBy = UserIdentity.Current.Id;

                // DagId and ServerId live on the outer model and are passed beside the record as
                // separate arguments.
                var result = exgConfSvcClient.AddMailBoxStore(exgMailboxModel.Record, exgMailboxModel.DagId, exgMailboxModel.ServerId);

                // The outcome is journaled under a fixed id, together with the service's
                // ResultMessage and the submitted record.
                new Journal(new Guid("FB4E02A5-1D82-4D4E-B4AF-CFC510FB0DEE"), result.ResultMessage, exgMailboxModel.Record);

                return PartialView("ActionResult", result);
            }


            ActionResultModel actRes = new ActionResultModel("Hata oluştu.", JournalTypes.ExgMailDbAdd);

            // Unlike the success path, invalid input here is answered with JSON instead of the
            // ActionResult partial, so the client must handle both.
            return Json(actRes, JsonRequestBehavior.AllowGet);

        }



        /// <summary>
        /// Eposta havuzu güncelleme view'ini post eder
        /// </summary>
        [HttpPost]
        public JsonResult UpdateMailStore(ExgUpdateMailboxDatabaseModel exgMailboxModel)
        {
            if (ModelState.IsValid)
            {
                exgMailboxModel.Record.CrtdBy = UserIdentity.Current.Id;
                // Update sends the record and DagId only; no server id travels with an update.
                var result = exgConfSvcClient.UpdateMailbox(exgMailboxModel.Record, exgMailboxModel.DagId);

                // Update is journaled the same way as add, under its own fixed id.
                new Journal(new Guid("11DF883F-95A2-4768-BD4C-64C59760E0E2"), result.ResultMessage, exgMailboxModel.Record);

                return Json(result, JsonRequestBehavior.AllowGet);
            }

            return Json(new ActionResultModel("Hata oluştu.", JournalTypes.ExgMailDbUpdate), JsonRequestBehavior.AllowGet);
        }


        /// <summary>
        /// Eposta havuzu silme view'ini post eder
        /// </summary>
        [HttpPost]
        public ActionResult DeleteMailStore(ExgUpdateMailboxDatabaseModel exgMailboxModel)
        {
            if (ModelState.IsValid)
            {
                // Delete also stamps the current user onto the record before the service call,
                // then journals the service message under its own id.
                exgMailboxModel.Record.CrtdBy = UserIdentity.Current.Id;
                var result = exgConfSvcClient.DeleteMailbox(exgMailboxModel.Record);

                new Journal(new Guid("225E347A-87A2-440C-9696-4EF873272756"), result.ResultMessage, exgMailboxModel.Record);

                return PartialView("ActionResult", result);
            }

            // Invalid input is answered with a local result carrying the ExgMailDbDelete journal
            // type, rendered in the same shared partial.
            ActionResultModel actRes = new ActionResultModel("Hata oluştu.", JournalTypes.ExgMailDbDelete);

            return PartialView("ActionResult", actRes);
        }



        /// <summary>
        /// Eposta havuzu havuzu index view'ini döndürür
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult MailDbPool()
        {
            // Shell view only; the pool rows are loaded by ListAllMailDbPools.
            return View();
        }

        /// <summary>
        /// MailDb havuzları index view'ini döndürür
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult MailDbPoolList()
        {
            return View();
        }


        /// <summary>
        /// Eposta havuzu havuzunu listeler
        /// </summary>
        public ActionResult ListAllMailDbPools(int serverRoleId = 0)
        {

            if (Request.IsAjaxRequest())
            {
                // The role id is cast to ServerRoles, and only the pool list from the response's
                // Data is kept.
                List<ExgMailboxDatabasePoolModel> dbPools = exgConfSvcClient.ListAllMailDbPools((ServerRoles)serverRoleId).Data;

                // The view name is explicit, so it does not depend on which action renders it.
                return PartialView("ListAllMailDbPools", dbPools);
            }

            return PartialView();
        }



        /// <summary>
        /// Eposta havuzu havuzu ekleme view'ini döndürür
        /// </summary>
        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddMailDbPool()
        {
            return View();
        }

        /// <summary>
        /// Eposta havuzu havuzu güncelleme view'ini döndürür
        /// </summary>
        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditMailDbPool(ExgUpdateMailboxDatabasePoolModel exgMailboxModel)
        {
            // The edit page binds the pool fields from the query string and copies them into the
            // base ExgMailboxDatabasePoolModel through ModelHelper.Clone. No service call is made,
            // so the form shows exactly the values the caller sent.
            return View(ModelHelper.Clone<ExgMailboxDatabasePoolModel>(exgMailboxModel));
        }



        /// <summary>
        /// Eposta havuzu havuzu ekleme view'ini post eder
        /// </summary>
        [HttpPost]
        public ActionResult AddMailDbPool(ExgAddMailboxDatabasePoolModel exgMailboxModel)
        {
            if (ModelState.IsValid)
            {
                // The pool record and the selected member databases (MailDbs) are sent as two
                // separate arguments.
                return PartialView("ActionResult", exgConfSvcClient.AddMailDbPool(exgMailboxModel.Record, exgMailboxModel.MailDbs));
            }


            ActionResultModel actRes = new ActionResultModel("Hata oluştu.", JournalTypes.ExgMailDbPoolAdd);

            return PartialView("ActionResult", actRes);
        }




        /// <summary>
        /// Eposta havuzu havuzu silme işlemini post eder
        /// </summary>
        [HttpPost]
        public ActionResult DeleteMailDbPool(int dbPoolId)
        {
            if (ModelState.IsValid)
            {
                return PartialView("ActionResult", exgConfSvcClient.DeleteMailDbPool(dbPoolId));
            }

            // Failure result tagged with the ExgMailDbPoolDelete journal type, shown in the same
            // partial as a success.
            return PartialView("ActionResult", new ActionResultModel("Hata oluştu", JournalTypes.ExgMailDbPoolDelete));
        }


        /// <summary>
        /// Eposta havuzu havuzunda kullanlacak eposta havuzlarını döndürür
        /// </summary>
        public PartialViewResult GetServerMbxDatabaseList(int serverId, int MailboxDatabasePoolId)
        {
            // Returns the databases of one server for the given pool id as a partial; there is no
            // AJAX check here, unlike the list actions.
            List<ServerMailboxDatabaseModel> dbList = exgConfSvcClient.GetServerMailboxDatabaseList(serverId, MailboxDatabasePoolId).Data;

            return PartialView("_serverMbxDatabaseList", dbList);
        }



        /// <summary>
        /// ActiveSync policy index view'ini döndürür
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult ASyncPolicesIndex()
        {
            return View();
        }


        /// <summary>
        /// ActiveSync policyleri listeler
        /// </summary>
        public ActionResult ListAllASyncPolices(int serverRoleId = 0)
        {

            if (Request.IsAjaxRequest())
            {
                // Same AJAX-only pattern; the view is named explicitly.
                return PartialView("ListAllASyncPolices", exgConfSvcClient.ListAllSyncPolicies((ServerRoles)serverRoleId).Data);
            }

            return PartialView();
        }



        /// <summary>
        /// ActiveSync policy ekleme view'ini döndürür
        /// </summary>
        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult AddASyncPolicy(int serverRoleId, string policyName = "")
        {

            return View();
        }


        /// <summary>
        /// ActiveSync policy ekleme işlemini post eder
        /// </summary>
        [HttpPost]
        public ActionResult AddASyncPolicy(ActiveSyncPolicyModel exgModel)
        {
            if (ModelState.IsValid)
            {
                // The policy model is forwarded as bound; no creator id is stamped for policies.
                ActionResultModel result = exgConfSvcClient.AddSyncPolicy(exgModel);

                return PartialView("ActionResult", result);
            }
            return View();
        }


        /// <summary>
        /// ActiveSync policy silme işlemini post eder
        /// </summary>
        [HttpPost]
        public ActionResult DeleteASyncPolicy(DefaultActiveSyncPolicyModel exgModel)
        {
            if (ModelState.IsValid)
            {
                // Deletion takes a DefaultActiveSyncPolicyModel, the same type used to set a
                // default policy.
                ActionResultModel result = exgConfSvcClient.DeleteSyncPolicy(exgModel);

                return PartialView("ActionResult", result);
            }

            return View();
        }



        /// <summary>
        /// ActiveSync policy'i varsayılan olarak atar
        /// </summary>
        [HttpPost]
        public ActionResult SetPolicAsDefault(DefaultActiveSyncPolicyModel exgModel)
        {
            // No ModelState check: the bound model goes straight to the service and its result is
            // rendered.
            ActionResultModel result = exgConfSvcClient.SetAsSyncPolicDefault(exgModel);

            return PartialView("ActionResult", result);
        }



        /// <summary>
        /// Outlook anywhr index view'ini döndürür
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult OutlookAnywhrIndex()
        {
            return View();
        }


        /// <summary>
        /// Eposta outlook anywhr listeler
        /// </summary>
        public ActionResult ListOutlookAnywhr(int serverRoleId)
        {

            if (Request.IsAjaxRequest())
            {
                // Outlook Anywhere data comes from the server client, not the configuration
                // client; serverRoleId has no default here, so the caller must supply it.
                return PartialView("ListOutlookAnywhr", exgSvcClient.ListOutlookAnywhr(serverRoleId).Data);
            }

            return PartialView();
        }


        /// <summary>
        /// Outlook anywhr güncelleme view'ini döndürür
        /// </summary>
        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult UpdateOutlookAnywhr(int serverRoleId, string casServer, string serverText, string ipAddress)
        {
            // ApplyServer is true when casServer equals one of the comma-separated entries in
            // serverText. A null serverText throws before the model is built.
            bool serverTxtRef = serverText.Split(',').Contains(casServer);

            // Command is fixed to SetOutlookAnywhr, so the form posted from this page already
            // names the command the update will run.
            OutlookAnywhrModel model = new OutlookAnywhrModel()
            {
                ApplyServer = serverTxtRef,
                CASServer = casServer,
                ServerRoleId = serverRoleId,
                ServerText = serverText,
                Command = ExpCommands.SetOutlookAnywhr,
                IpAddress = ipAddress
            };

            return View(model);
        }


        /// <summary>
        /// Outlook anywhr detay view'ini döndürür
        /// </summary>
        [HttpGet]
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult OutlookAnywhrDetail(int serverRoleId, string casServer, string serverDetails)
        {
            // Same rule as the update page: ApplyServer is true when casServer is one of the
            // comma-separated entries, so "a,b" with casServer "a" gives true.
            bool serverTxtRef = serverDetails.Split(',').Contains(casServer);

            // ServerDetails is split into one ExgCASServer per comma-separated entry, each with an
            // empty IpAddress: "a,b" gives two entries. Split keeps empty parts, so "a,,b" gives
            // three entries, one with an empty name.
            OutlookAnywhrModel model = new OutlookAnywhrModel()
            {
                ApplyServer = serverTxtRef,
                CASServer = casServer,
                ServerRoleId = serverRoleId,
                ServerDetails = serverDetails
                .Split(',')
                .Select(role => new ExgCASServer()
                {
                    ServerName = role,
                    IpAddress = ""
                })
            .ToList()
            };

            return View(model);
        }


        /// <summary>
        /// Outlook anywhr güncelleme işlemini post eder
        /// </summary>
        [HttpPost]
        public ActionResult UpdateOutlookAnywhr(OutlookAnywhrModel exgModel)
        {
            if (ModelState.IsValid)
            {
                // The posted model, including the Command set on the GET page, is forwarded to the
                // server client and the outcome is rendered.
                return PartialView("ActionResult", exgSvcClient.UpdateOutlookAnywhr(exgModel));
            }

            return PartialView("ActionResult", new ActionResultModel("Hata oluştu", JournalTypes.ExgUpdateOutlookAnywhr));
        }



        /// <summary>
        /// Builds two fixed options: Value 0 is "Senkronize" and Value 1 is "Senkronize Değil".
        /// </summary>
        private static List<AyncComboboxDataOptionModel> SyncTypes(bool withDefault = false)
        {
            return new List<AyncComboboxDataOptionModel>()
            {
                new AyncComboboxDataOptionModel() { Text = "Senkronize", Value = 0 },
                new AyncComboboxDataOptionModel() { Text = "Senkronize Değil", Value = 1 },
            };
        }


        /// <summary>
        /// Exchange server listeleme sayfasını getirir
        /// </summary>
        [LayoutInjecter(Layouts.List)]
        public ActionResult Index()
        {
            return View();
        }


        /// <summary>
        /// Exchange serverları json olarak döndürür
        /// </summary>
        public JsonResult GetExchangeServersJson()
        {

            // Only the Data list of the response is returned, wrapped in the same { data }
            // envelope as the combobox action.
            List<BRARENEX.Web.Models.ExchangeServer.ExchangeServerModel> exchangeList = exgSvcClient.GetAllServers().Data;

            return Json(new { data = exchangeList }, JsonRequestBehavior.AllowGet);
        }


        public PartialViewResult ListOrganizations(OrganizationSyncSearchModel orgSearch)
        {
            // The search model is passed straight to the service, and the whole response is used
            // as the view model.
            return PartialView("ListOrganizations", exgConfSvcClient.MailboxDatabasesForSyncList(orgSearch));
        }

        /// <summary>
        /// Silinen eposta kullanıcılarının mailbox databaselerini senkronize eden sayfanın detayını getirir
        /// </summary>
        [LayoutInjecter(Layouts.Detail)]
        public ActionResult EditSyncMailboxDatabase(int organizationId, int serverRoleId)
        {
            // Looks up one organization by id and role. SingleOrDefault gives null when nothing
            // matches, which reaches the view as a null Record, and throws when more than one row
            // matches.
            OrganizationSearchParameter OrganizationSearchParam = new OrganizationSearchParameter();
            OrganizationSearchParam.Id = organizationId;
            OrganizationSearchParam.ServerRoleId = serverRoleId;
            OrganizationSearchModel Organization = exgConfSvcClient.OrganizationList(OrganizationSearchParam).Data.SingleOrDefault();

            ExgUpdateOrganizationSyncModel model = new ExgUpdateOrganizationSyncModel()
            {
                Record = Organization
            };

            return View(model);
        }

        /// <summary>
        /// Silinen eposta kullanıcılarının mailbox databaselerini senkronize eden sayfanın postunu getirir
        /// </summary>
        [HttpPost]
        public ActionResult EditSyncMailboxDatabase(ExgUpdateOrganizationSyncModel inputModel)
        {
            if (ModelState.IsValid)
            {
                // Sends the organization record for sync. The journal below uses
                // ResultMessageForListing, where the mail store actions use ResultMessage.
                ActionResultModel result = exgConfSvcClient.OrganizationSync(inputModel.Record);

                new Journal(new Guid("2E8FBCEB-8E71-46F4-8614-9B64D24481BD"), result.ResultMessageForListing, inputModel.Record);

                return PartialView("ActionResult", result);
            }
            else
            {
                // Invalid input redisplays the edit view with the posted model, so validation
                // messages and entered values remain.
                return View(inputModel);
            }
        }

        /// <summary>
        /// Silinen eposta kullanıcılarının mailbox databaselerini senkronize eden sayfanın AD Sync check edildiğinde update işlemini gerçekleştirir
        /// </summary>
        [HttpPost]
        public JsonResult UpdateADSyncStatus(int organizationId, bool isADSync)
        {
            // Flag updates go straight to the service with no validation step; the result is
            // returned as JSON.
            return Json(exgConfSvcClient.UpdateADSyncStatus(organizationId, isADSync), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Silinen eposta kullanıcılarının mailbox databaselerini senkronize eden sayfanın Resource Sync check edildiğinde update işlemini gerçekleştirir
        /// </summary>
        [HttpPost]
        public JsonResult UpdateResourceSyncStatus(int organizationId, bool isResourceSync)
        {
            return Json(exgConfSvcClient.UpdateResourceSyncStatus(organizationId, isResourceSync), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Silinen eposta kullanıcılarının mailbox databaselerini senkronize eden sayfada  'Mbx DB' + 
        /// (Senkronizasyonu başlatmadan önce eposta kullanıcısının farklı bir mailbox database aktarılmış ise onun düzeltir)
        /// </summary>
        [HttpPost]
        public JsonResult RefreshMailboxDatabaseName(int organizationId)
        {
            // The lookup sets AD = true and no role id, unlike the lookup in
            // EditSyncMailboxDatabase.
            OrganizationSearchParameter OrganizationSearchParam = new OrganizationSearchParameter();
            OrganizationSearchParam.Id = organizationId;
            OrganizationSearchParam.AD = true;

            ExgRemoveMailboxDatabaseModel exgRemoveMailboxDb = new ExgRemoveMailboxDatabaseModel();

            // SingleOrDefault gives null when no organization matches, and the next lines
            // dereference it, so the id must match exactly one organization.
            exgRemoveMailboxDb.ExgOrganization = exgConfSvcClient.OrganizationList(OrganizationSearchParam).Data.SingleOrDefault();

            // Builds a GetUserMailbox command aimed at the organization's recorded mailbox
            // database, with the organization's Email as Identity, to see whether the mailbox is
            // still found there.
            InvokeExpCommandParameter expCommand = new InvokeExpCommandParameter();
            expCommand.Command = ExpCommands.GetUserMailbox;
            expCommand.TargetExchange = exgRemoveMailboxDb.ExgOrganization.MailboxDatabase;
            expCommand.Parameters.Add("Identity", exgRemoveMailboxDb.ExgOrganization.Email);
            // A non-null DynamicResult means the lookup on the recorded database returned a
            // mailbox.
            var IsNullable = exgSvcClient.InvokeExpCommand(expCommand).Data.Results.DynamicResult;

            if (IsNullable != null)
            {
                exgRemoveMailboxDb.ExgOrganization.MailboxDatabase = exgRemoveMailboxDb.ExgOrganization.MailboxDatabase;
            }
            else
            {
                // When the lookup returns nothing, the service is asked for the recovery database,
                // and its ExgDatabaseName2 replaces the recorded name.
                ExgMailboxDatabaseModel exgRecoverMailboxDb = exgConfSvcClient.GetRecoverDBName(exgRemoveMailboxDb);
                exgRemoveMailboxDb.ExgOrganization.MailboxDatabase = exgRecoverMailboxDb.ExgDatabaseName2;
            }

            // Whichever name was chosen is saved for the organization id, and the service's answer
            // is returned as JSON.
            return Json(exgConfSvcClient.RefreshMailboxDatabaseName(exgRemoveMailboxDb.ExgOrganization.Id, exgRemoveMailboxDb.ExgOrganization.MailboxDatabase), JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Eposta kullanıcılarına ait policeleri atama view'ini döndürür
        /// </summary>
        [LayoutInjecter(Layouts.Dialog)]
        public ActionResult AssignExgUserPolicies(int serverRoleId = 0)
        {
            return View();
        }

        /// <summary>
        /// Copies the username, role id and server name into the parameter object; when nothing is
        /// found, SingleOrDefault yields null and the JSON body is null.
        /// </summary>
        public ActionResult ExchangeAssignUserPolicies(string userName, int serverRoleId, string serverName)
        {
            ExchangeGetUserPoliciesParameter userPolicyParam = new ExchangeGetUserPoliciesParameter();
            userPolicyParam.userName = userName;
            userPolicyParam.serverRoleId = serverRoleId;
            userPolicyParam.serverName = serverName;

            UserPoliciesModel userPolices = exgConfSvcClient.ExchangeAssignUserPolicies(userPolicyParam).Data.SingleOrDefault();

            return Json(userPolices, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// The posted policies become the request: Email is used as the username, and the role id
        /// and snap-in name come from the nested ExgView. ExgView and its OrganizationType must be
        /// present, or a NullReferenceException is thrown before the service call.
        /// </summary>
        [HttpPost]
        public ActionResult AssignUserPolicies(UserPoliciesModel policiesList)
        {
            ExchangeGetUserPoliciesParameter userPolicyParam = new ExchangeGetUserPoliciesParameter();
            userPolicyParam.policiesList = policiesList;
            userPolicyParam.userName = policiesList.Email;
            userPolicyParam.serverRoleId = policiesList.ExgView.OrganizationType.ServerRoleId;
            userPolicyParam.serverName = policiesList.ExgView.ExchangeSnapIn;

            ActionResultModel result = exgConfSvcClient.AssignUserPolicies(userPolicyParam);

            return PartialView("ActionResult", result);
        }
    }
}
