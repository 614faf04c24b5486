/*
 * Paged MAC address lookup. The search model filters by virtual machine and server, and the result
 * model returns one page of MacAddressModel items.
 */
namespace BRARENEX.Web.Models.Virtualization
{
    #region

    using System.Collections.Generic;

    using BRARENEX.Web.Models.Shared;

    #endregion

    public class MacAddressSearchModel : PaginationModel
    {
        #region Public Properties

        public int VirtualMachineId { get; set; }

        public int ServerId { get; set; }

        #endregion
    }

    public class MacAddressesModel : PaginationModel
    {
        #region Public Properties

        public IList<MacAddressModel> MacAddresses { get; set; }

        /// <summary>
        /// This count is kept apart from MacAddresses.Count, so it can hold the total number of
        /// matches beyond the current page.
        /// </summary>
        public int TotalRecords { get; set; }

        #endregion
    }
}
