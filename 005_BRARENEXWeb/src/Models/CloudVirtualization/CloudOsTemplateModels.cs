using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.CloudVirtualization
{
    /// <summary>One operating system image of a public cloud (Azure here), as the API's os-templates routes keep it.</summary>
    public class CloudOsTemplateModel : TemplateModel
    {
        public int CloudOsTemplateId { get; set; }
        [Required]
        public string DisplayName { get; set; }
        [Required]
        public string CloudOsTemplateName { get; set; }
        public string OsType { get; set; }
        public string OsVersion { get; set; }
        /// <summary>The cloud's images for the template, as XML, and their names read from it.</summary>
        public AzureImagesModel ImagesXmlModel { get; set; }
    }

    public class AzureImagesModel
    {
        public string Xml { get; set; }
        public List<string> Images { get; set; } = new List<string>();
    }

    public class CloudOsTemplateSearchModel : PaginationModel
    {
        public string OsType { get; set; }
    }

    public class CloudOsTemplatesModel
    {
        public List<CloudOsTemplateModel> CloudOsTemplates { get; set; }
        public int TotalRecords { get; set; }
    }

    /// <summary>Whether a save or delete of a template went through, and the API's message when not.</summary>
    public class CloudOsTemplateResultModel
    {
        public bool Status { get; set; }
        public string Message { get; set; }
    }
}
