namespace BRARENEX.Web.Common.Helpers
{
    public static class AzureReportsHelper
    {
        /// <summary>The query that names the organization to the Skype reports.</summary>
        public static string GetSkypeReportQueryString(int organizationId)
        {
            return "organizationId=" + organizationId;
        }
    }
}
