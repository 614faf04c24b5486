/*
 * Extends AdObject with a user's DN, distinguished name, GUID and account type.
 */
namespace BRARENEX.Web.Models.Organizations
{
    public class AdUserModel : AdObject
    {
        public string UserDN { get; set; }
        public string DistinguishedName { get; set; }
        public string Guid { get; set; }
        public string LithiumAccountType { get; set; }
    }
}
