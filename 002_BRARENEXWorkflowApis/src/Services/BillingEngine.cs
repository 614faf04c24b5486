using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;

namespace BRARENEX.Workflow.Apis.Services
{
    /// <summary>Moves users through their billing life cycle.</summary>
    public class BillingEngine
    {
        /// <summary>
        /// Resumes the user's billing cycle (its UserBillingConfig): the user is billed again and
        /// is no longer a defaulter.
        /// </summary>
        public void ChangeUserPlanState(int userId, int modifiedBy)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var configs = new UnitOfWork().Repository<UserBillingConfig>();
                var config = configs.FirstOrDefault(c => c.UserId == userId) ?? new UserBillingConfig { UserId = userId };
                config.IsInBillingCycle = true;
                config.IsDefaulter = false;
                config.ModifiedBy = modifiedBy;
                if (config.UserConfigId > 0)
                {
                    configs.Update(config);
                }
                else
                {
                    configs.Add(config);
                }
                scope.Complete();
            }
        }
    }
}
