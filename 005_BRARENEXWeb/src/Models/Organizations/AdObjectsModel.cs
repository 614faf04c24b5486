using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    /// <summary>
    /// Lists directory objects under one organizational unit; OuPath and OrganizationId say where
    /// the list was taken.
    /// </summary>
    public class AdObjectsModel : TemplateModel
    {
        public IList<string> Objects { get; set; }
        public IList<AdObjectModel> AdObjects { get; set; }
        public string ObjectType { get; set; }
        public string OuPath { get; set; }
        public int OrganizationId { get; set; }
    }
}
