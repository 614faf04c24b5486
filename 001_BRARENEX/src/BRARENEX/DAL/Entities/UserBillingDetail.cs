using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>A user's billing status and since when (IUserTransaction's billing details); whether it is billed is its UserBillingConfig.</summary>
    public class UserBillingDetail : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string BillingStatus { get; set; }
        public DateTime? BillingStatusStartDate { get; set; }
    }
}
