/*
 * Wraps the API's msazure/os-templates routes for Azure OS templates: reads a page or one
 * template, finds one by name, and adds, updates or deletes. Every call goes through the base
 * class's CallApi or CallOperation. Writes are turned into a CloudOsTemplateResultModel that
 * carries a status and the first error message.
 */
using System.Collections.Generic;
using System.Linq;
using BRARENEX.Web.Models.CloudVirtualization;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The client of the API's Microsoft Azure: the Azure OS templates (msazure/os-templates).</summary>
    public class MicrosoftAzureServiceClient : ServiceClientBase
    {
        public CloudOsTemplatesModel GetAzureOsTemplates(CloudOsTemplateSearchModel search)
        {
            // A null search still makes the call, with page 0, page size 0 and a null OsType.
            return CallApi<CloudOsTemplatesModel>("GET msazure/os-templates", new { Page = search?.CurrentPage ?? 0, PageSize = search?.PageSize ?? 0, search?.OsType });
        }

        public CloudOsTemplateModel GetOsTemplateModelById(int osTemplateId)
        {
            return CallApi<CloudOsTemplateModel>("GET msazure/os-templates/{0}", null, osTemplateId);
        }

        /// <summary>The template of that image name; throws when there is none.</summary>
        public CloudOsTemplateModel GetOsTemplateNameDetail(string cloudOsTemplateName)
        {
            // Only the page that a default search returns is scanned. The name match is exact and
            // case-sensitive, and the first match wins when names repeat. A null list counts as
            // empty, so no match throws KeyNotFoundException.
            return (GetAzureOsTemplates(new CloudOsTemplateSearchModel()).CloudOsTemplates ?? new List<CloudOsTemplateModel>())
                .FirstOrDefault(x => x.CloudOsTemplateName == cloudOsTemplateName) ?? throw new KeyNotFoundException(cloudOsTemplateName);
        }

        /// <summary>Adds the template when it has no id, else updates it.</summary>
        public CloudOsTemplateResultModel SaveAzureOSTemplate(CloudOsTemplateModel osTemplate)
        {
            // An id of 0 marks a new template and is POSTed. Any other id is PUT, with the id in
            // the route.
            var result = osTemplate.CloudOsTemplateId == 0
                ? CallOperation("POST msazure/os-templates", osTemplate)
                : CallOperation("PUT msazure/os-templates/{0}", osTemplate, osTemplate.CloudOsTemplateId);
            // Message is null when the error list is empty.
            return new CloudOsTemplateResultModel { Status = !result.OperationFailed(), Message = result.ErrorList.FirstOrDefault()?.Message };
        }

        public CloudOsTemplateResultModel DeleteOsTemplate(int osTemplateId)
        {
            var result = CallOperation("DELETE msazure/os-templates/{0}", null, osTemplateId);
            // Status is true only when CallOperation reports no failure.
            return new CloudOsTemplateResultModel { Status = !result.OperationFailed(), Message = result.ErrorList.FirstOrDefault()?.Message };
        }
    }
}
