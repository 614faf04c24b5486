/*
 * Lists one FTP server's sites as JSON options for an asynchronous combo box, fetched through a
 * service client for the current organization. A failed result or any exception becomes an error
 * JSON answer instead of data.
 */
using System;
using System.Linq;
using System.Web.Mvc;

using BRARENEX.Web.Models.ServerRoles;
using BRARENEX.Web.Common.ServiceClients;

namespace BRARENEX.Web.Controllers
{
    /// <summary>
    /// A read-only session keeps concurrent requests from one session from queuing behind each
    /// other's session lock.
    /// </summary>
    [SessionState(System.Web.SessionState.SessionStateBehavior.ReadOnly)]
    public class FtpServerController : BaseController
    {
        private readonly FtpServerServiceClient _serviceClient;

        public FtpServerController()
        {
            _serviceClient = new FtpServerServiceClient();
        }

        public JsonResult GetFtpServerWebsites(string ftpServerType, string serverId)
        {
            try
            {
                var ftpSiteResult = _serviceClient.GetFtpServerSiteList(CurrentOrgId, serverId);

                if (!ftpSiteResult.Success)
                {
                    return ShowErrorJson("Failed to load data from ftp server! Please ensure CAS is running on Ftp Server.");
                }

                // A site "Default" on port 21 becomes Id and Value "Default" and Name "[Default] -
                // [21] ".
                var dataOptions = ftpSiteResult.Data.Select(role => new Models.Shared.AyncComboboxDataOptionModel
                {
                    Id = role.SiteName,
                    Value = role.SiteName,
                    Name = "[" + role.SiteName + "] - [" + role.Port + "] "
                }).ToList();

                // Without AllowGet, MVC refuses to return JSON to GET requests.
                return new JsonResult()
                {
                    Data = new { success = true, data = dataOptions, message = "Successfully Loaded Data.", total = dataOptions.Count },
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet
                };
            }
            catch (Exception ex)
            {
                return ShowErrorJson(ex);
            }
        }
    }
}
