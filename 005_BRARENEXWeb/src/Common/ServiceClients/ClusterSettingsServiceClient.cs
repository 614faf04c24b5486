using System.Collections.Generic;
using System.Linq;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The cluster settings of the virtual machine pages, read from the API's OS templates.</summary>
    public class ClusterSettingsServiceClient : ServiceClientBase
    {
        /// <summary>The names of the Windows templates (the templates a machine's Windows administrator is set on).</summary>
        public List<string> GetWindowTemplateIds()
        {
            return new VmServiceClient().GetAllOsTemplates(0, null, 0).Where(x => string.Equals(x.GroupName, "Windows", System.StringComparison.OrdinalIgnoreCase)).Select(x => x.Value).ToList();
        }
    }
}
