namespace BRARENEX.Web.Models.Virtualization
{
    #region

    using System.Collections.Generic;

    using BRARENEX.Web.Models.IPAM;

    #endregion

    // Use For Show Assign IP Addresses in Edit Mode
    public class VmIpAddressesModel : AssignVmIpAddressesModel
    {
        #region Public Properties

        /// <summary>
        /// Assigned addresses are split into public and private lists; either may be null if never
        /// set.
        /// </summary>
        public IList<IpAddressModel> PublicIpAddresses { get; set; }

        public IList<IpAddressModel> PrivateIpAddresses { get; set; }

        #endregion
    }
}
