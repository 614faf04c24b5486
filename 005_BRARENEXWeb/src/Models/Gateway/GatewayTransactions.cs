/*
 * Models for gateway transactions: one record per payment with its request and response payloads,
 * a paged list of those records, and a paged filter for searching them by user and transaction
 * key.
 */
using System;
using System.Collections.Generic;
using static BRARENEX.Web.Common.Localizer;
using BRARENEX.Web.Models.PaymentGatewayinfo;
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Gateway
{
    public class GatewayTransactionModel : StatusModel
    {
        public Int32 GatewayTransactionId { get; set; }
        public Int32 UserId { get; set; }
        public Int32 PaymentGatewayID { get; set; }
        public decimal AmountToPay { get; set; }
        public string Description { get; set; }
        public Int32 CreditCardTypeId { get; set; }
        public string ItemName { get; set; }
        public Int32 StatusId { get; set; }
        public string TransactionKey { get; set; }
        public string RequestXML { get; set; }
        public string ResponseXML { get; set; }
        /// <summary>
        /// This deletion flag is an integer, not a bool.
        /// </summary>
        public Int32 IsDeleted { get; set; }
        public int AddedBy { get; set; }
        /// <summary>
        /// ModifiedBy is nullable, so it can have no value, unlike AddedBy.
        /// </summary>
        public int? ModifiedBy
        {
            set;
            get;
        }
        public string GatewayName { get; set; }
        public string UserName { get; set; }
        public string CreditCardName { get; set; }
        public String Status { get; set; }
        public DateTime DateAdded { get; set; }
        /// <summary>
        /// Read-only text built from DateAdded by the shared helper each time it is read, so it has
        /// no setter and follows any change to DateAdded.
        /// </summary>
        public string DateAddedString { get { return HCApplicationHelper.DateTimeconvertor(DateAdded); } }
    }
    public class GatewayTransactionsModel : PaginationModel
    {
        public IList<GatewayTransactionModel> GatewayTransactions { get; set; }
        public int TotalRecords { get; set; }
    }

    public class GatewayTransactionsSearchModel : PaginationModel
    {
        public Int32 UserId { get; set; }
        public string TransactionKey { get; set; }
    }
}
