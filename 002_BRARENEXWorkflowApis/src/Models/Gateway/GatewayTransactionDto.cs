/*
 * Holds one gateway transaction: its ids, amount, card type and status as numbers, the request and
 * response XML, and text fields for the gateway, user, card and status names.
 */
using BRARENEX.Workflow.Apis.Models.Shared;
using System;

namespace BRARENEX.Workflow.Apis.Models.Gateway
{
    public class GatewayTransactionDto : StatusDto
    {
        public int GatewayTransactionId { get; set; }
        public int UserId { get; set; }
        public int PaymentGatewayID { get; set; }
        public decimal AmountToPay { get; set; }
        public string Description { get; set; }
        public int CreditCardTypeId { get; set; }
        public string ItemName { get; set; }
        public int StatusId { get; set; }
        public string TransactionKey { get; set; }
        public string RequestXML { get; set; }
        public string ResponseXML { get; set; }
        /// <summary>
        /// IsDeleted is an int rather than a bool, so it defaults to 0.
        /// </summary>
        public int IsDeleted { get; set; }
        public int AddedBy { get; set; }
        /// <summary>
        /// ModifiedBy is nullable and may stay unset, unlike AddedBy, which is a plain int and
        /// defaults to 0.
        /// </summary>
        public int? ModifiedBy { set; get; }
        public string GatewayName { get; set; }
        public string UserName { get; set; }
        public string CreditCardName { get; set; }
        public string Status { get; set; }
        public DateTime DateAdded { get; set; }
    }
}
