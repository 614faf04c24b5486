namespace BRARENEX.Common.Constants
{
    /// <summary>The operations whose list a page goes back to once an item is deleted.</summary>
    public static class OperationIdConstants
    {
        public const int DynamicDistributionList = 1;
    }
}
