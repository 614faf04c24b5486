using System.Configuration;

namespace BRARENEX.Web.ServiceControllers
{
    /// <summary>The invoice pages' settings, read from appSettings: the HTML around an invoice's PDF and the payment alert mail's defaults.</summary>
    public static class ConfigurationManager
    {
        public static string WkhtmltopdfMin => Setting("WkhtmltopdfMin");

        public static string WkhtmltopdfMax => Setting("WkhtmltopdfMax");

        public static string DefaultSenderEmail => Setting("DefaultSenderEmail");

        public static string DefaultPaymentAlertSubject => Setting("DefaultPaymentAlertSubject");

        public static string DefaultPaymentAlertBody => Setting("DefaultPaymentAlertBody");

        private static string Setting(string key)
        {
            return System.Configuration.ConfigurationManager.AppSettings[key] ?? string.Empty;
        }
    }
}
