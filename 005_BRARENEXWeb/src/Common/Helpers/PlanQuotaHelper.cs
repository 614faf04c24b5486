/*
 * Two static methods take integer quantities (alloQty, soldQty and usedQty, or just soldQty and
 * usedQty) and return a remaining or sold figure as a string.
 */
namespace BRARENEX.Web.Common.Helpers
{
    using System.Runtime.CompilerServices;

    public static class PlanQuotaHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetRemainingQty(int alloQty, int soldQty, int usedQty)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetSoldQty(int soldQty, int usedQty)
        {
            return null;
        }
    }

}
