/*
 * Holds one user's plan flag and, for each of two update kinds, its last update time and whether
 * an update is pending.
 */
using System;

namespace BRARENEX.Workflow.Apis.Models.ThirdPartyAppConfig
{
    public class UserBitsDto
    {
        public int UserId { get; set; }
        public bool PlanEnabled { get; set; }
        public DateTime CAndILastUpdatedOn { get; set; }
        public bool CAndIUpdateAvailable { get; set; }
        public DateTime MPLastUpdatedOn { get; set; }
        public bool MPUpdateAvailable { get; set; }
    }
}
