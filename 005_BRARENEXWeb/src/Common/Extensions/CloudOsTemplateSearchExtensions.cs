using BRARENEX.Web.Common.ServiceClients;
using BRARENEX.Web.Models.CloudVirtualization;

namespace BRARENEX.Web.Common.Extensions
{
    public static class CloudOsTemplateSearchExtensions
    {
        /// <summary>The page of Azure templates that the search asks for.</summary>
        public static CloudOsTemplatesModel CloudOsTemplateKendoProcessPreservingSearch(this CloudOsTemplateSearchModel search, MicrosoftAzureServiceClient client)
        {
            return client.GetAzureOsTemplates(search);
        }
    }
}

// A namespace AzureOsTemplatesController imports.
namespace BRARENEX.Web.Common.JqGrid
{
}
