using BRARENEX.Web.Common.WebUtilities;
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.Amazon;
using BRARENEX.Web.Models.CloudVirtualization;
using BRARENEX.Web.Models.Virtualization;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The OS-template methods take a CloudOsTemplateModel or a template id and map straight onto
    /// api/Amazon routes.
    /// </summary>
    public class AmazonServiceClient : ServiceClientBase
    {
        public AmazonDetailsModel GetAmazonSettings(AmazonModel input)
        {
            return CallApi<AmazonDetailsModel>("api/Amazon/GetAmazonSettings", input);
        }

        /// <summary>
        /// Only the template list passes the trailing false, which matches the list calls in the
        /// other clients.
        /// </summary>
        public CloudOsTemplatesModel GetAllAmazonOsTemplates(CloudOsTemplateSearchModel input)
        {
            return CallApi<CloudOsTemplatesModel>("api/Amazon/GetAllAmazonOsTemplates", input, false);
        }

        public CloudOsTemplateModel AddAmazonOsTemplate(CloudOsTemplateModel osTemplate)
        {
            return CallApi<CloudOsTemplateModel>("api/Amazon/AddAmazonOsTemplate", osTemplate);
        }

        /// <summary>
        /// Update returns the full template model rather than a StatusModel, so callers get back
        /// the stored state.
        /// </summary>
        public CloudOsTemplateModel UpdateAmazonOsTemplate(CloudOsTemplateModel osTemplate)
        {
            return CallApi<CloudOsTemplateModel>("api/Amazon/UpdateAmazonOsTemplate", osTemplate);
        }

        public StatusModel DeleteAmazonOsTemplate(int osTemplateId)
        {
            return CallApi<StatusModel>("api/Amazon/DeleteAmazonOsTemplate", osTemplateId);
        }

        public CloudOsTemplateModel GetAmazonOsTemplateDetails(int osTemplateId)
        {
            return CallApi<CloudOsTemplateModel>("api/Amazon/GetAmazonOsTemplateDetails", osTemplateId);
        }
        /// <summary>
        /// This is keyed by the OS template id, not a disk id, and returns VHD details for that
        /// template.
        /// </summary>
        public VHDDetailsModel GetDiskDetails(int osTemplateId)
        {
            return CallApi<VHDDetailsModel>("api/Amazon/GetDiskDetails", osTemplateId);
        }
    }
}
