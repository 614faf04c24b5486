namespace BRARENEX.Web.Models.Amazon
{
    // The models of AmazonServiceClient (no page calls it); it reads no member of them.

    /// <summary>What the Amazon settings are asked for (POST amazon/details).</summary>
    public class AmazonModel
    {
    }

    /// <summary>The Amazon settings the API answers.</summary>
    public class AmazonDetailsModel
    {
    }
}

namespace BRARENEX.Web.Models.Virtualization
{
    /// <summary>The disk of an OS template as the API inspects it.</summary>
    public class VHDDetailsModel
    {
    }
}
