using System.Collections.Generic;
using System.Web;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Models.ExchangeServer
{
    /// <summary>
    /// Exchange recipients with delegate 
    /// </summary>
    public class ResourceDelegateListDto : StatusDto
    {
        /// <summary>
        /// Resource username or principal
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// All resource recipient/delegates
        /// </summary>
        public IList<ResourceDelegateDto> ExchangeRecipients { get; set; }

        /// <summary>
        /// Set apart from the list itself, so it need not equal the number of delegates returned.
        /// </summary>
        public int RecordCount { get; set; }

        /// <summary>
        /// Booking options travel with the delegate list so both are read and written together.
        /// </summary>
        public bool ForwardToDelegates { get; set; }

        public bool AcceptOrDeclineBookingRequestsAutomatically { get; set; }

    }
}
