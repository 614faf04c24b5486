using System.Threading.Tasks;
using System.Web;
using BRARENEX.Web.Models.Diagnostic;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// Read-only diagnostic calls; each issues a GET and blocks on Result, so failures reach the
    /// caller wrapped in an AggregateException.
    /// </summary>
    public class DiagnosticServiceClient : ServiceClientBase
    {

        /// <summary>
        /// Diagnostic server information 
        /// </summary>
        public ListDiagnosticItemsModel GetPrimaryServerInfo()
        {
            // Takes no arguments; the route alone selects which diagnostic set is returned.
            Task<ListDiagnosticItemsModel> response = GetAsJsonAndDeserialize<ListDiagnosticItemsModel>(WebApiUrls.DiagnosticServerInfo);
            return response.Result;
        }


        /// <summary>
        /// Diagnostic database information 
        /// </summary>
        public ListDiagnosticItemsModel GetDatabaseInfo()
        {
            Task<ListDiagnosticItemsModel> response = GetAsJsonAndDeserialize<ListDiagnosticItemsModel>(WebApiUrls.DatabaseInfo);
            return response.Result;
        }

        /// <summary>
        /// Diagnostic portal information 
        /// </summary>
        public ListDiagnosticItemsModel GetPortalAndApiInfo()
        {
            Task<ListDiagnosticItemsModel> response = GetAsJsonAndDeserialize<ListDiagnosticItemsModel>(WebApiUrls.PortalApiInfo);
            return response.Result;
        }

        /// <summary>
        /// Diagnostic General information 
        /// </summary>
        public ListDiagnosticItemsModel GetGeneralInfo(int controlServerId)
        {
            // The control server id is put into the route with string.Format, so the GeneralInfo
            // entry must hold a {0} placeholder.
            Task<ListDiagnosticItemsModel> response = GetAsJsonAndDeserialize<ListDiagnosticItemsModel>(string.Format(WebApiUrls.GeneralInfo, controlServerId));
            return response.Result;
        }


        /// <summary>
        /// Diagnostic Windows Service information 
        /// </summary>
        public ListDiagnosticItemsModel GetWinServiceInfo()
        {
            Task<ListDiagnosticItemsModel> response = GetAsJsonAndDeserialize<ListDiagnosticItemsModel>(WebApiUrls.WinServiceInfo);
            return response.Result;
        }

        /// <summary>
        /// Diagnostic WCF Service information 
        /// </summary>
        public ListDiagnosticItemsModel GetWcfServiceInfo()
        {
            Task<ListDiagnosticItemsModel> response = GetAsJsonAndDeserialize<ListDiagnosticItemsModel>(WebApiUrls.WcfServiceInfo);
            return response.Result;
        }

        /// <summary>
        /// Diagnostic hcCom information 
        /// </summary>
        public ListDiagnosticItemsModel GetHcComInfo()
        {
            // Each of these routes returns the same list model, so the shape of the reply does not
            // tell which source it came from.
            Task<ListDiagnosticItemsModel> response = GetAsJsonAndDeserialize<ListDiagnosticItemsModel>(WebApiUrls.GetHcComInfo);
            return response.Result;
        }

        /// <summary>
        /// Diagnostic hcPort information 
        /// </summary>
        public ListDiagnosticItemsModel GethcPortInfo()
        {
            Task<ListDiagnosticItemsModel> response = GetAsJsonAndDeserialize<ListDiagnosticItemsModel>(WebApiUrls.GetHcPortInfo);
            return response.Result;
        }

        /// <summary>
        /// Diagnostic other servers information 
        /// </summary>
        public ListDiagnosticItemsModel GetServersInfo()
        {
            Task<ListDiagnosticItemsModel> response = GetAsJsonAndDeserialize<ListDiagnosticItemsModel>(WebApiUrls.ServersInfo);
            return response.Result;
        }


        /// <summary>
        /// Diagnostic information related to the task execution
        /// </summary>
        public ListDiagnosticItemsModel TaskInfo(int controlServerId)
        {
            // Like GetGeneralInfo, the id goes into the route through a {0} placeholder rather
            // than a query string or body.
            Task<ListDiagnosticItemsModel> response = GetAsJsonAndDeserialize<ListDiagnosticItemsModel>(string.Format(WebApiUrls.TaskInfo, controlServerId));
            return response.Result;
        }


    }
}
