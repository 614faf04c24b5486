namespace BRARENEX.Common.Constants
{
    public static class GlobalConstants
    {
        /// <summary>The texts the API answers with for a plain outcome.</summary>
        public static class ApiReturnCodes
        {
            public const string _200Success = "Success";
        }
    }
}
