/*
 * Paged IP address lookup. The search model filters by address id or text, type, server, virtual
 * machine and user, and the result model returns one page of IpAddressModel items with a total
 * count.
 */
namespace BRARENEX.Web.Models.Virtualization
{
    #region

    using System.Collections.Generic;

    using BRARENEX.Web.Models.IPAM;
    using BRARENEX.Web.Models.Shared;

    #endregion

    public class IpAddressSearchModel : PaginationModel
    {
        #region Public Properties

        public int IpAddressId { get; set; }

        public int ServerId { get; set; }

        public string IpAddress { get; set; }

        public string IpType { get; set; }

        public int VirtualMachineId { get; set; }

        public int UserId { get; set; }

        #endregion
    }

    public class IpAddressesModel : PaginationModel
    {
        #region Public Properties

        public List<IpAddressModel> IpAddresses { get; set; }

        /// <summary>
        /// A single free-text type label for the whole returned list, in the same form as IpType in
        /// the search model.
        /// </summary>
        public string IpsAddressesType { get; set; }

        public int TotalRecords { get; set; }

        #endregion
    }
}
