using System.Collections.Generic;

using AutoMapper;
using BRARENEX.Workflow.Apis.Models.ExchangeServer;
using BRARENEX.Workflow.Apis.Models.Exchange;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Models.Office365;
using BRARENEX.Provisioning.Endpoints;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

using BRARENEX.Common.Constants;
using BRARENEX.Workflow.Apis.Models.Shared;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// Service for cloud mail distribution lists: the lists themselves, their admins, members,
    /// accepted and rejected senders, send-on-behalf and send-as rights, email addresses and
    /// advanced settings.
    /// </summary>
    public class O365DistributionListTransaction : TransactionBase, IO365DistributionListTransaction
    {
        private IEndpointsTransaction _EndpointsTransaction;
        /// <summary>
        /// Settable so the container or a caller can supply the provisioning endpoints. No check is
        /// made for null, and nothing is set here, so it stays null until assigned.
        /// </summary>
        public IEndpointsTransaction Endpoints
        {
            get { return _EndpointsTransaction; }
            set { _EndpointsTransaction = value; }
        }

        private BRARENEX.DAL.Entities.ExchangeMailDomain GetMailDomain(string mailAddress, int entityId)
        {
            return null;
        }

        #region Exchange Distribution List

        public O365DistributionListDto AddExchangeDistributionList(O365DistributionListDto listDetails)
        {
            return null;
        }

        public O365DistributionListsDto GetAllExchangeDistributionLists(O365DistributionListSearchDto searchDetails)
        {
            return null;
        }

        public O365DistributionListDto GetExchangeDistributionListDetails(int listId)
        {
            return null;
        }

        public StatusDto DeleteExchangeDistributionList(int distributionlistId, int apiUserId)
        {
            return null;
        }

        public StatusDto UpdateExchangeDLAdministrator(UpdateO365DLAdminDto listAdminDto)
        {
            return null;
        }


        #region Exchange Distribution List Members

        public O365DistributionListMembersDto GetExchangeListMembers(int listId)
        {
            return null;
        }

        public StatusDto AddExchangeDLMembers(O365DistributionListMembersDto listMembersDetails)
        {
            return null;
        }

        public StatusDto RemoveExchangeListMembers(ExchangeRecipientListDto listDet)
        {
            return null;
        }

        #endregion

        #region Accepted Senders

        public ExchangeRecipientListDto GetListAcceptedSenders(int listId)
        {
            return null;
        }

        public StatusDto AddListAcceptedSenders(ExchangeRecipientListDto listDet)
        {
            return null;
        }

        public StatusDto RemoveListAcceptedSenders(ExchangeRecipientListDto listDet)
        {
            return null;
        }

        #endregion

        #region Rejected Senders

        public ExchangeRecipientListDto GetListRejectedSenders(int listId)
        {
            return null;
        }

        public StatusDto AddListRejectedSenders(ExchangeRecipientListDto listDet)
        {
            return null;
        }

        public StatusDto RemoveListRejectedSenders(ExchangeRecipientListDto listDet)
        {
            return null;
        }

        #endregion

        #region Send On Behalf Users

        public ExchangeRecipientListDto GetListsSendOnBehalfUsers(int listId)
        {
            return null;
        }

        public StatusDto RemoveListSendOnBehalfUsers(ExchangeRecipientListDto listDet)
        {
            return null;
        }

        public StatusDto AddListSendOnBehalfUsers(ExchangeRecipientListDto listDet)
        {
            return null;
        }
        #endregion

        #region Send As User

        public StatusDto AddListSendAsPermission(ExchangeRecipientListDto listDet)
        {
            return null;
        }

        public StatusDto RemoveListSendAsPermission(ExchangeRecipientListDto listDet)
        {
            return null;
        }

        public ExchangeRecipientListDto GetListSendAsPermission(int listId)
        {
            return null;
        }

        #endregion
        #region Email Addresses

        public RecipientEmailAddressesDto GetListEmailAddresses(int listId)
        {
            return null;
        }

        public StatusDto AddListEmailAddress(AddRecipientEmailAddressDto listDet)
        {
            return null;
        }

        public StatusDto DeleteListEmailAddress(DeleteRecipientEmailAddressDto listDet)
        {
            return null;
        }

        public StatusDto SetListPrimaryEmailAddress(SetRecipientPrimaryEmailAddressDto listDet)
        {
            return null;
        }

        #endregion

        #region Advance Settings

        public O365DistributionListAdvancePropertiesDto GetListSettings(int listId)
        {
            return null;
        }

        public O365DistributionListAdvancePropertiesDto UpdateListSettings(O365DistributionListAdvancePropertiesDto listSettings)
        {
            return null;
        }
        #endregion
        #endregion
    }
}
