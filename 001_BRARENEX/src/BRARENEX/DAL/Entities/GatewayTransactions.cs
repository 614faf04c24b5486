/*
 * A gateway transaction row keyed by its generated Id, with Amount stored as decimal(18,4) and
 * RefundDate as a nullable column.
 */
using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class GatewayTransactions : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public int PaymentId { get; set; }
        public string GatewayName { get; set; }
        public decimal Amount { get; set; }
        public string TransactionKey { get; set; }
        public string Status { get; set; }
        public string Request { get; set; }
        public string Response { get; set; }
        public DateTime DateAdded { get; set; }
        public DateTime? RefundDate { get; set; }

        /// <summary>
        /// NotColumn keeps DateRegistered out of ColumnsOf, so no second column is made.
        /// ExpressionMethod makes linq2db translate it to DateAdded in queries: a Where on
        /// DateRegistered filters on the DateAdded column.
        /// </summary>
        [LinqToDB.Mapping.NotColumn, LinqToDB.ExpressionMethod(nameof(DateRegisteredExpression))]
        public DateTime DateRegistered { get => DateAdded; set => DateAdded = value; }
        static System.Linq.Expressions.Expression<Func<GatewayTransactions, DateTime>> DateRegisteredExpression() => x => x.DateAdded;
    }
}
