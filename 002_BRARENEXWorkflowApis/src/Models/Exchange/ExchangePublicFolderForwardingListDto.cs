using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.Exchange
{
    /// <summary>
    /// Response carrying a list of public-folder forwarding entries alongside StatusDto's inherited
    /// fields.
    /// </summary>
    public class ExchangePublicFolderForwardingListDto : StatusDto
    {
        /// <summary>
        /// Holds the count as a string, not a number.
        /// </summary>
        public string TotalCount { get; set; }

        public List<ExchangePublicFolderForwardingDto> PfForwardingList { get; set; }
    }
}
