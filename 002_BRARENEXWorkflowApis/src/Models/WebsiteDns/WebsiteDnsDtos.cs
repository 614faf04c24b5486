using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Workflow.Apis.Models.WebsiteDns
{
    // The other names a website answers under: parked domains and host headers (bindings of its
    // site on the web server, kept as ParkedDomain rows).

    public class ParkedDomainDto
    {
        public int ParkedDomainId { get; set; }
        public int WebsiteId { get; set; }
        [Required]
        public string ParkedDomainName { get; set; }
        public string DomainName => ParkedDomainName;
    }

    public class HostHeaderDto
    {
        public int HostHeaderId { get; set; }
        public int WebsiteId { get; set; }
        [Required]
        public string HostHeaderName { get; set; }
    }

    /// <summary>A virtual directory of a website as the customer's settings name it.</summary>
    public class VirtualDirectorySettingDto
    {
        public int WebsiteId { get; set; }
        public string VirtualDirectoryName { get; set; }
        public string PhysicalPath { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models.WebsiteDns.User
{
    public class SysUserChangePasswordDto
    {
        [Required]
        public string NewPassword { get; set; }
    }
}
