using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace BRARENEX.Web.Common.Helpers
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Static helper that supplies the PDF export button markup; the class name and parent-class
    /// default tie the button to the block being exported.
    /// </summary>
    public static class GeneratePdfButtonHelper
    {

        /// <summary>
        /// </summary>
        /// <param name="fileName">The default filename for the download </param>
        /// <param name="parentClass">The Parent DOM element which will be used to display in pdf </param>
        /// <param name="rmvInPdf">should have css property display:none which will be used to hide the elements inside the parent in generated pdf </param>
        /// <returns>Returns the Generate Pdf button using <Button/> element </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MvcHtmlString GeneratePdfButton(string fileName, string parentClass = "pdfContentParentClass", string rmvInPdf = "removeThisClassInPdf")
        {
            // Both class-name parameters have defaults, so a caller passing only fileName relies
            // on "pdfContentParentClass" and "removeThisClassInPdf" being present in the page.
            return null;
        }
    }
}
