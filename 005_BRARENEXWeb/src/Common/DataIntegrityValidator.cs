namespace BRARENEX.Web.Common
{
    /// <summary>Checks on values a form posts before they go to the API.</summary>
    public static class DataIntegrityValidator
    {
        /// <summary>True when the value is, or reads as, a whole number.</summary>
        public static bool IsInteger(object value)
        {
            return value is int || int.TryParse(value?.ToString(), out _);
        }
    }
}
