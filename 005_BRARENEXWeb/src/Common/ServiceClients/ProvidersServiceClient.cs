using System.Linq;
using System.Xml.Linq;
using BRARENEX.Web.Models.CloudVirtualization;

namespace BRARENEX.Web.Common.ServiceClients
{
    /// <summary>The client of the API's providers; the Azure OS templates page reads a template's images with it.</summary>
    public class ProvidersServiceClient : ServiceClientBase
    {
        /// <summary>The image names of the images XML (each element's Name, else its text); none when there is no XML.</summary>
        public AzureImagesModel ReadAzureImages(AzureImagesModel images)
        {
            images = images ?? new AzureImagesModel();
            images.Images = string.IsNullOrWhiteSpace(images.Xml) ? new System.Collections.Generic.List<string>()
                : XDocument.Parse(images.Xml).Root.Elements().Select(x => (string)x.Attribute("Name") ?? x.Value).ToList();
            return images;
        }
    }
}
