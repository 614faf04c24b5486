/*
 * Extends TemplateModel with one profile-defaults template: its identity, name, organization scope
 * and a list of per-property defaults.
 */
using System.Collections.Generic;
using System.Web;
using BRARENEX.Common.Extensions;
using BRARENEX.Web.Attributes.Validation;

namespace BRARENEX.Web.Models.Shared
{
    public class UserProfileDefaultsTemplateModel : TemplateModel
    {
        public int TemplateId { get; set; }

        /// <summary>
        /// Name is the only property here with a validation attribute.
        /// </summary>
        [LocalizedRequired("add-user", "JS1")]
        public string Name { get; set; }

        /// <summary>
        /// Kept apart from OrganizationIds; nothing here keeps the two consistent.
        /// </summary>
        public bool IsAppliedToAllOrganizations { get; set; }

        public List<int> OrganizationIds { get; set; }

        public List<UserProfileDefaultsModel> ProfileDefaultsPrpertiesList { get; set; }

        public bool IsAdded { get; set; }

        public List<BRARENEX.Web.Models.Configurations.TemplateOrganizationItemModel> Organizations { get; set; }
        /// <summary>
        /// Id and TemplateName are separate from TemplateId and Name, with no link between them in
        /// this class.
        /// </summary>
        public int Id { get; set; }
        public string TemplateName { get; set; }
    }
}
