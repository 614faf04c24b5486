using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Models.Virtualization;

namespace BRARENEX.Web.Common.ServiceClients
{
    public partial class ServersServiceClient
    {
        /// <summary>The OS templates of the virtualization servers' roles (virtualization/os-templates); osType 0 takes every type.</summary>
        public List<VmOsTemplateModel> GetOsTemplates(int osType)
        {
            return new VmServiceClient().GetAllOsTemplates(0, null, 0).ToList();
        }
    }
}
