using System.Globalization;

namespace BRARENEX.Workflow.Apis.Extensions
{
    /// <summary>The numbers that requests carry as text (ids, quantities, prices), read invariantly.</summary>
    public static class DecodeExtensions
    {
        /// <summary>The number, 0 when the text is none.</summary>
        public static int DecodeToInt(this string value) => value.DecodeToNullableInt() ?? 0;

        public static int? DecodeToNullableInt(this string value) =>
            int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? number : (int?)null;

        public static decimal? DecodeToNullableDecimal(this string value) =>
            decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var number) ? number : (decimal?)null;

        /// <summary>An amount with two decimals.</summary>
        public static string ToAmountString(this decimal value) => value.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
