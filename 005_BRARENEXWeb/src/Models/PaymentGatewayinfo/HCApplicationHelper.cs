using System;
using BRARENEX.Web.Common;

namespace BRARENEX.Web.Models.PaymentGatewayinfo
{
    /// <summary>How the gateway pages show their dates.</summary>
    public static class HCApplicationHelper
    {
        public static string DateTimeconvertor(DateTime value)
        {
            return DateTimeHandling.GetFormattedDateTime(value);
        }
    }
}
