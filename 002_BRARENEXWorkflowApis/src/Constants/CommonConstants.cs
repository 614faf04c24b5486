namespace BRARENEX.Workflow.Apis.Constants
{
    /// <summary>The calls that answer a cloud's metadata (IIaasTransaction): which one and by which method.</summary>
    public static class CommonConstants
    {
        public const string IaasMetaDataInitApi = "IaasMetaDataInitApi";
        public const string IaasOSTempMetaDataInitApi = "IaasOSTempMetaDataInitApi";
        public const string IaasMetaDataApiMethod = HttpMethods.Post;
    }

    public static class HttpMethods
    {
        public const string Post = "POST";
    }
}
