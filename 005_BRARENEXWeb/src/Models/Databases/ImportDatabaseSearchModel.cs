/*
 * Search filters for importing databases, used together with the paging members inherited from
 * PaginationModel.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Databases
{
    public class ImportDatabaseSearchModel : PaginationModel
    {
        public int UserId { get; set; }
        public string DatabaseName { get; set; }
        public string Provider { get; set; }
        public int ServerRoleId { get; set; }
        public string InstanceName { get; set; }
    }
}
