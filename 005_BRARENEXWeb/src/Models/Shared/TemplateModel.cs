using System.Collections.Generic;
using System.Web.Mvc;

namespace BRARENEX.Web.Models.Shared
{
    /// <summary>
    /// Page model base: the view fills the title, breadcrumbs and toolbar buttons, the layout shows them.
    /// </summary>
    public class TemplateModel
    {
        public string Title { get; set; }

        public List<string> BredCrums { get; set; }

        /// <summary>
        /// Toolbar buttons as markup; null shows no toolbar.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<MvcHtmlString> Buttons { get; set; }
    }
}
