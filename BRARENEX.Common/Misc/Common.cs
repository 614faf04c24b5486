using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BRARENEX.Common
{
    public static class CommonFunctions
    {
        public static class XmlSerializer
        {
            /// <summary>The object as XML text.</summary>
            public static string Serializer(Type type, object value)
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(type);
                using (var writer = new StringWriter())
                {
                    serializer.Serialize(writer, value);
                    return writer.ToString();
                }
            }
        }
    }

    public static class FunctionHandlers
    {
        /// <summary>The function's result, or the fallback when it throws.</summary>
        public static T Try<T>(Func<object, T> function, T fallback)
        {
            try
            {
                return function(null);
            }
            catch (Exception)
            {
                return fallback;
            }
        }
    }

    public static class ResponseCodes
    {
        public const int Success = 200;
    }

    public static class Skype
    {
        public static class Constants
        {
            public const string WORKFLOW_SERVER_LOAD_BALANCED = "LoadBalanced";
        }
    }
}

namespace BRARENEX.Common.Validations
{
    public class ValidationError
    {
        public string MessageKey { get; set; }
    }

    /// <summary>Result of a validator: valid when it holds no errors.</summary>
    public class Validity
    {
        public List<ValidationError> Errors { get; } = new List<ValidationError>();

        public bool IsValid => Errors.Count == 0;
    }
}

namespace BRARENEX.Common.Caching
{
    /// <summary>Process-wide cache of models between requests (kept one hour).</summary>
    public static class MemoryCache
    {
        public static void InsertIntoCache(string key, object value)
        {
            System.Runtime.Caching.MemoryCache.Default.Set(key, value, DateTimeOffset.Now.AddHours(1));
        }

        public static T RetrieveFromCache<T>(string key)
        {
            var value = System.Runtime.Caching.MemoryCache.Default.Get(key);
            return value is T typed ? typed : default(T);
        }
    }
}

namespace BRARENEX.Common.ErrorManager
{
    public enum InputTypes
    {
        Text,
        Hidden,
        Select
    }

    /// <summary>How a model property is rendered as a form control.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ControlAttributes : Attribute
    {
        public InputTypes Type { get; set; }

        public InputModes Mode { get; set; }

        public string ClassName { get; set; }
    }

    /// <summary>Whether a form control may be edited.</summary>
    public enum InputModes
    {
        Editable
    }
}

namespace BRARENEX.Common.FileTransfer
{
    public static class FileTransfer
    {
        /// <summary>
        /// The bytes of a file on a file-transfer server: a local path when the server is empty or
        /// this machine, else the server's administrative share (\\server\c$\...).
        /// </summary>
        public static byte[] GetFileAsDownloadBinary(string path, string server)
        {
            if (string.IsNullOrEmpty(server) || server == "." || string.Equals(server, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || server == "localhost" || server == "127.0.0.1")
                return File.ReadAllBytes(path);
            return File.ReadAllBytes(@"\\" + server + @"\" + path.Replace(':', '$'));
        }
    }
}

namespace BRARENEX.Common.FileTransfer.Interface
{
    /// <summary>Logger type that the provisioning endpoints declare a field of (they call no member).</summary>
    public class HCLogging
    {
    }
}

namespace BRARENEX.Common.Utilities
{
    /// <summary>Decoding of stored secrets (AD administrator name and password ...).</summary>
    public class Utilities
    {
        public string DecryptString(string cipherText)
        {
            return Helpers.SecretProtector.Decrypt(cipherText);
        }
    }
}

namespace BRARENEX.Common.Constants
{
    public static class KeyConstants
    {
        public const string FILTEREXCHANGEMAILBOXBYPRIMARY = "FILTEREXCHANGEMAILBOXBYPRIMARY";
        public const string ALERT_CHECK_IF_IT_IS_FEASIBLE_TO_CREATE_BULK_USER_MAILBOXES = "ALERT_CHECK_IF_IT_IS_FEASIBLE_TO_CREATE_BULK_USER_MAILBOXES";
    }
}

namespace BRARENEX.Model
{
    public class UserInputModel
    {
        public int HCOID { get; set; }
        public int UserId { get; set; }
        public string SecurityToken { get; set; }
        public string ForDash { get; set; }
    }
}
