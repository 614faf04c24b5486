using System;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;

namespace BRARENEX.Workflow.Apis.Services
{
    /// <summary>Moves users through their billing life cycle.</summary>
    public class BillingEngine
    {
        /// <summary>
        /// Resumes the user's billing cycle: the user is billed again from now and is no longer a
        /// defaulter.
        /// </summary>
        public void ChangeUserPlanState(int userId, int modifiedBy)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var details = new UnitOfWork().Repository<UserBillingDetail>();
                var detail = details.FirstOrDefault(d => d.UserId == userId) ?? new UserBillingDetail { UserId = userId };
                detail.IsInBillingCycle = true;
                detail.IsDefaulter = false;
                detail.BillingStatusStartDate = DateTime.Now;
                if (detail.Id == 0)
                {
                    details.Add(detail);
                }
                else
                {
                    details.Update(detail);
                }
                scope.Complete();
            }
        }
    }
}
