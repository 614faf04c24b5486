using System.Linq;
using System.Net.NetworkInformation;

namespace BRARENEX.Workflow.Apis.Transactions.Helper
{
    /// <summary>Facts about this machine that the API writes into its logs.</summary>
    public class GeneralHelper
    {
        /// <summary>The MAC address of the first network interface that is up (empty when none).</summary>
        public string GetMacAddress()
        {
            var nic = NetworkInterface.GetAllNetworkInterfaces()
                .FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            return nic == null ? string.Empty : nic.GetPhysicalAddress().ToString();
        }
    }
}
