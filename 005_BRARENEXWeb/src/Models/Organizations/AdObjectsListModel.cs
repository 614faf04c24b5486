/*
 * Holds a list of AdObjectModel items, an ObjectDn string and an organization id, extending
 * StatusModel.
 */
using System.Collections.Generic;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Organizations
{
    public class AdObjectsListModel : StatusModel
    {
        public AdObjectsListModel() { }
        /// <summary>
        /// The empty constructor leaves this null until a caller sets it.
        /// </summary>
        public IList<AdObjectModel> Objects { get; set; }
        public string ObjectDn { get; set; }
        public int OrganizationId { get; set; }
    }
}
