/*
 * Carries a list of recipient filter conditions together with the members inherited from
 * StatusDto.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    public class ExchangeRecipientFiltersListDto : StatusDto
    {
        public IList<ExchangeRecipientFiltersDto> ExchangeFilters  { get; set; }
    }
}
