using System;
using System.Configuration;
using System.Linq;
using System.Xml.Linq;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions.Helper
{
    /// <summary>Writes a registrar integration's errors to the error log.</summary>
    public class HcLogger
    {
        private readonly IErrorLogTransaction _logger;

        public HcLogger(IErrorLogTransaction logger)
        {
            _logger = logger;
        }

        public void LogError(string message, Exception exception)
        {
            _logger?.LogException(new ErrorLogDto { Source = "DomainRegistration", Message = message, Details = exception?.ToString() });
        }
    }

    /// <summary>The address of the registrar's URL commands (appSetting "EnomBaseUrl") and its error tags.</summary>
    public static class GlobalsXmlRpc
    {
        public static string szBaseURL => ConfigurationManager.AppSettings["EnomBaseUrl"];

        public const string szErrCountPrefix = "Err";
    }

    public static class XmlFields
    {
        public const string ErrCount = "ErrCount";
    }

    /// <summary>Reads a registrar's XML answer: the first element of a name, anywhere in it.</summary>
    public class GetOrderListXmlParser
    {
        private readonly XDocument _document;

        public GetOrderListXmlParser(string response)
        {
            _document = XDocument.Parse(response);
        }

        public string ParseValue(string name)
        {
            return _document.Descendants().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
        }
    }
}
