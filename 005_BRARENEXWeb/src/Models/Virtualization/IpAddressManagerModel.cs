/*
 * Holds counts of public and private IP addresses alongside the shared TemplateModel data.
 */
namespace BRARENEX.Web.Models.Virtualization
{
    using BRARENEX.Web.Models.Shared;

    public class IpAddressManagerModel : TemplateModel
    {
        #region Public Properties

        public int NoOfPublicIpAddresses { get; set; }

        public int NoOfPrivateIpAddresses { get; set; }

        #endregion
    }
}
