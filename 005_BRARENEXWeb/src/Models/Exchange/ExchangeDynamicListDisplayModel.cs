using System.Collections.Generic;
using BRARENEX.Web.Common.ServiceClients;

namespace BRARENEX.Web.Models.Exchange
{
    /// <summary>The dynamic lists page of an organization: which columns it shows and, once read, its lists.</summary>
    public class ExchangeDynamicListDisplayModel
    {
        private List<ExchangeDynamicDistributionListInfoModel> _lists;

        public int OrganizationId { get; set; }

        public string OrganizationName { get; set; }

        public bool ShowActiveSyncColumn { get; set; }

        public bool ShowOwaColumn { get; set; }

        /// <summary>The organization's dynamic lists, read from the API when the page first shows them.</summary>
        public List<ExchangeDynamicDistributionListInfoModel> Lists =>
            _lists ?? (_lists = new ExchangeDynamicDistributionListServiceClient().GetDynamicDistributionLists(OrganizationId));
    }

    /// <summary>The mailbox columns (ActiveSync, OWA) that an organization's recipient grids show.</summary>
    public class EmailHostedCasDisplayModel
    {
        public bool ShowActiveSyncColumn { get; set; }

        public bool ShowOWAColumn { get; set; }

        public bool CallerIsId4Admin { get; set; }

        public bool DoesNotHaveActiveOWALicense { get; set; }
    }
}
