namespace BRARENEX.Workflow.Apis.Transactions
{
    #region Imports

    using BRARENEX.DAL;
    using BRARENEX.DAL.Core;
    using BRARENEX.DAL.Entities;
    using BRARENEX.DAL.Interfaces;
    using BRARENEX.Provisioning.Endpoints;
    using BRARENEX.Workflow.Apis.Enums;
    using BRARENEX.Workflow.Apis.Models;
    using BRARENEX.Workflow.Apis.Models.DomainServices;
    using BRARENEX.Workflow.Apis.Models.DomainTLDs;
    using BRARENEX.Workflow.Apis.Transactions.Interfaces;
    using BRARENEX.Workflow.Apis.Utilities;
    using BRARENEX.Common.Helpers;
    using BRARENEX.Common.Constants;

    #endregion

    /// <summary>
    /// Transaction component for domain extension pricing. The Endpoints property has a public
    /// setter so it can be assigned from outside after construction; nothing in this class assigns
    /// it.
    /// </summary>
    public class DomainTLDPricesTransaction : TransactionBase, IDomainTLDPricesTransaction
    {
        #region Properties

        /// <summary>
        /// Gets/Sets the Endpoints transaction object.
        /// </summary>
        public IEndpointsTransaction Endpoints { get; set; }

        #endregion        

        #region Methods

        /// <summary>
        /// This method is used to get all TLD prices for reseller/customer.
        /// </summary>
        public DomainTLDPricesDto GetTLDAllPrices(DomainTLDSearchDto searchDto)
        {
            return null;
        }

        /// <summary>
        /// This method is used to get first owner TLD billing details.
        /// </summary>
        public static ItemBillingDetails GetFirstOwnerTLDBillingDetails(int userId, int tldId)
        {
            // This method is static, so it has no access to the instance Endpoints property and
            // works only from the user and extension ids passed in.
            return null;
        }

        #endregion
    }
}
