/*
 * Gathers the directory objects under one OU path and organization, along with the move, search
 * and combobox options used with them; AdObjects holds full AdObjectModel entries, while Objects
 * holds plain strings.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class AdObjectsModel : TemplateModel
    {
        public IList<string> Objects { get; set; }
        public IList<AdObjectModel> AdObjects { get; set; }
        public string ObjectType { get; set; }
        public string OuPath { get; set; }
        public int OrganizationId { get; set; }
        // The object pages' names
        public string ObjName { get; set; }
        public string ParentOuObjectId { get; set; }
        public int CurrentOrgId { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string DistinguishedName { get; set; }
        public string EmailAddress { get; set; }
        public List<string> ExchangeServers { get; set; }
        public List<string> DistributionGroups { get; set; }
        public OrganizationsModel Organization { get; set; }
        /// <summary>
        /// Kept as text that defaults to "False", so this flag is a string and not a bool.
        /// </summary>
        public string IsCrossOrgMove { get; set; } = "False";
        public string DestinationOu { get; set; }
        /// <summary>
        /// Created up front, so AdSearch is not null on a new instance.
        /// </summary>
        public ActiveDirectory.AdObjectSearchModel AdSearch { get; set; } = new ActiveDirectory.AdObjectSearchModel();
        public List<AyncComboboxDataOptionModel> OrganizationObjectsSelectListModel { get; set; }
    }
}
