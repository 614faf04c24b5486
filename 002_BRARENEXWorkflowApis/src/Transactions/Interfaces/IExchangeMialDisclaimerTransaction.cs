/*
 * Declares mail-disclaimer operations. Add and update take the disclaimer DTO, listing takes a
 * search DTO, and enable/disable has its own input DTO.
 */
using BRARENEX.Workflow.Apis.Models.Exchange;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IExchangeMialDisclaimerTransaction
    {
        ExchangeMailDisclaimerDto AddMailDisclaimer(ExchangeMailDisclaimerDto mailDisclaimerDto);
        ExchangeMailDisclaimersDto GetAllMailDisclaimers(ExchangeMailDisclaimerSearchDto searchDto);
        /// <summary>
        /// Delete takes an organizationId and the acting apiUserId, and there is no disclaimer id
        /// parameter.
        /// </summary>
        StatusDto DeleteMailDisclaimer(int organizationId,int apiUserId);
        StatusDto EnableDisableMailDisclaimer(ExchangeMailDisclaimerEnableDisableDto input);
        StatusDto UpdateMailDisclaimer(ExchangeMailDisclaimerDto input);
    }
}
