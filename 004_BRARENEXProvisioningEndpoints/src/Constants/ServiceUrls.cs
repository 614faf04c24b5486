// The names of the cloud platform's network services that IpAddressController hands to the IP pool
// (with the CloudStack URIs of BRARENEX.Cloud.Connectivity). Their values are not in the code: each
// is its own name. The pool of this panel is kept in its database and calls no such service.
namespace BRARENEX.Provisioning.Endpoints.Constants
{
    public static class ServiceUrls
    {
        public const string CreateIpAddress = nameof(CreateIpAddress);
        public const string DeleteIpAddress = nameof(DeleteIpAddress);
        public const string EnableIpForStaticNat = nameof(EnableIpForStaticNat);
        public const string DisableIpForStaticNat = nameof(DisableIpForStaticNat);
    }
}

namespace BRARENEX.Cloud.Connectivity.Constants
{
    public static class CloudStackUris
    {
        public const string CreateIpAddressUri = nameof(CreateIpAddressUri);
        public const string DeleteIpAddressUri = nameof(DeleteIpAddressUri);
        public const string EnableIpForStaticNatUri = nameof(EnableIpForStaticNatUri);
        public const string DisableIpForStaticNatUri = nameof(DisableIpForStaticNatUri);
    }
}
