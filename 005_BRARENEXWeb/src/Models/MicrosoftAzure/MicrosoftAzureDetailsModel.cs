/*
 * Holds string lists of Azure subscription IDs, network resource groups, virtual network names,
 * subnet names and regions, alongside the status fields inherited from StatusModel.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;
using System.Web;

namespace BRARENEX.Web.Models.MicrosoftAzure
{
    public class MicrosoftAzureDetailsModel : StatusModel
    {
        public List<string> SubscriptionIds { get; set; }
        public List<string> NetworkResourcegroups { get; set; }
        public List<string> VirtualNetworkNames { get; set; }
        public List<string> SubnetNameList { get; set; }
        public List<string> Regions { get; set; }
    }
}
