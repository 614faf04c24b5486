/*
 * Holds a list of failover clusters and a TotalRecords count beside PaginationModel's members; the
 * empty constructor leaves the list null.
 */
namespace BRARENEX.Web.Models.FailoverCluster
{
    using BRARENEX.Web.Models.Shared;
    using System.Collections.Generic;

    public class FailoverCluterListModel : PaginationModel
    {
        public FailoverCluterListModel()
        {
        }

        public IList<FailoverCluterModel> FailoverClusters { get; set; }

        public int TotalRecords { get; set; }
    }
}
