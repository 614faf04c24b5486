/*
 * Forwards the web site's Amazon settings and OS-template requests to the API. Each method hands
 * its model or template id to the inherited CallApi with one "VERB route" string and returns the
 * typed model it yields. The class declares no fields and needs no call order.
 */
using BRARENEX.Web.Models.Shared;
using BRARENEX.Web.Models.Amazon;
using BRARENEX.Web.Models.CloudVirtualization;
using BRARENEX.Web.Models.Virtualization;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>
    /// The OS-template methods take a CloudOsTemplateModel or a template id and map straight onto
    /// the API's amazon routes.
    /// </summary>
    public class AmazonServiceClient : ServiceClientBase
    {
        public AmazonDetailsModel GetAmazonSettings(AmazonModel input)
        {
            return CallApi<AmazonDetailsModel>("POST amazon/details", input);
        }

        public CloudOsTemplatesModel GetAllAmazonOsTemplates(CloudOsTemplateSearchModel input)
        {
            // Only this call passes false as a third CallApi argument.
            return CallApi<CloudOsTemplatesModel>("GET amazon/os-templates", input, false);
        }

        public CloudOsTemplateModel AddAmazonOsTemplate(CloudOsTemplateModel osTemplate)
        {
            return CallApi<CloudOsTemplateModel>("POST amazon/os-templates", osTemplate);
        }

        public CloudOsTemplateModel UpdateAmazonOsTemplate(CloudOsTemplateModel osTemplate)
        {
            // The route's {0} is filled from the model's own CloudOsTemplateId, so the caller must
            // set that id on the model it also sends as data.
            return CallApi<CloudOsTemplateModel>("PUT amazon/os-templates/{0}", osTemplate, osTemplate.CloudOsTemplateId);
        }

        public StatusModel DeleteAmazonOsTemplate(int osTemplateId)
        {
            return CallApi<StatusModel>("DELETE amazon/os-templates/{0}", osTemplateId);
        }

        public CloudOsTemplateModel GetAmazonOsTemplateDetails(int osTemplateId)
        {
            return CallApi<CloudOsTemplateModel>("GET amazon/os-templates/{0}", osTemplateId);
        }
        public VHDDetailsModel GetDiskDetails(int osTemplateId)
        {
            return CallApi<VHDDetailsModel>("GET amazon/os-templates/{0}/inpect-disk", osTemplateId);
        }
    }
}
