/*
 * Lists, adds, reads and deletes transferred domains under the transfer-domain path by delegating
 * each request to the transferred domain transaction. The caller's user id is read from the
 * request with GetApiUserId and either placed on the search or input DTO or passed beside the id
 * on delete. Each action returns through one of three base controller helpers, ReplySuccess,
 * CreateResponseMessage or HandleResponse, chosen per action.
 */
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.TransferedDomain;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Provisioning.Endpoints;


namespace BRARENEX.Workflow.Apis.Controllers
{
    [ValidateRights]
    [RoutePrefix("transfer-domain")]
    public class TransferDomainController : BaseController
    {
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly ITransferedDomainTransaction _transferedDomainTransaction;

        public TransferDomainController(ITransferedDomainTransaction transferedDomainTransaction, IUserPermissionsTransaction userPermTransaction)
        {
            _transferedDomainTransaction = transferedDomainTransaction;
            _userPermTransaction = userPermTransaction;
        }

        
        [HttpGet]
        [Route("")]
        [ValidateModel]
        public HttpResponseMessage GetAllTransferDomain([FromUri]TransferedDomainSearchDto searchDto)
        {
            
            // Binding from the URI can leave the DTO null when no query values are sent, so an
            // empty search is built; without it the next line would throw on assignment.
            searchDto = searchDto ?? new TransferedDomainSearchDto();
            searchDto.ApiUserId = GetApiUserId(Request);
            return ReplySuccess(_transferedDomainTransaction.GetAllTransferedDomains(searchDto));
        }

        
        [HttpPost]
        [Route("")]
        [ValidateModel]
        [Audit("TransferDomain", "AddTransferDomain", "", "input.DomainName")]
        public HttpResponseMessage AddTransferDomain(TransferedDomainDto input)
        {
            
            // Replaces any user id sent in the body with the one taken from the current request.
            input.ApiUserId = GetApiUserId(Request);
            return CreateResponseMessage(_transferedDomainTransaction.AddTransferedDomain(input));
        }


        
        [HttpDelete]
        [Route("{domainId:int:min(1)}")]
        [Audit("TransferDomain", "DeleteDomain", "domainId", "")]
        public HttpResponseMessage DeleteTransferedDomain(int domainId)
        {
            
            return HandleResponse(_transferedDomainTransaction.DeleteTransferedDomain(domainId, GetApiUserId(Request)));
        }

        
        [HttpGet]
        [Route("{domainId:int:min(1)}", Name = "GetTransferedDomainDetails")]
        public HttpResponseMessage GetTransferedDomainDetails(int domainId)
        {
            
            return HandleResponse(_transferedDomainTransaction.GetTransferedDomainDetails(domainId));
        }





    }
}
