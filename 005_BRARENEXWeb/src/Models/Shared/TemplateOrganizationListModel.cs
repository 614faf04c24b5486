/*
 * Extends TemplateModel with a template's id and name plus organization data held in three
 * separate lists of different element types.
 */
using System.Collections.Generic;
using System.Web;
using BRARENEX.Common.Extensions;

namespace BRARENEX.Web.Models.Shared
{
    public class TemplateOrganizationListModel : TemplateModel
    {
        public int TemplateId { get; set; }
        public string TemplateName { get; set; }
        public List<BRARENEX.Web.Models.Configurations.TemplateOrganizationItemModel> Organizations { get; set; }

        /// <summary>
        /// Nothing in this class ties this flag to the three lists; each is set independently and
        /// may be null.
        /// </summary>
        public bool IsAssignedToAll { get; set; }
        public List<TemplateOrganizationModel> OrganizationList { get; set; }
        public List<string> OrganizationData { get; set; }
    }
}
