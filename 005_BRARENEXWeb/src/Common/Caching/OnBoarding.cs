namespace BRARENEX.Web.Common.Caching
{
    /// <summary>The hints a user has learned, so that the pages stop showing them.</summary>
    public enum OnBoarding
    {
        ExchangeLearnedToPull
    }
}
