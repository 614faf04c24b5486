using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using BRARENEX.Web.Models.Common;

namespace BRARENEX.Web.Common
{
    /// <summary>The culture the pages answer in.</summary>
    public static class LanguageService
    {
        public static string CultureCode => Thread.CurrentThread.CurrentUICulture.Name;
    }

    /// <summary>The web front end's settings (appSettings).</summary>
    public static class DefaultSettingService
    {
        public static string GetSettingValue(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }

    public static class SettingConstants
    {
        public const string KeyWebsiteIOContentFileUploadStorePath = "WebsiteIOContentFileUploadStorePath";
        public const string KeyWebsiteIOContentFileUploadStoreDirection = "WebsiteIOContentFileUploadStoreDirection";
    }

    /// <summary>Message keys of the pages; a key is shown as its caption, else as itself.</summary>
    public static class BackendResourceList
    {
        public const string RegistrationSuccess = "RegistrationSuccess";
        public const string DeletedSuccess = "DeletedSuccess";
        public const string UploadFileSuccess = "UploadFileSuccess";
    }

    public static class BrowserResourceManager
    {
        public static string GetLocalResource(string key)
        {
            return Localizer.Make("domain-registration")(key);
        }
    }

    public static class DomainNameHelper
    {
        /// <summary>The TLD names that the registration pages offer: none named keeps every TLD the API lists.</summary>
        public static List<string> GetDomainRegistraionTLDs()
        {
            return new List<string>();
        }
    }

    public enum FileTransferDirection
    {
        APIToBrowser,
        BrowserToAPI
    }

    public static class ParseExtensions
    {
        /// <summary>The enum value the text names, else the default.</summary>
        public static T ParseTo<T>(this string text, T defaultValue) where T : struct
        {
            return Enum.TryParse(text, true, out T value) ? value : defaultValue;
        }
    }

    /// <summary>Files that a page uploads, kept in a folder of the web front end.</summary>
    public class APIFileTransferHelper
    {
        public static APIFileTransferHelper Instance { get; } = new APIFileTransferHelper();

        public APIOperationResult UploadFiles(string path, IEnumerable<HttpPostedFileBase> files, FileTransferDirection direction)
        {
            if (string.IsNullOrEmpty(path))
            {
                return APIOperationResult.Failed("No upload folder is set.");
            }
            var folder = path.StartsWith("~") ? HostingEnvironment.MapPath(path) : path;
            Directory.CreateDirectory(folder);
            var saved = new List<string>();
            foreach (var file in (files ?? Enumerable.Empty<HttpPostedFileBase>()).Where(f => f != null && f.ContentLength > 0))
            {
                var name = Path.GetFileName(file.FileName);
                file.SaveAs(Path.Combine(folder, name));
                saved.Add(name);
            }
            return saved.Count == 0 ? APIOperationResult.Failed("No file was sent.") : new APIOperationResult { Data = Newtonsoft.Json.Linq.JArray.FromObject(saved) };
        }
    }

    /// <summary>The validation messages of a form, each with the field it is about.</summary>
    public class ValidationResultList : List<ValidationResultItem>
    {
        public void AddValidationResult(string message, string field)
        {
            Add(new ValidationResultItem { ResultMessage = message, Field = field });
        }
    }

    public class ValidationResultItem
    {
        public string ResultMessage { get; set; }

        public string Field { get; set; }
    }
}
