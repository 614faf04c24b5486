using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>A user's billing state (IUserTransaction's billing details): billed or not, a defaulter or not, and since when.</summary>
    public class UserBillingDetail : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public bool IsInBillingCycle { get; set; }
        public bool IsDefaulter { get; set; }
        public string BillingStatus { get; set; }
        public DateTime? BillingStatusStartDate { get; set; }
    }
}
