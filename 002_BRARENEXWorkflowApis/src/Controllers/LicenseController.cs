/*
 * Handles license operations under the "license" prefix. Actions tied to a server first load it
 * with GetServerDetails(serverId, true) and answer 404 "Server not found" when that returns null.
 * Only after that do they call ILicenseTransaction with the server's id and IP. Outcomes map to
 * 200 or 400, and the same body is sent either way, so clients can read the failure details.
 */
using Autofac;
using AutoMapper;
using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.License;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Web.Http;

namespace BRARENEX.Workflow.Apis.Controllers
{
  [RoutePrefix("license")]
  [ValidateRights]
  public class LicenseController : BaseController
  {
    private readonly IUserPermissionsTransaction _userPermTransaction;
    private readonly ILicenseTransaction _licenseTransaction;
    private readonly IServersTransaction _serversTransaction;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public LicenseController(ILicenseTransaction licenseTransaction, IUserPermissionsTransaction userPermTransaction, IServersTransaction iServersTransaction)
    {
      _licenseTransaction = licenseTransaction;
      _userPermTransaction = userPermTransaction;
      _serversTransaction = iServersTransaction;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [ValidateModel]
    [Route("")]
    [Audit("License", "SetLicenseKey", "", "input.LicenseKey")]
    [HttpPost]
    public HttpResponseMessage SetLicenseKey(LicenseDto input)
    {
      var license = _licenseTransaction.SetLicenseKey(input);
      // Only Status equal to 1 counts as success. Any other value, such as 0 or 2, yields 400 with
      // the same license object.
      return license.Status == 1 ? CreateHttpResponse(HttpStatusCode.OK, license) : CreateHttpResponse(HttpStatusCode.BadRequest, license);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Route("{serverId:int:min(1)}/deactivate")]
    [Audit("License", "DeActivateLicenseKey", "serverId", "")]
    [ValidateModel]
    [HttpPut]
    public HttpResponseMessage DeActivateLicenseKey(int serverId)
    {
      // The true flag is passed on every server lookup in this controller.
      var server = _serversTransaction.GetServerDetails(serverId, true);
      if (server == null) return SendNotFoundResponse("Server not found");
      // The arguments go as id string then IP, which is the reverse of the order UpgradeLicense
      // uses below.
      var status = _licenseTransaction.DeActivateLicenseKey(server.Id.ToString(), server.Ip);
      return CreateHttpResponse(status.Success ? HttpStatusCode.OK : HttpStatusCode.BadRequest, status);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [Route("{serverId:int:min(1)}", Name = "GetLicenseDetail")]
    [HttpGet]
    public HttpResponseMessage GetLicenseDetail(int serverId)
    {
      var server = _serversTransaction.GetServerDetails(serverId, true);
      if (server == null) return SendNotFoundResponse("Server not found");
      // The whole server object is handed over, and the response is always 200 once the server
      // exists.
      return CreateHttpResponse(HttpStatusCode.OK, _licenseTransaction.GetLicenseDetail(server));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [ValidateModel]
    [Route("{serverId:int:min(1)}/upgrade")]
    [Audit("License", "UpgradeLicense", "serverId", "")]
    [HttpPut]
    public HttpResponseMessage UpgradeLicense(int serverId)
    {
      var server = _serversTransaction.GetServerDetails(serverId, true);
      if (server == null) return SendNotFoundResponse("Server not found");
      // Here the IP comes first and the id string second, so check each signature before
      // reordering.
      var status = _licenseTransaction.UpgradeLicense(server.Ip, server.Id.ToString());
      return CreateHttpResponse(status.Success ? HttpStatusCode.OK : HttpStatusCode.BadRequest, status);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    [HttpGet]
    [Route("click-and-install-apps")]
    public HttpResponseMessage ClickAndInstallApps()
    {
      // This action takes no parameters and involves no server lookup, and it always answers 200
      // with the transaction's status object.
      return CreateHttpResponse(HttpStatusCode.OK, _licenseTransaction.GetClickAndInstallAppsStatus());
    }
  }
}
