/*
 * Answers a page of mail disclaimers with a total count beside it. The list stays null unless
 * assigned.
 */
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    public class ExchangeMailDisclaimersDto : StatusDto
    {
        public List<ExchangeMailDisclaimerDto> MailDisclaimers { get; set; }

        public int TotalRecords { get; set; }
    }
}
