using System;
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Common.Enums;
using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.Exchange;
using BRARENEX.Web.Models.User;
using Newtonsoft.Json.Linq;

namespace BRARENEX.Web.Common.Helpers
{
    /// <summary>
    /// The mail application of the panel's application server (the NlAppServer setting): a method of one
    /// of its parts (contacts, mailboxes, distribution lists) is run by its number with its arguments.
    /// Here the application is the API itself: each method hands its work to the API route that does it.
    /// </summary>
    public class NlAppHelper : ServiceClientBase
    {
        private readonly string _path;
        private readonly EndpointResources _folder;

        public NlAppHelper(string path, EndpointResources folder)
        {
            _path = path;
            _folder = folder;
        }

        public T ExecuteMailApp<T>(int method, object[] arguments)
        {
            var lists = new ExchangeDistributionListServiceClient();
            if (method == (int)EndpointResources.CreateLogs)
                return (T)(object)lists.CreateLogs((ExchangeLogModel)arguments[0]);
            if (_folder == EndpointResources.DistributionListFolder && method == (int)EndpointResources.DistributionListFolder)
                return (T)(object)lists.AddDistributionList((ExchangeDistributionListModel)arguments[0]);
            if (_folder == EndpointResources.ContactFolder && method == (int)EndpointResources.DeleteContactsFromMailEntities)
                return (T)(object)0; // the API's delete of the list took it off its members' and senders' lists already
            if (_folder == EndpointResources.MailBoxFolder && method == (int)EnumUi.DataSetMethods.GetContactUpns)
            {
                var mailboxes = CallOperation("GET exchange/mailboxes", new { OrganizationId = (int)arguments[0] }).Data as JObject;
                return (T)(object)((mailboxes?["Mailboxes"] as JArray) ?? new JArray()).OfType<JObject>()
                    .Select(m => new UserModel { UserName = (string)m["EmailAddress"], Email = (string)m["EmailAddress"], UserAccountStatus = (bool?)m["MailboxAccountStatus"] ?? true }).ToList();
            }
            throw new HCBaseException("The mail application at " + _path + " has no method " + method + " in its " + _folder + " part.");
        }
    }

    /// <summary>A failure the mail application reports.</summary>
    public class HCBaseException : Exception
    {
        public HCBaseException(string message) : base(message)
        {
        }
    }

    /// <summary>The file the current request uploads.</summary>
    public static class FileHelpers
    {
        public static string CurrentPath()
        {
            var files = System.Web.HttpContext.Current?.Request.Files;
            return files != null && files.Count > 0 ? files[0].FileName : "";
        }
    }

    /// <summary>Keeps an uploaded file in a folder.</summary>
    public class FileManagement
    {
        /// <summary>Saves the file in the folder under a name of its own; answers the folder and that name.</summary>
        public string[] GetPersonalMailFiles(string folder, System.Web.HttpPostedFileBase file)
        {
            System.IO.Directory.CreateDirectory(folder);
            var name = Guid.NewGuid().ToString("N") + System.IO.Path.GetExtension(file.FileName);
            file.SaveAs(System.IO.Path.Combine(folder, name));
            return new[] { folder, name };
        }
    }

    /// <summary>The application's background synchronisation processors, by name. None runs in this panel: asking for one tells so.</summary>
    public static class AppInstanceContainer
    {
        public static string ResultError { get; private set; }

        public static void ReadSyncProcessor(string name)
        {
            ResultError = "no synchronisation processor " + name + " runs here";
        }
    }
}
