/*
 * Serves create, delete, single read and search of virtualization MAC address records, with every
 * operation delegated to the MAC address transaction. Rights are validated for the whole
 * controller, and each action keeps non-admins to their own organization. Add and search compare
 * the organization sent by the client, while delete and read compare the stored record's
 * organization after loading it.
 */
namespace BRARENEX.Workflow.Apis.Controllers
{
  using Models.Virtualization;
  using System.Net;
  using System.Net.Http;
  using System.Web.Http;
  using Attributes.Filters;
  using BRARENEX.Workflow.Apis.Transactions.Interfaces;

  [ValidateRights]
  [RoutePrefix("virtualization/mac-addresses")]
  public class MacAddressController : BaseController
  {
    private readonly IMacAddressTransaction _macAddressTransaction;

    public MacAddressController(IMacAddressTransaction macAddressTransaction)
    {
      _macAddressTransaction = macAddressTransaction;
    }

    [HttpPost]
    [ValidateModel]
    [Route("")]
    [Audit("MacAddress", "AddMacAddress", "", "")]
    public HttpResponseMessage AddMacAddress(MacAddressDto input)
    {
      if (!UserPermissions.IsAdmin && input.OrganizationId != Identity.OrganizationId)
        return CreateHttpResponse(HttpStatusCode.Forbidden);
      // The caller's API user id is passed along with the input.
      return CreateHttpResponse(HttpStatusCode.OK, response: _macAddressTransaction.AddMacAddress(input, Identity.GetApiUserId()));
    }

    [Route("{macAddressId:int:min(1)}")]
    [HttpDelete]
    [Audit("MacAddress", "DeleteMacAddress", "macAddressId", "")]
    public HttpResponseMessage DeleteMacAddress(int macAddressId)
    {
      var macAddress = _macAddressTransaction.GetMacAddressBy(macAddressId);

      // A missing record gives NotFound before the ownership check, so a non-admin asking for an
      // unknown id gets NotFound rather than Forbidden.
      if (macAddress == null)
        return CreateHttpResponse(HttpStatusCode.NotFound);
      if (!UserPermissions.IsAdmin && macAddress.OrganizationId != Identity.OrganizationId)
        return CreateHttpResponse(HttpStatusCode.Forbidden);
      return CreateHttpResponse(response: _macAddressTransaction.DeleteMacAddress(macAddressId));
    }
    [Route("{macAddressId:int:min(1)}")]
    [HttpGet]
    public HttpResponseMessage GetMacAddressDetail(int macAddressId)
    {
      var macAddress = _macAddressTransaction.GetMacAddressBy(macAddressId);
      if (macAddress == null)
        return CreateHttpResponse(HttpStatusCode.NotFound);
      if (!UserPermissions.IsAdmin && macAddress.OrganizationId != Identity.OrganizationId)
        return CreateHttpResponse(HttpStatusCode.Forbidden);
      // The record is loaded a second time for the response body instead of reusing the instance
      // checked above.
      return CreateHttpResponse(response: _macAddressTransaction.GetMacAddressBy(macAddressId));
    }
    [Route("")]
    [HttpGet]
    [ValidateModel]
    public HttpResponseMessage GetAllMacAddresses([FromUri]MacAddressSearchDto searchDto)
    {
      // Non-admins must search within their own organization id; a search naming any other
      // organization is refused before the query runs.
      if (!UserPermissions.IsAdmin && searchDto.OrganizationId != Identity.OrganizationId)
        return CreateHttpResponse(HttpStatusCode.Forbidden);
      var response = _macAddressTransaction.GetAllMacAddresses(searchDto);
      return CreateHttpResponse(HttpStatusCode.OK, response: response);
    }
  }
}
