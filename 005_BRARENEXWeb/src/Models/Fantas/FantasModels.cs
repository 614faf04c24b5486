using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BRARENEX.Web.Models.Fantas
{
    /// <summary>The key under which the mailbox page keeps a bulk upload's preview (its type's name).</summary>
    public class ref_FinanceModel
    {
    }

    /// <summary>The filter fields of the mailbox list as its search box reads them.</summary>
    public class test
    {
        public object field_options { get; set; }
    }

    /// <summary>The outcome of a call of the mailbox pages: success, the error and the data.</summary>
    public class OperationResult
    {
        public bool IsSuccess { get; set; }
        public string SystemError { get; set; }
    }

    public class OperationResult<T> : OperationResult
    {
        public T Data { get; set; }
    }

    public static class ReturnOperationResult
    {
        public static OperationResult Success() => new OperationResult { IsSuccess = true };

        public static OperationResult Failure(string error = null) => new OperationResult { IsSuccess = false, SystemError = error };
    }

    /// <summary>The commands of the mailbox client's List.</summary>
    public enum MVCSublanguage
    {
        Check_Feasibility_Of_Bulk_Mailboxes
    }

    public static class FantasExtensions
    {
        /// <summary>The lines of the texts (a CSV upload), blank ones left out.</summary>
        public static IEnumerable<string> Array2toArray1(this IEnumerable<string> texts) =>
            texts.SelectMany(t => (t ?? string.Empty).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries)).Where(l => l.Trim().Length > 0);

        public static string ConvertStreamToString(this Stream stream)
        {
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }
    }
}
