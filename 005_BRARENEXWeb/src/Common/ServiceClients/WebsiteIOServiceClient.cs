using System.Collections.Generic;
using System.Web;
using BRARENEX.Web.Common.ServiceResponses;
using BRARENEX.Web.Services.Websites;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The files of the websites (the API's website file manager).</summary>
    public class WebsiteIOServiceClient : ServiceClientBase
    {
        public const string NoUploadRoute = "The API uploads a file into a website named by its id, not by its path";

        /// <summary>The API's upload (POST websites/{websiteId}/io) names the website by its id; given only its path, a failed answer saying so.</summary>
        public Dictionary<ExecStatus, string> UploadFileByType(HttpPostedFileBase file, UploadTypes uploadType, string websitePath)
        {
            return new Dictionary<ExecStatus, string> { { ExecStatus.Failed, NoUploadRoute } };
        }
    }
}
