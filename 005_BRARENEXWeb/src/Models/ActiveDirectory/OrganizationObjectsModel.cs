/*
 * Wraps a list of OrganizationObjectModel entries with StatusModel's inherited members.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.ActiveDirectory
{
    public class OrganizationObjectsModel : StatusModel
    {
        /// <summary>
        /// The empty constructor leaves OrganizationObjects null, so readers must create or check
        /// the list.
        /// </summary>
        public OrganizationObjectsModel()
        {
        }

        public IList<OrganizationObjectModel> OrganizationObjects { get; set; }
    }
}
