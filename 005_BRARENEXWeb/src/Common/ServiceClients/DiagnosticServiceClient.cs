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
            return GetAsJsonAndDeserialize<ListDiagnosticItemsModel>("diagnostic/primaryserver-info");
        }


        /// <summary>
        /// Diagnostic database information 
        /// </summary>
        public ListDiagnosticItemsModel GetDatabaseInfo()
        {
            return GetAsJsonAndDeserialize<ListDiagnosticItemsModel>("diagnostic/database-info");
        }

        /// <summary>
        /// Diagnostic portal information 
        /// </summary>
        public ListDiagnosticItemsModel GetPortalAndApiInfo()
        {
            return GetAsJsonAndDeserialize<ListDiagnosticItemsModel>("diagnostic/portalandapi-info");
        }

        /// <summary>
        /// Diagnostic General information 
        /// </summary>
        public ListDiagnosticItemsModel GetGeneralInfo(int controlServerId)
        {
            // The control server id is put into the route with string.Format, so the GeneralInfo
            // entry must hold a {0} placeholder.
            return GetAsJsonAndDeserialize<ListDiagnosticItemsModel>(string.Format("diagnostic/{0}/general-info", controlServerId));
        }


        /// <summary>
        /// Diagnostic Windows Service information 
        /// </summary>
        public ListDiagnosticItemsModel GetWinServiceInfo()
        {
            return GetAsJsonAndDeserialize<ListDiagnosticItemsModel>("diagnostic/winservice-info");
        }

        /// <summary>
        /// Diagnostic WCF Service information 
        /// </summary>
        public ListDiagnosticItemsModel GetWcfServiceInfo()
        {
            return GetAsJsonAndDeserialize<ListDiagnosticItemsModel>("diagnostic/wcfservice-info");
        }

        /// <summary>
        /// Diagnostic hcCom information 
        /// </summary>
        public ListDiagnosticItemsModel GetHcComInfo()
        {
            // Each of these routes returns the same list model, so the shape of the reply does not
            // tell which source it came from.
            return GetAsJsonAndDeserialize<ListDiagnosticItemsModel>("diagnostic/hccom-info");
        }

        /// <summary>
        /// Diagnostic hcPort information 
        /// </summary>
        public ListDiagnosticItemsModel GethcPortInfo()
        {
            return GetAsJsonAndDeserialize<ListDiagnosticItemsModel>("diagnostic/hcport-info");
        }

        /// <summary>
        /// Diagnostic other servers information 
        /// </summary>
        public ListDiagnosticItemsModel GetServersInfo()
        {
            return GetAsJsonAndDeserialize<ListDiagnosticItemsModel>("diagnostic/servers-info");
        }


        /// <summary>
        /// Diagnostic information related to the task execution
        /// </summary>
        public ListDiagnosticItemsModel TaskInfo(int controlServerId)
        {
            // Like GetGeneralInfo, the id goes into the route through a {0} placeholder rather
            // than a query string or body.
            return GetAsJsonAndDeserialize<ListDiagnosticItemsModel>(string.Format("diagnostic/{0}/taskscheduler-info", controlServerId));
        }


    }
}
