/*
 * Holds a list of server role ids beside the members of StatusModel.
 */
namespace BRARENEX.Web.Models.ServerRoles
{
    using System.Collections.Generic;
    using BRARENEX.Web.Models.Shared;

    public class SystemMoniteringModel : StatusModel
    {
        public List<int> ServerRoleIdsList { get; set; }
    }
}
