/*
 * Exposes Microsoft Azure settings, OS template settings, region and spending lookups under
 * msazure, each a thin pass-through to the Azure transaction. Rights are validated for the whole
 * controller. The two POST actions also require the subscription's IP access and carry an audit
 * attribute referencing input.Action, while the GET lookups skip the IP check.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Logging;
using BRARENEX.Provisioning.Dtos.ServerParams;
using BRARENEX.Provisioning.Inputs.ServerParams;
using BRARENEX.Provisioning.ServerRolesParams.Azure;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.MicrosoftAzure;
using BRARENEX.Workflow.Apis.Processors.Interfaces;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
  [RoutePrefix("msazure")]
  [ValidateRights]
  public class MicrosoftAzureController : BaseController
  {
    private readonly IMicrosoftAzureTransaction _azureTransaction;
    private readonly IServersTransaction _serversTransaction;

    public MicrosoftAzureController(IMicrosoftAzureTransaction azureTransaction, IServersTransaction serverTransaction)
    {
      _azureTransaction = azureTransaction;
      _serversTransaction = serverTransaction;
    }

    [Route("details")]
    [ValidateModel]
    [HttpPost]
    [Audit("MicrosoftAzure", "GetMicrosoftAzureSettings", "", "input.Action")]
    public HttpResponseMessage GetMicrosoftAzureSettings([FromBody] MicrosoftAzureDto input)
    {
      if (!UserSubscription.IsIpAccessAllowed)
        return CreateHttpResponse(HttpStatusCode.Forbidden);

      return CreateHttpResponse(HttpStatusCode.OK, response: _azureTransaction.GetMicrosoftAzureSettings(input));
    }

    /// <summary>
    /// serverRoleId comes from the route and must be at least 1 to match, while the template
    /// details come from the request body.
    /// </summary>
    [Route("{serverRoleId:int:min(1)}/ostemplate/details")]
    [ValidateModel]
    [HttpPost]
    [Audit("MicrosoftAzure", "GetAzureOsTemplateSettings", "", "input.Action")]
    public HttpResponseMessage GetAzureOsTemplateSettings(int serverRoleId, [FromBody] AzureOsTemplateDto input)
    {
      if (!UserSubscription.IsIpAccessAllowed)
        return CreateHttpResponse(HttpStatusCode.Forbidden);
      
      return CreateHttpResponse(HttpStatusCode.OK, response: _azureTransaction.GetAzureOsTemplateSettings(serverRoleId, input));
    }
    /// <summary>
    /// The route name lets other code generate links to this endpoint by name.
    /// </summary>
    [Route("regions", Name = "GetAzureRegions")]
    [HttpGet]
    public HttpResponseMessage GetAzureRegions()
    {
      return CreateHttpResponse(HttpStatusCode.OK, response: _azureTransaction.GetAzureRegions());
    }
    [Route("{serverRoleId:int:min(1)}/spendings", Name = "GetAzureSpendings")]
    [HttpGet]
    public HttpResponseMessage GetAzureSpendings(int serverRoleId)
    {
      // Spending is answered with the role service price for the given server role id.
      return CreateHttpResponse(HttpStatusCode.OK, response: _azureTransaction.GetAzureRoleServicePrice(serverRoleId));
    }
  }
}
